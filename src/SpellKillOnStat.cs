/*
 * Ends a spell when the caster's chosen stat lands on a set value. On spawn, it listens to the
 * user's stat. When a change with the matching id leaves the stat equal to _killAmount, it stops
 * listening and kills the spell.
 */
using UnityEngine;

public class SpellKillOnStat : MonoBehaviour
{
    public Spell _spell;
    public StatType _stat;
    public int _killAmount;
    public int _id;

    private bool _hasUser;
    private PlayerBehaviour _player;

    void Awake()
    {
        _spell.OnSpellSpawned += OnSpellSpawn;
        // Sets SubtractOnKill to false on the spell's AttachableStatAdd.
        _spell.GetComponent<AttachableStatAdd>().SubtractOnKill = false;
    }

    void OnDestroy()
    {
        _spell.OnSpellSpawned -= OnSpellSpawn;
        ClearUser();
    }

    void OnSpellSpawn(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes)
    {
        // Drops any listener on a previous caster before binding the new one.
        ClearUser();

        _player = user;
        _player.g_totalAttributes.AddStatListener(_stat, OnPlayerStatChange);
        _hasUser = true;
    }

    void OnPlayerStatChange(int amnt, int id)
    {
        // Both conditions must hold: the stat value must equal _killAmount exactly, and the change
        // id must match.
        if (_player.g_totalAttributes.GetStat(_stat).Value == _killAmount && id == _id)
        {
            ClearUser();
            _spell.KillSpell();
        }
    }

    void ClearUser()
    {
        // The flag makes repeated calls remove the listener only once.
        if (_hasUser)
        {
            _player.g_totalAttributes.RemoveStatListener(_stat, OnPlayerStatChange);
            _hasUser = false;
        }
    }
}
