/*
 * Base for spell behaviours: it hooks the sibling Spell's spawn and complete events in Awake, runs
 * a subclass setup hook, and unhooks both events on destroy. Subclasses act in Spawned and can end
 * the spell through Kill.
 */
using UnityEngine;

[RequireComponent(typeof(Spell))]
public abstract class SpellAbstract : MonoBehaviour
{
    void Awake()
    {
        var spell = GetComponent<Spell>();
        spell.OnSpellSpawned += Spawned;
        spell.OnSpellComplete += Complete;
        // Called after the events are hooked, so subclass setup already sees a wired Spell.
        OnSpellInitialized();
    }

    void OnDestroy()
    {
        var spell = GetComponent<Spell>();

        // The Spell may already be gone when this object is torn down.
        if (spell != null)
        {
            spell.OnSpellComplete -= Complete;
            spell.OnSpellSpawned -= Spawned;
        }
    }

    protected abstract void OnSpellInitialized();
    protected abstract void Spawned(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes);

    protected void Kill()
    {
        GetComponent<Spell>().KillSpell();
    }

    /// <summary>
    /// Optional hook; the default does nothing.
    /// </summary>
    protected virtual void Complete(){
    }

}
