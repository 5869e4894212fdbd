/*
 * Pulses a sprite's alpha between bottom and top values with ease-in-out. Each half period, the
 * timer callback flips the direction and restarts the timer, so a full cycle takes _period.
 */
using UnityEngine;

public class FlickerSprite : MonoBehaviour
{
	public UISprite _sprite;
	public float _topAlpha = 1f;
	public float _bottomAlpha;
	public float _period = .5f;
	public bool _playOnAwake;
	
	TimeDelay _td;
	bool _increasing;
	
	void Awake ()
	{
		_td = TimerManager.AddTimerCallBack<TimeDelay>( OnDelayComplete, gameObject );
		
		// Without play on awake, the sprite is hidden and Update stays off until StartFlicker
		// runs.
		if( _playOnAwake )
			StartFlicker();
		else {
			_sprite.enabled = false;
			enabled = false;
		}
	}

	private void Update()
	{
		if( _increasing )
			_sprite.alpha = Mathf.Lerp( _bottomAlpha, _topAlpha, EaseFunctions.EaseQuad( _td.g_timer, _td.g_initTime, EaseType.EaseInOut ) );
		else
			_sprite.alpha = Mathf.Lerp( _topAlpha, _bottomAlpha, EaseFunctions.EaseQuad( _td.g_timer, _td.g_initTime, EaseType.EaseInOut ) );
	}
	
	void OnDelayComplete()
	{
		_increasing = !_increasing;
		_td.StartDelay( _period * .5f );
	}

	public void StartFlicker( bool increasing = true, float startPercent = 0 )
	{
		// Creates the timer if StartFlicker runs before Awake has.
		if( _td == null )
			_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>( OnDelayComplete, gameObject );
		enabled = true;
		_sprite.enabled = true;
		_increasing = increasing;
		_sprite.alpha = Mathf.Lerp( _bottomAlpha, _topAlpha, startPercent );
		// Shortens the first half to its remaining part. A startPercent of 0.5 with a period of
		// 0.5 gives 0.125 seconds.
		_td.StartDelay( _period * .5f * ( 1f-startPercent ) );
	}
	
	public void StopFlicker()
	{
		// Does nothing before a timer exists.
		if( _td != null )
		{
			_td.StopDelay();
			enabled = false;
			_sprite.enabled = false;
		}
	}

	public Color Col
	{
		set
		{
			_sprite.color = value;
		}
	}
}
