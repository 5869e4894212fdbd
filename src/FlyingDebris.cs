/*
 * Moves a debris piece by hand under simulated gravity with a random spin after Launch, and
 * deactivates it when its life timer ends.
 */
using UnityEngine;
using CustomMidevik;

public class FlyingDebris : MonoBehaviour
{
	public float _dropSpeed = 20f;
	public float _life = 4f;
	public Vector3 _launchAdd = Vector3.zero;
	public MinMaxFloatValue _randomRotation;
	TimeDelayPlayer _tdLife;
	Vector3 _velocity;
	Vector3 _rotationForce;
	/// <summary>
	/// Hides the inherited transform with a copy cached in Awake.
	/// </summary>
	Transform transform;

	public float Life{ get{ return _life; } }

	private void Awake()
	{
		transform = base.transform;
		_tdLife = TimerManager.AddTimerCallBack<TimeDelayPlayer>( delegate() { gameObject.SetActive( false ); }, gameObject );
	}

	public void ResetTransform()
	{
		transform.localPosition = Vector3.zero; transform.localEulerAngles = Vector3.zero;
	}

	public void Launch( Vector3 v )
	{
		_rotationForce = new Vector3( _randomRotation.RandomValue, _randomRotation.RandomValue, _randomRotation.RandomValue );
		// The extra launch vector is rotated into the piece's current facing before it is added.
		_velocity = v + ( transform.rotation * _launchAdd );
		_tdLife.StartDelay( _life );
	}

	void Update()
	{
		// Applies gravity of _dropSpeed per second squared, timed by the player delta.
		_velocity.y -= _dropSpeed * GameDelta.g_playerDTime;
		transform.position += _velocity * GameDelta.g_playerDTime;
		transform.rotation *= Quaternion.Euler( _rotationForce * GameDelta.g_playerDTime );
	}
}
