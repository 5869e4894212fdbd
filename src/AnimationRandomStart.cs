/*
 * When enabled, jumps the default clip to a random point in its cycle, so copies enabled together
 * start at different phases.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationRandomStart : MonoBehaviour
{
    AnimationState _animState;


    void Awake()
    {
        if (GetComponent<Animation>())
            _animState = GetComponent<Animation>()[GetComponent<Animation>().clip.name];
    }

    void OnEnable()
    {
        // Random.value lies in [0, 1], which covers one whole pass of the clip in normalized time.
        if (_animState != null)
            _animState.normalizedTime = Random.value;
    }
}
