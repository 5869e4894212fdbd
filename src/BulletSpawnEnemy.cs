/*
 * Turns a bullet into an enemy spawner. Every bullet spawn announces one added enemy. The
 * configured event pulls an enemy from the enemy factory at the bullet's position, faces it and
 * pushes it along the bullet's velocity.
 */
using UnityEngine;

public class BulletSpawnEnemy : MonoBehaviour {
	public Bullet _bullet;
	public EnemyType _enemy;
	public BulletEvent _bEvent = BulletEvent.OnSpawn;

	void Awake () {
		// This handler is registered whatever the chosen event is, so the enemy count rises at
		// spawn even when the enemy itself appears later, on hit or dispose.
		_bullet.OnBulletSpawned += OnBSpawn;
		switch(_bEvent)
		{
		case BulletEvent.OnSpawn:
			_bullet.OnBulletSpawned += SpawnEnemy;
			break;
		case BulletEvent.OnHit:
			_bullet.OnBulletHit += OnBHit;
			break;
		case BulletEvent.OnHitTarget:
			_bullet.OnBulletHitTarget += OnBHitTarget;
			break;
		case BulletEvent.OnDispose:
			_bullet.OnBulletDisposed += OnBDisposed;
			break;
		}
	}

	void OnDestroy(){
		_bullet.OnBulletSpawned -= OnBSpawn;
		switch(_bEvent)
		{
		case BulletEvent.OnSpawn:
			_bullet.OnBulletSpawned -= SpawnEnemy;
			break;
		case BulletEvent.OnHit:
			_bullet.OnBulletHit -= OnBHit;
			break;
		case BulletEvent.OnHitTarget:
			_bullet.OnBulletHitTarget -= OnBHitTarget;
			break;
		case BulletEvent.OnDispose:
			_bullet.OnBulletDisposed -= OnBDisposed;
			break;
		}
	}

	void OnBDisposed ()
	{
		SpawnEnemy();
	}

	void OnBHitTarget (Hitable_Obj obj)
	{
		SpawnEnemy();
	}

	void OnBHit (Vector3 pos)
	{
		SpawnEnemy();
	}

	void OnBSpawn ()
	{
		Messenger<int>.Broadcast(Messages.ENEMIES_ADDED, 1);
	}

	void SpawnEnemy(){
		Abstract_Enemy _e = EnemyFactory.Instance.GetEnemy(_enemy);
		_e.SetPos(_bullet.Position);
		_e.DirX = ((int)(UnityEngine.Random.value*2) -1) | 1;

		_e.ResetHitable();
		// Faces right for a positive x velocity, and left otherwise, zero included.
		_e.DirX = _bullet.g_velocity.x > 0 ?  1 : -1;
		_e.SetForce(_bullet.g_velocity);
	}
}
