using UnityEngine;

/// <summary>
/// One upgrade slot for a single stat; its level is stored per transform name and kept within
/// 0..MAX_LEVEL when loaded.
/// </summary>
public class PurchaseButton : MonoBehaviour 
{
	public static event System.Action<PurchaseButton> OverallPurchaseMadeEvent; // Invoked when any purchase button is purchased/sold,
	public static event System.Action<PurchaseButton> PurchaseSelectedEvent; // Invoked when button is clicked/selected
	
	public event System.Action<PurchaseButton> PurchaseUpdatedEvent; // Invoked when this purchase button is purchased/sold
	
	public enum Display { Hide, Show }
	public enum Purchased { None, Purchased, Maxed }
	
	public const string KEY = "LvlAtt"; // Key for identifying upgrade related PlayerPref data
	public const int UPGRADE_COST = 1; // Amount of skill points needed to buy an upgrade
	public const int MAX_LEVEL = 5; // When btn is maxed, can't upgrade anymore

	[SerializeField]
	public Button _button;

	public StatType _statType; // The skill attribute this button effects

	public int _amount; // Amount of points the skill attribute is increased by
	public int _maxLevelBonus; // Amount of total bonus respectivel

	public string _customTitle = string.Empty; // Title to overwrite UISpell's title
	public string _customDesc = string.Empty; // Ditto for description 

	public Color _color = Color.white; // Color of button/icon paradigm

	public string _unit = string.Empty; // Unit of measurement for UI to show

	public int _divisor; // If stat is a huge amount and needs to be divided down

	private int _reqMinLevel; // Required player level

	int _level; // Current level of attribute
	string _statName; // Attribute name for save/loading attribute

	Purchased _purchaseStatus = Purchased.None;
	
	public void SetName()
	{
		// Must run before any load or save, since every UserData call keys on this name.
		this._statName = string.Format("{0}{1}", transform.name, KEY);
	}

	public void InitAttribute()
	{
		this._level = 0;
		UserData.SaveAttributeLevel(this._statName, this._level);
	}

	public void LoadAttribute()
	{
		// A stored level above MAX_LEVEL is clamped and written back, and a negative one is raised
		// to 0 in memory only.
		this._level = UserData.LoadAttributeLevel(this._statName);
		if (this._level > MAX_LEVEL) // Same as updating attribute
		{
			this._level = MAX_LEVEL;
			UserData.SaveAttributeLevel(this._statName, this._level);
		}
		else if (this._level < 0)
		{
			this._level = 0; // Shouldn't happen
		}
		this.UpdateStatus();

		// At max level the last level is added on its own with the bonus amount, and the levels
		// below it use the normal amount. Example: level 5 with _amount 2 and _maxLevelBonus 10
		// adds 10 once plus 2 for four levels.
		int previousLvl = _level;
		if (this.IsMaxLevel)
		{
			previousLvl--;
			UserData.SkillAttributes.AddItemAttribute(_statType, this.GetLevelStatAmount(MAX_LEVEL), 1);
		}
		UserData.SkillAttributes.AddItemAttribute(_statType, this.GetLevelStatAmount(previousLvl), previousLvl);

		if (PurchaseUpdatedEvent != null)
			PurchaseUpdatedEvent(this);
	}

	void Awake()
	{
		if (_button != null)
		{
			_button.OnButtonPress += Select;

			PurchaseButtonUIItem item = GetComponent<PurchaseButtonUIItem>();
			if (item != null)
			{
				if (_customTitle == string.Empty)
				{
					_customTitle = item._objDisplay.Name; // Do post-load initialization for better performance
				}
				if (_customDesc == string.Empty)
				{
					_customDesc = item._objDisplay.Description; // Ditto
				}
			}
		}
	}

	void OnDestroy()
	{
		if (_button != null)
		{
			_button.OnButtonPress -= Select;
		}
	}

	/** Called from MainMenuButton **/
	public void Select(bool press)
	{
		if (press)
		{
			if (PurchaseSelectedEvent != null)
				PurchaseSelectedEvent(this);
		}
	}

	/** Buy uprade **/
	public void Purchase()
	{
		// Callers check IsPurchasable first, because nothing here stops the level going past
		// MAX_LEVEL.
		this._level++;
		this.UpdateStatus();

		UserData.SaveAttributeLevel(this._statName, this._level);
		UserData.SkillAttributes.AddItemAttribute(_statType, this.GetLevelStatAmount(_level));
		
		if (PurchaseUpdatedEvent != null)
			PurchaseUpdatedEvent(this);
		if (OverallPurchaseMadeEvent != null)
			OverallPurchaseMadeEvent(this);
	}

	/** Sell ugrade **/
	public void Sell()
	{
		// The amount is read before the decrement, so selling from max level removes the bonus
		// amount and not _amount.
		int currentAmount = GetLevelStatAmount(_level);
		this._level--;
		this.UpdateStatus();

		UserData.SaveAttributeLevel(this._statName, this._level);
		UserData.SkillAttributes.AddItemAttribute(_statType, -currentAmount);

		if (PurchaseUpdatedEvent != null)
			PurchaseUpdatedEvent(this);
		if (OverallPurchaseMadeEvent != null)
			OverallPurchaseMadeEvent(this);
	}

	void UpdateStatus()
	{
		// None at 0, Purchased at 1 to 4, Maxed at 5 or above.
		this._purchaseStatus = Purchased.None;

		if (this._level > 0)
		{
			if (this._level >= MAX_LEVEL)
				this._purchaseStatus = Purchased.Maxed;
			else
				this._purchaseStatus = Purchased.Purchased;
		}

	}

	/** For disabling purchase button, signifying if player can buy **/
	public bool IsPurchasable()
	{
		// Skill points are only read here; the Store takes them away before calling Purchase.
		return _level < MAX_LEVEL && UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.SkillPoints) >= UPGRADE_COST && HasRequiredLevel();
	}

	public bool HasRequiredLevel()
	{
		return UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Level) >= _reqMinLevel;
	}

	public int GetLevelStatAmount(int level)
	{
		// The bonus only replaces _amount at max level when it is positive, so 0 means no bonus.
		return (level >= MAX_LEVEL && _maxLevelBonus > 0) ? _maxLevelBonus : _amount;
	}

	public Color BtnColor
	{
		get { return _color; }
	}

	public bool IsMaxLevel
	{
		get { return _level >= MAX_LEVEL; }
	}

	public Purchased PurchasedStatus
	{
		get { return _purchaseStatus; }
	}

	/** Used for showing info on PurchaseInfo **/
	public int Level
	{
		get { return _level; }
	}

	/** After confirming purchase, need full info about skill **/
	public string Title
	{
		get { return _customTitle; }
	}

	public string Description
	{
		get { return _customDesc; }
	}

	public StatType Stat
	{
		get { return _statType; }
	}

	/** Unit for measuring attribute **/
	public string Unit
	{
		get { return _unit; }
	}

	/** A divisor is used when sent attribute is too big for canvas --> set by SkillAttributeItem Style ranks **/
	public int Divisor
	{
		get { return _divisor; }
	}

	/** Required level to purchase upgrade **/
	public int RequiredLevel
	{
		set { _reqMinLevel = value; }
		get { return _reqMinLevel; }
	}
}
