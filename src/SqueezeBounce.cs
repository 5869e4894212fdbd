/*
 * Plays a squash and stretch on landing. A floor raycast event starts a timed squish, and the
 * timer callback steps through stretch and back to the initial scale. FixedUpdate eases between
 * start and target scale during each timer run. Every phase is reported to the enemy through Land,
 * and freezing the enemy pauses and resumes the timer.
 */
using UnityEngine;

public class SqueezeBounce : MonoBehaviour {
	const float MIN_DEATH_VEL_BOUNCE = -4.5f;

	public float _squishTime = 0.1f;
	public RaycastFloor _rayCastCheck;
	public Vector3 _maxSquishScale, _maxStrechScale;
	public float _stretchTime;

	/// <summary>
	/// Caches the Transform, hiding the inherited property.
	/// </summary>
	Transform transform;
	HitFloorStatus _status;
	TimeDelayPlayer _td;
	Vector3 _startScale;
    Vector3 _targetScale;
    Vector3 _initScale;
    bool _wasActive;

	void Awake() {
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
		transform = base.transform;
		_initScale = transform.localScale;
		_rayCastCheck.OnRayEnter += OnRayEnter;
		_rayCastCheck.Enemy.OnObjectFrozen += PauseBounce;
		_rayCastCheck.Enemy.OnObjectDestroyed += OnRaycastInit;
		enabled = false;
	}

    void OnDestroy() {
        _rayCastCheck.OnRayEnter -= OnRayEnter;
        _rayCastCheck.Enemy.OnObjectFrozen -= PauseBounce;
        _rayCastCheck.Enemy.OnObjectDestroyed -= OnRaycastInit;
    }

    void PauseBounce(bool pause) {
        // Acts only during a bounce. Resuming restarts the timer with the current phase's length:
        // squish for Enter, stretch otherwise.
        if (_wasActive) {
            if (pause) {
                _td.StopDelay();
                enabled = false;
            } else {
                _td.ResumeDelay(_status == HitFloorStatus.Enter ? _squishTime : _stretchTime);
                enabled = true;
            }
        }
    }

	void FixedUpdate () {
		transform.localScale = Vector3.Lerp(_startScale, _targetScale, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut));
	}

	void OnRayEnter() {
		_startScale = transform.localScale;
		// VelocityScale sets how far toward the maximum squish the target goes; 0.5 lands halfway
		// between the current and maximum scale.
		_targetScale = Vector3.Lerp(_startScale, _maxSquishScale, _rayCastCheck.VelocityScale);
		_status = HitFloorStatus.Enter;
		_rayCastCheck.Enemy.Land(_status);
		_td.StartDelay(_squishTime);
		enabled = true;
        _wasActive = true;
    }

	//Object was destroyed by other means
	void OnRaycastInit() {
		_td.StopDelay();
		_wasActive = false;
		enabled = false;
		transform.localScale = _initScale;
	}

	void TDComplete() {
		switch (_status) {
			case HitFloorStatus.Enter:
				_startScale = transform.localScale;
				_targetScale = Vector3.Lerp(_startScale, _maxStrechScale, _rayCastCheck.VelocityScale);
				_status = HitFloorStatus.Landed;
				_rayCastCheck.Enemy.Land(_status);
				_td.StartDelay(_stretchTime);
				break;
			case HitFloorStatus.Landed:			
				_rayCastCheck.CanEnable = true;//Check if can be re-enabled
				_startScale = transform.localScale;
				_targetScale = _initScale;
				_status = HitFloorStatus.Exit;
				_rayCastCheck.Enemy.Land(_status);
				_td.StartDelay(_stretchTime);
				break;
			case HitFloorStatus.Exit:
				// Snaps to the initial scale to clear any easing remainder, then stops updates
				// until the next landing.
				transform.localScale = _initScale;
				enabled = false;
                _wasActive = false;
				break;
		}
	}
}
