#region Header
/**
 * MenuOffsetWithTransform.cs
 *   Applies onto panels
 *   Sets the panel's position to be offset by the position of this transform
 *     panel is centered to this tranform, and if this is moved, it follows automatically
 */
#endregion
#region Namespaces
using UnityEngine;
#endregion

/// <summary>
/// Keeps a panel offset by how far its anchor has moved since Awake.
/// </summary>
public class MenuOffsetWithTransform : MonoBehaviour
{
    #region Variables
    #region Public-Inspector

    //tranform to offset by
    public MenuOffsetTransform _offsetTransform;
    #endregion
    #region Private

    //initial position of this object
    private Vector3 _initPos;

    //initial offset of this transform
    private Vector3 _initOffset;
    #endregion
    #endregion

    #region Interface
    /*
     * awake
     */
    void Awake()
    {
        _initPos = transform.position;
        _offsetTransform.OnTransformMoved += OnTransformMoved;
        _initOffset = _offsetTransform.Position;
    }
    void OnDestroy()
    {
        _offsetTransform.OnTransformMoved -= OnTransformMoved;
    }
    #endregion

    #region Private

    /*
     * when offset transform moves, update position
     */
    private void OnTransformMoved()
    {
        // Example: panel starts at (0,0,0), anchor at (5,0,0); anchor moved to (8,2,0) puts the
        // panel at (3,2,0).
        transform.position = _initPos + (_offsetTransform.Position - _initOffset);
    }
    #endregion
}
