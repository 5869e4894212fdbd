/*
 * Turns the enemy's transform container to face its horizontal direction, with a slightly
 * randomised tilt, whenever DirX changes. OnDirXChange records the start rotation and computes the
 * target. It then either snaps, when _rotateTime is 0 or less, or arms a timed turn. With
 * _waitForVelocity set, FixedUpdate holds the turn until the x-velocity agrees with DirX, then
 * starts the timer and slerps. RotateComplete snaps to the target and disables the component until
 * the next change.
 */
using UnityEngine;

public class BE_RotateFaceTowardsDir : HitableBehaviour
{
	public Vector3 _offset = new Vector3(0f, 0f, -0.66f);
    public float _offsetMaxOffset = 0.25f;
    public bool _waitForVelocity    = true;
	public float _rotateTime        = 1f;
    public EaseType _easeType       = EaseType.EaseOut;

    Quaternion _targetRot, _startRot;
    Transform _transform;
    TimeDelayPlayer _tdRotate;
    bool _readyToTurn;
	Abstract_Enemy _enemy;


    void FixedUpdate()
    {
        if (_readyToTurn)
        {
            float per = EaseFunctions.EaseQuad(_tdRotate.g_timer, _tdRotate.g_initTime, _easeType);
            _transform.rotation = Quaternion.Slerp(_startRot, _targetRot, per);
        }
        else
        {
            // The turn begins only once the body actually moves the way DirX points, so the enemy
            // does not turn before its reversal takes hold.
            if (_enemy.DirX > 0 && _enemy.RigidBody.velocity.x > 0f || _enemy.DirX < 0 && _enemy.RigidBody.velocity.x < 0f)
            {
                _tdRotate.StartDelay(_rotateTime);
                _readyToTurn = true;
            }
        }
    }


    // INIT ---

	protected override void Init(HitableBehaviourRoot holder)
	{
		_enemy = holder.Enemy;
        _transform = _enemy.TransformContainer;
        _tdRotate = TimerManager.AddTimerCallBack<TimeDelayPlayer>(RotateComplete, gameObject);
		holder.OnDirXChange += OnDirXChange;
	}

	protected override void BehaviourDestroy(HitableBehaviourRoot holder)
	{
        holder.OnDirXChange -= OnDirXChange;
	}

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
			OnDirXChange(_enemy.DirX);
        else
            _tdRotate.StopDelay();

        // With no rotate time, the snap has already happened and FixedUpdate is left off.
        if (_rotateTime <= 0f)
            enabled = false;
    }
	
    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        // On unfreeze, the turn is restarted from the current rotation, and only if the enemy is
        // no longer frozen; it does not resume from where it stopped.
        if (frozen)
            _tdRotate.StopDelay();
        else if (!_enemy.IsFrozen)
            OnDirXChange(_enemy.DirX);
    }
	
	// EVENTS ----

	void OnDirXChange(int dir)
	{
        _startRot = _transform.rotation;
        // The look vector is (dir,0,0) plus _offset scaled by a random factor in 1 ±
        // _offsetMaxOffset. For example, dir 1 with offset (0,0,-0.66) and factor 1.1 gives
        // (1,0,-0.726).
        _targetRot = Quaternion.LookRotation(new Vector3((float)dir, 0f, 0f) + _offset * (1 + Random.Range(-_offsetMaxOffset, _offsetMaxOffset)), Vector3.up);
        
        if (_rotateTime > 0f)
		{
			_tdRotate.StopDelay();
            // Without the velocity wait, the timer starts here; otherwise FixedUpdate starts it
            // later.
            _readyToTurn = !_waitForVelocity;
			if (_readyToTurn)
				_tdRotate.StartDelay(_rotateTime);
			enabled = true;
		}
		else
		{
            RotateComplete();
		}
	}

    void RotateComplete()
    {
        _transform.rotation = _targetRot;
		enabled = false;
    }
}
