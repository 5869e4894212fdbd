/*
 * Slides this object's local position to a given point over _timeToTarget seconds with a quad
 * ease-out. Calling FollowLocalTarget starts the timer and enables the component; Update then
 * interpolates each frame, and the timer callback snaps to the end and disables it again.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    Transform transform;

    Vector3 _startPos;
    Vector3 _targetPos;

    TimeDelayPlayer _td;

    public float _timeToTarget=1f;

    private void Awake()
    {
        transform = base.transform;
        _startPos = Vector3.zero;

        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Complete, gameObject);

        // Disabled until FollowLocalTarget is called, so Update never reads the timer before it
        // starts.
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        transform.localPosition = Vector3.Lerp(_startPos, _targetPos, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut));
    }

    public void FollowLocalTarget(Vector3 target)
    {
        // Starting from the current local position lets a new call take over from a move that is
        // still running, without a jump.
        _startPos = transform.localPosition;
        _targetPos = target;
        _td.StartDelay(_timeToTarget);
        enabled = true;
    }

    void Complete()
    {
        enabled = false;
        // Snaps to the exact target, since the last eased frame may stop just short of it.
        transform.localPosition = _targetPos;
    }
}
