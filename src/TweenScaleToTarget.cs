/*
 * Scales the local scale linearly from a start to a target over _scaleTime and raises
 * OnTweenComplete when it is done. ScaleToTarget stores both ends, starts the timer and enables
 * Update. The timer callback disables Update, sets the exact target scale and fires the event.
 * Init is repeated if ScaleToTarget runs before Awake.
 */
using UnityEngine;

public class TweenScaleToTarget : MonoBehaviour {
	public float _scaleTime = 0.5f;
	
	private TimeDelayPlayer _tdScale;
	private Vector3 _targetScale;
	private Vector3 _startScale;
	private Transform transform;

	public event System.Action OnTweenComplete;

	private void Awake() {
		Init();
	}
	private void OnDisable() {
		enabled = false;
	}

	//-------------------
	// MonoBehaviour
	//-------------------
	private void Update() {
		// The lerp is linear rather than eased, so at 25% the scale is a quarter of the way to the
		// target.
		transform.localScale = Vector3.Lerp( _startScale, 
										     _targetScale,
											 _tdScale.g_percentComplete );
	}

	//-------------------
	// Public 
	//-------------------
	private void Init() {
		transform = GetComponent<Transform>();
		_tdScale = TimerManager.AddTimerCallBack<TimeDelayPlayer>( delegate() {
			enabled = false;
			transform.localScale = _targetScale;
			if (OnTweenComplete != null) {
				OnTweenComplete();
			}
		}, gameObject );

		enabled = false;
	}
	
	public void ScaleToTarget(Vector3 target, Vector3 startScale) {
		if (transform == null) {
			Init();
		}

		// An unchanged scale does nothing unless a tween is running; in that case the tween
		// restarts toward the new target, so the stale target is not applied on completion.
		if(target != startScale || _tdScale.g_isRunning) {
			_tdScale.StartDelay(_scaleTime);
		
			_startScale = startScale;
			_targetScale = target;
			
			enabled = true;
		}
	}

	public void ScaleToTarget(Vector3 target) {
		ScaleToTarget(target, transform.localScale);
	}
}
