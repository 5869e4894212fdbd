/*
 * Freezes the affected target and restores its prior velocity when the status ends with no other
 * freeze left, when the target is disposed, or when this object is disabled.
 */
using UnityEngine;
using CustomMidevik;

[RequireComponent(typeof(StatusAffector))]
public class Status_Freeze : MonoBehaviour
{
    private Hitable_Obj _target;
    private bool _hasTarget;

    /// <summary>
    /// The velocity captured at freeze time and given back on unfreeze.
    /// </summary>
    private Vector2 _savedVelocity;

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
            UnFreeze();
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
        // An instance that already holds a target ignores new ones until it is released.
        if (obj.g_isAlive == true && _hasTarget == false)
        {
            UnFreeze();
            _target = obj;
            _savedVelocity = _target.RigidBody.velocity;
            _hasTarget = true;
            _target.OnObjectDisposed += UnFreeze;
            _target.Freeze(true);
        }
    }

    void OnComplete(bool complete)
    {
        if (complete == true)
        {
            UnFreeze();
        }
    }

    void UnFreeze()
    {
        if (_hasTarget == true)
        {
            // The saved velocity is restored only if this call unfroze the target and the target
            // is still alive.
            if (_target.IsFrozen == true)
            {
                _target.Freeze(false);
                if (_target.g_isAlive == true)
                {
                    _target.SetForce(_savedVelocity);
                }
            }
            _target.OnObjectDisposed -= UnFreeze;
            _hasTarget = false;
        }
    }
}
