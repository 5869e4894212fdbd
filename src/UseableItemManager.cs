/*
 * Sends each useable item picked up to the first empty button within the slot count, or uses it on
 * the player at once when every slot is full. Init must run first, since it sets the player, the
 * subscription and the buttons.
 */
using UnityEngine;

public class UseableItemManager : MonoBehaviour 
{
	public UseableItemButton[] _itemBtnsStandalone;
	public UseableItemButton _itemBtnSingleStandalone;
	
	private UseableItemButton[] _itemBtns;

	private PlayerBehaviour _player;
	private int _useableSlots;


	private void OnDestroy ()
	{
		if(_player != null)
			_player.OnItemPickedUp -= OnItemPickedUp;
	}

	private void OnItemPickedUp (Drop_Spell item, PickUpType type)
	{
		if(type == PickUpType.UseableItem)
		{
			bool used = false;

			// The first empty slot wins, and the loop is bounded by both the slot count and the
			// number of buttons.
			for(int i = 0; i < _useableSlots && i < _itemBtns.Length; i ++)
			{
				if(!_itemBtns[i].HasItem)
				{
					used = true;
					_itemBtns[i].SetItem(item.Spell);
					break;
				}
			}

			if(!used)
				_player.UseSpell(item.Spell, _player.ObjectCenter);
		}
	}

	public void Init(PlayerBehaviour player)
	{
		_player = player;
		_player.OnItemPickedUp += OnItemPickedUp;
		_useableSlots = _player.g_totalAttributes.GetStat(StatType.UseableItemSlots).Value;

		// More than one slot uses the button array, and anything else uses the single button.
		if(_useableSlots > 1)
		{
			_itemBtns = _itemBtnsStandalone;
		}
		else
		{
			_itemBtns = new UseableItemButton[1];
			_itemBtns[0] = _itemBtnSingleStandalone;
		}

		// For example, 5 slots with 3 buttons is clamped to 3.
		if(_useableSlots > _itemBtns.Length)
			_useableSlots = _itemBtns.Length;

		for(int i = 0; i < _useableSlots; i ++)
			_itemBtns[i].Init(player);
	}
}
