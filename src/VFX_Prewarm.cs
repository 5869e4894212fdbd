/*
 * Fast-forwards a particle system by one full duration whenever its VFX raises the prewarm event,
 * so it starts looking mid-play.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class VFX_Prewarm : MonoBehaviour {
	public VFX _vfx;

	private ParticleSystem _pController;
	private float _duration;

	void Awake () {
		_pController = GetComponent<ParticleSystem>();
		_vfx.OnPreWarmEvent += ParticleWarm;
	
		ParticleSystem.MainModule MainModule = _pController.main;
		// Read once here, so later changes to the main module's duration are not used.
		_duration = MainModule.duration;
	}
	
	void OnDestroy () {
		_vfx.OnPreWarmEvent -= ParticleWarm;
	}

	void ParticleWarm() {
		// Simulate advances the system by the given seconds.
		_pController.Simulate(_duration);
	}
}
