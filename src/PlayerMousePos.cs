/*
 * Two sides: Left is 0, so also the default; Right 1.
 */
using UnityEngine;

public enum PlayerMousePos
{
    Left,
    Right,
}
