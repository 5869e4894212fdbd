using UnityEngine;

/// <summary>
/// After _startDelay, fades the material alpha to 0 over _disappearTime, then hides the renderer.
/// </summary>
public class MaterialColorTween : MonoBehaviour {
	public float _startDelay;
	public float _disappearTime;

	private TimeDelayPlayer _tDelayDisappear;
	private TimeDelayPlayer _tDelayStart;

	private Renderer _renderer;
	private float _initAlpha;

	private void Awake(){
		_renderer = GetComponent<Renderer>();

		_initAlpha = _renderer.material.color.a;

		_tDelayDisappear = TimerManager.AddTimerCallBack<TimeDelayPlayer>(()=>{
			_renderer.enabled = false;

			enabled = false;
		},gameObject);

		_tDelayStart = TimerManager.AddTimerCallBack<TimeDelayPlayer>(()=>{
			_tDelayDisappear.StartDelay(_disappearTime);

			enabled = true;
		},gameObject);

		// Update stays off until the start delay completes, so the alpha holds its initial value
		// until then. Disabling here skips the first OnEnable, so the start delay begins here.
		enabled = false;
		_tDelayStart.StartDelay(_startDelay);
	}

	private void OnEnable(){
		// Enabled by the start delay itself while the fade runs: the delay must not start again.
		if (!_tDelayDisappear.g_isRunning)
			_tDelayStart.StartDelay(_startDelay);
	}

	private void Update(){
		Color c = _renderer.material.color;
		// Linear fade: with initial alpha 0.8 at 25% done, alpha is 0.6.
		_renderer.material.color = new Color(c.r,c.g,c.b, _initAlpha - _initAlpha * _tDelayDisappear.g_percentComplete);
	}
}
