/*
 * Sends END_BOSS_CONTINUE once per countdown, either when the button is clicked or when the
 * countdown started by START_UI_COUNTDOWN runs out.
 */
using UnityEngine;

public class WaveCounterGo : MonoBehaviour
{
    public Button _button;

    private TimeDelayPlayer _tdCountdown;
    private bool _clicked;

    void Awake()
    {
        _tdCountdown = TimerManager.AddTimerCallBack<TimeDelayPlayer>(OnContinue, gameObject);
        _button.OnButtonClick += OnContinue;
        Messenger<float>.AddListener(Messages.START_UI_COUNTDOWN, OnStartCountdown);
    }

    void OnDestroy()
    {
        _button.OnButtonClick -= OnContinue;
        Messenger<float>.RemoveListener(Messages.START_UI_COUNTDOWN, OnStartCountdown);
    }

    void OnStartCountdown(float time)
    {
        _clicked = false;
        _tdCountdown.StartDelay(time);
    }

    void OnBtnPress(bool press)
    {
        if (press)
            OnContinue();
    }

    void OnContinue()
    {
        // _clicked turns the second trigger into a no-op and is reset by each new countdown;
        // stopping the timer on click keeps it from firing later.
        if (!_clicked)
        {
            Messenger.Broadcast(Messages.END_BOSS_CONTINUE);
            _clicked = true;
            _tdCountdown.StopDelay();
        }
    }
}
