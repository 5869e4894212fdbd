/*
 * Deactivated is 0 and the default; IsActive 1, CoolingDown 2.
 */
using UnityEngine;

public enum PlayerSpellState
{
    Deactivated,
    IsActive,
    CoolingDown,
}
