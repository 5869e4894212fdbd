/*
 * Colors a sprite with the unlocked or locked color chosen by the caller.
 */
using UnityEngine;

public class RequiredPurchaseConnector : MonoBehaviour 
{
	public UISprite _sprite;

	public Color _colUnlocked = Color.white;
	public Color _colLocked = Color.red;

	public void Unlock(bool unlocked)
	{
		this._sprite.color = unlocked ? this._colUnlocked : this._colLocked;
	}
}
