/*
 * Plays the object's default clip after a timer delay. The two-argument overload first sets the
 * clip's speed and start time, so a negative speed plays it backwards from the end. IsPlaying is
 * true while the delay is pending or the clip is playing.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationDelay : MonoBehaviour
{
    TimeDelay _tDelay;


    void Awake()
    {
        _tDelay = TimerManager.AddTimerCallBack<TimeDelay>(DelayComplete, gameObject);
    }

    public void StartAnimation(float delay)
    {
        _tDelay.StartDelay(delay);
    }

    public void StartAnimation(float delay, float speed)
    {
        GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed	= speed;
        // A negative speed runs the clip in reverse, so it must start at its end. For example,
        // speed -1 on a 2 s clip starts at time 2, while speed 1 starts at 0.
        GetComponent<Animation>()[GetComponent<Animation>().clip.name].time		= speed < 0 ? GetComponent<Animation>()[GetComponent<Animation>().clip.name].length : 0;
        StartAnimation(delay);
    }

    void DelayComplete()
    {
        GetComponent<Animation>().Play();
    }

    public bool IsPlaying { get { return GetComponent<Animation>().isPlaying || _tDelay.g_isRunning; } }
}
