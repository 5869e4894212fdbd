#region Header
/**
 * MenuOffsetTransform.cs
 *   similar to OffsetWithTranform, but applied onto panels
 */
#endregion
#region Namespaces
using UnityEngine;
#endregion

/// <summary>
/// Anchor that panels follow; moving it through UpdatePos notifies followers, setting the transform
/// directly does not.
/// </summary>
public class MenuOffsetTransform : MonoBehaviour
{
    #region Properties
    public Vector3 Position { get { return transform.position; } }
    #endregion
    #region Events
    public event System.Action OnTransformMoved;
    #endregion

    #region Public

    /*
     * updates the position, and runs callback
     */
    public void UpdatePos(Vector3 newPos)
    {
        transform.position = newPos;
        if (OnTransformMoved != null)
            OnTransformMoved();
    }
    #endregion
}
