/*
 * Phases of contact with the floor: entering, landed, and leaving.
 */
using UnityEngine;

public enum HitFloorStatus
{
    Enter,
    Landed,
    Exit
}
