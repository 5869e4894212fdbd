/*
 * Plays a shake animation on a health bar each time the bound player is damaged, and culls the
 * animation by renderer visibility except while a shake runs. Init must run before any damage
 * arrives, because it creates the timer that ends each shake.
 */
using UnityEngine;

public class UIHealthBarShakeAnim : MonoBehaviour {
	public Animation _anim;

	private float _animLength;
	private TimeDelay _td;
	private PlayerBehaviour _pb;

	void Awake () {
		_anim.cullingType = AnimationCullingType.BasedOnRenderers;
	}

	public void Init (PlayerBehaviour pb) {
		_animLength = _anim.clip.length;
		_pb = pb;

		_pb.OnObjectDamaged += OnDamaged;
		_td = TimerManager.AddTimerCallBack<TimeDelay>(StopCulling, gameObject);
	}

	void OnDestroy () {
		if (_pb != null)
			_pb.OnObjectDamaged -= OnDamaged;
	}

	void OnDamaged (int dmg, Vector3 pos, PopTextType pType) {
		// Culling is switched only when no shake is running; a repeat hit just restarts the clip
		// and the timer.
		if (!_td.g_isRunning)
			_anim.cullingType = AnimationCullingType.AlwaysAnimate;

		_anim.Rewind();
		_anim.Play();
		_td.StartDelay(_animLength);
	}

	void StopCulling () {
		// Sample frame zero so the bar returns to its rest pose before the animation stops.
		_anim.clip.SampleAnimation(_anim.gameObject, 0);
		_anim.cullingType = AnimationCullingType.BasedOnRenderers;
		_anim.Stop();
	}
}
