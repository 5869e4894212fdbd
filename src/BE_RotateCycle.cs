/*
 * Rotates the enemy's transform container by a fixed euler offset over a random duration each time
 * the behaviour is enabled, in either local or world space. Enabling records the current angles as
 * the start and adds the offset to get the target. Update interpolates between them by the timer's
 * eased progress, and completion snaps to the target. Disabling stops the timer and can optionally
 * snap. Freezing pauses the timer, and unfreezing resumes it with the stored duration.
 */
using UnityEngine;
using CustomMidevik;

public class BE_RotateCycle : HitableBehaviour
{
	public Space _space 				= Space.Self;
	public MinMaxFloatValue _timer;
	public Vector3 _rotationOffset;
	public bool _setRotationOnDisable 	= true;
	public EaseType _easyType           = EaseType.EaseInOut;

    TimeDelayPlayer _td;
    bool _tdWasRunning;
    float _tdTimer;
    Transform _transform;
    Hitable_Obj _obj;
    Vector3 _initRotation, _targetRot;

    

    // INIT ----

    protected override void Init(HitableBehaviourRoot holder)
    {
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(RotationComplete, gameObject);
        _transform = holder.Enemy.TransformContainer;
        _obj = holder.Enemy;
    }

    protected override void BehaviourDestroy(HitableBehaviourRoot holder) { }

    protected override void OnEnableBehaviour(bool en)
	{
        base.OnEnableBehaviour(en);

        if (en)
        {
            if (_space == Space.Self)
                _initRotation = _transform.localEulerAngles;
            else
                _initRotation = _transform.eulerAngles;
                
            // Start (0,90,0) plus an offset of (0,180,0) gives (0,270,0). Vector3.Lerp blends each
            // angle separately, so the turn passes through the in-between euler values rather than
            // taking the shortest arc.
            _targetRot = _initRotation + _rotationOffset;

            _tdTimer = _timer.RandomValue;
			_td.StartDelay(_tdTimer);
            _tdWasRunning = true;
        }
        else
        {
            _td.StopDelay();

			// Snap to the target only while the object is alive, so a dead object keeps its pose.
			if (_setRotationOnDisable && _obj.g_isAlive)
				RotationComplete();
        }
	}

	protected override void OnObjFrozen(bool frozen)
	{
        base.OnObjFrozen(frozen);

        // Freezing only touches the timer once a rotation has been started.
        if (_tdWasRunning)
        {
            if (frozen)
                _td.StopDelay();
            else
                _td.ResumeDelay(_tdTimer);
        }
	}

	// UPDATE ----

	void Update()
    {
        // Runs every frame while the component is enabled, reading the timer's progress.
        if (_space == Space.Self)
            _transform.localEulerAngles = Vector3.Lerp(_initRotation, _targetRot, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, _easyType));
        else
            _transform.eulerAngles = Vector3.Lerp(_initRotation, _targetRot, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, _easyType));
	}

	void RotationComplete()
    {
        if (_space == Space.Self)
            _transform.localEulerAngles = _targetRot;
        else
            _transform.eulerAngles = _targetRot;
	}
}
