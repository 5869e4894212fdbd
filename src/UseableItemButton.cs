/*
 * Drives one item slot button. Init supplies the player and the child sprites, and Start hides the
 * button if there is no player or if _hideOnUsed is set. SetItem fills an empty slot with a spell
 * icon and recolours the button. The bound key uses the spell through the player and restores the
 * initial colours.
 */
using UnityEngine;

public class UseableItemButton : MonoBehaviour 
{

	private PlayerBehaviour _player;
	public Transform _UISpellPos;
	public UILabel _labelKey;
	public float _scale = 1;
	
	[Header("Standalone")]
	public KeyCode _keyUse = KeyCode.W;

	public bool _hideOnUsed;

	private bool _hasItem;
	private Spell _spell;
	private UISpell _uiSpell;

	private UISprite[] _sprites;
	private Color _initColor;
	private float _initColorAlpha;

	private Color _initLabelColor;

	void Awake() 
	{
		if(_labelKey != null)
			_labelKey.text = _keyUse.ToString().Replace("Alpha",string.Empty);
	}

	void Update () 
	{
		if(Input.GetKeyDown(_keyUse))
			UseItem();
	}

	void Start () 
	{
		// Init must come before Start, or the button hides itself.
		if(_player == null || _hideOnUsed)
		{
			gameObject.SetActive(false);
		}
		else
		{
			if(_sprites != null)
			{
				// The colours of the first sprite become the resting colours for all sprites and
				// are restored after each use.
				_initColor = _sprites[0].color;
				_initColorAlpha = _sprites[0].alpha;

				for(int i = 0; i < _sprites.Length; i ++)
					MidevikValues.ApplyBkgColor(_sprites[i],_initColor,_initColorAlpha);

				if(_labelKey != null)
				{
					_initLabelColor = _labelKey.color;
					MidevikValues.ApplyTextColor(_labelKey,_initLabelColor,_initLabelColor,_initLabelColor.a);
				}
			}
		}
	}


	#region PUBLIC METHODS
	public void Init(PlayerBehaviour player)
	{
		_player = player;
		_sprites = GetComponentsInChildren<UISprite>();
	}

	public void SetItem(Spell spell)
	{
		// Ignores a second item while the slot is full.
		if(!_hasItem)
		{
			_hasItem = true;
			gameObject.SetActive(true);

			_spell = spell;
			_uiSpell = UISpellFactory.GetUISpell(_spell.UIDisplay,_UISpellPos,gameObject.layer);
			
			if(_labelKey != null)
				MidevikValues.ApplyTextColor(_labelKey,_uiSpell.Col,Color.white,1);
			
			for(int i = 0; i < _sprites.Length; i ++)
				MidevikValues.ApplyBkgColor(_sprites[i],_uiSpell.Col,1);

			_uiSpell.Scale(_scale);
		}
	}
	#endregion


	#region PRIVATE METHODS
	private void UseItem()
	{
		if(_hasItem)
		{
			_hasItem = false;
			
			_player.UseSpell(_spell, _player.ObjectCenter);
			_uiSpell.gameObject.SetActive(false);
		}

		// Colours are reset on every key press, even with an empty slot.
		for(int i = 0; i < _sprites.Length; i ++)
			MidevikValues.ApplyBkgColor(_sprites[i],_initColor,_initColorAlpha);

		if(_labelKey != null)
			MidevikValues.ApplyTextColor(_labelKey,_initLabelColor,_initLabelColor,_initLabelColor.a);

		if(_hideOnUsed)
			gameObject.SetActive(false);
	}
	#endregion


	#region PROPERTIES
	public bool HasItem 
	{
		get 
		{
			return _hasItem;
		}
	}
	#endregion
}
