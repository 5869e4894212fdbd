/*
 * Shows a countdown bar for one status effect. The bar starts hidden at the local origin.
 * StartCountdown shows and refills it, and the fill then drains as the player timer completes. An
 * owner can stack several bars by setting a start height, then a target height, and then passing a
 * percent to slide between the two. Depth is lowered by the bar's index in that stack.
 */
using UnityEngine;

public class StatusEffectBar : MonoBehaviour {

	public StatusEffect _effect;
	
	public UISprite _bar;

	TimeDelayPlayer _td;

	Vector3 _targetPos;
	Vector3 _startPos;


	Transform transform;
	int _startDepth;

	void Awake()
	{
		_startDepth = _bar.depth;
		transform = gameObject.transform;
		_td = TimerManager.AddTimer<TimeDelayPlayer>(gameObject);
		transform.localPosition = Vector3.zero;
		gameObject.SetActive(false);
	}

	public void StartCountdown(float time)
	{
		gameObject.SetActive(true);
		_td.StartDelay(time);
		_bar.fillAmount = 1f;
	}
	public void StopCountdown()
	{
		gameObject.SetActive(false);
		transform.localPosition = Vector3.zero;
		_td.StopDelay();
	}

	public void UpdateDepth(int depth)
	{
		// Index 0 keeps the prefab depth, and each later index draws one step lower.
		_bar.depth = _startDepth - depth;
	}
	void Update()
	{
		// At 0.25 complete, the fill is 0.75.
		_bar.fillAmount = 1f - _td.g_percentComplete;
	}
	public void SetHeight(float height)
	{
		transform.localPosition = new Vector3(transform.localPosition.x, height, transform.localPosition.z);
	}
	public void SetTargetHeight(float height)
	{
		_targetPos = new Vector3(transform.localPosition.x, height, transform.localPosition.z);
		// The start is taken from the current position, so a bar already moving begins its new
		// slide from where it is now.
		_startPos = transform.localPosition;
	}

	public void UpdateToTargetPos(float percent)
	{
		transform.localPosition = Vector3.Lerp(_startPos, _targetPos, percent);
	}
	public StatusEffect Effect{ get{return _effect;} }
	public bool IsActive{ get{return gameObject.activeSelf;} }
	public float Height{get{return transform.localPosition.y;} }
}
