/*
 * Opens the leaderboard menu when LBManager reports a connection. Otherwise it opens the
 * leaderboard select menu, unless that menu is already open, so repeated clicks don't reopen it.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class MiniMenuOpenLBButton : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Button>().OnButtonClick += OnBtnClick;
    }

    void OnDestroy()
    {
        GetComponent<Button>().OnButtonClick -= OnBtnClick;
    }

    /// <summary>
    /// Acts only on press-down.
    /// </summary>
    void OnBtnPress(bool press)
    {
        if (press)
            OnBtnClick();
    }

    private void OnBtnClick()
    {
        if (LBManager.ConnectedToLB)
        {
            MenuSkill.OpenMiniMenu(MiniMenu.LeaderboardMenu, true);
        }
        else if (!LeaderboardSelectMenu.IsOpen)
        {
            MenuSkill.OpenMiniMenu(MiniMenu.LeaderboardSelectMenu, true);
        }
    }	
}
