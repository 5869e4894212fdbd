/*
 * Direction lock setting: none, left, or right.
 */
using UnityEngine;

public enum LockDirection
{
    None    = 0,
    Left    = 1,
    Right   = 2
}
