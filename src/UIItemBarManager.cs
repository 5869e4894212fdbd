using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(UISpellBar))]
public class UIItemBarManager : MonoBehaviour {
	public UIItemBar _itemPrefab;
	public float _seperation;
	public float _verticalSeperation;
	public int _maxRows = 5;
	public int _maxColumns = 5;
	public Transform _itemHolder;
	public SelectedItemDisplay _itemDisplay;

	private List<UIItemBar> _items = new List<UIItemBar>();
	private List<UIItemBar>[] _activeItems;
	private UIItemBar _lastSelect;
	private PlayerSpell _playerItem;
	private bool _playerDead;
	
	void Awake () {
		// One list per UIItemSort value, indexed by casting the enum, so its values must run 0 to
		// n-1.
		_activeItems = new List<UIItemBar>[System.Enum.GetNames(typeof(UIItemSort)).Length];

		for (int i = 0; i < _activeItems.Length; i++) {
			_activeItems[i] = new List<UIItemBar>();
		}
		//Pause for displaying item selections
		GameDelta.OnPaused += OnGamePaused;

		Messenger<Spell, string>.AddListener(Messages.SPELL_DESCRIPTION, OnItemActivated);
		Messenger.AddListener(Messages.PLAYER_DEATH, OnPlayerDeath);
	}

	//Ready display after player created
	void Start () {
		// The list panel stays hidden until pause or death.
		NGUITools.SetActive(_itemDisplay.gameObject, false);
	}

	void OnDestroy () {
		GameDelta.OnPaused -= OnGamePaused;
		Messenger<Spell, string>.RemoveListener(Messages.SPELL_DESCRIPTION, OnItemActivated);
		Messenger.RemoveListener(Messages.PLAYER_DEATH, OnPlayerDeath);

		for (int i = 0; i < _items.Count; i++) {
			_items[i].OnItemPressed -= SelectItem;
			_items[i].OnItemDisabled -= OnItemDisabled;
		}
	}

	//Show list
	void OnPlayerDeath () {
		// Once dead, pause changes no longer hide or show the list.
		_playerDead = true;
		
		NGUITools.SetActive(_itemDisplay.gameObject, true);
		
		for (int t = 0; t < _activeItems.Length; t++) {
			for (int i = 0; i < _activeItems[t].Count; i++) {
				_activeItems[t][i].Show();
			}
		}
		
		Reposition();
	}
	
	//Show all spells
	void OnGamePaused (bool pause) {
		if (!_playerDead) {
			//Not paused
			if (!pause) {
				NGUITools.SetActive(_itemDisplay.gameObject, false);

				//Stop All anims and hide
				for (int t = 0; t < _activeItems.Length; t++) {
					for (int i = 0; i < _activeItems[t].Count; i++) {
						_activeItems[t][i].Hide();
					}
				}
			}
			else {
				NGUITools.SetActive(_itemDisplay.gameObject, true);
				
				//Show all
				for (int t = 0; t < _activeItems.Length; t++) {
					for (int i = 0; i < _activeItems[t].Count; i++) {
						_activeItems[t][i].Show();
					}
				}
				
				Reposition();
			}
		}
	}

	//Activate new Item when a player item is picked up
	void OnItemActivated (Spell spell, string extraInfo) {
		// Bars are keyed by the instance ID of the spell's UI display, so pickups sharing a
		// display reuse one bar.
		int id = spell.UIDisplay.GetInstanceID();
		UIItemBar uiItem = GetItemBar(spell, id);
		
		// Init reactivates the bar; it is then selected and, when not paused, hidden again.
		uiItem.Init(spell, spell.UIDisplay.GetInstanceID(), extraInfo);

		//Add Uids to spells that are timed, will be dequeued during ui join duration timer
		if (spell.Life > 0)
			Messenger<UIItemBar>.Broadcast(Messages.ITEMBAR_TIMED, uiItem);	//Broadcast to UIBowSelect to queue
		else
			Messenger<UIItemBar>.Broadcast(Messages.ITEMBAR_CREATED, uiItem);	//Broadcast to UIBowSelect to check if spell was sent to it during joining

		//No matter what select the spell, this will highlight it as well
		ForceSelect(uiItem);

		//Hide immediately if not paused
		if(!GameDelta.g_isPaused)
			uiItem.Hide();
	}

