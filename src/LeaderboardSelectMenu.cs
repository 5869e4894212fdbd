#region Header
/**
 * LeaderboardSelectMenu.cs
 *   joins/createds leaderboards
 */
#endregion
#region Namespaces
using UnityEngine;
using System;
#endregion

/// <summary>
/// Join or create form for a password leaderboard; results arrive asynchronously through LBManager
/// events and are shown in the info label.
/// </summary>
public class LeaderboardSelectMenu : MonoBehaviour
{
    #region Variables
    #region Public

    //input fields
    public UIInput _leaderboard;
    public UIInput _password;

    //infolabel
    public UILabel _infoLabel;

    //connect buttons
    public Button _joinLeaderboard;
    public Button _createLeaderboard;
    public Button _back;

    //error sprites
    public UISprite _errLB;
    public UISprite _errPW;
    #endregion
    #region Private

    //has this menu been open?
    private static bool _lbMenuOpen = false;
    #endregion
    #endregion

    #region Interface
    /*
     * awake
     */
    void Awake()
    {
        //buttons
        _createLeaderboard.OnButtonClick += OnCreateClick;
        _joinLeaderboard.OnButtonClick += OnJoinClick;

        //network connection
        LBManager.OnAddPlayerToLBConnect   += OnPlayerAddConnect;
        LBManager.OnAddPlayerToLBFailed    += OnAddPlayerToLBFailed;
        LBManager.OnAddLeaderboardFailed   += OnAddLeaderboardFailed;
        LBManager.OnAddLeaderboardConnect  += OnAddLeaderboardConnect;

        //hooking into mini menu system
        MenuSkill.AddMiniMenuListener(MiniMenu.LeaderboardSelectMenu, OnLBMenuOpen);
        MenuSkill.AddMiniMenuListener(MiniMenu.LeaderboardMenu, OnLBOpen);
    }

    /*
     * enable
     */
    void OnEnable()
    {
        // Clears errors from a previous visit and refills the fields from the saved leaderboard
        // name and password.
        _errLB.enabled = false;
        _errPW.enabled = false;
        _infoLabel.text = string.Empty;

        //fill in some default
        _leaderboard.value = UserData.LastLeaderboard;
        _password.value = UserData.LeaderboardPassword;
    }

    /*
     * on destroy
     */
    void OnDestroy()
    {
        //buttons
        _createLeaderboard.OnButtonClick -= OnCreateClick;
        _joinLeaderboard.OnButtonClick -= OnJoinClick;

        //network connection
        LBManager.OnAddPlayerToLBConnect -= OnPlayerAddConnect;
        LBManager.OnAddPlayerToLBFailed -= OnAddPlayerToLBFailed;
        LBManager.OnAddLeaderboardFailed -= OnAddLeaderboardFailed;
        LBManager.OnAddLeaderboardConnect -= OnAddLeaderboardConnect;

        //mini menu system
        MenuSkill.RemoveMiniMenuListener(MiniMenu.LeaderboardSelectMenu, OnLBMenuOpen);
        MenuSkill.RemoveMiniMenuListener(MiniMenu.LeaderboardMenu, OnLBOpen);
    }
    #endregion
    #region Properties

    /*
     * is the menu open/closed
     */
    public static bool IsOpen { get { return _lbMenuOpen; } }
    #endregion

    #region Private

    /*
     * getting mini menu changes
     *   opens lb select menu if chosen, 
     *   opens it if player is created or on connect
     */
    private void OnLBMenuOpen(bool open)
    {
        //if player's already created
        // then open via network
        if (UserData.IsPlayerCreated)
            _lbMenuOpen = open;
    }
    /// <summary>
    /// Opening the leaderboard itself closes this select menu so both are never shown together.
    /// </summary>
    private void OnLBOpen(bool open)
    {
        //on open of leaderboard, close this
        if (open)
            MenuSkill.OpenMiniMenu(MiniMenu.LeaderboardSelectMenu, false);
    }

