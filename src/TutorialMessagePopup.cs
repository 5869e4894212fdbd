/*
 * Shows a tutorial popup when the tutorial reaches its step, and hides it by playing its clip
 * backward. Both timers live on a separate new object, so they can still fire while the popup is
 * inactive. One timer shows the popup after _showDelay; the other deactivates it once the backward
 * clip ends. Start runs the hide timer with no delay, so the popup begins hidden. Only Standalone
 * or Both popups subscribe to step changes.
 */
using UnityEngine;

public class TutorialMessagePopup : MonoBehaviour 
{
    public enum ShowOnDevice
    {
        Mobile,
        Standalone,
        Both
    
    }
    public ShowOnDevice _showOnDevice;

    public TutorialStep _step;
    public bool _hideOnPause;

    public Animation _anim;
    float _animLength;
    string _animName;

    public float _showDelay = 1.5f;
    bool _hiding = false;
    TimeDelay _tdHide;
    TimeDelay _tdTutStep;

    public SoundCommon _soundPopup = SoundCommon.HeavyBoop;

	// Use this for initialization
	void Awake () {
        GameObject timerObj = new GameObject("Tut TimerMGR");
        _tdHide = TimerManager.AddTimerCallBack<TimeDelay>(delegate() { NGUITools.SetActive(gameObject, false); }, timerObj);
        _tdTutStep = TimerManager.AddTimerCallBack<TimeDelay>(Show, timerObj);

        _animLength = _anim.clip.length;
        _animName = _anim.clip.name;

        if(_showOnDevice == ShowOnDevice.Standalone || _showOnDevice == ShowOnDevice.Both)
        {
            Tutorial_Game.TutorialStepChanged += OnTutorialStep;
        }
	}

    void OnDestroy()
    {
        if (_showOnDevice == ShowOnDevice.Standalone || _showOnDevice == ShowOnDevice.Both)
        {
            Tutorial_Game.TutorialStepChanged -= OnTutorialStep;
        }
    }

    void OnEnable()
    {
        // The pause subscription only exists while the popup is enabled, so pausing only hides a
        // popup that is active.
        if(_hideOnPause)
        {
            GameDelta.OnPaused += OnPauseGame;
        }
    }

    void OnDisable()
    {
        if(_hideOnPause)
        {
            GameDelta.OnPaused -= OnPauseGame;
        }
    }


    void Start()
    {
        _tdHide.StartDelay(0f);
    }

    void OnPauseGame(bool pause)
    {
        if(pause)
        {
            Hide();
        }
    }

    void OnBtnPress(bool press)
    {
        if(press)
        {
            Hide();   
        }
    }

    void OnTutorialStep(TutorialStep step)
    {
        if(step == _step)
        {
            _tdTutStep.StartDelay(_showDelay);
        }
        else if(gameObject.activeSelf)
        {
            Hide();
        }
    }

    void Show()
    {
        // A popup shown again can be hidden again: the reversed clip and the hiding flag are reset.
        _hiding = false;
        _anim[_animName].speed = 1;
        NGUITools.SetActive(gameObject, true);

        
        SoundFactory.PlayCommonSound(_soundPopup);
    }

    void Hide()
    {
        // The flag stops repeated hides from restarting the backward play; Show clears it.
        if (!_hiding)
        {
            _hiding = true;
            // Speed -1 from the clip's end plays it back to its start, and the hide timer fires
            // after that same length.
            _anim[_animName].speed = -1;
            _anim[_animName].time = _animLength;
            _anim.Play();

            _tdHide.StartDelay(_animLength);
        }
    }
	

}
