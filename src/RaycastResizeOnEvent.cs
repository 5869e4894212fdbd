using UnityEngine;

/// <summary>
/// Resizes a RaycastFloor's ray length on an Hitable_Obj event.
/// </summary>
public class RaycastResizeOnEvent : HitableObjectEvent
{
    #region SERIALIZED
    public RaycastFloor _raycast;
    #endregion

    protected override void OnEvent(Vector3 pos)
    {
        // Resizing here keeps the radius correct at the moment other objects read it.
        _raycast.ResizeRayLength(); // force one so we can have the proper size if another object needs the fixed radius at the same time (air enemies)
    }
}
