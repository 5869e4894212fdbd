/*
 * Spawns a companion bullet each time the parent spawns. The companion starts at the parent's
 * position and velocity and gets the parent's bonus stats and shooter. It is disposed when the
 * parent is disposed.
 */
using UnityEngine;

public class BulletSpawnBullet : MonoBehaviour {
	public Bullet _bulletParent;
	public Bullet _bulletSpawn;

	private Transform _bParentTransform;
	private Transform _bSpawnTransform;

	private Bullet _bSpawn;

	void Awake () {
		_bParentTransform = _bulletParent.transform;
		_bulletParent.OnBulletSpawned += OnBulletSpawn;
		_bulletParent.OnBulletDisposed += OnBulletDisposed;
	}

	void OnDestroy(){
		_bulletParent.OnBulletSpawned -= OnBulletSpawn;
		_bulletParent.OnBulletDisposed -= OnBulletDisposed;
	}

	void OnBulletSpawn ()
	{
		_bSpawn = GameObjectFactory.GetObjectInstance(_bulletSpawn.gameObject).GetComponent<Bullet>();
		_bSpawn.BonusStats = _bulletParent.BonusStats;
		_bSpawn.Spawn((Vector2)_bParentTransform.position, _bulletParent.g_velocity, _bulletParent.BulletShooter);

	}

	void OnBulletDisposed ()
	{
		// Guards the case where the parent is disposed before any spawn.
		if(_bSpawn != null){
			_bSpawn.Dispose();
		}
	}
}
