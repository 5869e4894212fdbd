/*
 * On enable, gets an instance of _obj from GameObjectFactory, places it on _target and keeps it
 * there in each LateUpdate through the OnUpdate delegate. When _scaleTime is positive, UpdateScale
 * is also added to OnUpdate, growing the instance from zero to unit scale with a quad ease-out
 * until ScaleComplete runs. On disable the instance is snapped to full scale and deactivated,
 * except while UserData reports the game is quitting.
 */
using System;
using UnityEngine;

public class ObjSpawnAndFollow : MonoBehaviour
{
    /// <summary>
    /// Static zero and one vectors used as the end points of the scale.
    /// </summary>
    private static Vector3 sZeroVector = Vector3.zero;
    private static Vector3 sOneVector = Vector3.one;

    public GameObject _obj;
    public Transform _target;
    public float _scaleTime;

    private Transform _objTransform;
    private TimeDelayPlayer _tdScale;
    private Action OnUpdate;
    private bool _isScaling;

    void Awake()
    {
        OnUpdate += UpdatePos;
        _tdScale = TimerManager.AddTimerCallBack<TimeDelayPlayer>(ScaleComplete, gameObject);
    }

    void OnDestroy()
    {
        OnUpdate -= UpdatePos;
    }

    void OnEnable()
    {
        _objTransform = GameObjectFactory.GetObjectInstance(_obj).GetComponent<Transform>();
        _objTransform.position = _target.position;
        // The _isScaling check stops a repeated enable from adding UpdateScale to the delegate
        // twice.
        if (_scaleTime > 0 && !_isScaling)
        {
            _isScaling = true;
            OnUpdate += UpdateScale;
            _tdScale.StartDelay(_scaleTime);
            _objTransform.localScale = sZeroVector;
        }
    }

    void OnDisable()
    {
        if (!UserData.IsQuitting && _objTransform != null)
        {
            ScaleComplete();
            _objTransform.gameObject.SetActive(false);
        }
    }

    void UpdatePos()
    {
        _objTransform.position = _target.position;
    }

    void UpdateScale()
    {
        // EaseQuad takes the elapsed and total time from the timer, and its result blends the
        // scale between zero and one.
        _objTransform.localScale = Vector3.Lerp(sZeroVector, sOneVector, EaseFunctions.EaseQuad(_tdScale.g_timer, _tdScale.g_initTime, EaseType.EaseOut));
    }

    void LateUpdate()
    {
        OnUpdate();
    }

    void ScaleComplete()
    {
        // The guard lets OnDisable call this when no scaling is running without removing
        // UpdateScale a second time.
        if (_isScaling)
        {
            _objTransform.localScale = sOneVector;
            _tdScale.StopDelay();
            _isScaling = false;
            OnUpdate -= UpdateScale;
        }
    }
}
