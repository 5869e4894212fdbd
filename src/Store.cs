using UnityEngine;

/// <summary>
/// Sets up the skill upgrades, loads saved levels and handles buying and selling for the selected
/// button.
/// </summary>
public class Store : MonoBehaviour 
{
	public PurchaseInfoWindow _pInfo;
	public PurchaseButton _defaultSelection;

	public Transform _selectSprite; // Sprite to demonstrate selection
	
	public SoundCommon _buySellSound;

	public UIScrollBar _scrollBar;

	public StatBonusAdd[] _initStats; // Bonus given at start

	PurchaseButton _pBtnInfo; // Selected button
	PurchaseButton[] _pBtns; // Current buttons for given character

	void Awake ()
	{
		GetComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip; // Fix weird bug with drawing out of viewing panel

		GetComponent<UIScrollView>().horizontalScrollBar = this._scrollBar; // Enable scroll bar to move correctly

		UserData.OnDataLoaded += this.OnDataLoaded;
		UserData.OnDataErased += this.SkillPointsReset;
		UserData.OnResetSkillAttributes += this.SkillPointsReset;
		PurchaseButton.PurchaseSelectedEvent += this.OnPurchaseBtnClicked;
		MenuSkill.AddMiniMenuListener(MiniMenu.SkillMenu, this.OnSkillMenuOpen);

		this._pBtns = GetComponentsInChildren<PurchaseButton>();
		for (int i = 0; i < this._pBtns.Length; i++)
		{
			this._pBtns[i].SetName(); // To accomodate for PlayerSelected prefix saving
		}

		// Each button adds MAX_LEVEL levels. Example: 8 buttons give 40.
		UserData.MaxLevel = this._pBtns.Length * PurchaseButton.MAX_LEVEL;

		// SetName must have run on every button first.
		LoadAttribtutes();
		UserData.LoadTotalAttributes(); // Need to load additional bonuses for UI display
	
		if (this._defaultSelection != null)
			this._defaultSelection.Select(true);
	}

	void OnDestroy()
	{
		UserData.OnDataLoaded -= this.OnDataLoaded;
		UserData.OnDataErased -= this.SkillPointsReset;
		UserData.OnResetSkillAttributes -= this.SkillPointsReset;
		PurchaseButton.PurchaseSelectedEvent -= this.OnPurchaseBtnClicked;
		MenuSkill.RemoveMiniMenuListener(MiniMenu.SkillMenu, this.OnSkillMenuOpen);
	}

	void OnEnable()
	{
		if (this._pBtnInfo != null)
		{
			this._pBtnInfo.Select(true);
			this._selectSprite.parent = this._pBtnInfo.transform;
			this._selectSprite.localPosition = Vector3.zero;
			this._selectSprite.localScale = Vector3.one;
		}
	}

	/** Called when MenuSkill has closed **/
	void OnSkillMenuOpen(bool open)
	{
		if (!open)
		{
			UserData.LoadTotalAttributes();
		}
	}

	/** Player data loaded, get stats from file at start screen **/
	void OnDataLoaded()
	{
		// Clears the old attributes so that reloading doesn't add them twice.
		UserData.SkillAttributes.ResetItemAttributes(); // All previous attributes ignored
		
		this.LoadAttribtutes();
		UserData.LoadTotalAttributes(); // Need to load additional bonuses for UI display
	}

	void SkillPointsReset()
	{
		for (int i = 0; i < this._pBtns.Length; i++)
		{
			this._pBtns[i].InitAttribute();
		}
		this.LoadAttribtutes();
		
		if (this._pBtnInfo != null)
		{
			this._pBtnInfo.Select(true);
		}
	}

	void LoadAttribtutes()
	{
		UserData.CheckMaxLevel();

		if (UserData.NeedsSkillReset) // Game updated with new upgrade system
		{
			UserData.NeedsSkillsResetComplete();
			// The reset event calls SkillPointsReset, which calls this again once the flag is
			// cleared, so the else branch still runs.
			UserData.ResetSkillAttributes(); // Calls SkillPointsReset() -- change from at start of game to allow check
		}
		else
		{
			for (int i = 0; i < this._initStats.Length; i++)
			{
				// Starting bonuses go in before the button levels on every load.
				UserData.SkillAttributes.AddItemAttribute(_initStats[i]._type, this._initStats[i]._bonus, 1); // 1 instead of 0 to prevent level display
			}
			
			for (int i = 0; i < this._pBtns.Length; i++)
			{
				this._pBtns[i].LoadAttribute();
			}
		}
	}

	void OnPurchaseBtnClicked(PurchaseButton pBtn)
	{
		this._pBtnInfo = pBtn;
		this._pInfo.ShowWindow(pBtn, this.OnConfirm, this.OnSell);
		
		this._selectSprite.parent = this._pBtnInfo.transform;
		this._selectSprite.localPosition = Vector3.zero;
		this._selectSprite.localScale = Vector3.one;
	}

	void OnConfirm(bool press)
	{
		if (press && this._pBtnInfo.IsPurchasable())
		{
			SoundFactory.PlayCommonSound(_buySellSound);

			UserData.AddPlayerDataInt(DataInt.SkillPoints, -PurchaseButton.UPGRADE_COST, true); // Cost is always 1
			this._pBtnInfo.Purchase();
		}
	}

	void OnSell(bool press)
	{
		if (press && this._pBtnInfo.Level > 0)
		{
			SoundFactory.PlayCommonSound(_buySellSound);
			
			UserData.AddPlayerDataInt(DataInt.SkillPoints, 1, true); // Refund is always 1
			this._pBtnInfo.Sell();
		}
	}
}
