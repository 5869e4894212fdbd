/*
 * Turns the player's shields on when the spell attaches. When the spell completes or the shield
 * breaks, OnComplete turns the shields off, kills the spell and drops the break listener.
 */
using UnityEngine;

[RequireComponent(typeof(AttachableSpell))]
public class AttachableShield : MonoBehaviour
{
    PlayerBehaviour _player;

    void Awake()
    {
        AttachableSpell spell = GetComponent<AttachableSpell>();
        spell.OnSpellAttached += OnAttached;
        spell.OnSpellComplete += OnComplete;
    }

    void OnDestroy()
    {
        AttachableSpell spell = GetComponent<AttachableSpell>();
        spell.OnSpellAttached -= OnAttached;
        spell.OnSpellComplete -= OnComplete;
    }

    void OnAttached(Hitable_Obj target, Spell spell, StatBonus bonus)
    {
        _player = target.GetComponent<PlayerBehaviour>();
        if (_player != null)
        {
            _player.ActivateShields(true);
            // The break listener is added on each attach and removed in OnComplete.
            _player.g_shield.ShieldBreak += OnComplete;
        }
    }

    void OnComplete()
    {
        _player.ActivateShields(false);
        GetComponent<AttachableSpell>().KillSpell();
        _player.g_shield.ShieldBreak -= OnComplete;
    }
}
