/*
 * Five effects; Poison is 0, so it is also the default value.
 */
using UnityEngine;

public enum StatusEffect
{
    Poison,
    Frozen,
    Weaken,
    Electric,
    Cursed,
}
