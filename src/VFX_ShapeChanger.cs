/*
 * Sets the emitter shape of the listed particle systems each time the VFX scales. A shape passed
 * to SetShape applies only to the next scale. After that it falls back to _initShape, so SetShape
 * has to run before each scale that needs it.
 */
using UnityEngine;

public class VFX_ShapeChanger : MonoBehaviour {
	public VFX _vfx;
	public ParticleSystem[] _particleSytems;
	public ParticleSystemShapeType _initShape;

	/// <summary>
	/// A static scratch handle shared by all instances; writing through a Unity module struct
	/// changes the particle system it came from.
	/// </summary>
	private static ParticleSystem.ShapeModule ShapeModule;
	private ParticleSystemShapeType _shapeType;

	private bool _shapeSet;
	
	void Awake () {
		_vfx.OnScale += OnScale;
		_vfx.OnShape += SetShape;
	}
	
	void OnDestroy () {
		_vfx.OnScale -= OnScale;
		_vfx.OnShape -= SetShape;
	}

	void OnScale(float scale) {
		if(!_shapeSet) {
			_shapeType = _initShape;
		}

		for(int i = 0; i < _particleSytems.Length; i++) {
			ShapeModule = _particleSytems[i].shape;
			ShapeModule.shapeType = _shapeType;
		}

		// Clears the flag so the next scale uses the initial shape again.
		_shapeSet = false;
	}

	public void SetShape(ParticleSystemShapeType shape) {
		_shapeType = shape;
		_shapeSet = true;
	}
}
