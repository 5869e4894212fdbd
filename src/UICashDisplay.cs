/*
 * Shows the user's cash in a label and, on each UserData cash update, rewrites it and replays a
 * scale tween from its start.
 */
using UnityEngine;

public class UICashDisplay : MonoBehaviour {
	public UILabel _cash;
	public TweenScale _tweenScale;

	void Awake () {
		_cash.text = UserData.Cash.ToString();

		UserData.OnCashUpdated += OnUpdateCash;
	}

	void OnDestroy () {
		UserData.OnCashUpdated -= OnUpdateCash;
	}

	void OnUpdateCash () {
		_cash.text = UserData.Cash.ToString();
		_tweenScale.ResetToBeginning();
		_tweenScale.PlayForward();
	}
}