    /*
     * button responses
     *   create leaderboard button pressed
     */
    private void OnCreatePress(bool press)
    {
        if (press)
            OnCreateClick();
    }
    private void OnCreateClick()
    {
        //turn off warning/info
        _errLB.enabled = false;
        _errPW.enabled = false;
        _infoLabel.text = "Creating leaderboard...";

        //add leaderboard
        LBManager.Instance.AddLeaderboard(_leaderboard.value.Trim(), _password.value.Trim());
    }
    private void OnJoinPress(bool press)
    {
        if (press)
            OnJoinClick();
    }
    private void OnJoinClick()
    {
        //turn off warning/info
        _errLB.enabled = false;
        _errPW.enabled = false;
        _infoLabel.text = "Connecting...";

        //add leaderboard
        LBManager.Instance.AddPlayerToLeaderboard(_leaderboard.value.Trim(), _password.value.Trim());
    }

    /*
     * player add connection result
     */
    private void OnAddPlayerToLBFailed(int error)
    {
        // Error code 1 means an empty name; any other code is shown as a connection failure.
        switch (error)
        {
            case 1: 
                _infoLabel.text = "Name can't be empty";
                _errLB.enabled = true;
                break;
            default: DisplayCouldNotConnect(); break;
        }
    }
    /*
     * responses to player connection
     *   display invalid name/password
     *   move onto other screen
     */
    private void OnPlayerAddConnect(int connectStatus)
    {
        // Status 0 is an unknown name, 1 a wrong password, 3 success; anything else counts as a
        // connection failure.
        switch (connectStatus)
        {
            case 0: 
                _infoLabel.text = string.Format("\"{0}\" does not exist", _leaderboard.value);
                _errLB.enabled = true;
                break;
            case 1:
                _infoLabel.text = "Password incorrect";
                _errPW.enabled = true;
                break;
            case 3: 
                _infoLabel.text = string.Empty;

                //only bring up leaderboard menu if this menu had been opened
                if (_lbMenuOpen)
                    MenuSkill.OpenMiniMenu(MiniMenu.LeaderboardMenu, true);
                break;
            default: DisplayCouldNotConnect(); break;
        }
    }

    /*
     * connection issue - got an option to add leaderboard
     *   error type:
     *     failed or whatever
     *     invalid name/password
     */
    private void OnAddLeaderboardFailed(int connectStatus)
    {
        switch (connectStatus)
        {
            case 1: 
                _infoLabel.text = "Name can't be empty";
                _errLB.enabled = true;
                break;
            default:
                _infoLabel.text = "Connection error";
                break;
        }
    }

    /*
     * how it responds to leaderboard add connection results
     */
    private void OnAddLeaderboardConnect(int connectStatus)
    {
        // Status 0 and 1 are empty name and password, 2 a duplicate name, 3 created; on creation
        // the player is joined with the same values.
        switch (connectStatus)
        {
            case 0: 
                _infoLabel.text = "Name can't be empty";
                _errLB.enabled = true;
                break;
            case 1: 
                _infoLabel.text = "Password can't be empty";
                _errPW.enabled = true;
                break;
            case 2: 
                _infoLabel.text = string.Format("\"{0}\" already exists", _leaderboard.value);
                _errLB.enabled = true;
                break;
            case 3:
                _infoLabel.text = string.Empty;
                // Creating does not join by itself, so success chains into a join, which reports
                // through OnPlayerAddConnect.
                LBManager.Instance.AddPlayerToLeaderboard(_leaderboard.value.Trim(), _password.value.Trim());
                break;
            default:
                _infoLabel.text = "Connection error";
                break;
        }
    }

    /*
     * could not connect to lb
     */
    private void DisplayCouldNotConnect()
    {
        _infoLabel.text = string.Format("Could not connect to \"{0}\"", _leaderboard.value);
    }
    #endregion
}
