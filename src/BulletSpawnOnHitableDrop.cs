/*
 * When the enemy drops loot, fires a bullet from the spawn point as an enemy shot, carrying the
 * drop velocity. With a positive fire delay, each gun shot starts a timer, and drops that happen
 * while it runs spawn nothing.
 */
using UnityEngine;

public class BulletSpawnOnHitableDrop : MonoBehaviour {
	public Abstract_Enemy _obj;
	public Bullet _bulletToSpawn;
	public Transform _spawnPos;
	public float _delayGunFire;
	public Gun_Abstract _gun;

	private TimeDelayPlayer _td;
	
	void Awake () {
		_obj.OnObjectDropLoot += OnObjDisposed;
		if(_delayGunFire > 0){
			_td = TimerManager.AddTimer<TimeDelayPlayer>(gameObject);
			_gun.OnShotFired += OnBFired;
		}
	}

	void OnDestroy(){
		_obj.OnObjectDropLoot -= OnObjDisposed;
		if(_delayGunFire > 0){
			_gun.OnShotFired -= OnBFired;
		}
	}
	
	void OnBFired (int shots)
	{
		_td.StartDelay(_delayGunFire);
	}

	void OnObjDisposed (Vector2 vel)
	{
		if(vel.x == 0){
			vel.x = .01f;
		}
		// The short-circuit skips the timer when no delay is set, because the timer is only
		// created in that case.
		if(_delayGunFire <= 0 || !_td.g_isRunning){
			GameObjectFactory.GetObjectInstance(_bulletToSpawn.gameObject).GetComponent<Bullet>().Spawn(_spawnPos.position, vel, BulletShooter.Enemy);
		}
	}
}
