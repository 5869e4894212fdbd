/*
 * Resets the sibling UIScrollBar's value to zero once, on Awake.
 */
using UnityEngine;

[RequireComponent(typeof(UIScrollBar))]
public class ScrollBarSetToZero : MonoBehaviour {
	void Awake () {
        GetComponent<UIScrollBar>().value = 0.0f;
	}
}
