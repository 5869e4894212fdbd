/*
 * Unlock states for items: locked, new, unlocked, and first unlock, numbered 0 to 3.
 */
using UnityEngine;

public enum ItemUnlockedStatus
{
    Locked          =   0,
    New             =   1,
    Unlocked        =   2,
    FirstUnlock     =   3
}
