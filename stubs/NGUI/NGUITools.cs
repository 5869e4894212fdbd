// Stand-in for NGUI: NGUITools helpers and UICamera's camera look-up (the host sends the touch messages).
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    public static void MarkParentAsChanged(GameObject go)
    {
    }
}

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// The enabled UICamera whose camera draws the given layer, or null.
    /// </summary>
    public static UICamera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        foreach (UICamera uiCamera in Object.FindObjectsOfType<UICamera>())
        {
            Camera cam = uiCamera.GetComponent<Camera>();
            if (uiCamera.enabled && cam != null && (cam.cullingMask & mask) != 0)
            {
                return uiCamera;
            }
        }
        return null;
    }
}
