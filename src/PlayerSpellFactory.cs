using UnityEngine;
using System;

public static class PlayerSpellFactory {
    /// <summary>
    /// Creates the spell.
    /// </summary>
    /// <returns>The created spell.</returns>
    /// <param name="user">User of the spell.</param>
    /// <param name="spellType">Spell type.</param>
    /// <param name="spawnpos">spawn position.</param>
    /// <param name="target">target position.</param>
    public static Spell CreateSpell(PlayerBehaviour user, Spell spellType, Vector3 spawnpos, Vector3 target, StatBonus attributes, Action<float> SpellLengthCB, Action<float> CooldownCB) {
        Spell spell = GetSpell(spellType);
        spell.transform.position = spawnpos;
        spell.Spawn(user, target, attributes, SpellLengthCB, CooldownCB);

        return spell;
    }

    public static Spell CreateSpellCustomLife(PlayerBehaviour user, Spell spellType, Vector3 spawnpos, Vector3 target, StatBonus attributes, Action<float> SpellLengthCB, Action<float> CooldownCB, float life) {
        Spell spell = GetSpell(spellType);
        spell.transform.position = spawnpos;
        spell.SpawnCustomDuration(user, target, attributes, SpellLengthCB, CooldownCB, life);

        return spell;
    }

    /// <summary>
    /// Checks spell max stacks.
    /// </summary>
    /// <returns><c>true</c> if the spell has reached its max stacks.</returns>
    /// <param name="spell">Spell.</param>
    public static bool CheckSpellMaxStacks(Spell spell) {
        // An active instance of the spell prefab decides the answer; only with none active does
        // the drop stack count apply, and MaxStacksInit of zero or less means unlimited.
        GameObject activeObj = GameObjectFactory.GetActiveObjectInstance(spell.gameObject);
        if (activeObj != null) {
            return activeObj.GetComponent<Spell>().HasMaxStacks;
        }
        else if (spell.MaxStacksInit > 0 && Drop_Spell.ActiveStackCount(spell.SpellID) >= spell.MaxStacksInit) {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Gets the spell.
    /// </summary>
    /// <returns>The spell, either an active spell or a creates a spell.</returns>
    /// <param name="spell">Spell.</param>
    private static Spell GetSpell(Spell spell) {
        //used if one of the active spells should be used instead of a newly created spell
        GameObject go = GameObjectFactory.GetActiveObjectInstance(spell.gameObject);
        if (go == null) {
            go = GameObjectFactory.GetObjectInstance(spell.gameObject);
        }
        else {
            go.GetComponent<Spell>().RefreshSpell();
        }

        return go.GetComponent<Spell>();
    }
}
