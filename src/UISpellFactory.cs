/*
 * Takes a pooled UISpell instance for the given prefab, then points it at a transform to follow
 * and sets its layer before returning it.
 */
using UnityEngine;

public static class UISpellFactory {
    public static UISpell GetUISpell(UISpell spell, Transform followTransform, int layer) {
        UISpell uispell = GameObjectFactory.GetObjectInstance(spell.gameObject).GetComponent<UISpell>();
        uispell.SetFollowTransform(followTransform);
        uispell.UpdateLayer(layer);
        return uispell;
    }
}
