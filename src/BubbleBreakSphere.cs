/*
 * Fades the object's material from its starting color to full transparency over the length of its
 * animation clip, then deactivates the object. Each enable resets the color and restarts the
 * timer. Update lerps toward transparent by the timer's percent-complete value.
 */
using UnityEngine;

public class BubbleBreakSphere : MonoBehaviour
{
	private float _length;
	private Material _mat;
	private Color _initColor;
	private Color _targetColor;
    private TimeDelayPlayer _tDelay;

    private void Awake()
    {
		// Reading .material gives this renderer its own material instance, so the fade leaves
		// other objects using the shared material untouched.
		_mat       = GetComponent<Renderer>().material;
		_initColor = _mat.color;
		_targetColor = new Color( _mat.color.r, _mat.color.g, _mat.color.b, 0f );
		_length    = GetComponent<Animation>().clip.length;
		_tDelay    = TimerManager.AddTimerCallBack<TimeDelayPlayer>( () => { gameObject.SetActive( false ); }, gameObject );
    }
	
	private void OnEnable()
	{
		_mat.color = _initColor;
		_tDelay.StartDelay( _length );
	}

    private void Update()
    {
        _mat.color = Color.Lerp( _initColor, _targetColor, _tDelay.g_percentComplete );
    }
}
