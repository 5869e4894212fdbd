/*
 * Drops coins and loot once when its enemy asks for loot, spreading the drops from the enemy's
 * center by the given velocity. A reset of the enemy allows another drop.
 */
using UnityEngine;

[RequireComponent( typeof( Abstract_Enemy ) )]
public class HitableObjDropLoot : MonoBehaviour
{
	/// <summary>
	/// Each pair scales one velocity component into a two-value vector passed to DropCoins.
	/// </summary>
	private static readonly Vector2 DROP_VELOCITY_X = new Vector2( .25f, 1.33f );
	private static readonly Vector2 DROP_VELOCITY_Y = new Vector2( .35f, .75f );
	public CustomMidevik.MinMaxIntValue _coinDropsAmount;
	public DropType _dropType;
	public StatType _cashMultiplier = StatType.CashMultiplier;
	Abstract_Enemy _hitableObj;
	bool _canDrop = true;

    private static int[] _dropCoins;
    private static Drop_Coin[] _coins;
	private static BetterList<Drop> _drops;

	private void Awake()
	{
		_hitableObj = GetComponent<Abstract_Enemy>();
		_hitableObj.OnObjectDropLoot += DropLoot;
		_hitableObj.OnObjectReset += OnReset;
	}

	private void OnDestroy()
	{
		_hitableObj.OnObjectDropLoot -= DropLoot;
		_hitableObj.OnObjectReset -= OnReset;
	}

	private void OnReset()
	{
		_canDrop = true;
	}

	private void DropLoot( Vector2 vel )
	{
		if( _canDrop )
		{
			_canDrop = false;

			DropFactory.DropCoins( _coinDropsAmount.RandomValue, _hitableObj.ObjectCenter, vel.x * DROP_VELOCITY_X, vel.y * DROP_VELOCITY_Y, false, _cashMultiplier );
			int dropAmount = 1;
			float fruitDropChanceBonus = 0;
			if( _dropType == DropType.Common )
			{
				// The stat is read in thousandths, so a value of 50 gives a 0.05 bonus.
				fruitDropChanceBonus += (float)UserData.TotalAttributes.GetStat( StatType.FruitDropChance ).Value / 1000f;
				// Random.Range(0, 99) with ints returns 0 to 98, so a stat of 30 adds a second
				// drop when the roll is below 30.
				if( UserData.TotalAttributes.GetStat( StatType.DoubleFruitDrop ).Value > UnityEngine.Random.Range( 0, 99 ) )
				{
					dropAmount++;
				}
			}
			
			_drops = DropFactory.GetDrops( _dropType, 0, dropAmount, fruitDropChanceBonus, true );
			
			// Centers the drops horizontally, 0.66 apart. Three drops get offsets of -0.66, 0 and
			// 0.66 added to their x velocity.
			float offsetXMulti = (float)( _drops.size - 1 ) * 0.66f * .5f;
			int index = 0;
			for( int i = 0; i < _drops.size; i++ )
			{
				_drops[i].Release( (Vector2)_hitableObj.ObjectCenter, 
				                   new Vector2( vel.x * UnityEngine.Random.Range( .66f, 1.33f ) + (index * 0.66f) - offsetXMulti, 
				             				vel.y * UnityEngine.Random.Range( .45f, .15f ) ), false );
				index++;
			}
		}
	}
}
