using UnityEngine;

/// <summary>
/// Launches all child debris one timer tick after enable rather than inside OnEnable itself.
/// </summary>
public class FlyingDebrisHolder : MonoBehaviour
{
	FlyingDebris[] _flyingDebris;
	TimeDelay _td;
    public Vector3 _launchForce = Vector3.zero;
    public bool _localScaleReset = true;

    private void Awake()
    {
		_flyingDebris = GetComponentsInChildren<FlyingDebris>();
		_td = TimerManager.AddTimerCallBack<TimeDelay>( TDComplete, gameObject );
    }

	private void OnEnable()
	{
		_td.StartDelay( 0 );
	}

	void TDComplete()
    {
		for( int i = 0; i < _flyingDebris.Length; i++ )
		{
			// Reactivates each piece that ended its life and resets it to the holder's origin, so
			// reused debris shows again from the same place.
			_flyingDebris[i].gameObject.SetActive( true );
			_flyingDebris[i].ResetTransform();
			_flyingDebris[i].Launch( transform.rotation * _launchForce );
		}
    }
}
