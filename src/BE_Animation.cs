/*
 * Sets one Animator parameter on the enemy when the behaviour is enabled, either at once or after
 * _delay seconds. It can also set a second value when the behaviour is disabled. Values pass
 * through the shared static EnemyAnimatorValues fields, written just before _enemy.PlayAnimation
 * is called with the parameter hash and type. A pending delay pauses while the object is frozen
 * and resumes when it thaws, and _tdRunning tracks whether one is pending.
 */
using UnityEngine;
using CustomMidevik;

public class BE_Animation : HitableBehaviour
{
	public string _animation = "Anim";

	public AnimatorControllerParameterType _type;
	public float _delay;
    [Header("Enable Values")]
	public bool _boolValue;
	public float _numValue;

	[Header("Disable Values")]
	public bool _setValuesOnDisable;
	public bool _boolValueDisable;
	public float _numValueDisable;

	int _anim;
	TimeDelay _td;
	Abstract_Enemy _enemy;
	/// <summary>
	/// True only between starting the delay and its callback or a disable, so freeze handling
	/// touches only a pending timer.
	/// </summary>
	bool _tdRunning;

	protected override void Init (HitableBehaviourRoot holder)
	{
		_anim = Animator.StringToHash(_animation);
		_enemy = holder.Enemy;

		// The timer exists only when _delay is positive, and later uses of _td sit behind the same
		// test or behind _tdRunning.
		if (_delay > 0f)
			_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => {
				PlayAnimation();
				// Clearing the flag after firing keeps a later freeze or thaw from restarting a
				// timer that has already finished.
				_tdRunning = false;}
                , gameObject);
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder){}

	protected override void OnEnableBehaviour (bool en)
	{
		base.OnEnableBehaviour(en);

		if (en)
		{
            if (_delay > 0f)
            {
                _tdRunning = true;
                _td.StartDelay(_delay);
            }
            else
                PlayAnimation();
		}
        else
        {
            // Without _setValuesOnDisable, disabling sends nothing to the Animator and the enable
            // value stays in place.
            if (_setValuesOnDisable)
            {
                switch (_type)
                {
                    case AnimatorControllerParameterType.Bool:
                        EnemyAnimatorValues._boolValue = _boolValueDisable;
                        break;
                    case AnimatorControllerParameterType.Float:
                        EnemyAnimatorValues._floatValue = _numValueDisable;
                        break;
                    case AnimatorControllerParameterType.Int:
                        // Int parameters take the float truncated, so 2.7 becomes 2.
                        EnemyAnimatorValues._intValue = (int)_numValueDisable;
                        break;
                    // For Trigger and other types no value is written, but PlayAnimation is still
                    // called with the hash.
                    default:
                        break;
                }

                _enemy.PlayAnimation(_anim, _type);
            }

            // Stopping the pending delay keeps a disable during the wait from playing the
            // animation afterwards.
            if (_delay > 0f)
            {
                _tdRunning = false;
                _td.StopDelay();
            }
        }
	}

	protected override void OnObjFrozen (bool frozen)
	{
		base.OnObjFrozen(frozen);

		// Only a pending delay reacts: freezing stops it and thawing resumes it with _delay.
		if (_tdRunning)
		{
			if (frozen)
				_td.StopDelay();
			else
				_td.ResumeDelay(_delay);
		}
	}

	void PlayAnimation()
	{
		switch (_type)
		{
		case AnimatorControllerParameterType.Bool:
			EnemyAnimatorValues._boolValue = _boolValue;
			break;
		case AnimatorControllerParameterType.Float:
			EnemyAnimatorValues._floatValue = _numValue;
			break;
		case AnimatorControllerParameterType.Int:
			EnemyAnimatorValues._intValue = (int)_numValue;
			break;
		default:
			break;
		}
		
		_enemy.PlayAnimation(_anim, _type);
	}
}
