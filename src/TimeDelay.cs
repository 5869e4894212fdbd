/*
 * A countdown that uses its own enabled flag as its running state. Update runs only while enabled
 * and adds the frame delta to _timer; once _timer passes _maxTime, the component disables itself
 * and calls the callback set with SetCallback. StartDelay resets the elapsed time, ResumeDelay
 * keeps it and only sets a new limit, and StopDelay halts without calling back. TimeDelayPlayer
 * only changes the delta source, to GameDelta.g_playerDTime.
 */
using System;
using UnityEngine;

public class TimeDelay : MonoBehaviour
{
    Action DelayComplete;
    float _timer;
    float _maxTime;

    public bool g_isRunning { get{ return enabled; } }
    public float g_initTime { get { return _maxTime; } }
    public float g_timer { get { return _timer; } }

    protected virtual float g_deltaTime { get{ return Time.deltaTime; } }
    public float g_percentComplete { get { return _timer / _maxTime; } }

    void Awake()
    {
        // Starts disabled, so no delay runs until StartDelay or ResumeDelay is called.
        enabled = false;
    }

    public void SetCallback(Action callback)
    {
        DelayComplete = callback;
    }

    public void StopDelay()
    {
        enabled = false;
    }

    public void ResumeDelay(float time)
    {
        _maxTime = time;
        enabled = true;
    }

    public void StartDelay(float time)
    {
        _timer = 0;
        _maxTime = time;
        enabled = true;
    }

    void Update()
    {
        _timer += g_deltaTime;

        if (_timer > _maxTime)
            Complete();
    }

    void Complete()
    {
        // Disabling before the callback means a callback that calls StartDelay again leaves the
        // timer running.
        enabled = false;
        if (DelayComplete != null)
            DelayComplete();
    }
}

public class TimeDelayPlayer : TimeDelay
{
    protected override float g_deltaTime
    {
        get
        {
            return GameDelta.g_playerDTime;
        }
    }
}
