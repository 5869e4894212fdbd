/*
 * Keeps a ParticleSystem's force-over-lifetime x, y and z in proportion to the VFX scale. Awake
 * copies the module's values as the base, and each OnScale writes the base constantMin and
 * constantMax times the scale; a base of 2 at scale 0.5 becomes 1.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class VFX_ModuleForceOverLifetimeScale : MonoBehaviour
{
	public VFX _vfx;

	private ParticleSystem.MinMaxCurve[] _initValues;
	private ParticleSystem.MinMaxCurve[] _newValues;
	private ParticleSystem.ForceOverLifetimeModule _pModule;
	
	private void Awake()
	{
		_vfx.OnScale += OnScale;
		_pModule = GetComponent<ParticleSystem>().forceOverLifetime;

		_initValues = new ParticleSystem.MinMaxCurve[3] {_pModule.x, _pModule.y, _pModule.z};
		_newValues = new ParticleSystem.MinMaxCurve[3];
	}
	
	private void OnDestroy()
	{
		_vfx.OnScale -= OnScale;
	}
	

	private void OnScale( float scale ) {
		for ( int i = 0; i < 3; i++ ) {
			// The base values are never overwritten, so repeated scaling starts from the original
			// each time instead of compounding.
			_newValues[i].constantMin = _initValues[i].constantMin*scale;
			_newValues[i].constantMax = _initValues[i].constantMax*scale;
		}
		_pModule.x = _newValues[0];
		_pModule.y = _newValues[1];
		_pModule.z = _newValues[2];
	}
}
