/*
 * Adds one to the exit count at repeated random intervals. On enable, the timer starts at once if
 * the enemy has already appeared or need not be visible. Otherwise it waits for the first-visible
 * event. Each tick counts and, unless the exit has happened, re-arms with a new random time.
 * Freezing pauses the timer, and unfreezing resumes it with the saved duration.
 */
using UnityEngine;
using CustomMidevik;

public class BE_S_Timer : HitableBehaviour_Exit
{
    public MinMaxFloatValue _timer;

    TimeDelayPlayer _td;
    bool _tdWasRunning;
    float _savedTime;

    // INIT ---

    protected override void Init(HitableBehaviourRoot hb)
    {
        base.Init(hb);
        
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(OnTick, gameObject);
    }

    protected override void OnEnableBehaviour(bool en)
    {
        base.OnEnableBehaviour(en);

        if (en)
        {            
            Enemy.HitObjCheckVisible.OnFirstBecameVisible += OnObjBecameVisible;
            
            // When the enemy must be visible and has not yet appeared, the timer waits for
            // OnObjBecameVisible.
            if (Enemy.HasAppearedOnce || !EnemyMustBeVisible)
            {
                _savedTime = _timer.RandomValue;
                _td.StartDelay(_savedTime);
                _tdWasRunning = true;
            }
        }
        else
        {
            _tdWasRunning = false;

            Enemy.HitObjCheckVisible.OnFirstBecameVisible -= OnObjBecameVisible;
            _td.StopDelay();
        }
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        if (_tdWasRunning)
        {
            if (frozen)
            {
                _td.StopDelay();
            }
            else
            {
                _td.ResumeDelay(_savedTime);
            }
        }
    }

    // REPEATING -----

    void OnTick()
    {
        IncreaseCount();
        // Stops re-arming once enough counts have caused the exit.
        if (!HasExited)
        {
            _tdWasRunning = true;
            _savedTime = _timer.RandomValue;
            _td.StartDelay(_savedTime);
        }
    }

    void OnObjBecameVisible()
    {
        // Avoids restarting a timer that was already started on enable.
        if (!_td.g_isRunning)
        {
            _tdWasRunning = true;
            _savedTime = _timer.RandomValue;
            _td.StartDelay(_savedTime);
        }
    }
}
