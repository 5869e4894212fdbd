/*
 * Sorts bullets into spell, normal or other, with fixed values 0 to 2.
 */
using UnityEngine;

public enum BulletType
{
    Spell   =   0,
    Normal  =   1,
    Other   =   2
}
