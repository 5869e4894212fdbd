/*
 * Turns a chosen component off each time the linked gun fires, and back on once _delayReEnabled
 * has passed.
 */
using UnityEngine;

public class DisableOnGunFire : MonoBehaviour
{
    public MonoBehaviour _component;
    public Gun_Abstract _gun;
    public float _delayReEnabled = 0.5f;
    public bool _enableComponentOnEnable = true;

    TimeDelayPlayer _td;

    void Awake()
    {
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(ResetComponent, gameObject);
        _gun.OnShotFired += OnGunFire;
    }

    void OnDestroy()
    {
        _gun.OnShotFired -= OnGunFire;
    }

    void OnEnable()
    {
        if (_enableComponentOnEnable)
            ResetComponent();
        // Stopping the timer drops any re-enable still pending from before the object was
        // disabled.
        _td.StopDelay();
    }

    void OnGunFire(int shots)
    {
        _component.enabled = false;
        // StartDelay restarts the timer from zero, so rapid shots keep the component off until the
        // delay passes after the last shot.
        _td.StartDelay(_delayReEnabled);
    }

    void ResetComponent()
    {
        _component.enabled = true;
    }
}
