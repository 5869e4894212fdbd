/*
 * Tints a sprite toward a set color when a given stat changes for the matching id, easing from the
 * sprite's starting color over _lerpTime seconds and then holding the new color.
 */
using UnityEngine;

public class SpriteColorOnStat : MonoBehaviour {

	public UISprite _sprite;
	public StatType _stat;
	public int _statId;
	public Color _newColor;

	TimeDelay _td;
	Color _initColor;
	public float _lerpTime = 0.5f;
	
	void Awake()
	{
		_td = TimerManager.AddTimerCallBack<TimeDelay>(OnLerpComplete, gameObject);
	}
	void Start()
	{
		_initColor = _sprite.color;
		StatBonus.AddStatChangeListener(_stat, OnGetStat);
		// Update stays off until a matching stat change turns it on, so the blend only runs while
		// the timer does.
		enabled = false;
	}
	void OnDestroy()
	{
		StatBonus.RemoveStatChangeListener(_stat, OnGetStat);
	}
	void OnGetStat(int value, int id)
	{
		// Changes to other ids of this stat are ignored.
		if(_statId == id)
		{
			_td.StartDelay(_lerpTime);
			enabled = true;
		}
	}
	void Update()
	{
		_sprite.color = Color.Lerp(_initColor, _newColor, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut));
	}

	void OnLerpComplete()
	{
		// Sets the exact target color at the end so the eased blend leaves no remainder.
		_sprite.color = _newColor;
		enabled = false;
	}
}
