/*
 * Attaches a pooled particle effect to a hitable object from reset until it is disabled. The
 * effect is sized by the object's width. Each LateUpdate moves it to the follow target through a
 * method chosen in Awake, either at the exact position or shifted back along Z by the object's
 * width.
 */
using UnityEngine;

public class VFXHitableFollow : MonoBehaviour {
	private delegate void UpdateVFXPos();
	
	public Hitable_Obj _target;
	public Transform _followTarget;
	public VFX _vfx;
	public bool _scaleWithParent = true;
	public bool _offsetWidth = true;
	
	private VFX _vfxChild;
	private Transform _vfxTransform;
	private bool _vfcActive;
	
	private UpdateVFXPos _Update;
	
	void Awake () {
		// Disabled until CreateVFX runs, so LateUpdate never reads a missing transform.
		enabled = false;
		_target.OnObjectReset += CreateVFX;
		_target.OnObjectDisabled += DetachVFX;
		
		_Update = _offsetWidth ? new UpdateVFXPos(UpdateOffset) : new UpdateVFXPos(UpdateExact);
		
		if(_followTarget == null) {
			_followTarget = _target.TransformContainer;
		}
	}
	
	void OnDestroy() {
		_target.OnObjectReset -= CreateVFX;
		_target.OnObjectDisabled -= DetachVFX;
	}
	
	void CreateVFX() {
		float scale = 1f;
		if(_scaleWithParent) {
			scale = _target.ObjWidth;
		}
		
		_vfxChild = ParticleFactory.CreateParticle(_vfx, _followTarget.position, scale);
		
		_vfxTransform = _vfxChild.Transform_;
		_vfcActive = true;
		enabled = true;
	}
	
	void LateUpdate() {
		_Update();
	}
	
	void UpdateExact() {
		_vfxTransform.position = _followTarget.position;
	}
	
	void UpdateOffset() {
		// Reads ObjWidth every frame, so the Z offset follows width changes; width 2 puts the
		// effect at z − 2.
		_vfxTransform.position = _followTarget.position - new Vector3(0f, 0f, _target.ObjWidth);
	}
	
	void DetachVFX(Hitable_Obj obj) {
		// Guards against a second disable stopping a newer effect or a missing one.
		if(_vfcActive) {
			_vfcActive = false;
			enabled = false;
			_vfxChild.StopEmission();
		}
	}
}
