/*
 * Places a pooled instance of a game object when the chosen bullet event fires. Hit events use the
 * reported hit point, while spawn, dispose and hit-target use the bullet's own position. OnDestroy
 * repeats Awake's switch to unsubscribe the same handler.
 */
using UnityEngine;

public class BulletSpawnGameObject : MonoBehaviour {
	public Bullet _bullet;
	public GameObject _gameObj;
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

	/// <summary>
	/// All handlers funnel into this method. Only the position is set; the rotation is left
	/// unchanged.
	/// </summary>
	void Spawn (Vector3 pos)
	{
		GameObject go = GameObjectFactory.GetObjectInstance(_gameObj);
		Transform trans = go.GetComponent<Transform>();
		trans.position = pos;
	}
}
