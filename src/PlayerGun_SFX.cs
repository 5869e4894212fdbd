/*
 * Plays the shared bullet sound through BulletCommonSound once per volley fired by the sibling
 * gun, whatever the bullet count.
 */
using UnityEngine;

[RequireComponent(typeof(Gun_Abstract))]
public class PlayerGun_SFX : MonoBehaviour {

    void Awake()
    {
        GetComponent<Gun_Abstract>().OnShotFired += ShotFired;
    }

    void OnDestroy()
    {
        GetComponent<Gun_Abstract>().OnShotFired -= ShotFired;
    }

    private void ShotFired(int shots)
    {
        BulletCommonSound.Instance.Spawn();
    }
}
