/*
 * Eases this transform's scale toward a multiple of its starting scale over _shrinkTime.
 * ChangeSize sets the target and starts the timer, and Update, which runs only while the component
 * is enabled, lerps toward that target. The timer's end snaps the scale to the target and disables
 * updates. ReturnToNormal cancels the change and restores the starting scale at once.
 */
using UnityEngine;

public class TransformSizeChanger : MonoBehaviour
{
    public float _shrinkTime = 1.0f;

    private Vector3 _initScale;
    private TimeDelayPlayer _tDelay;
    private TimeDelayPlayer _tDelayShrink;
    private Vector3 _targetScale;

    private void Awake()
    {
        // Disabled until ChangeSize; the starting scale is recorded before any change is made.
        enabled = false;
        _initScale = transform.localScale;
        _targetScale = _initScale;

        _tDelayShrink = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() =>
        {
            enabled = false;
            transform.localScale = _targetScale;
        }, gameObject);
    }

    private void Update()
    {
        // Lerps from the current scale each frame, so the eased factor compounds from frame to
        // frame; the timer callback then sets the exact target.
        transform.localScale = Vector3.Lerp(transform.localScale, _targetScale, EaseFunctions.EaseQuad(_tDelayShrink.g_timer, _tDelayShrink.g_initTime, EaseType.EaseOut));
    }

    public void ChangeSize(float size)
    {
        // Example: a starting scale of 2 with size 0.5 gives a target of 1.
        _targetScale = _initScale * size;
        _tDelayShrink.StartDelay(_shrinkTime);
        enabled = true;
    }

    public void ReturnToNormal()
    {
        _tDelayShrink.StopDelay();
        enabled = false;
        transform.localScale = _initScale;
    }
}
