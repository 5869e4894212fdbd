/*
 * Spins a drop in world space while it moves. It stays disabled until the drop is released, then
 * uses the drop's velocity as the rotation rate. Each bounce sets the spin about Z to minus the
 * horizontal velocity times 100.
 */
using UnityEngine;

public class DropFollowVelocity : MonoBehaviour {

	const float START_SPIN_FORCE = 500f;
	const float VELOCITY_AMPLIFY = 100f;
	Transform transform;
	Vector3 _v;

	public Drop _d;

	void Awake () {
		_d.OnDropBounce += OnDropBounce;
		_d.OnDropReleased += OnDropReleased;
		transform = base.transform;
		enabled = false;
	}
	void OnDestroy()
	{
		_d.OnDropBounce -= OnDropBounce;
		_d.OnDropReleased -= OnDropReleased;
	}

	void OnDropReleased()
	{
		enabled = true;		
		_v = _d.Velocity;
	}

	void OnDropBounce(Vector2 velocity)
	{
		_v = new Vector3(0f, 0f, -_d.Velocity.x * VELOCITY_AMPLIFY);
		// Stops spinning once the squared speed falls below 0.02, that is, a speed under about
		// 0.14.
		if(_d.Velocity.sqrMagnitude < 0.02f)			
			enabled = false;		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(_v * GameDelta.g_playerDTime, Space.World);
	}
}
