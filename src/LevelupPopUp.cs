/*
 * Shows a level-up popup with the star amount whenever PlayerExp reports a level up, and drives it
 * through a four-state sequence. StateComplete runs each step, first from OnLevelUp and then each
 * time the _td timer finishes. The clip plays forward to open, the popup holds for _displayTime,
 * the same clip plays backward to close, and the object is then hidden. A second timer turns on
 * and plays the VFX _delayParticlePopup after opening starts.
 */
using UnityEngine;

public class LevelupPopUp : MonoBehaviour
{
    public float _displayTime = 3;
    public float _delayParticlePopup = 0.1f;

    public UILabel _label;
    public Animation _anim;
    public VFX _vfx;
    public AudioClipMidevik _audio;

    private TimeDelayPlayer _td;
    private TimeDelay _tdVfx;
    private PopupState _state;
    private string _animName;
    private float _animLength;

    void Awake()
    {
        PlayerExp.OnLevelUp += OnLevelUp;
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(delegate { StateComplete(); }, gameObject);
        _tdVfx = TimerManager.AddTimerCallBack<TimeDelay>(delegate
        {
            _vfx.gameObject.SetActive(true);
            _vfx.Play();
        }, gameObject);

        // The clip name and length are cached once; the length times both the opening and the
        // closing phase.
        _animName = _anim.clip.name;
        _animLength = _anim.clip.length;
    }

    void OnDestroy()
    {
        PlayerExp.OnLevelUp -= OnLevelUp;
    }

    void OnLevelUp(int starAmnt)
    {
        NGUITools.SetActive(gameObject, true);
        SoundManager.PlaySound(_audio);
        _label.text = starAmnt.ToString();
        // A new level up restarts from Opening even mid-sequence, because StartDelay resets the
        // shared timer.
        _state = PopupState.Opening;
        StateComplete();
    }

    /// <summary>
    /// The popup is hidden in Start, after Awake has subscribed, so the subscription stays in place
    /// while the object is inactive.
    /// </summary>
    void Start()
    {
        NGUITools.SetActive(gameObject, false);
    }

    void StateComplete()
    {
        switch (_state)
        {
            case PopupState.Opening:
                _tdVfx.StartDelay(_delayParticlePopup);
                _anim[_animName].speed = 1;
                _anim[_animName].time = 0;
                _anim.Play();
                _state = PopupState.Displaying;
                _td.StartDelay(_animLength);
                break;
            case PopupState.Displaying:
                _state = PopupState.Closing;
                _td.StartDelay(_displayTime);
                break;
            case PopupState.Closing:
                // A negative speed, with time set to the end of the clip, plays the opening
                // animation backwards to close the popup.
                _anim[_animName].speed = -1;
                _anim[_animName].time = _animLength;
                _anim.Play();
                _state = PopupState.Closed;
                _td.StartDelay(_animLength);
                break;
            case PopupState.Closed:
                NGUITools.SetActive(gameObject, false);
                break;
        }
    }

    enum PopupState
    {
        Opening, Displaying, Closing, Closed
    }
}
