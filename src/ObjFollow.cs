/*
 * Keeps this object at a fixed offset from _follow, snapping there on enable, in SetFollow and on
 * every LateUpdate. Stop disables the component so it no longer moves.
 */
using UnityEngine;

public class ObjFollow : MonoBehaviour
{
    public Transform _follow;
    public Vector3 _followOffset;

    /// <summary>
    /// Caches the Transform under a name that hides the inherited transform property.
    /// </summary>
    private Transform transform;

    void Awake()
    {
        transform = base.transform;
    }

    void OnEnable()
    {
        if (_follow != null)
            transform.position = _follow.position + _followOffset;
    }

    public void SetFollow(Transform parent, Vector3 followOffset)
    {
        enabled = true;
        _followOffset = followOffset;
        _follow = parent;
        transform.position = _follow.position + _followOffset;
    }

    public void Stop()
    {
        enabled = false;
    }

    void LateUpdate()
    {
        transform.position = _follow.position + _followOffset;
    }
}
