/*
 * Shows one player spell's state on the spell bar: a coloured ready sprite while idle, and a
 * cooldown fill while the spell is active or cooling down. It binds through the sibling
 * UISpellBar's OnInit and unbinds on its OnDestroyed. Update runs only while the fill is shown.
 */
using UnityEngine;

[RequireComponent(typeof(UISpellBar))]
public class UISpellBarSpell : MonoBehaviour {
	public UITexture _spellBarSlider;
	public UISprite _readySprite;
	
	private PlayerSpell _playerSpell;
	
	void Awake () {
		GetComponent<UISpellBar>().OnInit += OnInit;
		GetComponent<UISpellBar>().OnDestroyed += Destroy;
		_spellBarSlider.enabled = false;
		_readySprite.enabled = true;
		
		enabled = false;
	}
	
	void OnDestroy () {
		GetComponent<UISpellBar>().OnInit -= OnInit;
		GetComponent<UISpellBar>().OnDestroyed -= Destroy;
	}
	
	void Update () {
		// For example, a CooldownPercent of 0.25 fills the bar to 0.75.
		_spellBarSlider.fillAmount = 1 - _playerSpell.CooldownPercent;
	}
	
	void OnInit (PlayerSpell pSpell) {
		_playerSpell = pSpell;
		_playerSpell.OnSpellStateChanged += OnSpellStateChanged;
		_playerSpell.OnSpellChanged += OnSpellChanged;
		ActivateReadySprite(true);
		_readySprite.color = pSpell.Spell.UIDisplay.Col;
	}
	
	void Destroy () {
		if (_playerSpell != null) {
			_playerSpell.OnSpellStateChanged -= OnSpellStateChanged;
			_playerSpell.OnSpellChanged -= OnSpellChanged;
		}
	}
	
	void OnSpellStateChanged (PlayerSpellState state) {
		switch (state) {
		case PlayerSpellState.IsActive:
			ActivateSlider(true);
			break;
		case PlayerSpellState.CoolingDown:
			ActivateSlider(true);
			break;
		case PlayerSpellState.Deactivated:
			ActivateSlider(false);
			break;
		default:
			break;
		}
	}
	
	void ActivateSlider (bool activate) {
		enabled = activate;
		// The slider and the ready sprite are always in opposite states, and the fill starts full
		// when shown.
		ActivateReadySprite(!activate);
		_spellBarSlider.enabled = activate;
		_spellBarSlider.fillAmount = (activate) ? 1 : 0;
	}
	
	void ActivateReadySprite (bool activate) {
		_readySprite.enabled = activate;
	}
	
	void OnSpellChanged (Spell spell) {
		// A spell swap reveals the ready sprite only if no cooldown fill is showing, but the
		// colour always updates.
		if (!_spellBarSlider.enabled)
			ActivateReadySprite(true);
		
		_readySprite.color = spell.UIDisplay.Col;
	}
}
