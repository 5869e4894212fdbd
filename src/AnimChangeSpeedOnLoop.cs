/*
 * Gives each loop of the object's default clip a new random speed. StartDelay picks a speed from
 * _speedOffset and arms a timer for one loop at that speed. The timer calls StartDelay again when
 * it ends, so every loop gets its own speed. OnEnable starts the cycle, and OnDisable stops both
 * the timer and the animation unless the application is quitting.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimChangeSpeedOnLoop : MonoBehaviour
{
    public CustomMidevik.MinMaxFloatValue			_speedOffset;
    /// <summary>
    /// Repeating timer whose callback is StartDelay. It is created once in Awake and re-armed on
    /// every loop.
    /// </summary>
    TimeDelayPlayer								_tdLoop;
    AnimationState								_animState;


    void Awake()
    {
        _animState									= GetComponent<Animation>()[GetComponent<Animation>().clip.name];
        _tdLoop										= TimerManager.AddTimerCallBack<TimeDelayPlayer>(StartDelay, gameObject);
    }

    void OnEnable()
    {
        StartDelay();
    }

    void OnDisable()
    {
        if (!UserData.IsQuitting)
        {
            _tdLoop.StopDelay();
            GetComponent<Animation>().Stop();
        }
    }

    void StartDelay()
    {
        _animState.speed							= _speedOffset.RandomValue;
        // One loop takes length divided by speed: a 2 s clip at speed 0.5 waits 4 s.
        _tdLoop.StartDelay(_animState.length / _animState.speed);
    }
}
