/*
 * Flies the enemy along an eased path from where it is to a point just past a screen edge, then
 * starts _exitState. Enabling picks the side, sets facing and starts a timer. FixedUpdate moves
 * the rigidbody by the timer's eased progress. The timer callback snaps the enemy onto the target
 * and switches state. Freezing stops the timer, and unfreezing resumes it with the full flight
 * duration.
 */
using UnityEngine;

public class BE_MoveFlyToSide : HitableBehaviour
{
    public bool _flyToNearestSide = true;

    public Vector2 _sideOffset;
    
    public float _flightDuration = 4f;
    
    public EaseType _easeType    = EaseType.EaseInOut;
    
    public HitableBehaviourState _exitState; 
	
	Vector2 _startPos, _target;
	TimeDelayPlayer _tdFlight;
	Abstract_Enemy _enemy;

	void FixedUpdate()
	{
        _enemy.RigidBody.MovePosition(Vector2.Lerp(_startPos, _target, EaseFunctions.EaseQuad(_tdFlight.g_timer, _tdFlight.g_initTime, _easeType)));
	}


    // INIT ----

    protected override void Init(HitableBehaviourRoot holder)
    {
		_enemy = holder.Enemy;
        _tdFlight = TimerManager.AddTimerCallBack<TimeDelayPlayer>(MovementComplete, gameObject);
    }

    protected override void BehaviourDestroy(HitableBehaviourRoot holder) { }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        if (frozen)
            _tdFlight.StopDelay();
        else
            _tdFlight.ResumeDelay(_flightDuration);
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            _startPos       = _enemy.RigidBody.position;
            // Position x above 0 means the right side is nearest (+1); when _flyToNearestSide is
            // false the sign flips to the far side.
            int dirx        = _enemy.RigidBody.position.x > 0 ? 1 : -1;
            if (!_flyToNearestSide)
                dirx *= -1;
            // With MaxX 8, _sideOffset.x 1 and dirx -1, targetX is -9, one unit beyond the left
            // edge.
            float targetX   = (GameCamera.Instance.MaxX + _sideOffset.x) * dirx;
            // The target height is _sideOffset.y itself, not an offset from the enemy's current
            // height.
            _target         = new Vector3(targetX, _sideOffset.y, transform.position.z);

			_enemy.DirY = 1;
			// Face toward the target so DirX agrees with the flight.
			_enemy.DirX = _enemy.RigidBody.position.x > targetX ? -1 : 1;
            _tdFlight.StartDelay(_flightDuration);
        }
        else
        {
            _tdFlight.StopDelay();
        }
    }

    void MovementComplete()
	{
		// After arriving, DirX is turned to point back toward x = 0.
		_enemy.DirX = _enemy.RigidBody.position.x > 0 ? -1 : 1;
        _enemy.RigidBody.position = _target;
		Manager.StartBehaviour(_exitState);
	}
}
