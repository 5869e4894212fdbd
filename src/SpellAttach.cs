/*
 * On each spell spawn, takes a pooled AttachableSpell instance and attaches it to the caster along
 * with the Spell and the caster's attributes.
 */
using UnityEngine;

public class SpellAttach : SpellAbstract
{
    public AttachableSpell _obj;

    private AttachableSpell _spell;

    protected override void OnSpellInitialized()
    {
        // Preloads one pooled instance so the first spawn does not have to create it.
        GameObjectFactory.InitPooledObjectsPersist(_obj.gameObject, 1);
    }

    protected override void Spawned(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes)
    {
        _spell = GameObjectFactory.GetObjectInstance(_obj.gameObject).GetComponent<AttachableSpell>();
        _spell.Attach(user, GetComponent<Spell>(), attributes);
    }
}
