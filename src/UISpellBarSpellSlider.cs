/*
 * UpdateBar writes a given percent into a sprite's fill amount.
 */
using UnityEngine;

public class UISpellBarSpellSlider : MonoBehaviour {
	public UISprite _spellBarSlider;

	public void UpdateBar (float percent) {
		_spellBarSlider.fillAmount = percent;
	}
}
