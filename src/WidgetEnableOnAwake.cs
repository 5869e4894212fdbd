/*
 * Forces the required UIWidget to be enabled and fully opaque in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class WidgetEnableOnAwake : MonoBehaviour
{
    void Awake()
    {
        GetComponent<UIWidget>().enabled = true;
        GetComponent<UIWidget>().alpha = 1;
    }
}
