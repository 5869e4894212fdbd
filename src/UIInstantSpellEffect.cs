using UnityEngine;

public class UIInstantSpellEffect : MonoBehaviour {
	public UISpellBar _spellBar;
	public UISprite _sprite;
	public VFX _vfx;
	public float _flashTime = 0.33f;
	
	private TimeDelayPlayer _td;
	private PlayerSpell _playerSpell;
	
	//-------------------
	// MonoBehaviour
	//-------------------
	private void Awake() {
		// init timer to transition out of sprite
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>( delegate() {
			enabled = false;
			_sprite.enabled = false;
		}, gameObject );
		
		// assign callbacks
		_spellBar.OnInit += OnInit;
		
		// set to false
		enabled = false;
		_sprite.enabled = false;
	}
	private void OnDestroy() {
		_spellBar.OnInit -= OnInit;
		
		if (_playerSpell != null) {
			_playerSpell.OnSpellCreated -= OnSpellCreated;
		}
	}

	/// <summary>
	/// The spell source arrives late, so it is subscribed here and unsubscribed in OnDestroy if
	/// set.
	/// </summary>
	private void OnInit(PlayerSpell playerSpell) {
		// A new init replaces the source, so the previous one is unsubscribed first.
		if (_playerSpell != null) {
			_playerSpell.OnSpellCreated -= OnSpellCreated;
		}
		_playerSpell = playerSpell;
		_playerSpell.OnSpellCreated += OnSpellCreated;
	}
	private void OnSpellCreated(Spell spell, StatBonus stats) {
		// make sure this is an instant spell
		if (spell.CoolDown <= 0) {
			ParticleFactory.CreateParticle(_vfx, transform.position);
			_sprite.enabled = true;
			enabled = true;
			//fade sprite
			_td.StartDelay(_flashTime);
		}
	}

	private void Update() {
		// The sprite fades linearly from 1 to 0 over the flash time.
		_sprite.alpha = 1.0f - _td.g_percentComplete;
	}
}
