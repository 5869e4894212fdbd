/*
 * Applies one timed status effect to a Hitable_Obj and raises events for the effect components on
 * the same object. StartAffect scales the duration, enforces shield and stacking rules, registers
 * with the target's status list and starts the timer. The timer, or the target's destruction,
 * calls Complete. Complete unregisters, raises OnCompleteAffect and usually deactivates the
 * object.
 */
using UnityEngine;
using System;

public class StatusAffector : MonoBehaviour
{
    public StatusEffect _statusEffect;
    public float _duration = 10f;
    public Color _statusColor = Color.white;
    public bool _canStack = true;
    /// <summary>
    /// Cleared in Awake when a StatusAffectVFX is present, so Complete leaves the object active.
    /// </summary>
    private bool _deactivateOnComplete = true;

    public event Action<bool> OnCompleteAffect;
    public event Action<Hitable_Obj, StatBonus> OnTargetAffect;
    public event Action OnRefreshStatus;


    private TimeDelayPlayer _totalDelay;

    private Hitable_Obj _target;
    private bool _hasTarget;
    private bool _cancelled;

    private float _lastDuration;


    public bool WasCancelled
    {
        get { return _cancelled; }
    }

    public float CurrentDuration
    {
        get { return _lastDuration; }
    }

    public float InitDuration
    {
        get { return _duration; }
    }

    public bool IsActive
    {
        get { return _hasTarget && _cancelled == false; }
    }

    public Color StatusColor
    {
        get { return _statusColor; }
    }

    public StatusEffect StatusEffect
    {
        get { return _statusEffect; }
    }


    void Awake()
    {
        _totalDelay = TimerManager.AddTimerCallBack(
          delegate
          {
              Complete();
          },
          this.gameObject);
        
        if (GetComponent<StatusAffectVFX>() != null)
        {
            _deactivateOnComplete = false;
        }
    }

    void OnDestroy()
    {
        if (_hasTarget)
        {
            _hasTarget = false;
            _target.OnObjectDestroyed -= Complete;
        }
    }

    public void StartAffect(Hitable_Obj target, StatBonus stats)
    {
        // Scaled by the target: a 10s effect on a target with 0.5 status percent lasts 5s. Zero or
        // less, or a bubble shield, means no effect and the object deactivates.
        float duration = _duration * target.StatusAffectPercent;
        if (duration > 0 == true && target.HasBubbleShield == false)
        {
            // A non-stacking effect that is already active is refreshed on the target instead, and
            // this instance deactivates.
            if (_canStack == true || target.Status.CheckStatusActive(_statusEffect) == false)
            {
                _target = target;
                // Completes early if the target is destroyed; the handler is removed again in
                // Complete.
                _target.OnObjectDestroyed += Complete;
                _cancelled = false;
                _hasTarget = true;
                _lastDuration = duration;
                _target.Status.Affect(this);

                _totalDelay.StartDelay(_lastDuration);
                if (OnTargetAffect != null) OnTargetAffect(_target, stats);
            }
            else
            {
                target.Status.Refresh(_statusEffect);
                gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void Refresh()
    {
        // Restarts the timer with the full last duration, not the time remaining.
        _totalDelay.StartDelay(_lastDuration);
        if (OnRefreshStatus != null) OnRefreshStatus();
    }

    public void CancelAffect()
    {
        // Stops the timer and marks the affect as cancelled, without calling Complete.
        _totalDelay.StopDelay();
        _cancelled = true;
    }

    public void Complete()
    {
        // The flag lets Complete run only once per affect, whether the timer or the target's
        // destruction calls it.
        if (_hasTarget == true)
        {
            _target.Status.StopAffect(this);

            _hasTarget = false;
            _target.OnObjectDestroyed -= Complete;
            _totalDelay.StopDelay();
            // The argument is true when no instance of this effect is left active on the target,
            // checked after this one has stopped.
            if (OnCompleteAffect != null) OnCompleteAffect(_target.Status.CheckStatusActive(_statusEffect) == false);

            if (_deactivateOnComplete)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
