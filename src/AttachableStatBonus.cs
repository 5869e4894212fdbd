/*
 * On each spell spawn, gives the user a stat bonus equal to a base amount plus an optional bonus
 * stat. The bonus is skipped when the sum is zero or less, and nothing here removes it later.
 */
using UnityEngine;

[RequireComponent(typeof(Spell))]
public class AttachableStatBonus : MonoBehaviour 
{
    public int _id = -1;
    public int _amnt = 1;
    public StatType _stat;
    public StatType _statAddBonus;
    Spell _spell;
    PlayerBehaviour _player;

    void Awake()
    {
        _spell = GetComponent<Spell>();
        _spell.OnSpellSpawned += OnAttached;
    }

    void OnDestroy()
    {
        _spell.OnSpellSpawned -= OnAttached;
    }

    void OnAttached(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attribute)
    {
        _player = user;
        int amnt = _amnt;
        if (_statAddBonus != StatType.None)
        {
            amnt += attribute.GetStat(_statAddBonus).Value;
        }
        if (amnt > 0)
        {
            _player.AddStatBonus(_stat, amnt, _id);
            _player.AddHealth(0);
        }
    }
}
