/*
 * Drives a 2D physics debris piece. Spawn places and scales it at a transform, then throws it with
 * a random impulse and torque. FixedUpdate adds a constant mass-scaled force and an optional spin
 * about Y. A pause event freezes the body, and resuming restores its kinematic state and velocity.
 */
using UnityEngine;
using CustomMidevik;

public class FreeFallDebris : MonoBehaviour
{
	private static readonly Vector2 V_ZERO = new Vector2( 0, 0 );
	public Vector2 _force;
    public Rigidbody2D _rigidbody;
    public MinMaxFloatValue _minMaxVX;
    public MinMaxFloatValue _minMaxVY;
	public float _spinForce;
	public bool _stopOnCollision = true;
	float _spin;
	bool _canSpin;
	Transform _transform;
	Vector3 _initScale;

	Vector2 _savedVelocity;
	bool _savedKinematic;

	public Rigidbody2D RigidbodyDebris { get { return _rigidbody; } }
	public Transform TransformDebris { get { return _transform; } }

    private void Awake()
	{
		_transform = GetComponent<Transform>();
		_initScale = _transform.localScale;
		GameDelta.OnPaused += OnGamePaused;
	}

	/// <summary>
	/// When _stopOnCollision is set, any collision ends the spin.
	/// </summary>
	private void OnCollisionEnter2D( Collision2D coll )
	{
		if( _stopOnCollision )
		{
			_canSpin = false;
		}
	}

	void OnDestroy()
	{
		GameDelta.OnPaused -= OnGamePaused;
	}

	void OnGamePaused( bool paused )
    {
		if( paused )
        {
			enabled = false;
			// State is saved first, because the body is then made still and kinematic.
			_savedVelocity = _rigidbody.velocity;
			_savedKinematic = _rigidbody.isKinematic;
			_rigidbody.velocity = V_ZERO;
			_rigidbody.isKinematic = true;
			_rigidbody.freezeRotation = true;
        }
        else
        {
			enabled = true;
			_rigidbody.freezeRotation = false;
			_rigidbody.isKinematic = _savedKinematic;

			// Velocity is restored only for bodies that were not kinematic before the pause.
			if( !_savedKinematic )
			{
				_rigidbody.velocity = _savedVelocity;
			}
        }
    }
    
    private void FixedUpdate()
	{
		// Scaling by mass makes _force act as an acceleration, the same for any mass.
		_rigidbody.AddForce( _force * _rigidbody.mass );

		if( _canSpin )
			_transform.Rotate( 0, _spin, 0, Space.Self );
	}

	public void Spawn( Transform spawnPos, Vector2 force, float scale )
	{
		_savedVelocity = V_ZERO;
		_rigidbody.velocity = _savedVelocity;
		_canSpin = true;
		_spin = Random.Range( -_spinForce, _spinForce );

		// Mass scaling makes the impulse give the same velocity change for any mass.
		force *= _rigidbody.mass;
		float vx = _minMaxVX.RandomValue;
		float vy = _minMaxVY.RandomValue;
		
		_transform.position = spawnPos.position;
		_transform.rotation = spawnPos.rotation;
		_transform.localScale = _initScale * scale;
		_rigidbody.constraints = RigidbodyConstraints2D.None;
		_rigidbody.AddForce( new Vector2( force.x * vx, force.y * vy ), ForceMode2D.Impulse );
		// Torque uses the horizontal force times the vertical factor.
		_rigidbody.AddTorque( force.x * vy, ForceMode2D.Impulse );
	}
}
