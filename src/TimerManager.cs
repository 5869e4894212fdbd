/*
 * Attaches a new TimeDelay component to a GameObject on each call and sets its callback; AddTimer
 * passes a null callback, and the non-generic overload uses TimeDelayPlayer.
 */
using System;
using UnityEngine;

public static class TimerManager {
    public static T AddTimerCallBack<T>(Action callback, GameObject parent) where T : TimeDelay {
        T timer = parent.AddComponent<T>();
        timer.SetCallback(callback);
        return timer;
    }

    public static TimeDelayPlayer AddTimerCallBack(Action callback, GameObject parent) {
        return AddTimerCallBack<TimeDelayPlayer>(callback, parent);
    }

    public static T AddTimer<T>(GameObject parent) where T : TimeDelay {
        return AddTimerCallBack<T>(null, parent);
    }
}
