/*
 * Sums cash pickups that arrive close together into one popup. Each pickup adds to _total, stores
 * its position and calls StartDelay again; when the delay completes, the popup shows the summed
 * total at the last pickup's position and _total returns to zero. For example, pickups of 5 and
 * then 3 before the delay completes produce a single popup of 8.
 */
using UnityEngine;

[RequireComponent (typeof(PlayerBehaviour))]
public class PlayerCoinPopup : MonoBehaviour {
	private const float COIN_SHOW_DELAY = 0.1f;

	private Vector3 _lastPos;
	private TimeDelayPlayer _tDelayShowCoin;
	private int _total;
	
	//-------------------
	// MonoBehaviour
	//-------------------	
	private void Awake() {
		_tDelayShowCoin = TimerManager.AddTimerCallBack<TimeDelayPlayer> ( delegate() {
			DelayComplete();
		}, gameObject );

		GetComponent<PlayerBehaviour>().OnCashPickedUp += OnCashPickedUp;
	}
	private void OnDestroy() {
		// NOTE: This is a little shakey to check that player still exists
		if (GetComponent<Hitable_Obj>()) {
			GetComponent<PlayerBehaviour>().OnCashPickedUp -= OnCashPickedUp;
		}
	}

	//-------------------
	// Logic
	//-------------------
	private void OnCashPickedUp(int qty, Vector3 pos) {
		_lastPos = pos;
		_total += qty;
		_tDelayShowCoin.StartDelay(COIN_SHOW_DELAY);
	}

	private void DelayComplete() {
		PopTextMgr.PopText(_total.ToString(), _lastPos, PopTextType.Cash);
		_total = 0;
	}
}
