/*
 * Greys out and disables the info window's buy and sell buttons each time the window's display
 * updates, keeping each button's original sprite color to restore later.
 */
using UnityEngine;

public class PurchaseInfoWindowButtons : MonoBehaviour
{
	public Button _buy;
	public Button _sell;

	public Color _unAvailableColor; // Show grayed out color
	
	Button[] _btns;
	UISprite[] _sprites;
	
	Color[] _initColors;
	Collider[] _colliders;
	
	void Awake()
	{
		// Index 0 is always buy and index 1 sell; the parallel collider, sprite and color arrays
		// follow that order.
		_btns = new Button[2];
		this._btns[0] = this._buy;
		this._btns[1] = this._sell;
		
		this._colliders = new Collider[2];
		this._sprites = new UISprite[2];
		this._initColors = new Color[2];
		
		for (int i = 0; i < 2; i++)
		{
			this._colliders[i] = this._btns[i].GetComponent<Collider>();
			this._sprites[i] = this._btns[i].GetComponent<UISprite>();
			this._initColors[i] = this._sprites[i].color;
		}
		
		GetComponent<PurchaseInfoWindow>().DisplayUpdatedEvent += this.OnPurchaseUpdated;
	}
	
	void OnDestroy()
	{
		GetComponent<PurchaseInfoWindow>().DisplayUpdatedEvent -= this.OnPurchaseUpdated;
	}
	
	/** Called when PurchaseInfoWindow is updated --> go from selecting new purchase button or purchase has been made **/
	void OnPurchaseUpdated(PurchaseButton pbtn)
	{
		bool purchasable = pbtn.IsPurchasable();
		this._sprites[0].color = (purchasable) ? this._initColors[0] : this._unAvailableColor;
		this._colliders[0].enabled = purchasable;
		
		// Selling is offered whenever the level is above zero, regardless of skill points or
		// required level.
		bool alreadyPurchased = pbtn.Level > 0;
		this._sprites[1].color = (alreadyPurchased) ? this._initColors[1] : this._unAvailableColor;
		this._colliders[1].enabled = alreadyPurchased;
	}
}
