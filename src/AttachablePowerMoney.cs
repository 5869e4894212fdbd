/*
 * Grants a damage bonus that grows with the player's cash. On attach it reads the cash step from
 * the bonus stats and listens for cash changes. Whenever the number of whole steps changes, it
 * passes the change to the damage attribute. Disabling the object drops the listener and resets
 * the step count.
 */
using UnityEngine;

[RequireComponent(typeof(AttachableSpell))]
public class AttachablePowerMoney : MonoBehaviour
{
    StatBonus _bonusStats;
    int _prevMultiplier = 0;
    bool _hasBonusStats = false;
    int _dmgOnCash = 0;
    public int _dmgBonus = 1;


    void Awake()
    {
        GetComponent<AttachableSpell>().OnSpellAttached += OnAttached;
    }

    void OnDestroy()
    {
        GetComponent<AttachableSpell>().OnSpellAttached -= OnAttached;
    }

    void OnDisable()
    {
        if (_hasBonusStats)
        {
            _prevMultiplier = 0;
            UserData.OnCashUpdated -= OnCashUpdated;
            _hasBonusStats = false;
        }
    }

    void OnAttached(PlayerBehaviour target, Spell spell, StatBonus bonus)
    {
        // Unsubscribing first keeps a second attach from registering the cash handler twice.
        if (_hasBonusStats)
        {
            UserData.OnCashUpdated -= OnCashUpdated;
        }
        _dmgOnCash = bonus.GetStat(StatType.PowerMoneyAmnt).Value;
        _hasBonusStats = true;
        _bonusStats = bonus;

        UserData.OnCashUpdated += OnCashUpdated;
        OnCashUpdated();
    }

    void OnCashUpdated()
    {
        // With a step of 100 and 350 cash, mult is 3. If the previous count was 1, the difference
        // passed is 2, and falling cash gives a negative difference.
        int mult = Mathf.FloorToInt(UserData.Cash / _dmgOnCash);
        int difference = mult - _prevMultiplier;
        if (difference != 0)
        {
            _bonusStats.AddItemAttribute(StatType.Damage, _dmgBonus, difference);
            _prevMultiplier = mult;
        }
    }
}
