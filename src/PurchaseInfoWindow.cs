/*
 * Shows details of the selected purchase button: title, description, a card copy of its UISpell,
 * current and next stat values, a level bar and a level-requirement notice. It refreshes on any
 * selection, purchase or sale, then raises DisplayUpdatedEvent so other components can restyle to
 * match.
 */
using UnityEngine;

public class PurchaseInfoWindow : MonoBehaviour 
{
	const float UISPELL_SCALE = .085f; // Cheap fix for box layout with weird .075f scale

	public event System.Action<PurchaseButton> DisplayUpdatedEvent;

	public Transform _uiSpellPos; // Position of card selected

	public UILabel _title;
	public UILabel _description;

	public UILabel _lblCurrent;
	public UILabel _lblNext;
	
	public Button _confirm;
	public Button _sell;
	
	public UIWidget _levelReqContainer;
	public UILabel _levelReqLabel;
	public UISprite _progressBar;
	
	bool _hasDisplay; // Is there a copy of UISpell currently displayed?
	UISpell _display;
	
	void Awake()
	{
		PurchaseButton.PurchaseSelectedEvent += this.UpdateDisplay;
		PurchaseButton.OverallPurchaseMadeEvent += this.UpdateDisplay;
	}

	void OnDestroy()
	{
		PurchaseButton.PurchaseSelectedEvent -= this.UpdateDisplay;
		PurchaseButton.OverallPurchaseMadeEvent -= this.UpdateDisplay;
	}

	void OnDisable()
	{
		if (this._hasDisplay && this._display != null && !UserData.IsQuitting)
		{
			this._display.gameObject.SetActive(false);
			this._hasDisplay = false;
		}
	}
	
	void UpdateDisplay(PurchaseButton btn)
	{		
		// Values are scaled by 100 and divided back when printed; with a stat of 50, a next amount
		// of 2 and a divisor of 10, the labels read 5 and 5.2.
		float currCnt = UserData.SkillAttributes.GetStat(btn.Stat).Value * 100;
		float nextCnt = btn.GetLevelStatAmount(btn.Level + 1) * 100;
		
		if (btn.Divisor > 0)
		{
			currCnt /= btn.Divisor;
			nextCnt /= btn.Divisor;
		}
		
		this._progressBar.fillAmount = (float) btn.Level / PurchaseButton.MAX_LEVEL;
		
		this._lblCurrent.text = string.Format("{0}{1}", (currCnt / 100), btn.Unit);
		// The next value is the current total plus what the following level would add; maxed
		// buttons show Max instead.
		this._lblNext.text = (btn.PurchasedStatus != PurchaseButton.Purchased.Maxed) ? string.Format("{0}{1}", ((currCnt + nextCnt) / 100), btn.Unit) : "Max";
		
		// The requirement notice is visible only while the selected player's level is below the
		// button's requirement.
		this._levelReqContainer.alpha = (UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Level) < btn.RequiredLevel) ? 1 : 0;
		this._levelReqLabel.text = btn.RequiredLevel.ToString();
		
		if (this.DisplayUpdatedEvent != null)
			this.DisplayUpdatedEvent(btn);
	}
	
	/** Called from Store **/
	public void ShowWindow(PurchaseButton pInfo, System.Action<bool> confirm, System.Action<bool> sell)
	{
		// Assignment replaces earlier handlers rather than adding to them, so the buttons act only
		// on this selection.
		this._confirm.OnButtonPress = confirm;
		this._sell.OnButtonPress = sell;
		this._title.text = pInfo.Title;
		this._description.text = pInfo.Description;
		
		if (this._hasDisplay && this._display != null)
		{
			this._hasDisplay = false;
			this._display.gameObject.SetActive(false);
		}
			
		this._display = UISpellFactory.GetUISpell(pInfo.GetComponent<PurchaseButtonUIItem>()._objDisplay, this._uiSpellPos, gameObject.layer);
		this._display.Scale(UISPELL_SCALE);

		this._hasDisplay = true;
		
		this.UpdateDisplay(pInfo);	
	}
}
