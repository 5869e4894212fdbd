/*
 * Turns the object toward the bullet's velocity, snapping on enable and then easing by a fixed
 * fraction each LateUpdate. An Euler offset is added, mirrored for leftward travel.
 */
using UnityEngine;

public class RotateToBulletVelocity : MonoBehaviour {
	public Bullet _b;
	public Vector3 _offset;
	public float _lerpSpeed = .15f;

	private Transform transform;

	void Awake () {
		transform = base.transform;
	}

	void OnEnable(){
		if(_b.g_velocity.sqrMagnitude > 0){
			transform.rotation = Quaternion.LookRotation(_b.g_velocity);
		}
	}

	void LateUpdate () {
		if(_b.g_velocity.sqrMagnitude > 0){
			Quaternion newRot = Quaternion.LookRotation(_b.g_velocity);
			newRot *= Quaternion.Euler(_b.g_velocity.x > 0 ? _offset : -_offset);
			transform.rotation = Quaternion.Slerp(transform.rotation, newRot, _lerpSpeed);
		}
	}
}
