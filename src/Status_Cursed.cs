/*
 * Charms the affected target while the status lasts, and uncharms it when the status ends with no
 * other curse left, when the target is disposed, or when this object is disabled.
 */
using UnityEngine;
using CustomMidevik;

[RequireComponent(typeof(StatusAffector))]
public class Status_Cursed : MonoBehaviour
{
    private Hitable_Obj _target;
    private bool _hasTarget;


    void Awake()
    {
        StatusAffector sA = GetComponent<StatusAffector>();

        sA.OnTargetAffect += OnTargetAffect;
        sA.OnCompleteAffect += OnComplete;
    }

    void OnDisable()
    {
        if (_hasTarget && _target != null)
        {
            UnCharm();
        }
    }

    void OnDestroy()
    {
        StatusAffector sA = GetComponent<StatusAffector>();

        sA.OnTargetAffect -= OnTargetAffect;
        sA.OnCompleteAffect -= OnComplete;
    }

    void OnTargetAffect(Hitable_Obj obj, StatBonus stats)
    {
        // Dead targets are ignored. Any previous target is released before the new one is charmed.
        if (obj.g_isAlive == true)
        {
            UnCharm();
            _target = obj;
            _hasTarget = true;
            _target.OnObjectDisposed += UnCharm;
            _target.Charm(true);
        }
    }

    void OnComplete(bool complete)
    {
        // Only uncharms when no other curse instance remains on the target.
        if (complete == true)
        {
            UnCharm();
        }
    }

    void UnCharm()
    {
        if (_hasTarget == true)
        {
            // Calls Charm(false) only if the target is still charmed, but always unhooks the
            // disposed handler.
            if (_target.IsCharmed == true)
            {
                _target.Charm(false);
            }
            _target.OnObjectDisposed -= UnCharm;
            _hasTarget = false;
        }
    }
}
