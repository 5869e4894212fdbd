using UnityEngine;

/// <summary>
/// Easing curves: elapsed time over duration, clamped to 0..1, shaped by the ease type; None is
/// linear.
/// </summary>
public static class EaseFunctions
{
    public static float EaseQuad(float elapsed, float duration, EaseType type)
    {
        float t = GetPercent(elapsed, duration);
        switch (type)
        {
            case EaseType.EaseIn:
                return t * t;
            case EaseType.EaseOut:
                return t * (2f - t);
            case EaseType.EaseInOut:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            default:
                return t;
        }
    }

    public static float EaseExp(float elapsed, float duration, EaseType type)
    {
        float t = GetPercent(elapsed, duration);
        if (t <= 0f || t >= 1f)
            return t;
        switch (type)
        {
            case EaseType.EaseIn:
                return Mathf.Pow(2f, 10f * (t - 1f));
            case EaseType.EaseOut:
                return 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.EaseInOut:
                return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) * 0.5f : 1f - Mathf.Pow(2f, -20f * t + 10f) * 0.5f;
            default:
                return t;
        }
    }

    /// <summary>
    /// A zero or negative duration counts as already complete.
    /// </summary>
    private static float GetPercent(float elapsed, float duration)
    {
        return duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
    }
}
