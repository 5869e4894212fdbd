/*
 * Adds one to the exit count for each shot the enemy's gun reports while this behaviour is
 * enabled. The count is taken in a zero-length timer callback rather than inside the gun's event.
 */
using UnityEngine;

public class BE_S_ExitAfterShotsFired : HitableBehaviour_Exit
{
    Gun_Abstract _gun;
    TimeDelay _tdWaitForFrame;

	protected override void Init(HitableBehaviourRoot hb)
	{
		base.Init(hb);

        _gun = hb.Enemy.Gun;
        _gun.OnShotFired += OnShotFired;
        _tdWaitForFrame = TimerManager.AddTimerCallBack<TimeDelay>(OnShotFiredComplete, gameObject);
	}
	
	protected override void BehaviourDestroy(HitableBehaviourRoot hb)
	{
		base.BehaviourDestroy(hb);

        _gun.OnShotFired -= OnShotFired;
	}

    protected override void OnEnableBehaviour(bool en)
    {
        base.OnEnableBehaviour(en);

        // Cancels a pending count when the behaviour is disabled.
        if (!en)
            _tdWaitForFrame.StopDelay();
    }
	
    void OnShotFired(int shots)
    {
        // Shots fired while the behaviour is disabled are not counted.
        if (IsEnabled)
            _tdWaitForFrame.StartDelay(0f);
    }

    void OnShotFiredComplete()
    {
        IncreaseCount();
    }
}
