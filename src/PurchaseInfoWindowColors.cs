/*
 * Tints the info window to match the selected purchase button, or to a fixed background color when
 * the player's level is too low. It also swaps the item sprite for its maxed version at max level.
 */
using UnityEngine;

public class PurchaseInfoWindowColors : MonoBehaviour 
{
	public Color _bkgCol;
	public UISprite[] _bkg;
	public UILabel[] _labels;
	public UISprite _itemSprite;

	void Awake()
	{
		GetComponent<PurchaseInfoWindow>().DisplayUpdatedEvent += this.OnBtnUpdate;
	}
	
	void OnDestroy()
	{
		GetComponent<PurchaseInfoWindow>().DisplayUpdatedEvent -= this.OnBtnUpdate;
	}

	void OnBtnUpdate(PurchaseButton pbtn)
	{
		this._itemSprite.spriteName = pbtn.IsMaxLevel ? PurchaseButtonDisplay.MAXED : PurchaseButtonDisplay.NORMAL;
		
		if (pbtn.HasRequiredLevel())
		{
			UpdateColors(pbtn.BtnColor);
		}
		else
		{
			for (int i = 0; i < this._bkg.Length; i++)
			{
				this._bkg[i].color = _bkgCol;
			}
			
			// Label gradient and outline use the same blends as UpdateColors, only starting from
			// the fixed color.
			Color gradient = Color.Lerp(Color.white, _bkgCol, .45f);
			Color effect = Color.Lerp(Color.black, _bkgCol, 0.125f);
			
			for (int i = 0; i < this._labels.Length; i++)
			{
				this._labels[i].gradientBottom = gradient;
				this._labels[i].effectColor = effect;
			}
		}
	}

	void UpdateColors(Color col)
	{
		for (int i = 0; i < this._bkg.Length; i++)
		{
			// Blends a third of the way toward white, then halfway to black, so pure red becomes
			// (0.5, 0.165, 0.165).
			this._bkg[i].color = Color.Lerp(Color.Lerp(col, Color.white, 0.33f), Color.black, 0.5f);
		}
		
		Color gradient = Color.Lerp(Color.white, col, .45f);
		Color effect = Color.Lerp(Color.black, col, 0.125f);
		
		for (int i = 0; i < this._labels.Length; i++)
		{
			this._labels[i].gradientBottom = gradient;
			this._labels[i].effectColor = effect;
		}
	}
}
