/*
 * Plays the shared bullet hit sound whenever the fast bullet on this object reports a hit.
 */
using UnityEngine;

public class BulletSFXCommon : MonoBehaviour {

	void Awake () {
		GetComponent<BulletFast>().OnBulletHit += OnBHit;
	}

	void OnDestroy(){
		GetComponent<BulletFast>().OnBulletHit -= OnBHit;
	}

	void OnBHit (Vector3 v)
	{
		BulletCommonSound.Instance.Hit();
	}
}
