/*
 * Keeps the enemy's container aimed at the player. For _lerpTime after enabling, and for half that
 * after each unfreeze, FixedUpdate slerps toward the aim. Once the timer fires, its callback
 * clears _tdRunning, and the rotation then snaps to the aim on every step.
 */
using UnityEngine;

public class BE_RotateTowardsPlayer : HitableBehaviour
{
    public float _lerpTime = 2f;
    
    public float _lookDownPercent = 1f;

    Transform _transform, _target;
    TimeDelayPlayer _td;
    bool _tdRunning;
    float _lookAtHeight;

    // INIT ----

    protected override void Init(HitableBehaviourRoot holder)
    {
        _transform  = holder.Enemy.TransformContainer;
        _td         = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => { _tdRunning = false; }, gameObject);
    }

	protected override void BehaviourDestroy(HitableBehaviourRoot holder) { }
	
    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            _target         = PlayerBehaviour.Instance.transform;
            _tdRunning      = true;
            // The look height is fixed when enabled: a y of 4 with _lookDownPercent 0.5 aims from
            // height 2.
            _lookAtHeight   = _transform.position.y * _lookDownPercent;
            _td.StartDelay(_lerpTime);
        }
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        if (frozen)
        {
            _td.StopDelay();
        }
        else
        {
            _tdRunning = true;
            _td.StartDelay(_lerpTime * 0.5f);
        }
    }

    // FIXED UPDATE -----

	void FixedUpdate()
	{
        // The aim is taken from a point at z = 10 rather than from the enemy's own depth.
        Quaternion rot = Quaternion.LookRotation(_target.position - new Vector3(_transform.position.x, _lookAtHeight, 10f), Vector3.up);
        // The slerp starts from the current rotation on every step, so the eased fraction
        // compounds and the approach is faster than the curve alone.
        if (_tdRunning)
			_transform.rotation = Quaternion.Slerp(_transform.rotation, rot, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseInOut));
        else
			_transform.rotation = rot;
	}
}
