/*
 * Eases the enemy's transform container toward the fixed direction _lookDir over _rotateTime. The
 * target is computed once in Init. Enabling records the start rotation and starts the timer.
 * Update slerps by eased progress, and RotateComplete snaps, marks the turn complete and disables
 * the component. _tdComplete keeps freezing from pausing or resuming a turn that has finished or
 * been disabled.
 */
using UnityEngine;

public class BE_RotateFaceTowardsVector : HitableBehaviour
{
	public float _rotateTime 	    = 1f;
	public Vector3 _lookDir;
    public EaseType _easeType       = EaseType.EaseOut;

    Quaternion _targetRot, _startRot;
    Transform _transform;
    TimeDelayPlayer _tdRotate;
    bool _tdComplete;

    void Update()
    {
        float per = EaseFunctions.EaseQuad(_tdRotate.g_timer, _tdRotate.g_initTime, _easeType);
        _transform.rotation = Quaternion.Slerp(_startRot, _targetRot, per);
    }
    
    // INIT ---

    protected override void Init(HitableBehaviourRoot holder)
    {
        _transform = holder.Enemy.TransformContainer;
        _tdRotate = TimerManager.AddTimerCallBack<TimeDelayPlayer>(RotateComplete, gameObject);
        // The target is computed only here, so changing _lookDir afterwards has no effect.
        _targetRot = Quaternion.LookRotation(_lookDir, Vector3.up);
    }

	protected override void BehaviourDestroy(HitableBehaviourRoot holder) { }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            _tdComplete = false;
            _startRot = _transform.rotation;
            _tdRotate.StartDelay(_rotateTime);
        }
        else
        {
            _tdComplete = true;
            _tdRotate.StopDelay();
        }
		
		// With no duration to ease over, Update is switched off.
		if (_rotateTime <= 0f)
			enabled = false;
    }
	
    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        // Skip freeze handling once the turn is done or the behaviour is disabled.
        if (!_tdComplete)
        {
            if (frozen)
                _tdRotate.StopDelay();
            else
                _tdRotate.ResumeDelay(_rotateTime);
        }			
    }
	
	// REPEATING -----
	
    void RotateComplete()
    {
        _tdComplete = true;
        _transform.rotation = _targetRot;
        enabled = false;
    }
}
