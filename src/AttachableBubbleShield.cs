/*
 * Links an attachable spell to a bubble shield. Attaching or refreshing the spell spawns the
 * bubble on the target with the spell's bonus, and when the bubble breaks the spell ends, so the
 * two share one lifetime.
 */
using UnityEngine;

[RequireComponent(typeof(AttachableSpell))]
public class AttachableBubbleShield : MonoBehaviour
{
    public BubbleShield _shield;

    void Awake()
    {
        AttachableSpell spell = GetComponent<AttachableSpell>();
        spell.OnSpellAttached += OnAttached;
        // Refresh reuses the attach handler, so a refreshed spell respawns the bubble with the
        // latest bonus.
        spell.OnSpellRefreshed += OnAttached;
        _shield.OnBubbleBreak += OnBubbleBreak;
    }

    void OnDestroy()
    {
        AttachableSpell spell = GetComponent<AttachableSpell>();
        spell.OnSpellAttached -= OnAttached;
        spell.OnSpellRefreshed -= OnAttached;
        _shield.OnBubbleBreak -= OnBubbleBreak;
    }

    void OnAttached(Hitable_Obj target, Spell spell, StatBonus bonus)
    {
        _shield.SpawnBubble(target, bonus);
    }
    
    void OnBubbleBreak()
    {
        GetComponent<AttachableSpell>().KillSpell();
    }
}
