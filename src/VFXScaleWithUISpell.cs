/*
 * Forwards each scale event from a UI spell to a VFX, keeping both the same size.
 */
using UnityEngine;

public class VFXScaleWithUISpell : MonoBehaviour {
	public UISpell _spell;
	public VFX _vfx;

	void Awake () {
		_spell.OnUISpellScaled += OnScale;
	}
	
	void OnDestroy () {
		_spell.OnUISpellScaled -= OnScale;
	}

	void OnScale(float scale) {
		_vfx.Scale(scale);
	}
}
