/*
 * Runs a TrailRenderer through launch, shrink and hide phases on one timer. Launch waits a short
 * buffer and then restores the saved width and trail time. StartDecay enables Update to narrow the
 * start width to zero over the trail time plus the buffer, then sets time to -1 and deactivates
 * the object one buffer later. Pausing makes time infinite, and a level preload deactivates the
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class TrailRendererTimed : MonoBehaviour {
	private const float DELAY_BUFFER = 0.05f;
	private TimeDelayPlayer _td;
	private TrailRenderer _trail;
	private float _savedTrailTime;
	private float _savedWidth;
	private TrailState _state;
	
	private enum TrailState
	{
		Starting,
		Shrinking,
		Disabling,
	}

	
	private void Awake() {
		_trail = GetComponent<TrailRenderer>();
		// The trail time is read once here and reused after every launch and unpause.
		_savedTrailTime = _trail.time;

		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>( delegate() {
			switch ( _state ) {
				case TrailState.Starting:
					// Until this runs, time keeps the -1 left by OnDisable or an earlier decay.
					_trail.startWidth = _savedWidth;
					_trail.time = _savedTrailTime;
					break;
				case TrailState.Shrinking:
					_state = TrailState.Disabling;

					_trail.time = -1;
					_td.StartDelay(DELAY_BUFFER);
					enabled = false;
					break;
				case TrailState.Disabling:
					gameObject.SetActive(false);
					break;
				default:
					break;
			}
		}, gameObject );
		

		GameDelta.OnPaused += OnGamePaused;
		Messenger<Levels>.AddListener(Messages.LEVEL_PRELOAD, OnLevelLoad);
	}
	
	private void OnDestroy() {
		Messenger<Levels>.RemoveListener(Messages.LEVEL_PRELOAD, OnLevelLoad);
		GameDelta.OnPaused -= OnGamePaused;
	}
	
	private void OnLevelLoad(Levels level) {
		gameObject.SetActive(false);
	}
	
	private void OnDisable() {
		_trail.time = -1;
	}
	
	private void OnGamePaused(bool pause) {
		// Only active trails are touched, so an inactive one keeps -1 until its next launch.
		if (gameObject.activeSelf) {
			if (pause) {
				_trail.time = float.PositiveInfinity;
			} else {
				_trail.time = _savedTrailTime;
			}
		}
	}
	
	private void Update() {
		// For example, at 40% of the timer the width is 60% of the saved width.
		_trail.startWidth = _savedWidth * (1-_td.g_percentComplete);
	}
	
	public void Launch( float width ) {
		_state = TrailState.Starting;
		_savedWidth = width;
		_td.StartDelay(DELAY_BUFFER);
		// Update stays off while Starting so it cannot override the width restored when the buffer
		// ends.
		enabled = false;
	}
	
	public void StartDecay() {
		_state = TrailState.Shrinking;
		_td.StartDelay(_savedTrailTime + DELAY_BUFFER);
		enabled = true;
	}
}
