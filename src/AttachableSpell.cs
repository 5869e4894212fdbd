/*
 * Ties a spell instance to the player it is attached to and passes its life cycle on as events to
 * sibling components. Attach stores both, subscribes to spell completion, spell refresh and player
 * damage, then raises OnSpellAttached. On completion it raises OnSpellComplete and deactivates the
 * object, and OnDisable then drops every subscription, so a reused instance needs Attach again.
 */
using UnityEngine;

public class AttachableSpell : MonoBehaviour 
{
    public event System.Action<PlayerBehaviour, Spell, StatBonus> OnSpellRefreshed;
    public event System.Action<PlayerBehaviour, Spell, StatBonus> OnSpellAttached;
    public event System.Action OnSpellComplete;
    public bool _loseOnDamaged = false;
    Spell _spell;
    PlayerBehaviour _obj;

    public void Attach(PlayerBehaviour obj, Spell spell, StatBonus bonus)
    {
        _spell = spell;
        _obj = obj;
        _spell.OnSpellComplete += SpellComplete;
        _obj.OnObjectDamaged += OnDamaged;
        _spell.OnSpellRefresh += OnSpellRefresh;
        if (OnSpellAttached != null)
        {
            OnSpellAttached(obj, spell, bonus);
        }
    }

    void OnDisable()
    {
        if (_spell != null)
        {
            _spell.OnSpellComplete -= SpellComplete;
            _spell.OnSpellRefresh -= OnSpellRefresh;
            _spell = null;
        }
        if (_obj != null)
        {
            _obj.OnObjectDamaged -= OnDamaged;
            _obj = null;
        }
    }

    void OnSpellRefresh()
    {
        if (OnSpellRefreshed != null)
        {
            // A refresh passes the player's current total attributes, not the bonus given at
            // attach time.
            OnSpellRefreshed(_obj, _spell, _obj.g_totalAttributes);
        }
    }

    void OnDamaged(int dmg, Vector3 pos, PopTextType pTyp)
    {
        // Only when _loseOnDamaged is set does any damage to the player end the spell.
        if (_loseOnDamaged)
        {
            KillSpell();
        }
    }

    public void KillSpell()
    {
        if (_spell != null)
        {
            _spell.KillSpell();
        }
    }

    void SpellComplete()
    {
        if (OnSpellComplete != null)
        {
            OnSpellComplete();
        }
        gameObject.SetActive(false);
    }
}
