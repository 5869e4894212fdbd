/*
 * Shows a boss name banner and health bar. The boss-spawn message reveals the container, colours
 * the label and background, and plays the clip backwards from its end. The boss-killed message
 * plays the clip forwards. A fade timer set to the clip length uses _fadeIn to decide, when it
 * finishes, which end pose to sample and whether to hide the container. Boss health events update
 * the label and slider.
 */
using UnityEngine;

public class UIBossDisplay : MonoBehaviour {

	public Animation _anim;
	public UILabel _label;
	public UISprite _txtBkg;

	public UIHealthBar _healthBar;

	public GameObject _bossContainer;
	float _animLength;

	string _animName;

	TimeDelay _tdFade;

	bool _fadeIn;
	void Awake()
	{
		_tdFade = TimerManager.AddTimerCallBack<TimeDelay>(FadeComplete, gameObject);
		_animLength = _anim.clip.length;
		_animName = _anim.clip.name;
		Messenger<string, Color>.AddListener(Messages.BOSS_SPAWNED, OnBossSpawn);
		Messenger.AddListener(Messages.BOSS_KILLED, OnBossKilled);
		EnemyBoss.OnBossHealthChanged += OnHealthUpdate;
	}

	void Start()
	{
		//start animation as hidden
		_anim.clip.SampleAnimation(_anim.gameObject, _animLength);
		// Renderer-based culling is kept while idle; it is switched to AlwaysAnimate only for the
		// length of a fade.
		_anim.cullingType = AnimationCullingType.BasedOnRenderers;
		NGUITools.SetActive(_bossContainer, false);
	}

	void OnDestroy()
	{
		EnemyBoss.OnBossHealthChanged -= OnHealthUpdate;
		Messenger<string, Color>.RemoveListener(Messages.BOSS_SPAWNED, OnBossSpawn);
		Messenger.RemoveListener(Messages.BOSS_KILLED, OnBossKilled);
	}
	void OnBossSpawn(string name, Color col)
	{
		NGUITools.SetActive(_bossContainer, true);
		_healthBar.EnableSliders();
		_label.text = name;
		MidevikValues.ApplyBkgColor(_txtBkg, col, _txtBkg.alpha);
		MidevikValues.ApplyTextColor(_label, col);
		_tdFade.StartDelay(_animLength);
		_fadeIn = true;
		_anim.cullingType = AnimationCullingType.AlwaysAnimate;
		// Playing at negative speed from the end time runs the clip in reverse, from its hidden
		// end pose back to its start.
		_anim[_animName].speed = -1;
		_anim[_animName].time = _animLength;
		_anim.Play();
	}
	void OnBossKilled()
	{
		_anim.cullingType = AnimationCullingType.AlwaysAnimate;
		_fadeIn = false;
		_tdFade.StartDelay(_animLength);
		_anim[_animName].time = 0;
		_anim[_animName].speed = 1;
		_anim.Play();
	}
	void FadeComplete()
	{
		if(_fadeIn)
		{
			// Sampling the exact end pose settles the banner before the animation is stopped.
			_anim.clip.SampleAnimation(_anim.gameObject, 0);
			_anim.cullingType = AnimationCullingType.BasedOnRenderers;
		}
		else
		{
			_anim.clip.SampleAnimation(_anim.gameObject, _animLength);
			_anim.cullingType = AnimationCullingType.BasedOnRenderers;
			// The container is hidden only after the fade-out finishes, so the banner is visible
			// while it plays.
			NGUITools.SetActive(_bossContainer, false);
		}
		_anim.Stop();
	}
	void OnHealthUpdate(float prev, float h, Color col, string name)
	{
		_label.text = name;
		_healthBar.UpdateSlider(h);
	}
}
