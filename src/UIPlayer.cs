/*
 * Drives the in-game player HUD. Init binds a PlayerBehaviour, hooks its health, damage,
 * experience and familiar events, and sets up the child widgets and controller inputs. It then
 * pushes the current pause, level, health and familiar state, so the HUD starts in sync. Damage
 * tints the top bar widgets and the background, and Update, enabled only while the hit timer runs,
 * eases them back to their recorded colours.
 */
using UnityEngine;

public class UIPlayer : MonoBehaviour {
	/// <summary>
	/// This is where the background flash starts, as a fraction of the way from the damage colour
	/// to the background's own colour, so the background flashes half as strongly as the top bar.
	/// </summary>
	private const float FLASH_PERCENT_DMG = .5f;

	public Camera _cam;
	public UseableItemManager _useItemManager;
	public UIHealthBar _healthUI;
	public UIHealthBarBorder _healthBarBorder;
	public UIHealthBarShakeAnim _healthUIShake;
	public StatusEffectBarManager _statusEffectUI;
	public PlayerShieldsUI _shieldUI;
	public UILabel _healthLabel;
	public float _tdHitTime = 0.5f;
	public UISpellBar[] _spellBars;
	public UIXPDisplay _xpBar;
	public UIPlayerCurse _playerCurse;
	public Button _spellBtn;
	public Button _btnLeft;
	public Button _btnRight;
	public TouchClick _btnSky;
	public ShootSlider _shootSlider;
	public UISprite[] _widgets;
	public UISprite _bkg;
	public UIWidget _maxLevelDisplay;
	public Color _colAmp = Color.magenta;
	public Color _colDmg = Color.red;
	public Color _colPsn = Color.green;

	private PlayerBehaviour _player;
	private PlayerController _pc;
	private TimeDelayPlayer _tdHitCol;
	private Color _lastDmgColor = Color.red;
	private Color[] _widgetInitColors;
	private Color _initBkgCol;
	
	void Awake () {
		_tdHitCol = TimerManager.AddTimerCallBack<TimeDelayPlayer>(LerpComplete, gameObject);
		_widgetInitColors = new Color[_widgets.Length];
		_initBkgCol = _bkg.color;

		UserData.AddDataIntListener(DataInt.Level, OnLevelUp);
		GameDelta.OnPaused += OnGamePaused;
		NGUITools.SetActive(_maxLevelDisplay.gameObject, false);

		for (int i = 0; i < _widgetInitColors.Length; i++) {
			_widgetInitColors[i] = _widgets[i].color;
		}
		
		// Update stays off until a hit starts the colour fade.
		enabled = false;
	}

	void OnDestroy () {
		UserData.RemoveDataIntListener(DataInt.Level, OnLevelUp);
		GameDelta.OnPaused -= OnGamePaused;

		// Only Init sets _player, so these unsubscriptions run only if Init was called.
		if (_player != null) {
			_player.OnHealthChanged -= OnHealthUpdated;
			_player.OnObjectDamaged -= OnObjDamaged;
			_player.gameObject.GetComponent<PlayerExp>().OnExpUpdated -= _xpBar.UpdateXP;
			_player.gameObject.GetComponent<PlayerExp>().OnExpInit -= _xpBar.InitXP;
			_player.OnFamiliarSet -= OnFamiliarSet;
		}

		for (int i = 0; i < _spellBars.Length; i++) {
			_spellBars[i].Destroy();
		}
	}

	void Update () {
		// The eased progress of the hit timer is fed into SetWidgetCols, where 0 is full damage
		// colour and 1 is the recorded colours.
		SetWidgetCols(EaseFunctions.EaseQuad(_tdHitCol.g_timer, _tdHitCol.g_initTime, EaseType.EaseInOut));
	}

	//Set top Bar colors when player is damaged
	void SetWidgetCols (float percent) {
		//Top Bar
		for (int i = 0; i < _widgets.Length; i++) {
			_widgets[i].color = Color.Lerp(_lastDmgColor, _widgetInitColors[i], percent);
		}

		//Center Bkg
		_bkg.color = Color.Lerp(Color.Lerp(_lastDmgColor, _initBkgCol, FLASH_PERCENT_DMG), _initBkgCol, percent);
	}

	private void OnLevelUp (int lvl) {
		// The decision comes from UserData.IsMaxLevel rather than the passed level. At max level
		// the XP bar fades to alpha 0 and the max level marker appears.
		if (UserData.IsMaxLevel) {
			NGUITools.SetActive(_maxLevelDisplay.gameObject, true);
			_xpBar.GetComponent<UIWidget>().alpha = 0;
		}
	}

	//Activate/Deactivate the UI camera
	void OnGamePaused (bool pause) {
		// The UI camera is switched off while paused, but only while a live player is bound.
		if (_player != null && _player.g_isAlive) {
			_cam.enabled = !pause;
		}
	}

	private void OnObjDamaged (int dmg, Vector3 pos, PopTextType pType) {
		//Color Widgets on dmg
		switch (pType) {
		case PopTextType.Amplified:
			_lastDmgColor = _colAmp;
			break;
		case PopTextType.Poison:
			_lastDmgColor = _colPsn;
			break;
		default:
			_lastDmgColor = _colDmg;
			break;
		}

		// Each hit re-enables Update and starts the timer again with _tdHitTime (0.5 s by
		// default).
		enabled = true;
		_tdHitCol.StartDelay(_tdHitTime);
	}

	//Reset widgets to base colors
	void LerpComplete () {
		SetWidgetCols(1.0f);
		enabled = false;
	}

	public void Init (PlayerBehaviour player) {
		_player = player;
		_useItemManager.Init(player);

		//Bind UI Callbacks to player actions
		_player.OnHealthChanged += OnHealthUpdated;
		_player.OnObjectDamaged += OnObjDamaged;
		_player.gameObject.GetComponent<PlayerExp>().OnExpUpdated += _xpBar.UpdateXP;
		_player.gameObject.GetComponent<PlayerExp>().OnExpInit += _xpBar.InitXP;
		_player.OnFamiliarSet += OnFamiliarSet;

		InitController(_player.playerController);
		_playerCurse.Init(_player);
		_healthUI.EnableSliders();

		_healthUIShake.Init(_player);
		_healthBarBorder.Init(_player);
		_shieldUI.SetPlayer(_player);
		_statusEffectUI.Init(_player);
		
		// The handlers are called directly with current values, so the HUD is correct before any
		// event fires.
		OnGamePaused(GameDelta.g_isPaused);
		OnLevelUp(UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Level));
		OnHealthUpdated((int)_player.g_currentHealth, _player.g_maxHealth);

		if (_player.Familiar != null)
			OnFamiliarSet(_player.Familiar);
	}

	private void InitController (PlayerController pc) {
		_pc = pc;

		//Touch screen button activations. sends touch info to Player_Controller
		_btnSky.PControler = _pc;
		_shootSlider.Init(_pc);
	}

	//Health widget updates
	void OnHealthUpdated (int health, int maxHealth) {
		if (health < 0)
			health = 0;

		// For example, 30 of 120 health gives a slider value of 0.25 and the label "30/120";
		// negative health reads as 0.
		_healthUI.UpdateSlider(health / (float)maxHealth);

		_healthLabel.text = health + "/" + maxHealth;
		MidevikValues.ApplyTextColor(_healthLabel, _healthUI.SliderColor);
	}

	//Init shoot button with familiar icon
	void OnFamiliarSet (PlayerFamiliar familiar) {
		for (int i = 0; i < _spellBars.Length; i++) {
			_spellBars[i].Init(familiar.Spell);
		}
	}
}
