/*
 * Fires a single bullet _delayFire seconds after enable, using a random custom bullet when any are
 * set. Freezing stops the delay, and unfreezing resumes it. _tdWasRunning gates both the resume
 * and the firing, and disabling clears it so a pending shot is not fired.
 */
using UnityEngine;

public class BE_ShootInstant : HitableBehaviour
{
	public float _delayFire	 	= 1f;
    public Bullet[] _customBullets;

    Gun_Abstract _gun;
    TimeDelay _tdFire;
    bool _tdWasRunning;

    // INIT ---
    
	protected override void Init(HitableBehaviourRoot holder)
	{
        _tdFire = TimerManager.AddTimerCallBack<TimeDelayPlayer>(DelayComplete, gameObject);
        _gun = holder.Enemy.Gun;
	}
	
	protected override void BehaviourDestroy(HitableBehaviourRoot holder) { }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            _tdFire.StartDelay(_delayFire);
            _tdWasRunning = true;
        }
        else
        {
            _tdFire.StopDelay();
            _tdWasRunning = false;
        }
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        if (_tdWasRunning)
        {
            if (frozen)
            {
                // Records whether the delay was still pending at freeze time; if it had already
                // run, unfreezing does not resume it.
                _tdWasRunning = _tdFire.g_isRunning;
                _tdFire.StopDelay();
            }
            else if (_tdWasRunning)
			{
                _tdFire.ResumeDelay(_delayFire);
            }
		}
    }
	
    // EVENTS ---

    void DelayComplete()
    {
        // Fires only if the behaviour has not been disabled since the delay started.
        if (_tdWasRunning)
        {
            if (_customBullets.Length > 0)
                _gun.FireBullet(_customBullets[Random.Range(0, _customBullets.Length)]);
            else
                _gun.FireBullet();
        }
    }
}
