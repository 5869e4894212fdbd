/*
 * Drop categories, from none through rarity tiers to health, bags and test.
 */
using UnityEngine;

public enum DropType
{
    None,
    DragonEggs,
    Uncommon,
    Items,
    Common,
    Rare,
    EnemyAlt,
    EnemySecondaryAlt,
    All,
    VeryRare,
    Health,
    Bags,
    Test
}
