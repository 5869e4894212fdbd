/*
 * Renders one leaderboard row: its labels, background sprites tinted toward a row colour, and
 * borders in the full colour. Rows whose version is below LEADERBOARD_VERSION are drawn in
 * _outDatedVersionColor, others in white.
 */
using System;
using UnityEngine;

public class LeaderboardPlayer : MonoBehaviour
{

    #region Constants
    public const int LEADERBOARD_VERSION = 0;
    #endregion

    #region Publics
    public UISprite[] _bkgs, _borders;
    public UILabel _pos, _name, _best, _total;

    public Color _outDatedVersionColor = Color.red;
    #endregion

    #region Publics
    public void SetPosition(int pos)
    {
        _pos.text = pos.ToString();
    }

    public void SetStats(GameStats stats, Color bkgCol)
    {
        
        SetBkgColors(bkgCol);
        // Waves fill the best column and Items the total column, matching how LBManager stores the
        // fetched fields.
        _name.text = stats.Name;
        _best.text = stats.GetStat(GameStatType.Waves).ToString();
        _total.text = stats.GetStat(GameStatType.Items).ToString();
        
        MidevikValues.ApplyTextColor(_name, bkgCol);
        MidevikValues.ApplyTextColor(_best, bkgCol);
        MidevikValues.ApplyTextColor(_total, bkgCol);
        MidevikValues.ApplyTextColor(_pos, bkgCol);

        // LEADERBOARD_VERSION is 0, so only negative versions count as outdated.
        if(stats.Version < LEADERBOARD_VERSION)
        {
            _name.color = _outDatedVersionColor;
            _best.color = _outDatedVersionColor;
            _total.color = _outDatedVersionColor;
            _pos.color = _outDatedVersionColor;
        }
        else
        {
            _name.color = Color.white;
            _best.color = Color.white;
            _total.color = Color.white;
            _pos.color = Color.white;
        }
    }

    public void Clear(Color col)
    {
        // Clear leaves the position label untouched; SetPosition fills it.
        _name.text = "---";
        _best.text = "---";
        _total.text = "---";
        SetBkgColors(col);

        MidevikValues.ApplyTextColor(_name, col);
        MidevikValues.ApplyTextColor(_best, col);
        MidevikValues.ApplyTextColor(_total, col);
        MidevikValues.ApplyTextColor(_pos, col);
    }
    #endregion
    #region Private Methods
    private void SetBkgColors(Color col)
    {
        // Moves 35% of the way from white to the row colour, at half alpha; a grey of 0.5 gives
        // 0.825 per channel.
        Color bkgCol = Color.Lerp(Color.white, col, 0.35f);
        bkgCol.a = 0.5f;

        for (int i = 0; i < _bkgs.Length; i++)
        {
            _bkgs[i].color = bkgCol;
        }
        for (int i = 0; i < _borders.Length; i++)
        {
            _borders[i].color = col;
        }
    }
    #endregion
}
