/*
 * Grades of bullet damage: normal, critical and lethal, numbered 0 to 2.
 */
using UnityEngine;

public enum BulletDamageType
{
    Normal  =   0,
    Crit    =   1,
    Lethal  =   2
}
