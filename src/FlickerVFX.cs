/*
 * Blinks the child renderers that were enabled at Awake, toggling them every 0.09 seconds while
 * flickering. Stopping, or disabling the object, turns them back on.
 */
using UnityEngine;

public class FlickerVFX : MonoBehaviour
{
	const float FLICKER_SPEED = .09f;
	TimeDelayPlayer _tdFlicker;
	Renderer[] _renderers;
	bool _isFlickering;
	bool _flickered;

	void Awake()
	{
		Renderer[] all = GetComponentsInChildren<Renderer>();
		_tdFlicker = TimerManager.AddTimerCallBack<TimeDelayPlayer>( Flicker, gameObject );

		// Counts first to size the array exactly, then fills it, so renderers that were disabled
		// at Awake are never toggled.
		int enabledCount = 0;
		for( int i = 0; i < all.Length; i++ )
		{
			if( all[i].enabled )
				enabledCount++;
		}

		_renderers = new Renderer[enabledCount];
		int index = 0;
		for( int i = 0; i < all.Length; i++ )
		{
			if( all[i].enabled )
			{
				_renderers[index] = all[i];
				index++;
			}
		}
	}

	void OnDisable()
	{
		StopFlicker();
	}

	public void StartFlicker()
	{
		if( !_isFlickering )
		{
			_isFlickering = true;
			// The first step hides the renderers; each timer tick then flips them.
			EnableRenderers( false );
			_tdFlicker.StartDelay( FLICKER_SPEED );
		}
	}

	public void StopFlicker()
	{
		if( _isFlickering )
		{
			EnableRenderers( true );
			_tdFlicker.StopDelay();
			_isFlickering = false;
		}
	}

	void Flicker()
	{
		if( _isFlickering )
		{
			EnableRenderers( _flickered );
			_tdFlicker.StartDelay( FLICKER_SPEED );
		}
	}

	void EnableRenderers( bool enable )
	{
		for( int i = 0; i < _renderers.Length; i++ )
		{
			_renderers[i].enabled = enable;
		}
		// Records the hidden state, so the next Flicker call shows the renderers again, and the
		// one after hides them.
		_flickered = !enable;
	}
}
