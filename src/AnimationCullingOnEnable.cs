/*
 * Keeps the referenced Animation running even when no renderer is visible while this component is
 * enabled, and restores renderer-based culling when it is disabled.
 */
using UnityEngine;

public class AnimationCullingOnEnable : MonoBehaviour
{
    public Animation _anim;


    void OnEnable()
    {
        _anim.cullingType = AnimationCullingType.AlwaysAnimate;
    }

    void OnDisable()
    {
        _anim.cullingType = AnimationCullingType.BasedOnRenderers;
    }
}
