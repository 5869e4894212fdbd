/*
 * Keeps a purchase button's visuals in step with its state. The icon background takes the button's
 * color, and a progress bar shows its level out of the maximum. The main icon switches to a maxed
 * sprite, and a cover appears over unbought buttons that can't be bought. It listens to its own
 * button's update event and to the static event raised by any purchase or sale, since one purchase
 * can change whether other buttons can still be bought.
 */
using UnityEngine;

[RequireComponent(typeof(PurchaseButton))]
public class PurchaseButtonDisplay : MonoBehaviour 
{
	public static readonly string NORMAL = "SkillIcon_Combined";
	public static readonly string MAXED = "SkillIcon_Combined_Max";

	public UISprite _mainIcon;
	public UISprite _iconBkg;
	public UISprite _coverUnpurchasable;
	
	public UIProgressBar _progress;
	
	PurchaseButton _btn;
	
	void Awake()
	{
		this._btn = GetComponent<PurchaseButton>();
		this._iconBkg.color = this._btn.BtnColor;

		_btn.PurchaseUpdatedEvent += this.OnPurchaseUpdated;
		PurchaseButton.OverallPurchaseMadeEvent += this.OnOverallPurchaseMade;
	}

	void OnEnable()
	{
		// Refreshes on every enable, including the first, from the button's current level and
		// status.
		this.OnPurchaseUpdated(_btn);
	}

	void OnDestroy()
	{
		this._btn.PurchaseUpdatedEvent -= this.OnPurchaseUpdated;
		PurchaseButton.OverallPurchaseMadeEvent -= this.OnOverallPurchaseMade;
	}
	
	void OnPurchaseUpdated(PurchaseButton btn)
	{
		this.OnOverallPurchaseMade(btn);
		// Cast to float before dividing, so level 3 gives 3 / 5 = 0.6 rather than integer 0.
		this._progress.value = (float) btn.Level / (float) PurchaseButton.MAX_LEVEL;

		switch(btn.PurchasedStatus){
		case PurchaseButton.Purchased.None:
		case PurchaseButton.Purchased.Purchased:
			this._mainIcon.spriteName = NORMAL;
			break;
		case PurchaseButton.Purchased.Maxed:
			this._mainIcon.spriteName = MAXED;
			break;
		}
	}

	/** When purchase is made and button needs to enable/disable itself  **/
	void OnOverallPurchaseMade(PurchaseButton btn)
	{
		// Reads this component's own button, not the argument, so every display re-checks itself
		// whenever any button is bought or sold.
		this._coverUnpurchasable.enabled = (this._btn.PurchasedStatus == PurchaseButton.Purchased.None) && !this._btn.IsPurchasable();
	}

	public void UpdateColor()
	{
		this._iconBkg.color = GetComponent<PurchaseButton>().BtnColor;
	}
}
