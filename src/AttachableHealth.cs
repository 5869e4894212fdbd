/*
 * Heals the target once when the spell attaches. It adds bonus stats to a base amount, can
 * announce the amount and damage enemies, then clears status effects. A spell with zero max stacks
 * ends right afterwards.
 */
using UnityEngine;

[RequireComponent(typeof(AttachableSpell))]
public class AttachableHealth : MonoBehaviour
{
    public int _regenAmnt;
    public StatType _bonus;
    public bool _showInfo = true;
	public bool _heartOfDoomPossible = true;

    void Awake()
    {
        GetComponent<AttachableSpell>().OnSpellAttached += OnAttached;
    }

    void OnDestroy()
    {
        GetComponent<AttachableSpell>().OnSpellAttached -= OnAttached;
    }

    void OnAttached(Hitable_Obj target, Spell s, StatBonus bonus)
    {
        int regen = _regenAmnt;
        if (_bonus != StatType.None)
        {
            regen += bonus.GetStat(_bonus).Value;
        }
        // The item health bonus and the enemy damage apply only when the summed regen is positive.
        // For example, base 5 plus a bonus stat of 3 gives 8, and with HealthItemDamage 2 the
        // enemies take 16.
        if (regen > 0)
        {
            regen += bonus.GetStat(StatType.ItemHealthBonus).Value;
            
            if (_showInfo)
            {
                Messenger<Spell, string>.Broadcast(Messages.SPELL_DESCRIPTION, s, string.Format(" {0}{1}", "+", regen.ToString()));
            }
			if (bonus.GetStat(StatType.HealthItemDamage).Value > 0 && _heartOfDoomPossible)
			{
				Messenger<int>.Broadcast(Messages.DAMAGE_ENEMIES, regen * bonus.GetStat(StatType.HealthItemDamage).Value);
			}
        }
        target.AddHealth(regen);
        target.CancelStatusAffects();

        if (s.MaxStacks == 0)
        {
            GetComponent<AttachableSpell>().KillSpell();
        }
    }
}
