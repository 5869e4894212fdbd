/*
 * Forwards the drop's flicker event to a sibling FlickerVFX, starting or stopping its blinking.
 */
using UnityEngine;

public class FlickerVFXCoin : MonoBehaviour
{
	FlickerVFX _flicker;
	
	private void Awake()
	{
		_flicker = GetComponent<FlickerVFX>();
		GetComponent<Drop>().OnFlicker += OnFlicker;
	}
	
	private void OnDestroy()
	{
		GetComponent<Drop>().OnFlicker -= OnFlicker;
	}
	
	void OnFlicker( bool flicker )
	{
		if( flicker )
			_flicker.StartFlicker();
		else
			_flicker.StopFlicker();
	}
}
