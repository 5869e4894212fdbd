/*
 * Places a pooled object at the spell's start position on spawn, and by default ends the spell
 * right away.
 */
using UnityEngine;

public class SpellObjectSpawn : SpellAbstract
{
    public GameObject _object;
    public bool _killAfterSpawn = true;

    protected override void OnSpellInitialized()
    {
        GameObjectFactory.InitPooledObjectsPersist(_object, 1);
    }

    /// <summary>
    /// With _killAfterSpawn off, the spell keeps running on its own life timer.
    /// </summary>
    protected override void Spawned(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes)
    {
        // Spell passes its own position as startPos, so the object appears where the spell is.
        GameObjectFactory.GetObjectInstance(_object).transform.position = startPos;

        if (_killAfterSpawn)
        {
            Kill();
        }
    }
}
