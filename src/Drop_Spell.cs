/*
 * Links a spell to a pickup drop. It shows the spell's UI icon when the drop is released and hands
 * the spell to the player on pickup. A static dictionary shared by all instances counts, per
 * spell, how many such drops are currently active. The _active flag lets each instance add to that
 * count at most once and remove at most once, whatever order release, removal, pickup and
 * disabling come in. When the saved unlock status is the enum's zero value, the first pickup saves
 * it as New.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent( typeof( Drop ) )]
public class Drop_Spell : MonoBehaviour
{
	public const float UISPELL_SIZE = 0.66f;
	public Spell _spell;
	
	UISpell _lastItem;
	Drop _drop;
	/// <summary>
	/// Hides the inherited transform with a copy cached in Awake.
	/// </summary>
	Transform transform;
	ItemUnlockedStatus _unlocked;
	bool _active;

	/// <summary>
	/// Keyed by spell ID; entries are created in Awake and never removed.
	/// </summary>
	static Dictionary<int, int> _ActiveDropSpellCount = new Dictionary<int, int>();

	public static int ActiveStackCount( int spellId )
	{
		if( _ActiveDropSpellCount.ContainsKey( spellId ) )
			return _ActiveDropSpellCount[spellId];
		return 0;
	}

    private void Awake()
    {
		if( !_ActiveDropSpellCount.ContainsKey( _spell.SpellID ) )
			_ActiveDropSpellCount.Add( _spell.SpellID, 0 );

        _drop = GetComponent<Drop>();
        _drop.OnItemPickedUp += OnItemPickedUp;
		_drop.OnDropReleased += OnReleased;
		_drop.OnDropRemoved += OnRemoved;
        transform = base.transform;
        UserData.OnDataLoaded += OnDataLoaded;

        _unlocked = UserData.CheckItemUnlocked(_spell.SpellID);

        if (_unlocked == 0)
        {
            _drop.OnItemPickedUp += UnlockItem;
        }
    }

	private void OnDestroy()
	{
		UserData.OnDataLoaded -= OnDataLoaded;

		if( _unlocked == 0 )
		{
			_drop.OnItemPickedUp -= UnlockItem;
		}

		_drop.OnDropReleased -= OnReleased;
		_drop.OnItemPickedUp -= OnItemPickedUp;
		_drop.OnDropRemoved -= OnRemoved;
	}

	private void OnDisable()
	{
		RemoveActiveDropSpellCount();
	}

	/// <summary>
	/// After user data reloads, a status that was not zero is read again, and the drop gets the
	/// unlock hook if it now reads zero.
	/// </summary>
	private void OnDataLoaded()
	{
		if( _unlocked != 0 )
		{
			_unlocked = UserData.CheckItemUnlocked(_spell.SpellID);
			if( _unlocked == 0 )
			{
				_drop.OnItemPickedUp += UnlockItem;
			}
		}
	}

	private void UnlockItem(PlayerBehaviour pb)
	{
		// Unhooks itself, so the unlock is saved only once.
		_drop.OnItemPickedUp -= UnlockItem;
		_unlocked = ItemUnlockedStatus.New;
		UserData.SaveItemUnlocked( _spell.SpellID, _unlocked );
	}

	public Spell Spell
	{
		get{ return _spell; }
	}

	private void OnReleased()
	{
		AddActiveDropSpellCount();
		_lastItem = UISpellFactory.GetUISpell(_spell.UIDisplay, transform, LayerManager._lDrop);
		_lastItem.Scale(UISPELL_SIZE);
		_lastItem.SetFlickerListener(_drop);
	}

	private void OnRemoved()
	{
		RemoveActiveDropSpellCount();
		// Hides the icon only while it still follows this drop's transform.
		if( _lastItem != null && _lastItem.FollowTransform == transform )
		{
			_lastItem.gameObject.SetActive( false );
		}
	}

	private void OnItemPickedUp( PlayerBehaviour pb )
	{
		pb.PickupItem( this, _drop._pickUpType );
		// Pickups that are not useable items cast the spell at once at the drop's position;
		// useable items only broadcast the spell description.
		if( _drop._pickUpType != PickUpType.UseableItem )
		{
			pb.UseSpell( _spell, transform.position );
		}
		else
		{
			Messenger<Spell, string>.Broadcast( Messages.SPELL_DESCRIPTION, _spell, string.Empty );
		}

		RemoveActiveDropSpellCount();
	}

	private void AddActiveDropSpellCount()
	{
		if( !_active )
		{
			_active = true;
			_ActiveDropSpellCount[_spell.SpellID]++;
		}
	}

	private void RemoveActiveDropSpellCount()
	{
		if( _active )
		{
			_active = false;
			_ActiveDropSpellCount[_spell.SpellID]--;
		}

	}
}
