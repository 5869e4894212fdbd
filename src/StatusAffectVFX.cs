/*
 * Attaches a particle effect to whatever the StatusAffector affects and keeps it in front of that
 * target. OnTargetAffect spawns the VFX at the target's center and enables Update to follow it.
 * OnComplete stops emission and waits for the VFX's own completion event before disabling Update
 * and deactivating this object.
 */
using UnityEngine;

[RequireComponent(typeof(StatusAffector))]
public class StatusAffectVFX : MonoBehaviour {
	public VFX _vfx;
	public bool _scaleWithHost = true;

	private VFX _vfxChild;
	private Hitable_Obj _target;
	private bool _emitting;
	private float _distance;
	
	//-------------------
	// MonoBehaviour
	//-------------------
	private void Awake() {
		StatusAffector sa = GetComponent<StatusAffector>();
		sa.OnTargetAffect += OnTargetAffect;
		sa.OnCompleteAffect += OnComplete;

		enabled = false;
	}
	private void OnDestroy() {
		StatusAffector sa = GetComponent<StatusAffector>();
		sa.OnTargetAffect -= OnTargetAffect;
		sa.OnCompleteAffect -= OnComplete;
	}

	//-------------------
	// Logic
	//-------------------
	private void Update() {
		// update pos with target
		_vfxChild.Transform_.position =  _target.ObjectCenter + new Vector3(0, 0, -_distance);
	}

	private void OnTargetAffect(Hitable_Obj obj, StatBonus stats) {
		// The target width serves as both the negative-z offset used in Update and, halved, as the
		// spawn scale; a width of 2 gives scale 1 and an offset of -2.
		_distance = obj.ObjWidth;
		_vfxChild = ParticleFactory.CreateParticle( _vfx, 
													obj.ObjectCenter, 
													_scaleWithHost ? _distance/2 : 1 );
		_target = obj;
		_emitting = true;
		enabled = true;
	}

	private void OnComplete(bool complete) {
		// The flag keeps a repeated OnComplete from subscribing StopUpdate a second time.
		if (_emitting) {
			_vfxChild.StopEmission();
			_vfxChild.OnVFXComplete += StopUpdate;
			
			_emitting = false;
		}
	}

	private void StopUpdate() {
		_vfxChild.OnVFXComplete -= StopUpdate;
		enabled = false;
		gameObject.SetActive(false);
	}
}