	//Manual selection by screen press
	void SelectItem (UIItemBar bar) {
		// Pressing the already selected bar does nothing; ForceSelect would rebroadcast the
		// description.
		if (bar != _lastSelect)
			ForceSelect(bar);
	}

	void ForceSelect (UIItemBar bar) {
		//Unhighlight last select first
		if (_lastSelect != null)
			_lastSelect.Select(false);
		
		//Set last select to new select
		_lastSelect = bar;
		// Select(true) always broadcasts the description panel, even for the same bar.
		_lastSelect.Select(true);
	}

	//Recycle items that have the uid already and/or instantiate new prefabs
	private UIItemBar GetItemBar (Spell spell, int spellID) {
		UIItemBar uiItem = null;

		//Try to get uiItem from the list of created bars
		for (int i = 0; i < _items.Count; i++) {
			// The loop only stops early once a matching bar has been re-listed.
			if (_items[i].UIID == spellID) {
				//found
				uiItem = _items[i];

				//sort to list. items only added if they have stacks
				int index = (int)spell._uiItemSort;
				// A MaxStacks of zero keeps a bar out of the sort lists, so it is never shown,
				// laid out or counted.
				if (spell.MaxStacks > 0 && !_activeItems[index].Contains(_items[i])) {
					_activeItems[index].Add(uiItem);
					break;
				}
			}
		}
		
		//Instantiate
		if (uiItem == null) {
			// Bars are never destroyed here; _items only grows and entries are reused by ID.
			uiItem = Instantiate(_itemPrefab.gameObject).GetComponent<UIItemBar>();
			uiItem.transform.parent = _itemHolder;
			uiItem.transform.localScale = Vector3.one;
			
			// Undone in the OnDestroy loop.
			uiItem.OnItemPressed += SelectItem;
			uiItem.OnItemDisabled += OnItemDisabled;
			_items.Add(uiItem);

			//Only spells with stacks are sent here
			if (spell.MaxStacks > 0)
				_activeItems[(int)spell._uiItemSort].Add(uiItem);
		}

		return uiItem;
	}

	//Item misses hit and decays/rolls
	void OnItemDisabled (UIItemBar uiItem) {
		// The bar keeps its spell reference after clearing, so the sort index is still readable
		// here.
		_activeItems[(int)uiItem.spell._uiItemSort].Remove(uiItem);
	}

	//Hard reposition list
	private void Reposition () {
		int amnt = 0;
		for (int t = 0; t < _activeItems.Length; t++) {
			amnt += _activeItems[t].Count;
		}
		int countx = amnt;
		// Rows round up; 7 items with 5 columns gives 2 rows, 5 columns wide.
		int county = Mathf.CeilToInt(amnt / (float)_maxColumns);

		if (countx > _maxColumns)
			countx = _maxColumns;
		
		//origin left most row up
		Vector3 origin = (Vector3.right * (countx * _seperation - _seperation) + Vector3.down * (county * _verticalSeperation - _verticalSeperation)) * .5f;

		int cx = 0;
		// After the loop cy counts full rows; a partial row, or an empty list, adds one, so the
		// background gets at least one row.
		int cy = 0;
		//Flat repos React list
		for (int t = 0; t < _activeItems.Length; t++) {
			for (int i = 0; i < _activeItems[t].Count; i++) {
				// The grid is centred: with 5 columns at _seperation 10 the origin x is
				// (5*10-10)*.5 = 20, so columns run 20, 10, 0, -10, -20; rows step up from half
				// the total height below.
				Vector3 wp = origin + Vector3.left * _seperation * cx + Vector3.up * _verticalSeperation * cy;

				cx++;
				if (cx >= _maxColumns) {
					cx = 0;
					cy++;
				}

				_activeItems[t][i].Reposition(wp);
			}
		}

		//Move total active spells to the select bkg
		_itemDisplay.UpdatePos(cy + ((cx != 0 || amnt == 0) ? 1 : 0), _maxRows);
	}
}
