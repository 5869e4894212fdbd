/*
 * Each time the object is enabled it gets a random horizontal and vertical velocity from the
 * min/max ranges; every frame it then moves by that velocity, adds _velocityAdd, and damps x and
 * y.
 */
using UnityEngine;

public class VelocitySpringOnEnable : MonoBehaviour {
	public Vector2 _dampen = Vector2.one;
	public Vector3 _velocityAdd;
	public Vector2 _minMaxHorizontal;
	public Vector2 _minMaxVectical;
	
	private Vector3 _velocity;
	private Transform transform;

	private void Awake() {
		transform = GetComponent<Transform>();
	}

	private void OnEnable() {
		_velocity.x = Random.Range( _minMaxHorizontal.x, _minMaxHorizontal.y );
		_velocity.y = Random.Range( _minMaxVectical.x, _minMaxVectical.y );
	}
	
	private void Update() {
		transform.position += _velocity*GameDelta.g_playerDTime;
		_velocity += _velocityAdd;
		// Damping is applied per frame, not per second; an x factor of 0.9 removes a tenth of the
		// x velocity each frame, while z is never damped.
		_velocity.x *= _dampen.x;
		_velocity.y *= _dampen.y;
	}
}
