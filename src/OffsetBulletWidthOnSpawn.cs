/*
 * On each bullet spawn, moves this object to the bullet's position shifted along negative z by the
 * radius times the offset amount.
 */
using UnityEngine;

public class OffsetBulletWidthOnSpawn : MonoBehaviour {
	private static readonly Vector3 Back = new Vector3(0,0,1);

	public Bullet _b;
	public float _offetAmnt = 1;

	void Awake () {
		_b.OnBulletSpawned += OnSpawn;
	}

	void OnDestroy(){
		_b.OnBulletSpawned -= OnSpawn;
	}

	void OnSpawn ()
	{
		GetComponent<Transform>().position = _b.Position - Back*_b.g_bulletRadius*_offetAmnt;
	}
}
