/*
 * Describes one loot table and rolls drops from it. GetLoot may first thin both chances when the
 * wave holds more enemies than _slowAtEnemyAmount. It then either delegates to another category by
 * the alternate chance or picks random entries, skipping spells at their stack limit. Calls share
 * one static list, so each call clears the previous result.
 */
using UnityEngine;

[System.Serializable]
public class Loot
{
	private static BetterList<Drop> _dropsToGive = new BetterList<Drop>();

	public Drop_Spell[] _drops;
	public float _dropChance;
	public DropType _altDropType;
	public float _altDropChance;
	public bool _canAltDropAgain;
	public int _slowAtEnemyAmount;

	public Drop_Spell[] Items {
		get{ return _drops; } set { _drops = value; }
	}

	public void RearrangeArrays()
	{
		
	}
	
	public void InitLoot( int poolSize )
	{
		for( int i = 0; i < _drops.Length; i++ )
		{
			// Pools the drop, its UI icon and the spell itself; the spell gets one instance.
			GameObjectFactory.ForceInitPooledObjectsPersist( _drops[i].gameObject, poolSize );
			GameObjectFactory.ForceInitPooledObjectsPersist( _drops[i].Spell.UIDisplay.gameObject, poolSize );
			GameObjectFactory.ForceInitPooledObjectsPersist( _drops[i].Spell.gameObject, 1  );
		}
	}
	
	public BetterList<Drop> GetLoot( float dChance, int amount, bool canAltDrop )
	{
		// A chance of zero or less falls back to the table's own chance.
		if( dChance <= 0 )
			dChance = _dropChance;

		_dropsToGive.Clear();

		float altDropChance = _altDropChance;
		
		// check if should slow down
		if( _slowAtEnemyAmount > 0 && canAltDrop && EnemyWave.TotalEnemies > _slowAtEnemyAmount )
		{
			// With a slow-at value of 10 and 40 enemies, the ratio is 0.25, so a 0.8 chance
			// becomes 0.2.
			float ratio = (float)_slowAtEnemyAmount / (float)EnemyWave.TotalEnemies;

			if( altDropChance > 0 )
			{
				altDropChance *= ratio;
			}

			dChance *= ratio;
		}
		
		// check alt drop chance
		if( canAltDrop && altDropChance > 0 && altDropChance > UnityEngine.Random.value )
		{
			// Replaces the shared list reference with the list returned for the other category.
			_dropsToGive = DropFactory.GetDrops( _altDropType, _canAltDropAgain );
		}

		else if( dChance > UnityEngine.Random.value )
		{
			int itemIndex;
			
			for( int i = 0; i < amount; i++ )
			{
				// Each pick is independent, so duplicates can occur, and an entry at max stacks
				// leaves fewer drops than amount.
				itemIndex = UnityEngine.Random.Range( 0, _drops.Length );
				if( !PlayerSpellFactory.CheckSpellMaxStacks( _drops[itemIndex].Spell ) )
				{
					_dropsToGive.Add( GameObjectFactory.GetObjectInstance( _drops[itemIndex].gameObject ).GetComponent<Drop>() );
				}
			}
		}
		return _dropsToGive;
	}

	public static BetterList<Drop> GetEmptyLoot()
    {
        _dropsToGive.Clear();

        return _dropsToGive;
    }
}
