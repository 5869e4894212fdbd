using UnityEngine;

/// <summary>
/// Slot that shows a pooled copy of a spell card at its own position and layer, at _scale of the
/// card's prefab size.
/// </summary>
public class UISpellDisplay : MonoBehaviour {
	public float _scale = 1f;

	public event System.Action<UISpell> OnUISpellCreated;

	UISpell _spell;

	public void UpdateSpell (UISpell spell, int layer) {
		HideSpell();

		_spell = UISpellFactory.GetUISpell(spell, transform, layer);
		_spell.Scale(_scale);

		if (OnUISpellCreated != null) {
			OnUISpellCreated(_spell);
		}
	}

	public void HideSpell () {
		// The pooled card may have been handed on since; it is hidden only while it still follows
		// this slot.
		if (_spell != null && _spell.FollowTransform == transform) {
			_spell.gameObject.SetActive(false);
		}
		_spell = null;
	}
}
