/*
 * Shows a rolled price discount on a chest drop while the player's Discount stat is above zero.
 * The first positive stat change hooks the chest's release and button-appear events. Each release
 * then rerolls the discount, and each appearance places a percent tag under the chest button,
 * which LateUpdate keeps in place while the component is enabled. A level preload unhooks
 * everything and sets the chest discount back to zero.
 */
using UnityEngine;

[RequireComponent( typeof( Drop_Chest ) )]
public class DropChest_Discount : MonoBehaviour
{
	private const   float          DISCOUNT_INCREMENT = 5;
	/// <summary>
	/// Offset from the chest button position where the tag is placed.
	/// </summary>
	private static readonly Vector3 OFFSET            = new Vector3( 0f, -2.35f, 0f );

	private bool          _discountSet;
	private Drop_Chest    _drop;
	private int           _discount;
	private int           _rolledDiscount;
	private bool          _hasTag;
	private UILabel       _tag;
	
	private void Awake()
	{
		_drop        = GetComponent<Drop_Chest>();
		_discountSet = false;
		StatBonus.AddStatChangeListener( StatType.Discount, OnDiscount );
		Messenger<Levels>.AddListener( Messages.LEVEL_PRELOAD, OnLoadLvl );

		if( UserData.TotalAttributes.GetStat( StatType.Discount ).Value > 0 )
		{
			OnDiscount( UserData.TotalAttributes.GetStat( StatType.Discount ).Value, 0 );
		}

		// Starts disabled so LateUpdate never touches a tag that does not exist yet; showing a tag
		// turns the component on.
		enabled = false;
	}
	
	private void OnDestroy()
	{
		Messenger<Levels>.RemoveListener( Messages.LEVEL_PRELOAD, OnLoadLvl );
		StatBonus.RemoveStatChangeListener( StatType.Discount, OnDiscount );

		if( _discountSet )
		{
			_drop.OnChestReleased -= RefreshDiscount;
			_drop.OnButtonAppear -= OnButtonAppear;
			_discountSet = false;
		}
	}

	private void OnLoadLvl( Levels level )
	{
		if( _discountSet )
		{
			_drop.OnChestReleased -= RefreshDiscount;
			_drop.OnButtonAppear -= OnButtonAppear;
			_discountSet = false;
			enabled      = false;
			_drop.SetDiscount( 0 );
		}
	}
	
	private void LateUpdate()
	{
		UIChestButtonManager.Instance.PositionButton( _tag.transform, _drop.ButtonPosition + OFFSET );
	}
	
	/// <summary>
	/// Turning the component off also hides any tag.
	/// </summary>
	private void OnDisable()
	{
		OnButtonAppear( false );
	}

	private void OnDiscount( int val, int id )
	{
		if( val > 0 )
		{
			if( !_discountSet )
			{
				_drop.OnChestReleased += RefreshDiscount;
				_drop.OnButtonAppear += OnButtonAppear;
				_discountSet = true;
			}
			_discount = val;
			RefreshDiscount();

			// If the button is already visible when the discount arrives, the tag is placed (or
			// replaced, showing the new roll) at once instead of waiting for the appear event.
			if( _drop.ButtonAppeared )
			{
				OnButtonAppear( true );
			}
		}
	}
	
	private void RefreshDiscount()
	{
		if( _discount >= 0 )
		{
			// Rolls up to the stat and rounds up to a multiple of 5. With _discount 23, a roll of
			// 11.2 gives ceil(2.24) = 3, so 15, and the chest receives 0.15.
			_rolledDiscount = (int)( DISCOUNT_INCREMENT * Mathf.Ceil( Random.Range( 0f, _discount ) / DISCOUNT_INCREMENT ) );
			_drop.SetDiscount( _rolledDiscount / 100f );
		}
	}

	private void OnButtonAppear( bool appear )
	{
		if( !appear )
		{
			if( _hasTag && _tag != null )
			{
				_hasTag = false;
				_tag.gameObject.SetActive( false );
			}
		}
		else
		{
			// Hides any earlier tag first, so each chest shows one tag with the latest roll.
			OnButtonAppear( false );
			enabled = true;

			_tag      = UIChestButtonManager.Instance.PlaceDiscountButton( _drop.ButtonPosition + OFFSET ).GetComponent<UILabel>();
			_tag.text = string.Format( "-{0}%", _rolledDiscount.ToString() );
			_hasTag   = true;
		}
	}
}
