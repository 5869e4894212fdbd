/*
 * Keeps a pooled particle effect attached to a bullet. When the bullet spawns, the effect is
 * created at the follow transform, scaled to the bullet's diameter and aimed along its velocity.
 * It is then repositioned (and optionally rotated) each LateUpdate through a delegate built in
 * Awake. On disposal, or after _clearStartTime when set, emission stops and the component disables
 * itself.
 */
using UnityEngine;

public class VFXBulletFollow : MonoBehaviour {
	public bool _updateRotation;
	public Bullet _bulletParent;
	public Transform _followTransform;
	public bool _scaleWithParent = true;
	public bool _offsetBulletWidth = false;
	public VFX _vfx;
	public float _clearStartTime;

	private VFX _vfxChild;
	private Transform _vfxTransform;
	private bool _vfcActive;
	private TimeDelayPlayer _tdClearEarly;
	private Vector3 _offset;

	private System.Action OnUpdateBullet;

	public void Init(int count) {
		// Pre-pools count instances of the effect.
		GameObjectFactory.ForceInitPooledObjects(_vfx.gameObject, count);
	}

	// Use this for initialization
	void Awake () {
		OnUpdateBullet += UpdatePos;

		if(_updateRotation) {
			OnUpdateBullet += UpdateRotation;
		}

		if(_clearStartTime > 0) {
			// With a clear time set, the same method serves as both timer callback and dispose
			// handler.
			_tdClearEarly = TimerManager.AddTimerCallBack<TimeDelayPlayer>(DetachVFXClearEarly, gameObject);
			_bulletParent.OnBulletDisposed += DetachVFXClearEarly;
		} else {
			_bulletParent.OnBulletDisposed += DetachVFX;
		}

		// Stays disabled until a bullet spawns, so LateUpdate never runs without an effect to
		// move.
		enabled = false;
		_bulletParent.OnBulletSpawned += CreateVFX;
		if(_followTransform == null) {
			_followTransform = _bulletParent.transform;
		}
	}

	void OnDestroy() {
		OnUpdateBullet -= UpdatePos;

		if(_updateRotation) {
			OnUpdateBullet -= UpdateRotation;
		}

		if(_clearStartTime > 0) {
			_bulletParent.OnBulletDisposed -= DetachVFXClearEarly;
		} else {
			_bulletParent.OnBulletDisposed -= DetachVFX;
		}
		_bulletParent.OnBulletSpawned -= CreateVFX;
	}
	
	void CreateVFX() {
		float scale = 1f;
		if(_scaleWithParent) {
			// Radius doubled gives the diameter; a radius of 0.25 produces scale 0.5.
			scale = _bulletParent.g_bulletRadius * 2;
		}

		// Pushes the effect 2 × radius along negative Z; radius 0.25 gives z −0.5.
		_offset = _offsetBulletWidth ? new Vector3(0f, 0f, -2f * _bulletParent.g_bulletRadius) : Vector3.zero;

		// LookRotation is skipped for zero velocity because it has no direction to face.
		if(_bulletParent.g_velocity.sqrMagnitude > 0) {
			_vfxChild = ParticleFactory.CreateParticle(_vfx, _followTransform.position + _offset, scale, Quaternion.LookRotation(_bulletParent.g_velocity.normalized));
		} else {
			_vfxChild = ParticleFactory.CreateParticle(_vfx, _followTransform.position + _offset, scale);
		}

		_vfxTransform = _vfxChild.Transform_;
		_vfcActive = true;
		enabled = true;

		if(_clearStartTime > 0) {
			_tdClearEarly.StartDelay(_clearStartTime);
		}
	}

	void LateUpdate() {
		OnUpdateBullet();
	}

	void UpdatePos() {
		_vfxTransform.position = _followTransform.position + _offset;
	}

	void UpdateRotation() {
		if(_bulletParent.g_velocity.sqrMagnitude > 0) {
			_vfxTransform.rotation = Quaternion.LookRotation(_bulletParent.g_velocity.normalized);
		}
	}

	void DetachVFXClearEarly() {
		// The active flag makes detaching happen once, whether the timer or disposal comes first.
		if(_vfcActive) {
			_vfcActive = false;
			enabled = false;
			_vfxChild.StopEmission();
			// Stops the timer as well, so it does not fire after disposal.
			_tdClearEarly.StopDelay();
		}
	}
	
	void DetachVFX() {
		if(_vfcActive) {
			_vfcActive = false;
			enabled = false;
			_vfxChild.StopEmission();
		}
	}
}
