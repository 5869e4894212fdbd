using UnityEngine;

/// <summary>
/// Experience bar: fills with the player's exp towards the next level up.
/// </summary>
public class UIXPDisplay : MonoBehaviour {
	public UISprite _bar;

	public void InitXP (int exp, int next) {
		UpdateXP(exp, next);
	}

	public void UpdateXP (int exp, int next) {
		_bar.fillAmount = exp / (float)next;
	}
}
