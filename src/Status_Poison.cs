/*
 * Deals periodic damage, or heals, for the length of the status. OnTargetAffect derives a per-tick
 * bonus from the caster's Damage stat and starts a repeating timer. Each tick hurts the living
 * target. On completion, a final tick is applied unless the affect was cancelled, and the timer
 * stops.
 */
using UnityEngine;
using System;
using CustomMidevik;

[RequireComponent(typeof(StatusAffector))]
public class Status_Poison : MonoBehaviour
{
    public int _damage = 50;
    public float _frequency = 2f;
    public PopTextType _popUpType = PopTextType.Poison;
    public AudioClipMidevik[] _audioTick;
    
    private int _bonusDamage;
    private TimeDelayPlayer _dotTicker;
    private Hitable_Obj _target;

    private StatusAffector _sA;

    void Awake()
    {
        _dotTicker = TimerManager.AddTimerCallBack(
            delegate
            {
                // A dead target skips the tick, and since Tick is what rearms the timer, ticking
                // stops there.
                if (_target.g_isAlive == true) Tick();
            },
            this.gameObject);

        _sA = GetComponent<StatusAffector>();

        _sA.OnTargetAffect += OnTargetAffect;
        _sA.OnCompleteAffect += OnComplete;
    }

    void OnDestroy()
    {
        _sA.OnTargetAffect -= OnTargetAffect;
        _sA.OnCompleteAffect -= OnComplete;
    }

    void OnTargetAffect(Hitable_Obj obj, StatBonus stats)
    {
        _target = obj;
        // Spreads the Damage stat over the unscaled duration, truncated: a stat of 30 over 10s
        // gives 3, so each tick deals 50 + 3 = 53.
        _bonusDamage = (int)(stats.GetStat(StatType.Damage).Value / _sA.InitDuration);

        // The timer runs only for positive tick damage. A zero or negative total acts only in the
        // final tick on completion.
        if (TickDamage > 0)
        {
            _dotTicker.StartDelay(_frequency);
        }
    }

    void OnComplete(bool complete)
    {
        // A cancelled affect gets no final tick.
        if (_sA.WasCancelled == false) Affect();
        _dotTicker.StopDelay();
    }

    void Affect()
    {
        if (_target.g_isAlive == true)
        {
            int dmg = TickDamage;
            if (dmg > 0)
            {
                _target.Damage(dmg, _popUpType);
                if (_audioTick.Length > 0)
                {
                    SoundManager.PlaySound(_audioTick[UnityEngine.Random.Range(0, _audioTick.Length)]);
                }
            }
            else
            {
                // Zero or negative tick damage heals by its absolute value, so -20 restores 20
                // health.
                _target.AddHealth(Mathf.Abs(dmg));
            }
        }
    }

    void Tick()
    {
        Affect();
        _dotTicker.StartDelay(_frequency);
    }

    int TickDamage
    {
        get { return _damage + _bonusDamage; }
    }
}
