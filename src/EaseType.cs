/*
 * Selects an easing curve shape: ease in, ease out, both, or none.
 */
using UnityEngine;

public enum EaseType
{
    EaseIn      = 0,
    EaseOut     = 1,
    EaseInOut   = 2,
    None        = 3
}
