/*
 * Eases the transform from a start position to a target position, in local or world space
 * depending on _localSpace. MoveToTarget stores both ends, starts the timer and enables Update,
 * which lerps along an ease-in-out curve. The timer callback turns Update off and snaps the
 * transform to the target. Init also runs from MoveToTarget if transform is still unset, as when
 * it is called before Awake.
 */
using UnityEngine;

public class TweenMoveToTarget : MonoBehaviour {
	public float _moveTime = 0.5f;
	public bool _localSpace;
	
	private TimeDelayPlayer _tdMove;
	private Vector3 _target;
	private Vector3 _startPos;
	private Transform transform;

	private void Awake() {
		enabled = false;
		Init();
	}

	//-------------------
	// MonoBehaviour
	//-------------------
	private void Update() {
		if (_localSpace) {
			transform.localPosition = Vector3.Lerp(_startPos, _target, EaseFunctions.EaseQuad(_tdMove.g_timer, _tdMove.g_initTime, EaseType.EaseInOut));
		} else {
			transform.position = Vector3.Lerp(_startPos, _target, EaseFunctions.EaseQuad(_tdMove.g_timer, _tdMove.g_initTime, EaseType.EaseInOut));
		}
	}

	//-------------------
	// Public 
	//-------------------
	private void Init() {
		transform = GetComponent<Transform>();
		_tdMove = TimerManager.AddTimerCallBack<TimeDelayPlayer>( delegate() {
			enabled = false;
			if (_localSpace) {
				transform.localPosition = _target;
			} else {
				// The snap covers the last frame, where the eased value may stop short of 1.
				transform.position = _target;
			}
		}, gameObject );
	}
	
	/// <summary>
	/// A tween that is still running overwrites this position on the next Update.
	/// </summary>
	public void ResetPosition() {
		if (_localSpace) {
			transform.localPosition = _startPos;
		} else {
			transform.position = _startPos;
		}
	}
	
	public void MoveToTarget(Vector3 target, Vector3 startPos) {
		if (transform == null) {
			Init();
		}

		// Identical ends skip the tween unless one is already running; in that case the tween is
		// restarted, so the old target is not reached.
		if(target != startPos || _tdMove.g_isRunning) {
			_tdMove.StartDelay(_moveTime);
		
			_startPos = startPos;
			_target = target;

			enabled = true;
		}
	}

	public void MoveToTarget(Vector3 target) {
		MoveToTarget(target, _localSpace ? transform.localPosition : transform.position);
	}
}
