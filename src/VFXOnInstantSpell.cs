/*
 * Plays a particle effect at this object's position plus an offset whenever the linked PlayerSpell
 * creates a spell with no cooldown.
 */
using UnityEngine;

public class VFXOnInstantSpell : MonoBehaviour
{
    public PlayerSpell _playerSpell;
    public VFX _vfx;
    public Vector3 _offset;

    void Awake()
    {
        _playerSpell.OnSpellCreated += OnSpellCreated;
    }

    void OnDestroy()
    {
        _playerSpell.OnSpellCreated -= OnSpellCreated;
    }

    /// <summary>
    /// CoolDown reads the cooldown from the last spawn, so the effect plays whenever that cooldown
    /// is 0, whether from the InstantSpell roll or a zero base cooldown.
    /// </summary>
    void OnSpellCreated(Spell spell, StatBonus stats)
    {
        if (spell.CoolDown <= 0f)
        {
            ParticleFactory.CreateParticle(_vfx, transform.position + _offset);
        }
    }
}
