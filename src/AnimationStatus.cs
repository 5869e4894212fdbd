/*
 * Stops the object's legacy Animation while its Hitable_Obj is frozen, and plays it again when the
 * freeze completes or the object is disposed. Awake subscribes to the status and dispose events,
 * and OnDestroy removes those same handlers. Only the Frozen status is handled. Every path goes
 * through PlayAnimation, which does nothing if the object has no Animation component.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class AnimationStatus : MonoBehaviour
{
    void Awake()
    {
        Hitable_Obj obj					= GetComponent<Hitable_Obj>();
        obj.Status.OnStatusActivated	+= OnStatusActivated;
        obj.Status.OnStatusComplete		+= OnStatusComplete;
        obj.OnObjectDisposed			+= OnObjectDisposed;
    }

    void OnDestroy()
    {
        Hitable_Obj obj					= GetComponent<Hitable_Obj>();
        obj.Status.OnStatusActivated	-= OnStatusActivated;
        obj.Status.OnStatusComplete		-= OnStatusComplete;
        obj.OnObjectDisposed			-= OnObjectDisposed;
    }

    void OnStatusActivated(StatusAffector status)
    {
        if (status.StatusEffect == StatusEffect.Frozen)
            PlayAnimation(false);
    }

    void OnStatusComplete(StatusAffector status, bool complete)
    {
        // Only a Frozen status that ends with complete true restarts playback. An ending with
        // complete false leaves the animation stopped.
        if (status.StatusEffect == StatusEffect.Frozen && complete)
            PlayAnimation(true);
    }

    void OnObjectDisposed()
    {
        // Disposal always restarts playback, even while the object is still frozen.
        PlayAnimation(true);
    }

    void PlayAnimation(bool status)
    {
        // Animation is not a required component here, so a missing one turns this into a no-op.
        if (GetComponent<Animation>())
        {
            if (status)
                GetComponent<Animation>().Play();
            else
                GetComponent<Animation>().Stop();
        }
    }
}
