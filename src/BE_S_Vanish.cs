/*
 * Fades the enemy toward transparent or back to opaque over a random time, then starts
 * _invisibleState or _visibleState. On enable, the current alpha decides the direction. When
 * fading out, colliders are turned off unless the player's GhostSpotter stat is nonzero. Update
 * interpolates the alpha by the timer's eased progress, and VanishComplete applies the final alpha
 * and switches state. A reset restores full opacity and colliders. GhostSpotter changes toggle the
 * colliders while the target is transparent.
 */
using UnityEngine;
using CustomMidevik;

public class BE_S_Vanish : HitableBehaviour
{
	public HitableBehaviourState _visibleState, _invisibleState;
	public float _targetAlpha        = 0.1f;
    public MinMaxFloatValue _timer;

    TimeDelayPlayer _td;
    HitableObjHitVFX _objVfx;
	Hitable_Obj _obj;
    Collider2D[] _colliders;
    float _startAlpha = 1f, _newTarget = 1f;

    // INIT ----

    protected override void Init(HitableBehaviourRoot hb)
    {
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(VanishComplete, gameObject);
        _obj = hb.Enemy;
        _objVfx = hb.Enemy.GetComponent<HitableObjHitVFX>();
        _colliders = hb.Enemy.GetComponentsInChildren<Collider2D>();
		hb.Enemy.OnObjectReset += OnObjReset;
        StatBonus.AddStatChangeListener(StatType.GhostSpotter, OnGhostSpotter);
    }

	protected override void BehaviourDestroy(HitableBehaviourRoot hb)
	{
        hb.Enemy.OnObjectReset -= OnObjReset;
        StatBonus.RemoveStatChangeListener(StatType.GhostSpotter, OnGhostSpotter);
    }

	protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            _startAlpha = _objVfx.Alpha;
            // Any alpha below 1 counts as vanished, so this run fades back in.
            if (_startAlpha < 1f)
            {
                _newTarget = 1f;
                ActivateColliders(true);
            }
            else
            {
                _newTarget = _targetAlpha;
                // Without GhostSpotter the vanished enemy cannot be hit; with it, its colliders
                // stay on.
                if (UserData.TotalAttributes.GetStat(StatType.GhostSpotter).Value == 0)
				{
					ActivateColliders(false);
				}
            }
            _newTarget = _startAlpha < 1f ? 1f : _targetAlpha;
            _td.StartDelay(_timer.RandomValue);
            _objVfx.StartAlpha(true);
        }
        else if (_obj.g_isAlive)
        {
            // If disabled mid-fade while alive, jump straight to the end alpha.
            _objVfx.SetAlpha(_newTarget);
        }
    }

    // UPDATE ---

    void Update()
    {
        _objVfx.SetAlpha(Mathf.Lerp(_startAlpha, _newTarget, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseInOut)));
    }

    void OnObjReset()
    {
        _newTarget = 1f;
        ActivateColliders(true);
        _objVfx.StartAlpha(false);
        _objVfx.SetAlpha(_newTarget);
    }

    void OnGhostSpotter(int value, int id)
    {
        // Only a transparent target is affected, because a visible enemy keeps its colliders.
        if (_newTarget < 1f)
		{
			ActivateColliders(value > 0);
		}
    }

    void ActivateColliders(bool activate)
    {
        for (int i = 0; i < _colliders.Length; i++)
        {
            _colliders[i].enabled = activate;
        }
    }

    void VanishComplete()
    {
		// The alpha mode is ended only when fully opaque.
		if (_newTarget >= 1f)
			_objVfx.StartAlpha(false);
        _objVfx.SetAlpha(_newTarget);
		if (_newTarget < 1f)
			Manager.StartBehaviour(_invisibleState);
		else
			Manager.StartBehaviour(_visibleState);
	}
}
