/*
 * Resets the linked hitable object each time the linked bullet spawns.
 */
using UnityEngine;

public class BulletResetHitableObj : MonoBehaviour {
	public Bullet _bullet;
	public Hitable_Obj _obj;

	void Awake () {
		_bullet.OnBulletSpawned += OnBSpawn;
	}

	void OnDestroy(){
		_bullet.OnBulletSpawned -= OnBSpawn;
	}

	void OnBSpawn(){
		_obj.ResetHitable();
	}
}
