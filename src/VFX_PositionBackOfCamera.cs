/*
 * On each VFX scale event, moves this object to the camera's far clip plane plus an offset along
 * Z, keeping its X and Y.
 */
using UnityEngine;

public class VFX_PositionBackOfCamera : MonoBehaviour {
	public VFX _vfx;
	public float _offset;
	
	private Transform t;
	
	void Awake () {
		t = GetComponent<Transform>();
		_vfx.OnScale += OnScale;
	}
	
	void OnDestroy () {
		_vfx.OnScale -= OnScale;
	}

	void OnScale(float scale) {
		t.position = new Vector3(t.position.x, t.position.y, GameCamera.Instance.FarClipPlane + _offset);
	}
}
