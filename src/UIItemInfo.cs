/*
 * Lives beside a Spell and broadcasts that spell on SPELL_DESCRIPTION, with empty extra info,
 * whenever the spell is spawned or refreshed; a spawn is handled as a refresh.
 */
using UnityEngine;

public class UIItemInfo : MonoBehaviour {
	private Spell _spell;
	
	void Awake () {
		_spell = GetComponent<Spell>();
		
		_spell.OnSpellSpawned += OnSpellSpawned;
		_spell.OnSpellRefresh += OnSpellRefreshed;
	}

	void OnDestroy () {
		_spell.OnSpellSpawned -= OnSpellSpawned;
		_spell.OnSpellRefresh -= OnSpellRefreshed;
	}

	void OnSpellSpawned (Hitable_Obj user, Vector3 startPos, Vector3 target, StatBonus attributes) {
		OnSpellRefreshed();
	}
	
	void OnSpellRefreshed () {
		Messenger<Spell, string>.Broadcast(Messages.SPELL_DESCRIPTION, _spell, string.Empty);
	}
}
