/*
 * Slides a stats panel between an items position and a stats position when either button is
 * pressed. It remembers the last choice in PlayerPrefs so the next Awake places the panel there
 * directly, without moving it.
 */
using UnityEngine;

public class StatsScreen : MonoBehaviour 
{
	private enum LastStatsMenu { Items, Stats}

	public TweenMoveToTarget _moveToTarget;

	public Transform _posItems;
	public Transform _posStats;

	public Button _btnItems;
	public Button _btnStats;

	LastStatsMenu _lastMenu;

	void Awake()
	{
		this._btnItems.OnButtonPress += this.OnItemsPressed;
		this._btnStats.OnButtonPress += this.OnStatsPressed;

		// Defaults to Items when nothing was saved; an unknown stored value also falls back to
		// Items below.
		this._lastMenu = (LastStatsMenu) PlayerPrefs.GetInt("StatsLastMenu", (int) LastStatsMenu.Items);

		Vector3 pos;
		switch(this._lastMenu){
		case LastStatsMenu.Items:
			pos = this._posItems.position;
			break;
		case LastStatsMenu.Stats:
			pos = this._posStats.position;
			break;
		default:
			pos = this._posItems.position;
			break;
		}

		this._moveToTarget.transform.position = pos;
	}

	void OnDestroy()
	{
		this._btnItems.OnButtonPress -= this.OnItemsPressed;
		this._btnStats.OnButtonPress -= this.OnStatsPressed;

		// The choice is written here and read back by the next Awake.
		PlayerPrefs.SetInt("StatsLastMenu", (int) this._lastMenu);
	}

	void OnStatsPressed(bool press)
	{
		if (press)
		{
			this._moveToTarget.MoveToTarget(this._posStats.position);	
			this._lastMenu = LastStatsMenu.Stats;
		}
	}

	void OnItemsPressed(bool press)
	{
		if (press)
		{
			this._moveToTarget.MoveToTarget(this._posItems.position);
			this._lastMenu = LastStatsMenu.Items;
		}
	}
}
