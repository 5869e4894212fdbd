/*
 * Stacks status effect bars for a hit object and keeps the stack horizontally under that object.
 * Init must run first: it subscribes to the object's status events and the player-death message.
 * Activation adds the matching bar to the end of the active list, a refresh restarts its
 * countdown, and completion removes it. Each add or remove calls Reposition, which gives every
 * active bar a target height and eases the bars there over POS_TIME seconds.
 */
using UnityEngine;

public class StatusEffectBarManager : MonoBehaviour {

	const float POS_TIME = 0.4f;

	public Camera _cam;
	public StatusEffectBar[] _bar;
	public float _heightOffset;

	Hitable_Obj _obj;

	BetterList<StatusEffectBar> _activeBars;

	TimeDelay _tdReposition;

	Transform transform;
	void Awake()
	{
		enabled = false;
	}

	public void Init(Hitable_Obj obj)
	{
		transform = gameObject.transform;
		_activeBars = new BetterList<StatusEffectBar>();
		_obj = obj;
		_obj.Status.OnStatusActivated += OnStatusEffect;
		_obj.Status.OnStatusComplete += OnStatusComplete;
		_obj.Status.OnStatusRefresh += OnStatusRefreshed;
		Messenger.AddListener(Messages.PLAYER_DEATH, OnPlayerDeath);
		_tdReposition = TimerManager.AddTimerCallBack<TimeDelay>(TDComplete, gameObject);
		enabled = true;
		NGUITools.SetActive(gameObject, false);
	}
	void OnDestroy()
	{
		Messenger.RemoveListener(Messages.PLAYER_DEATH, OnPlayerDeath);
		if(_obj != null)
		{
			_obj.Status.OnStatusActivated -= OnStatusEffect;
			_obj.Status.OnStatusComplete -= OnStatusComplete;
			_obj.Status.OnStatusRefresh -= OnStatusRefreshed;
		}

	}
	void LateUpdate()
	{
		Vector2 pos = _obj.TransformContainer.position;
		// Takes the object's x through the main camera's viewport and back out through this
		// camera, so only x follows the object while y stays put.
		float xPos = _cam.ViewportToWorldPoint(GameCamera.Instance.MainCam.WorldToViewportPoint(new Vector2(pos.x, 0f))).x;
		transform.position = new Vector2(xPos, transform.position.y);
		if(_tdReposition.g_isRunning)
			UpdatePositionPercent(EaseFunctions.EaseQuad(_tdReposition.g_timer, _tdReposition.g_initTime, EaseType.EaseOut));
	}
	void OnPlayerDeath()
	{
		gameObject.GetComponent<Transform>().parent = null;
	}
	void OnStatusRefreshed(StatusAffector sA)
	{
		for(int i = 0; i < _activeBars.size; i ++)
		{
			if(_activeBars[i].Effect == sA.StatusEffect)
			{
				_activeBars[i].StartCountdown(sA.CurrentDuration);
				break;
			}
		}
	}
	void OnStatusEffect(StatusAffector sA)
	{
		for(int i = 0; i < _bar.Length; i ++)
		{
			if(_bar[i].Effect == sA.StatusEffect)
			{
				if(!_bar[i].IsActive)
				{
					if(_activeBars.size > 0)
					{
						// A new bar starts at the last bar's current height, so it slides out of
						// the stack instead of from the origin.
						_bar[i].SetHeight(_activeBars[_activeBars.size - 1].Height);
					}
					_activeBars.Add(_bar[i]);
					
					Reposition();
				}
				// This also runs for an already active bar, which simply restarts its countdown.
				_bar[i].StartCountdown(sA.CurrentDuration);
				break;
			}
		}
	}
	void OnStatusComplete(StatusAffector sA, bool complete)
	{
		// When complete is false, the bar is left in place.
		if(complete)
		{
			for(int i = 0; i < _bar.Length; i ++)
			{
				if(_bar[i].Effect == sA.StatusEffect)
				{
					_bar[i].StopCountdown();
					_activeBars.Remove(_bar[i]);
					Reposition();
					break;
				}
			}
		}
	}

	void Reposition()
	{
		int barCount = _activeBars.size;
		if(barCount > 0)
		{
			UpdateBarsDepth();
			// This centres the stack on zero. With three bars and an offset of 10, total is 10, so
			// the targets are 10, 0 and -10, and the earliest added bar sits highest.
			float total = (barCount - 1) * _heightOffset / 2;
			for(int i = 0; i < barCount; i ++)
			{
				_activeBars[i].SetTargetHeight(_heightOffset * (barCount - i - 1) - total);
			}
			// If the container was hidden, the bars jump straight to their targets instead of
			// easing.
			if(!gameObject.activeSelf)
			{
				NGUITools.SetActive(gameObject, true);
				UpdatePositionPercent(1f);
			}
			else
			{
				_tdReposition.StartDelay(POS_TIME);
				enabled = true;
			}
		}
		else if(gameObject.activeSelf)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
	void TDComplete()
	{
		UpdatePositionPercent(1f);
	}

	void UpdatePositionPercent(float percent)
	{
		for(int i = 0; i < _activeBars.size; i ++)
		{
			_activeBars[i].UpdateToTargetPos(percent);
		}
	}

	void UpdateBarsDepth()
	{
		for(int i = 0; i < _activeBars.size; i ++)
		{
			// Later bars get a lower depth than earlier ones.
			_activeBars[i].UpdateDepth(i);
		}
	}
}
