/*
 * None is 0, the default value; Coin, InstantSpell, UseableItem follow.
 */
using UnityEngine;

public enum PickUpType
{
    None,
    Coin,
    InstantSpell,
    UseableItem,
}
