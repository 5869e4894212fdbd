/*
 * Reads four marker positions once, one timer tick after Start, stores them in static properties
 * and then raises OnMinMaxReady. The statics stay 0 until then and are shared, so the last
 * instance to finish sets them.
 */
using UnityEngine;
using System;

public class MenuSkillUIItemManager : MonoBehaviour
{
    public MenuSkillMinMax _minTransform, _minShrinkTransform;
    public MenuSkillMinMax _maxTransform, _maxShrinkTransform;

    private static float _min, _minShrink;
    private static float _max, _maxShrink;
    private TimeDelay _tdMinMaxReady;
	
    public static event Action OnMinMaxReady;

    void Awake()
    {
        _tdMinMaxReady = TimerManager.AddTimerCallBack<TimeDelay>(
            delegate(){ MinMaxReady(); }, gameObject);
    }

    void Start()
    {
        // The zero delay defers the reads past Start, so each marker's first StartPos read, which
        // it caches, happens then.
        _tdMinMaxReady.StartDelay(0);
    }

    private void MinMaxReady()
    {
        _min = _minTransform.StartPos;
        _minShrink = _minShrinkTransform.StartPos;
        _max = _maxTransform.StartPos;
        _maxShrink = _maxShrinkTransform.StartPos;

        if (OnMinMaxReady != null)
        {
            OnMinMaxReady();
        }
    }

    public static float MinStartShrink
    {
        get { return _minShrink; }
    }

    public static float MaxStartShrink
    {
        get { return _maxShrink; }
    }

    public static float Min
    {
        get { return _min; }
    }
    public static float Max
    {
        get { return _max; }
    }
}
