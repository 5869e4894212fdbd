/*
 * Shows one save slot (_player): its name, level and best wave count, tinted by the color of its
 * best dragon's spell. The selected slot uses that color darkened 15% toward black and shows its
 * highlight sprites. Other slots use a 60% darkened tint with the highlights hidden. Pressing
 * selects the slot and opens the name menu if the slot holds no player.
 */
using UnityEngine;

public class PlayerSelectButton : MonoBehaviour 
{
	public UISprite[] _selectSprites;
	public UILabel _lbl;
    public UILabel _level;
    public UILabel _best;
    public UISprite _spriteCol;
	public Button _btn;	
	public int _player;

    public UISprite[] _allSprites;

	private Color _initColor;
    /// <summary>
    /// -1 means no best dragon, which also keeps the starting color in the unselected tint.
    /// </summary>
    private int _bestDragon = -1;
	
	void Awake()
	{
		_btn.OnButtonPress += OnBtnPress;
        UserData.AddDataStringListener(DataString.PlayerName, OnNameUpdate);
        _initColor = _spriteCol.color;
        UserData.OnDataLoaded += PlayerSelected;
	}

    void OnDestroy()
    {
        UserData.OnDataLoaded -= PlayerSelected;
		_btn.OnButtonPress -= OnBtnPress;
        UserData.RemoveDataStringListener(DataString.PlayerName, OnNameUpdate);
    }

    void Start()
    {
        // Each slot fills its labels once; PlayerSelected then applies the selected or faded look,
        // and runs again on every UserData.OnDataLoaded.
        OnDataUpdate();
        PlayerSelected();
    }
	
	private void PlayerSelected()
	{
		if (UserData.PlayerSelected != _player)
		{
            Selected(false);
		}
        else
        {
            OnDataUpdate();
            Selected(true);
        }
	}
	
	private void OnNameUpdate(string name)
	{
        if (UserData.PlayerSelected == _player)
        {
            OnDataUpdate();
        }
	}

    private void OnDataUpdate()
    {
        UpdateName(UserData.GetPlayerDataString(_player, DataString.PlayerName), 
            UserData.GetPlayerDataInt(_player, DataInt.Level),
            UserData.GetPlayerDataInt(_player, DataInt.BestDragon));
    }
	
	void OnBtnPress(bool press)
	{
		if (press)
		{
			UserData.PlayerSelected = _player;
			
			// An empty slot goes straight to the name menu.
			if (!UserData.IsPlayerCreated)
			{
                MenuSkill.OpenMiniMenu(MiniMenu.PlayerNameMenu, true);
			}
		}
	}

    void UpdateName(string name, int level, int bestDragon)
	{
        Color col = _initColor;
		// An empty name marks an unused slot: it shows New Game with 0 waves in the starting
		// color.
		if (string.IsNullOrEmpty(name))
		{
			name = "New Game";
            _bestDragon = -1;
            _best.text = "0";
		}
        else
        {
            _bestDragon = bestDragon;
            _best.text = UserData.LoadDragonStat(GameStatType.Waves, _bestDragon, _player).ToString();
            // A lerp factor of 0.15 keeps 85% of the spell color; Selected uses 0.6 for unselected
            // slots, keeping 40%.
            col = Color.Lerp(UserData.FamiliarHolder.Familiars[_bestDragon].Spell.Spell.UIDisplay.Col, 
                Color.black, 0.15f);
        }

        MidevikValues.ApplyTextColor(_lbl, col);
        MidevikValues.ApplyTextColor(_best, col);

        for (int i = 0; i < _allSprites.Length; i ++)
        {
            _allSprites[i].color = col;
        }

        _level.text = level.ToString();
		_lbl.text = name;
	}
	
	private void Selected(bool sel)
	{
		for (int i = 0; i < _selectSprites.Length; i ++)
		{
			_selectSprites[i].enabled = sel;
		}

        // The faded tint overrides the one UpdateName just applied; the selected slot keeps the
        // UpdateName tint.
        if (!sel)
        {
            Color fadeCol = _initColor;
            if (_bestDragon > -1)
                fadeCol = Color.Lerp(UserData.FamiliarHolder.Familiars[_bestDragon].Spell.Spell.UIDisplay.Col, 
                    Color.black, 0.6f);

            MidevikValues.ApplyTextColor(_lbl, fadeCol);
            MidevikValues.ApplyTextColor(_best, fadeCol);

            for (int i = 0; i < _allSprites.Length; i ++)
            {
                _allSprites[i].color = fadeCol;
            }
        }            
	}	
}
