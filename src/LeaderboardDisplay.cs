/*
 * Shows one leaderboard page. Sort buttons request a load for their order, and LBManager's static
 * events drive the rows: they are cleared while loading and filled on load or failure. On start,
 * if a board connection already exists, the player's stats are resubmitted. A submit or board
 * creation returning 3 triggers a reload of the current order.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardDisplay : MonoBehaviour
{

    #region Publics
    public UILabel _title;
    public LeaderboardPlayer[] _lPlayers;
    public Button _sortBtnBest, _sortBtnTotal;
    public Color _clearColor = Color.gray;
    #endregion

    #region MonoBehaviour
    void Awake ()
    {
        _sortBtnBest.OnButtonPress = (press) => { if (press) { OnSortOrder(LeaderSortOrder.Best); } };
        _sortBtnTotal.OnButtonPress = (press) => { if (press) { OnSortOrder(LeaderSortOrder.Total); } };

        LBManager.OnLeaderboardLoaded += OnLeaderboardLoaded;
        LBManager.OnLeaderboardFailed += OnLeaderboardFailed;
        LBManager.OnLeaderboardLoading += OnLeaderboardLoading;
        LBManager.OnAddPlayerToLBConnect += OnPlayerAddConnect;
        LBManager.OnAddLeaderboardConnect += OnLBAddConnect;

        for(int i = 0; i < _lPlayers.Length; i++)
        {
            _lPlayers[i].Clear(_clearColor);
        }
	}

    void OnDestroy()
    {
        // The events are static, so removing the handlers here stops LBManager from calling into a
        // destroyed display.
        LBManager.OnLeaderboardLoaded -= OnLeaderboardLoaded;
        LBManager.OnLeaderboardFailed -= OnLeaderboardFailed;
        LBManager.OnLeaderboardLoading -= OnLeaderboardLoading;
        LBManager.OnAddPlayerToLBConnect -= OnPlayerAddConnect;
        LBManager.OnAddLeaderboardConnect -= OnLBAddConnect;
    }

    void Start()
    {
        if (LBManager.ConnectedToLB)
        {
            LBManager.Instance.AddPlayerToLeaderboard(UserData.LastLeaderboard, UserData.LeaderboardPassword);
        }
    }
    #endregion

    #region Private Methods

    private void OnSortOrder(LeaderSortOrder sortOrder)
    {
        LBManager.Instance.LoadLeaderboard(sortOrder);
    }

    private void OnLeaderboardLoaded(string lb, List<GameStats> gameStats)
    {
        _title.text = lb;

        // gameStats always has SCORE_GET_QTY entries from LBManager's cache, so _lPlayers must not
        // hold more rows than that.
        for (int i = 0; i < _lPlayers.Length; i++)
        {
            _lPlayers[i].SetPosition(i + 1);
            // Unset rows are cleared; set rows take the colour of their dragon.
            if (gameStats[i].IsSet)
            {
                int drg = gameStats[i].DragonNum;
                _lPlayers[i].SetStats(gameStats[i], FamiliarHolder.GetDragonColor(drg));
            }
            else
            {
                _lPlayers[i].Clear(_clearColor);
            }
        }
    }

    private void OnLeaderboardFailed(string lb, List<GameStats> gameStats, int error)
    {
        _title.text = lb;
        // A failed load still passes the cached rows, which are shown under the board name.
        OnLeaderboardLoaded(lb, gameStats);
    }

    private void OnLeaderboardLoading()
    {
        _title.text = "Loading...";
        for (int i = 0; i < _lPlayers.Length; i++)
        {
            _lPlayers[i].Clear(_clearColor);
        }
    }
    #endregion

    private void OnPlayerAddConnect(int status)
    {
        if (status == 3) //update status
        {
            // After a submit returning 3, LBManager has already marked every order stale, so this
            // fetches fresh rows.
            LBManager.Instance.LoadLeaderboard();
        }
    }

    private void OnLBAddConnect(int status)
    {
        if (status == 3) //update status
        {
            LBManager.Instance.LoadLeaderboard();
        }
    }
}
