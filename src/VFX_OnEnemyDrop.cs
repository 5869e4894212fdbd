/*
 * Spawns a particle effect carrying the object's velocity when it drops loot. When enabled, it
 * also does this on spawn, deferred through a zero-length delay after the object resets. The
 * effect's scale follows how much the object has grown.
 */
using UnityEngine;

public class VFX_OnEnemyDrop : MonoBehaviour {
	public Hitable_Obj _obj;
	public VFX _vfx;
	public float _scaleAdjust = 1f;
	public bool _vfxOnSpawn = true;
	private TimeDelay _tdSpawnFrameDelay;

	void Awake() {
		_obj.OnObjectDropLoot += OnObjectDropLoot;

		if(_vfxOnSpawn) {
			_obj.OnObjectReset += OnObjReset;
			_tdSpawnFrameDelay = TimerManager.AddTimerCallBack<TimeDelay>(TDComplete, gameObject);
		}
	}

	void OnDestroy() {
		_obj.OnObjectDropLoot -= OnObjectDropLoot;

		if(_vfxOnSpawn) {
			_obj.OnObjectReset -= OnObjReset;
		}
	}

	void TDComplete() {
		if(!UserData.IsQuitting) {
			// Skipped while the application is quitting; otherwise it uses the rigidbody's
			// velocity at the moment the delay fires.
			OnObjectDropLoot(_obj.RigidBody.velocity);
		}
	}

	void OnObjReset() {
		_tdSpawnFrameDelay.StartDelay(0f);
	}

	void OnObjectDropLoot (Vector2 vel) {
		// Scale is current width over initial width times the adjustment; width 3, initial width 2
		// and adjustment 1 give 1.5.
		VFX particle = ParticleFactory.CreateParticle(_vfx, _obj.ObjectCenter, (_obj.ObjWidth / _obj.ObjWidthInit) * _scaleAdjust);
		// The particle prefab needs a VelocityAdd component.
		particle.GetComponent<VelocityAdd>().SetVelocity(vel);
	}
}
