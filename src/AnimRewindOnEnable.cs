/*
 * Poses the object on the first frame of its clip when enabled, and stops the animation when
 * disabled.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimRewindOnEnable : MonoBehaviour
{
    void OnEnable()
    {
        // Sampling at time 0 applies the clip's first frame right away, without starting playback.
        GetComponent<Animation>().clip.SampleAnimation(gameObject, 0f);
    }

    void OnDisable()
    {
        GetComponent<Animation>().Stop();
    }
}
