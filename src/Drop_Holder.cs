/*
 * Holds the loot tables by drop category. Init prewarms object pools for most tables, and GetLoot
 * maps a DropType to its table, falling back to the common fruit table for any unlisted category.
 */
using UnityEngine;

public class Drop_Holder : MonoBehaviour
{
	public Loot _fruitLoot;
	public Loot _itemsLoot;
	
	public Loot _uncommonLoot;
	public Loot _rareLoot;
	public Loot _veryRaryLoot;
	
	public Loot _bags;

	public Loot _dragonEggs;
	
	public Loot _health;
	
	public Loot _enemyAltLoot;
	public Loot _enemySecondaryAltLoot;

	public Loot _allDrops;

    public Loot _testDrops;
	public Drop_Coin[] _coins;
	
	public Drop_Coin[] Coins { get { return _coins;} }
	
	/// <summary>
	/// Pool sizes differ per table. _bags, _allDrops and _testDrops are not prewarmed here, and the
	/// coins are only exposed through Coins.
	/// </summary>
	public void Init()
	{
		_fruitLoot.InitLoot(2);
		_itemsLoot.InitLoot(1);
	_uncommonLoot.InitLoot(1);
	_dragonEggs.InitLoot(1);
	_rareLoot.InitLoot(1);
	_veryRaryLoot.InitLoot(1);
	_enemyAltLoot.InitLoot(2);
	_health.InitLoot(4);
	_enemySecondaryAltLoot.InitLoot(1);
	}
	
	public void RearrangeArrays( )
	{
		
	}
	
	public Loot GetLoot( DropType category )
	{
		switch( category )
		{
			case DropType.Common: return _fruitLoot;
			case DropType.Items: return _itemsLoot;
			case DropType.DragonEggs: return _dragonEggs;
			case DropType.Uncommon: return _uncommonLoot;
			case DropType.Rare: return _rareLoot;
			case DropType.VeryRare: return _veryRaryLoot;
			case DropType.Bags: return _bags;
			case DropType.EnemyAlt: return _enemyAltLoot;
			case DropType.Health: return _health;
			case DropType.EnemySecondaryAlt: return _enemySecondaryAltLoot;
			case DropType.Test: return _testDrops;
			case DropType.All: return _allDrops;
			default: return _fruitLoot;
		} 
	}
}
