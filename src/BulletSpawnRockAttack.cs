/*
 * Spawns a pooled rock attack when the chosen bullet event fires. It uses the hit point for hit
 * events and the bullet's position otherwise. OnDestroy repeats Awake's switch to unsubscribe.
 */
using UnityEngine;

public class BulletSpawnRockAttack : MonoBehaviour {
	public Bullet _bullet;
	public RockAttack _rockAttack;
	public BulletEvent _event;
	
	void Awake () {
		switch(_event)
		{
		case BulletEvent.OnDispose:
			_bullet.OnBulletDisposed += SpawnObj;
			break;
		case BulletEvent.OnHit:
			_bullet.OnBulletHit += Spawn;
			break;
		case BulletEvent.OnHitTarget:
			_bullet.OnBulletHitTarget += SpawnHitObj;
			break;
		case BulletEvent.OnSpawn:
			_bullet.OnBulletSpawned += SpawnObj;
			break;
		}
	}
	
	void OnDestroy(){
		switch(_event)
		{
		case BulletEvent.OnDispose:
			_bullet.OnBulletDisposed -= SpawnObj;
			break;
		case BulletEvent.OnHit:
			_bullet.OnBulletHit -= Spawn;
			break;
		case BulletEvent.OnHitTarget:
			_bullet.OnBulletHitTarget -= SpawnHitObj;
			break;
		case BulletEvent.OnSpawn:
			_bullet.OnBulletSpawned -= SpawnObj;
			break;
		}
	}
	
	void SpawnHitObj (Hitable_Obj obj)
	{
		Spawn(_bullet.Position);
	}
	
	void SpawnObj(){
		Spawn(_bullet.Position);
	}
	
	void Spawn (Vector3 pos)
	{
		RockAttack ra = GameObjectFactory.GetObjectInstance(_rockAttack.gameObject).GetComponent<RockAttack>();
		// Only the x coordinate is passed on; y and z are dropped.
		ra.Spawn(pos.x);
	}
}
