/*
 * Four values, numbered 0 (Dragon) to 3 (Passive) by order.
 */
using UnityEngine;

public enum UIItemSort
{
    Dragon,
    Fruit,
    RareFruit,
    Passive,
}
