/*
 * Shows player health on a slider and a label. UpdateHealth sets the fill, tints both toward the
 * low-health colours as health falls, and starts a 0.5 s flash. Update runs only during the flash
 * and blends the slider from a flash colour to the new health tint. The timer callback then snaps
 * the slider to that tint and disables updates.
 */
using UnityEngine;

public class UIPlayerHealth : MonoBehaviour {
	public UISlider _healthSlider;
	public UILabel _healthLabel;
	public Color _lowHealthBorder = Color.red;
	public Color _lowHealth = Color.red;

	private Color _initColSlider;
	private Color _initColLabel;
	private Color _initColLabelBorder;
	private Color _currentColorHealth;
	private TimeDelayPlayer _tdelayHealthFlash;
	private bool _hurt;

	void Awake () {
		_initColSlider = _healthSlider.foregroundWidget.color;
		_initColLabel = _healthLabel.gradientBottom;
		_initColLabelBorder = _healthLabel.effectColor;

		_tdelayHealthFlash = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => {
			enabled = false;
			_healthSlider.foregroundWidget.color = _currentColorHealth;
		}, gameObject);
	}

	void Update () {
		_healthSlider.foregroundWidget.color = Colorx.Slerp(_hurt ? _lowHealth : _initColSlider, _currentColorHealth, _tdelayHealthFlash.g_percentComplete);
	}

	public void UpdateHealth (int health, int maxHealth) {
		//Keep textbox at zero if goes below 0
		if (health < 0)
			health = 0;

		float percent = health / (float)maxHealth;

		//Fill or deactivate health slider
		if (health > 0) {
			if (!_healthSlider.foregroundWidget.enabled)
				_healthSlider.foregroundWidget.enabled = true;

			// A drop in health flashes from the low-health colour; a rise or no change flashes
			// from the slider's original colour.
			_hurt = _healthSlider.value > percent;
			_tdelayHealthFlash.StartDelay(0.5f);
			enabled = true;
			_healthSlider.value = percent;
		}
		else {
			// At zero health the fill is hidden and no flash starts.
			_healthSlider.foregroundWidget.enabled = false;
		}

		//Color health widgets (label and slider) to each other, deepening to red as we get closer to death
		_currentColorHealth = Colorx.Slerp(_lowHealth, _initColSlider, percent);
		_healthLabel.gradientBottom = Colorx.Slerp(_lowHealth, _initColLabel, percent);
		_healthLabel.effectColor = Colorx.Slerp(_lowHealthBorder, _initColLabelBorder, percent);
		_healthLabel.text = health + "/" + maxHealth;
	}
}
