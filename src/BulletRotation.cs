/*
 * Rotates the bullet every frame according to the chosen mode: facing along its velocity, or
 * spinning at a constant per-axis rate.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletRotation : MonoBehaviour {
	public enum RotationType{AlignForward,Random,ConstantForce};

	public RotationType _rotationType;
	public float _randomForce = 20f;
	public Vector3 _constantForce;

	private Vector3 _force;

	private Bullet _bullet;

	private Transform transform;

	void Awake(){
		transform = base.transform;
		_bullet = GetComponent<Bullet>();
	}

	void Update () {
		switch(_rotationType){
		case RotationType.AlignForward:
			transform.rotation = Quaternion.LookRotation(_bullet.g_velocity);
			break;
		case RotationType.ConstantForce:
			// The angles are scaled by the player delta time and multiplied onto the current
			// rotation, so the spin accumulates over frames.
			transform.rotation *= Quaternion.Euler(_constantForce * GameDelta.g_playerDTime);
			break;
		case RotationType.Random:
			break;
		}
	}
}
