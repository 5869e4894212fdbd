/*
 * Holds one spell's lifecycle: stats-adjusted cooldown, stack limit and lifetime, raising events
 * that behaviour components react to. SpawnCustomDuration computes these from the caster's
 * StatBonus, raises OnSpellSpawned when stacking allows, then either starts the life timer or
 * finishes at once. Dispose is the single exit. It raises completion, runs a one-shot callback,
 * reports the cooldown to the caller and deactivates the object. Stack counts reset on disable,
 * and the stack bonus listener is tied to enable and disable.
 */
using System;
using UnityEngine;

/// <summary>
/// Script used for spell initialization
/// </summary>
public class Spell : MonoBehaviour
{
    public delegate void SpellEventPos(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes);

    public UIItemSort _uiItemSort = UIItemSort.Passive;
    public float _coolDown = 5f;
    public float _baseLife = 0;
    public int _maxStacks;
    public int _id = -1;
    public StatType _stackBonus;
    public StatType _lifeBonus;
    public UISpell _uIDisplay;
    public bool _incrementStacks = true;

    //spawn event
    public event SpellEventPos OnSpellSpawned;
    public event Action OnSpellRefresh;
    //delay event
    public event Action OnSpellComplete;
    //spell max stacks update
    public event Action OnSpellMaxStackUpdate;

    event Action<float> StartCoolDown;
    event Action OnCompleteCallback;
    /// <summary>
    /// Assignment replaces any earlier callback; Dispose clears it after one call.
    /// </summary>
    public Action CustomCompleteCallback
    {
        set { OnCompleteCallback = value; }
    }

    private int _stackCount;
    private float _life;
    private TimeDelayPlayer _tDelayLife;
    private int _newMaxStacks;
    private float _newCooldown;
    public UISpell UIDisplay
    {
        get { return _uIDisplay; }
    }

    public float Life
    {
        get { return _life; }
    }

    public float CoolDown
    {
        get { return _newCooldown; }
    }

    public int StackCount
    {
        get { return _stackCount; }
    }

    public int MaxStacksInit
    {
        get { return _maxStacks; }
    }

    public int MaxStacks
    {
        get { return _newMaxStacks; }
    }

    public bool HasMaxStacks
    {
        // True once this spell's stacks plus the active stack count Drop_Spell reports for this id
        // reach the limit; a limit of 0 or less is never full.
        get { return _newMaxStacks > 0 && !(_stackCount + Drop_Spell.ActiveStackCount(_id) < _newMaxStacks); }
    }

    public bool IsPermanent
    {
        // A base life of exactly 0 marks the spell permanent, and KillSpell then disposes it even
        // without a running timer.
        get { return _baseLife == 0; }
    }

    public int SpellID
    {
        get { return _id; }
    }

    void Awake()
    {
        _tDelayLife = TimerManager.AddTimerCallBack(Dispose, gameObject);

        if (_uIDisplay != null)
        {
            GameObjectFactory.InitPooledObjectsPersist(_uIDisplay.gameObject, 1);
        }
    }

    void OnEnable()
    {
        if (_stackBonus != StatType.None)
        {
            StatBonus.AddStatChangeListener(_stackBonus, OnStackBonusItem);
        }
    }

    void OnDisable()
    {
        if (_stackBonus != StatType.None)
        {
            StatBonus.RemoveStatChangeListener(_stackBonus, OnStackBonusItem);
        }

        _stackCount = 0;
    }

    public void Spawn(PlayerBehaviour user,
        Vector3 target,
        StatBonus attributes,
        Action<float> SpellLengthCB,
        Action<float> CooldownCB)
    {
        SpawnCustomDuration(user, target, attributes, SpellLengthCB, CooldownCB, _baseLife);
    }

    public void SpawnCustomDuration(PlayerBehaviour user,
        Vector3 target,
        StatBonus attributes,
        Action<float> SpellLengthCB,
        Action<float> CooldownCB,
        float duration)
    {
        StartCoolDown = CooldownCB;

        // Random.Range with ints gives 0 to 98, so a stat of 25 makes the cooldown zero on 25 of
        // 99 rolls.
        if (attributes.GetStat(StatType.InstantSpell).Value > UnityEngine.Random.Range(0, 99))
        {
            _newCooldown = 0;
        }
        else
        {
            // Stat units are hundredths of a percent: a stat of 5000 divides a 5s cooldown by 1.5,
            // giving about 3.33s.
            _newCooldown = _coolDown / (1 + attributes.GetStat(StatType.SpellCooldown).Value / 10000f);
        }

        // Reset to the base value before the bonus is applied, so bonuses never add up across
        // spawns.
        _newMaxStacks = _maxStacks;
        if (_stackBonus != StatType.None)
        {
            UpdateMaxStacks(attributes.GetStat(_stackBonus).Value);
        }

        _life = duration;
        if (_lifeBonus != StatType.None)
        {
            _life += attributes.GetStat(_lifeBonus).Value;
        }

        // True only when a positive stack limit exists and has not been reached.
        var refresh = _newMaxStacks > 0 && _stackCount < _newMaxStacks;

        if (OnSpellSpawned != null)
        {
            // With no subscriber, stacks do not change. Otherwise the first spawn always fires,
            // and later ones fire only while under the limit.
            if (_stackCount < 1 || refresh)
            {
                if (_incrementStacks)
                {
                    _stackCount++;
                }
                OnSpellSpawned(user, transform.position, target, attributes);
            }
        }

        // A positive life runs the timer, which calls Dispose when it ends. Zero or negative life
        // with a base cooldown finishes at once, so the cooldown starts now. With both zero, the
        // spell stays active.
        if (_life > 0)
        {
            _tDelayLife.StartDelay(_life);
            SpellLengthCB(_life);
        }
        else if (_coolDown > 0)
        {
            Dispose();
        }
    }

    void OnStackBonusItem(int bonus, int id)
    {
        UpdateMaxStacks(bonus);
    }

    /// <summary>
    /// Always recomputed from the base max, so a listener update of 2 on a base of 3 gives 5, not a
    /// running total.
    /// </summary>
    void UpdateMaxStacks(int stackBonus)
    {
        _newMaxStacks = _maxStacks + stackBonus;
        if (OnSpellMaxStackUpdate != null)
        {
            OnSpellMaxStackUpdate();
        }
    }

    public void RefreshSpell()
    {
        // Refresh is raised only for spells with no stack limit.
        if (_newMaxStacks == 0 && OnSpellRefresh != null)
        {
            OnSpellRefresh();
        }
    }

    public void KillSpell()
    {
        // Only acts while the life timer is running or the spell is permanent, so a spell that has
        // already finished is not disposed twice.
        if (_tDelayLife.g_isRunning || IsPermanent)
        {
            _stackCount = 0;
            _tDelayLife.StopDelay();
            Dispose();
        }
    }

    void Dispose()
    {
        if (OnSpellComplete != null)
        {
            OnSpellComplete();
        }

        if (OnCompleteCallback != null)
        {
            OnCompleteCallback();
            OnCompleteCallback = null;
        }

        if (StartCoolDown != null)
        {
            // Reports the cooldown computed at the last spawn, which may be 0 after an instant
            // roll.
            StartCoolDown(_newCooldown);
        }

        gameObject.SetActive(false);
    }
}
