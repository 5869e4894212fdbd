/*
 * Resets the required UIScrollView to its start position once, in Start.
 */
using UnityEngine;

[RequireComponent(typeof(UIScrollView))]
public class ScrollResetOnStart : MonoBehaviour
{
    void Start()
    {
        GetComponent<UIScrollView>().ResetPosition();
    }
}
