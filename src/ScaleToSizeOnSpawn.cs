/*
 * On each reset of the Hitable_Obj, sets its transform to _startSizePercent of Size and grows it
 * back over _growTime with a quadratic ease-out. Update runs only while it grows. A timer callback
 * then sets the full size and disables the component.
 */
using UnityEngine;

/// <summary>
/// Scales a child GameObject from _startSizePercent to full size of the Parent Hitable_Obj on spawn 
/// while playing a VFX instance
/// </summary>
public class ScaleToSizeOnSpawn : MonoBehaviour
{
    public Hitable_Obj _obj;
    public float _growTime = 0.33f;
    public float _startSizePercent = 0.2f;

    Hitable_Obj GetObj()
    {
        // Falls back to the Hitable_Obj on this GameObject when none is assigned.
        if (_obj == null)
            _obj = GetComponent<Hitable_Obj>();

        return _obj;
    }

    TimeDelayPlayer _td;
    Transform _transform;
    Vector3 _startSize;

    //*****************************************************************************************

    void Awake()
    {
        Hitable_Obj obj = GetObj();
        _transform = obj.transform; 
        obj.OnObjectReset += OnSpawn;
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(ScaleComplete, gameObject);
        enabled = false;
    }
    void OnDestroy()
    {
        Hitable_Obj obj = GetObj();
        obj.OnObjectReset -= OnSpawn;
    }
    void OnSpawn()
    {
        enabled = true;
        _td.StartDelay(_growTime);
        // A Size of (2,2,2) at 0.2 starts at (0.4,0.4,0.4).
        _startSize = _obj.Size * _startSizePercent;
        _transform.localScale = _startSize;
    }
    void Update()
    {
        _transform.localScale = Vector3.Lerp(_startSize, _obj.Size, EaseFunctions.EaseQuad(_td.g_timer, _td.g_initTime, EaseType.EaseOut));
    }
    void ScaleComplete()
    {
        enabled = false;
        // Sets Size exactly, so the final scale does not depend on the last eased frame.
        _transform.localScale = _obj.Size;
    }
}
