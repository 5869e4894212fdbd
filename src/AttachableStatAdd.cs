/*
 * Adds a flat stat bonus to the spawning player for the spell's lifetime. On spawn it sums a base
 * amount with an optional bonus stat, applies the total under an id and broadcasts a description.
 * On completion it subtracts the same total unless that is switched off. Extra members format the
 * value per stack for info displays.
 */
using UnityEngine;

[RequireComponent(typeof(Spell))]
public class AttachableStatAdd : MonoBehaviour 
{
    public bool _displayPopup = true;
    public bool _showStats = true;
    public StatType _stat;
    public int _id;
    public string _add = "+";
    public int _amnt = 1;
    public int _divisor;
    public string _unit = string.Empty;
    public StatType _statAddBonus;
    Spell _spell;
    string _completeDesc;
    int _bonus;
    PlayerBehaviour _player;
    bool _subtractOnComplete = true;

    void Awake()
    {
        _spell = GetComponent<Spell>();
        _spell.OnSpellSpawned += OnAttached;
        _spell.OnSpellRefresh += OnSpellRefresh;
        _spell.OnSpellComplete += OnComplete;
    }

    void OnDestroy()
    {
        _spell.OnSpellSpawned -= OnAttached;
        _spell.OnSpellRefresh -= OnSpellRefresh;
        _spell.OnSpellComplete -= OnComplete;
    }

    void OnSpellRefresh()
    {
        if (_displayPopup)
        {
            string desc;
            if (_showStats)
            {
                // A positive divisor shows a fraction. With _amnt 3, _bonus 1 and divisor 2 the
                // text is " +2" followed by the unit; with divisor 0 it shows the whole 4.
                desc = string.Format(" {0}{1}{2}", _add, _divisor > 0 ? (float)TotalStatAmnt / _divisor : TotalStatAmnt, _unit);
            }
            else
            {
                desc = string.Empty;
            }
            Messenger<Spell, string>.Broadcast(Messages.SPELL_DESCRIPTION, _spell, desc);
        }
    }

    void OnAttached(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attribute)
    {
        _player = user;
        if (_statAddBonus != StatType.None)
        {
            // _bonus is kept from the spawn, so OnComplete subtracts exactly what was added here.
            _bonus = attribute.GetStat(_statAddBonus).Value;
        }
        _player.AddStatBonus(_stat, TotalStatAmnt, _id);
        OnSpellRefresh();
    }

    void OnComplete()
    {
        if (_subtractOnComplete)
        {
            _player.AddStatBonus(_stat, -TotalStatAmnt, _id);
        }
    }

    int TotalStatAmnt
    {
        get { return _amnt + _bonus; }
    }

    public string GetExtraInfoStats(StatBonus bonus)
    {
        // Read into a local, so the _bonus that OnComplete subtracts stays as attached.
        int total = _amnt;
        if (_statAddBonus != StatType.None)
        {
            total += bonus.GetStat(_statAddBonus).Value;
        }
        return string.Format(" {0}{1}{2}", _add, _divisor > 0 ? (float)total / _divisor : total, _unit);
    }

    public string InfoTotalStacks
    {
        // Multiplies the value per stack by the spell's stack count, so 2 per stack with 3 stacks
        // shows " +6".
        get { return string.Format(" {0}{1}{2}", _add, (_divisor > 0 ? (float)TotalStatAmnt / _divisor : TotalStatAmnt)*_spell.StackCount, _unit); }
    }

    public bool ShowStats
    {
        get { return _showStats; }
    }

    public bool SubtractOnKill
    {
        // Set this to false to leave the bonus on the player after the spell completes.
        set { _subtractOnComplete = value; }
    }
}
