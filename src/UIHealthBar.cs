/*
 * Drives a health slider with a trailing damage slider. A drop in health moves the health slider
 * at once and starts a SHOW_DAMAGE_TIME hold. When that hold ends, the damage slider eases down to
 * health over HIDE_DAMAGE_TIME. The second completion snaps the damage slider to health and turns
 * Update off.
 */
using UnityEngine;

[RequireComponent(typeof(ObjFollow))]
public class UIHealthBar : MonoBehaviour {
	
	const float SHOW_DAMAGE_TIME = 0.55f;
	const float HIDE_DAMAGE_TIME = 0.25f;

	public UISlider _sliderHealth;
	public UISlider _sliderDamage;

	Color _initColor;
	public Color _colorEnd = Color.red;

	TimeDelayPlayer _td;

	float _hitHealthPercent = 1f;

	ShowStatus _status;

	ObjFollow _objFollow;

	enum ShowStatus
	{
		Showing,
		Hiding
	}
	void Awake()
	{
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
		_initColor = _sliderHealth.foregroundWidget.color;
		_objFollow = GetComponent<ObjFollow>();
		enabled = false;
	}
	void Update()
	{
		// With _hitHealthPercent at 0.8 and health at 0.5, half completion puts the damage slider
		// at 0.65.
		_sliderDamage.value = Mathf.Lerp(_hitHealthPercent, _sliderHealth.value, _td.g_percentComplete);
	}
	void TDComplete()
	{
		if(_status == ShowStatus.Showing)
		{
			_status = ShowStatus.Hiding;
			_td.StartDelay(HIDE_DAMAGE_TIME);
			// This captures where the damage slider stood when the hold ended, giving the ease its
			// starting point.
			_hitHealthPercent = _sliderDamage.value;
			enabled = true;
		}
		else
		{
			_sliderDamage.value = _sliderHealth.value;
			enabled = false;
		}
	}

	public void EnableSliders(Transform target, Vector2 offset)
	{
		_objFollow.SetFollow(target, offset);
		EnableSliders();
	}
	public void EnableSliders()
	{
		enabled = false;
		_hitHealthPercent = 1f;
		_sliderHealth.value = 1f;
		_sliderDamage.value = 1f;
		_td.StopDelay();
	}

	public void UpdateSlider(float percent)
	{
		if(percent < _sliderHealth.value)
		{
			// Update is off during the hold, so the damage slider stays at the value it had before
			// the hit.
			enabled = false;
			_status = ShowStatus.Showing;
			_td.StartDelay(SHOW_DAMAGE_TIME);
		}
		else
		{
			// Healing moves the damage slider along with health, so it never trails below it.
			_sliderDamage.value = percent;
		}
		_sliderHealth.value = percent;
		_sliderHealth.foregroundWidget.color = Colorx.Slerp(_colorEnd, _initColor, percent);
	}
	public Color SliderColor{ get {return _sliderHealth.foregroundWidget.color;} }
}
