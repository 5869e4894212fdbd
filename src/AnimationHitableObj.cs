/*
 * Switches a character between Animator-driven motion and ragdoll physics, following its
 * Hitable_Obj lifecycle. Awake collects every Rigidbody in the hierarchy, gives each the same mass
 * and subscribes to the object's reset and dispose events. On reset the Animator is enabled and
 * the bones are kinematic with their colliders off. On dispose the Animator stops and the bones
 * simulate freely. The root's own collider and body are put back the same way after each switch.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Hitable_Obj))]
public class AnimationHitableObj : MonoBehaviour
{
    Animator			_anim;

    Rigidbody[]			_ragdollParts;
    float				_boneMass = 5f;


    void Awake()
    {
        _anim			= GetComponent<Animator>();
        _ragdollParts	= GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < _ragdollParts.Length; i++)
        {
            _ragdollParts[i].mass = _boneMass;
        }

        Hitable_Obj obj	= GetComponent<Hitable_Obj>();
        obj.OnObjectReset += OnObjectReset;
        obj.OnObjectDisposed += OnObjectDisposed;
    }

    void OnDestroy()
    {
        Hitable_Obj obj	= GetComponent<Hitable_Obj>();
        if (obj != null)
        {
            obj.OnObjectReset -= OnObjectReset;
            obj.OnObjectDisposed -= OnObjectDisposed;
        }
    }

    void OnObjectReset()
    {
        _anim.enabled	= true;
        RagDoll(false);
    }

    void OnObjectDisposed()
    {
        _anim.enabled	= false;
        RagDoll(true);
    }

    void RagDoll(bool enable)
    {
        for (int i = 0; i < _ragdollParts.Length; i++)
        {
            // Each Rigidbody found must also have a Collider on the same object, or this call
            // fails.
            _ragdollParts[i].GetComponent<Collider>().enabled	= enable;
            _ragdollParts[i].isKinematic						= !enable;
        }

        GetComponent<Collider>().enabled						= true;
        GetComponent<Rigidbody>().isKinematic					= true;
    }
}
