/*
 * Shows text messages one at a time by fading a panel in, holding it, then fading it out, with
 * three timers whose completion callbacks start the next phase. Messages that arrive while any
 * phase runs wait in a list and are shown in arrival order once the fade-out ends. A player death
 * clears the list, stops all three timers and deactivates the object until the next message turns
 * it back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMessage : MonoBehaviour {
    public UIPanel _panel;
    public UILabel _label;

    public float _appearTime = 1.0f;
    public float _showTime = 3.0f;
    public float _disappearTime = 1.0f;

    TimeDelayPlayer _delayAppear;
    TimeDelayPlayer _delayShow;
    TimeDelayPlayer _delayDisappear;
    List<string> _lQueudMessages;

    void Awake() {
        // Appear end starts the hold and hold end starts the fade-out, so the phases always run in
        // that order.
        _delayAppear = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => {
            _delayShow.StartDelay(_showTime);
        }, gameObject);

        _delayShow = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => {
            _delayDisappear.StartDelay(_disappearTime);
        }, gameObject);

        _delayDisappear = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => {
            //keep show next message
            if (_lQueudMessages.Count > 0) {
                ShowMessage(_lQueudMessages[0]);
                _lQueudMessages.RemoveAt(0);
            } else {
                //hide
                SetAlpha(0.0f);
            }

        }, gameObject);

        _lQueudMessages = new List<string>();

        SetAlpha(0.0f);

        Messenger<string>.AddListener(Messages.GAME_MESSAGE, ShowMessage);
        Messenger.AddListener(Messages.PLAYER_DEATH, StopMessages);
    }

    void OnDestroy() {
        Messenger<string>.RemoveListener(Messages.GAME_MESSAGE, ShowMessage);
        Messenger.RemoveListener(Messages.PLAYER_DEATH, StopMessages);
    }

    void Update() {
        // Alpha follows the running timer's fraction: at 0.4 through the appear phase alpha is
        // 0.4, and at 0.4 through the disappear phase it is 0.6. During the hold neither branch
        // runs, so alpha is left unchanged.
        if (_delayAppear.g_isRunning) {
            SetAlpha(_delayAppear.g_percentComplete);
        } else if (_delayDisappear.g_isRunning) {
            SetAlpha(1.0f - _delayDisappear.g_percentComplete);
        }
    }

    public void ShowMessage(string text) {

        // Only an idle display starts a new message; otherwise the text waits until the current
        // message has faded out.
        if (!g_isRunning) {
            NGUITools.SetActive(gameObject, true);
            // Re-enabled after a death stopped the messages, so Update fades this one in.
            enabled = true;
            SetAlpha(0.0f);
            _label.text = text;
            _delayAppear.StartDelay(_appearTime);
        } else {
            //save to queue
            _lQueudMessages.Add(text);
        }



    }

    void StopMessages() {
        SetAlpha(0.0f);
        _lQueudMessages.Clear();
        // The phase timers stop too, so a message posted later is not queued behind them.
        _delayAppear.StopDelay();
        _delayShow.StopDelay();
        _delayDisappear.StopDelay();
        enabled = false;
        NGUITools.SetActive(gameObject, false);
    }

    void SetAlpha(float value) {
        _panel.alpha = value;
    }

    /// <summary>
    /// True while any of the three phases runs, which is what decides between showing a message and
    /// queueing it.
    /// </summary>
    bool g_isRunning {
        get {
            return _delayAppear.g_isRunning 
                || _delayShow.g_isRunning
                || _delayDisappear.g_isRunning;
        }
    }
}
