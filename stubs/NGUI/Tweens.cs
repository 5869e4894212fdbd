// Stand-in for NGUI: UITweener and TweenScale, played linearly over unscaled time while enabled.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float delay;

    float _factor;
    float _direction = 1f;
    float _delayLeft = -1f;

    public float tweenFactor
    {
        get { return _factor; }
        set
        {
            _factor = Mathf.Clamp01(value);
            Sample(_factor);
        }
    }

    public void Play(bool forward)
    {
        _direction = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void ResetToBeginning()
    {
        _delayLeft = -1f;
        tweenFactor = _direction < 0f ? 1f : 0f;
    }

    /// <summary>
    /// Advances linearly. Unlike NGUI, there is no animation curve, no loop or ping-pong style, and
    /// no finished callback.
    /// </summary>
    void Update()
    {
        float dt = Time.unscaledDeltaTime;
        if (_delayLeft < 0f)
        {
            _delayLeft = delay;
        }
        if (_delayLeft > 0f)
        {
            _delayLeft -= dt;
            return;
        }
        float step = duration > 0f ? dt / duration : 1f;
        tweenFactor = _factor + step * _direction;
        if ((_direction > 0f && _factor >= 1f) || (_direction < 0f && _factor <= 0f))
        {
            _delayLeft = -1f;
            enabled = false;
        }
    }

    protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}
