/*
 * Moves the view horizontally to follow the player once the view is unlocked. The static
 * UnlockPlayerView and LockPlayerView flip a shared flag and raise PlayerViewLocked, and each
 * instance responds by enabling LateUpdate. After a lock, the view keeps easing toward its last
 * target until a TIME_LOCK_COMPLETE delay disables it. While unlocked, LockDirection decides
 * whether the view may only advance right, only advance left, or track freely, offset by a
 * fraction of the camera width.
 */
using UnityEngine;

public class PlayerView : MonoBehaviour {
	public static event System.Action<bool> PlayerViewLocked;
	private static LockDirection _lockDir = LockDirection.Right;
	private static bool _viewLocked = true;
	private static float _lockOffset;
	private const int TIME_LOCK_COMPLETE = 2;
	private const float LOCK_PERCENT_DEFAULT = 0.2f;
	public float _lerpSpeed = 0.075f;
	private Transform transform;
	private PlayerBehaviour _target;
	private Vector3 _initPos;
	private Vector3 _savedLockPos;
	private TimeDelayPlayer _tdLockComplete;

	void Awake(){
		_tdLockComplete = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TimeDelayLockComplete, gameObject);
		transform = base.transform;
		_initPos = transform.position;
		_savedLockPos = _initPos;
		PlayerBehaviour.OnPlayerInstanceSet += OnPlayerInstanceSet;
		PlayerViewLocked += OnViewLocked;
		enabled = false;
		// The static flag is reset so that each new view starts locked.
		_viewLocked = true;
	}

	void OnDestroy(){
		PlayerBehaviour.OnPlayerInstanceSet -= OnPlayerInstanceSet;
		PlayerViewLocked -= OnViewLocked;
	}
	
	void LateUpdate (){
		if(!_viewLocked){
			switch(_lockDir){
				case LockDirection.Right:
					// Locked to the right, the target only advances while the player isn't moving
					// left, and only when it lies ahead of the view, so the view never scrolls
					// back.
					if(_target.playerController.g_hAxis >= 0){
						float x = _target.TransformContainer.position.x + _lockOffset;
						if(transform.position.x < x){
							_savedLockPos = new Vector3(x, _initPos.y, _initPos.z);
						}
					}
				break;
				case LockDirection.Left:
					if(_target.playerController.g_hAxis <= 0){
						float x = _target.TransformContainer.position.x + _lockOffset;
						if(transform.position.x > x){
							_savedLockPos = new Vector3(x, _initPos.y, _initPos.z);
						}
					}
				break;
				case LockDirection.None:
					_savedLockPos = new Vector3(_target.TransformContainer.position.x + _lockOffset, _initPos.y, _initPos.z);
				break;
			}
		}
		// The factor applies per frame and is not scaled by time. For example, 0.075 closes 7.5%
		// of the remaining gap each frame.
		transform.position = Vector3.Lerp(transform.position, _savedLockPos, _lerpSpeed);
	}

	private void OnViewLocked(bool locked){
		// Lock changes are ignored until a player instance exists.
		if(_target != null){
			if(locked){
				_tdLockComplete.StartDelay(TIME_LOCK_COMPLETE);
			}else{
				_tdLockComplete.StopDelay();
				enabled = true;
			}
		}
	}
	
	private void OnPlayerInstanceSet(){
		_target = PlayerBehaviour.Instance;
		enabled = true;
	}

	private void TimeDelayLockComplete(){
		enabled = false;
	}

	public static bool ViewLocked{
		get { return _viewLocked; }
	}

	public static void UnlockPlayerView(LockDirection lockSide = LockDirection.Right, float percent = LOCK_PERCENT_DEFAULT){
		_lockDir = lockSide;
        // A percent outside (−1, 1) falls back to 0.2. The result is then scaled by Width, so 0.2
        // with a width of 8 gives an offset of 1.6.
        if(percent <= -1f || percent >= 1f) {
            _lockOffset = LOCK_PERCENT_DEFAULT;
        } else {
		    _lockOffset = percent;
        }
		_lockOffset *= GameCamera.Instance.Width;
		// The event is raised only on an actual change of state.
		if(_viewLocked){
			_viewLocked = false;
			if(PlayerViewLocked != null){
				PlayerViewLocked(false);
			}
		}
	}

	public static void LockPlayerView(){
		if(!_viewLocked){
			_viewLocked = true;
			if(PlayerViewLocked != null){
				PlayerViewLocked(true);
			}
		}
	}
}
