/*
 * Talks to a web leaderboard through form POSTs run as coroutines on one lazily created,
 * scene-persistent instance. There are three requests: create a board, submit the player's stats,
 * and fetch up to SCORE_GET_QTY rows for a sort order. Each request has its own busy flag and
 * reports through static events carrying an integer status. Fetched rows are parsed into
 * preallocated GameStats lists, one per sort order, served from cache until a level preload, a
 * player change or a successful submit marks them stale. Passwords and score data are sent as
 * SHA-512 hashes salted with LBOptions values.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class LBManager : MonoBehaviour {

    #region Private Constants
    /// <summary>
    /// Sent as the version field with each score submission.
    /// </summary>
    private const int VERSION_DB = 0;
    /// <summary>
    /// Rows kept per sort order; each cached list is filled to exactly this many entries.
    /// </summary>
    private const int SCORE_GET_QTY = 20;
    #endregion

    #region Private/Public Fields
    
    public static event Action OnLeaderboardLoading;
    public static event Action<string, List<GameStats>> OnLeaderboardLoaded;
    /// <summary>
    /// Raised with the board name, the cached rows for the current order and the status reached, so
    /// the old rows can still be shown.
    /// </summary>
    public static event Action<string, List<GameStats>, int> OnLeaderboardFailed;
    /// <summary>
    /// Each receives a status: either the step reached before failing, or the integer the server
    /// replied with. The code treats 3 as success.
    /// </summary>
    public static event Action<int> OnAddLeaderboardFailed, OnAddLeaderboardConnect, OnAddPlayerToLBFailed, OnAddPlayerToLBConnect;

    /// <summary>The leaderboard server's address, a setting; the host's --leaderboard sets it.</summary>
    public static string Server = "https://leaderboard.example";

    //Post                   
    private static string URL_ADD { get { return Server + "/php/D_Game/DG_AddWeb.php"; } }
    //Form Vars
    private const string  FORM_VERSION          = "FVersion";
    private const string  FORM_BOARD            = "FLeaderB";
    private const string  FORM_PW               = "FPass";
    private const string  FORM_HASH             = "FGameHash";
    
    private const string  FORM_NAME             = "FName";
    private const string  FORM_BEST             = "FBest";
    private const string  FORM_DRAGON           = "FDragon";
    private const string  FORM_TOTAL            = "FTotal";
    private const string  FORM_SORT             = "FSort";
    
    //Get
    private static string URL_GET { get { return Server + "/php/D_Game/DG_GetWeb.php"; } }

    //Create
    private static string URL_CREATELB { get { return Server + "/php/D_Game/DG_CreateLB.php"; } }

    /// <summary>
    /// Busy flags; a second call of the same kind is ignored until its coroutine clears the flag.
    /// </summary>
    private static bool _isConnectingLB;
    private static bool _isConnectingPlayer;
    /// <summary>
    /// Set when a board create or player submit returns 3; cleared when player data reloads.
    /// </summary>
    private static bool _connectedToLB;
    private static bool _loadingLB;

    /// <summary>
    /// Indexed by the LeaderSortOrder value; _orderNeedRefresh holds the matching stale flags.
    /// </summary>
    private static List<GameStats>[] _leaderBoardStats;
    private static LeaderSortOrder _order;
    private static bool[] _orderNeedRefresh;

    /// <summary>
    /// Only the board-creation request is held here, so ClearWWW can dispose it; the other requests
    /// live in local using blocks.
    /// </summary>
    private WWW _www;
    private static LBManager _leaderObj;
    private static string _highscores = string.Empty;


    public static LBManager Instance
    {
        get 
        {

            if (_leaderObj == null)
            {
                //Call Awake
                _leaderObj = new GameObject("LeaderboardObj").AddComponent<LBManager>();
                DontDestroyOnLoad(_leaderObj);
                _connectedToLB = false;

                // One list and one stale flag per LeaderSortOrder name. Every list is prefilled
                // with SCORE_GET_QTY empty entries, so parsing writes by index and rows past the
                // server's count exist as reset entries.
                _leaderBoardStats = new List<GameStats>[Enum.GetNames(typeof(LeaderSortOrder)).Length];
                _orderNeedRefresh = new bool[_leaderBoardStats.Length];
                
                for (int i = 0; i < _leaderBoardStats.Length; i++)
                {
                    _orderNeedRefresh[i] = true;
                    _leaderBoardStats[i] = new List<GameStats>(SCORE_GET_QTY);
                    for (int j = 0; j < SCORE_GET_QTY; j++)
                    {
                        _leaderBoardStats[i].Add(new GameStats());
                    }
                }
            }
            return _leaderObj;
        }
    }

    #endregion

    #region Monobehaviour Methods

    private void Awake()
    {
        // Any level preload marks all cached orders stale; a player data load also drops the
        // connection state.
        Messenger<Levels>.AddListener (Messages.LEVEL_PRELOAD, OnNeedRefresh);
        UserData.OnDataLoaded += OnPlayerChange;
    }
    private void OnDisable()
    {
        ClearWWW();
    }

    private void OnDestroy()
    {
        Messenger<Levels>.RemoveListener (Messages.LEVEL_PRELOAD, OnNeedRefresh);
        UserData.OnDataLoaded -= OnPlayerChange;
    }

    #endregion


    #region OnEvents
    void OnPlayerChange()
    {
        ClearWWW();
        _connectedToLB = false;
        // OnNeedRefresh ignores its level argument; any value marks every order stale.
        OnNeedRefresh(Levels.Game);
    }
    public void OnNeedRefresh(Levels level)
    {
        for (int i = 0; i < _orderNeedRefresh.Length; i++)
        {
            _orderNeedRefresh[i] = true;
        }
    }
    #endregion

    #region Public Methods

    public static bool ConnectedToLB
    {
        get 
        {
            return _connectedToLB;
        }
    }

    /// <summary>
    /// Only checks that the device reports some network reachability; the server itself is not
    /// contacted.
    /// </summary>
    private bool IsConnected ()
    {
        bool connected = false;
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            connected = true;
        }
        return connected;
    }

    public void AddLeaderboard(string name, string pw)
    {
        if (_isConnectingLB == false)
        {
            ClearWWW();
            _isConnectingLB = true;
            Instance.StartCoroutine(AddLB(name, pw));
        }
    }

    public void AddPlayerToLeaderboard(string name, string pw)
    {
        if (_isConnectingPlayer == false)
        {
            ClearWWW();
            _isConnectingPlayer = true;
            // Stats are read at call time: player name, best waves, best dragon by waves and the
            // CumulBestDragons wave total.
            Instance.StartCoroutine(AddPlayerToLB(name, pw, UserData.GetPlayerDataString(UserData.PlayerSelected, DataString.PlayerName), UserData.GetGameStat(GSTSort.Best, GameStatType.Waves), UserData.GetBestDragonByStat(GameStatType.Waves), UserData.GetGameStat(GSTSort.CumulBestDragons, GameStatType.Waves)));
        }
    }
    
    public void LoadLeaderboard(LeaderSortOrder order)
    {
        if (_loadingLB == false)
        {
            ClearWWW();
            // Remembered so the parameterless overload and later refreshes reuse this order.
            _order = order;
            LoadLeaderboard();
        }
    }

    public void LoadLeaderboard()
    {
        if (_loadingLB == false)
        {
            ClearWWW();
            _loadingLB = true;
            Instance.StartCoroutine(LoadLBPlayers(UserData.LastLeaderboard, UserData.LeaderboardPassword, (int)_order));
        }
    }
    #endregion

    #region Private Methods
    //Add Leaderboard
    IEnumerator AddLB(string lbName, string lbpw)
    {
        // Status before a reply is 0 for no network, 1 for an empty board name, 2 once the request
        // is sent. Any reply replaces it with the server's integer (0 if not numeric) and counts
        // as connected, but only 3 saves the board and sets the connection flag.
        bool connected = false;
        int connectStatus = 0;
        
        if (IsConnected())
        {
            connectStatus++;
            WWWForm form = new WWWForm();
            if (string.IsNullOrEmpty(lbName) == false)
            {
                connectStatus++;
                // GetHash always returns 128 hex characters, so the form carries the salted hash
                // rather than the typed password.
                string pw = GetHash(lbpw + LBOptions.Options);

                form.AddField(FORM_BOARD, lbName);
				form.AddField(FORM_PW, pw);

				_www = new WWW(URL_CREATELB, form);
                yield return _www;
                
                if (_www != null && string.IsNullOrEmpty(_www.error) == true)
                {
                    connectStatus =  CheckInt(_www.text);
                    if (connectStatus == 3)
                    {
                        UserData.SaveLeaderboardInfo(lbName, lbpw);
                        _connectedToLB = true;
                    }
                    connected = true;
                }
            }
        }

        _isConnectingLB = false;
        if (connected == false)
        {
            if (OnAddLeaderboardFailed != null) { OnAddLeaderboardFailed.Invoke(connectStatus); }
        } else
        {
            if (OnAddLeaderboardConnect != null) { OnAddLeaderboardConnect.Invoke(connectStatus); }
        }
    }

    //Load Leaderboard
    IEnumerator LoadLBPlayers(string lb, string password, int order)
    {
        // Status is 0 for no network, 1 for an empty board name, 3 for a request with no usable
        // reply, and 4 once rows are parsed. The value 2 is overwritten by 3 as soon as the
        // request is created.
        bool connected = false;
        int connectStatus = 0;

        // A fresh cached order skips the network and reports the cached rows as loaded.
        if (_orderNeedRefresh[order] == true)
        {
            if (IsConnected())
            {
                connectStatus = 1;
                // Raised before the request; LeaderboardDisplay clears its rows on it.
                if (OnLeaderboardLoading != null) OnLeaderboardLoading.Invoke();

                _highscores = string.Empty;
                string pw = GetHash(password + LBOptions.Options);

                if (string.IsNullOrEmpty(lb) == false && string.IsNullOrEmpty(pw) == false)
                {
                    connectStatus = 2;
                    WWWForm form = new WWWForm();
                    form.AddField(FORM_BOARD, lb);
                    form.AddField(FORM_PW, pw);
                    form.AddField(FORM_SORT, order);

                    using (WWW request = new WWW(URL_GET, form))
                    {
                        connectStatus = 3;

                        yield return request;

                        if (request != null && string.IsNullOrEmpty(request.error) == true)
                        {
                            // Marked fresh only after a successful reply, so a failed fetch is
                            // retried on the next load.
                            _orderNeedRefresh[(int)_order] = false;
                            connectStatus = 4;
                            _highscores = request.text;
                            ToScoreArray();

                            connected = true;
                        }
                    }
                }
            } 
        }
        else
        {
            connected = true;
        }

        _loadingLB = false;
        if (connected == false)
        {
            //Something went wrong
            if (OnLeaderboardFailed != null) { OnLeaderboardFailed.Invoke(lb, _leaderBoardStats[(int)_order], connectStatus); }
        } else
        {
            //successfully got Leaderboard
            if (OnLeaderboardLoaded != null) { OnLeaderboardLoaded.Invoke(lb, _leaderBoardStats[(int)_order]); }
        }
    }

    ///////////////////////Leaderboard Player Stuffs
    //Add Player
    IEnumerator AddPlayerToLB(string lb, string pass, string player, int best, int dragon, int total)
    {
        // Status is 0 for no network, 1 for an empty board name, 3 once the request is sent. A
        // transport error leaves 3 but raises only the failed event; any reply raises only the
        // connect event with the server's integer.
        bool success = false;
        int connectStatus = 0;

        if (IsConnected()) 
        {
            connectStatus = 1;
            if (string.IsNullOrEmpty(lb) == false)
            {
                connectStatus = 2;

                _highscores = string.Empty;
                // Integrity hash over the concatenated fields plus the GetData salt: board A,
                // player Bo, 12, 1, 30 hashes "ABo12130" followed by the salt.
                string hash = GetHash(lb + player + best + dragon + total + LBOptions.GetData);
                string pw = GetHash(pass + LBOptions.Options);
                
                if (string.IsNullOrEmpty(pw) == false && string.IsNullOrEmpty(hash) == false)
                {
                    connectStatus = 3;
                    WWWForm form = new WWWForm();
                    form.AddField(FORM_VERSION, VERSION_DB);
                    form.AddField(FORM_BOARD, lb);
                    form.AddField(FORM_PW, pw);
                    form.AddField(FORM_HASH, hash);

                    form.AddField(FORM_NAME, player);
                    form.AddField(FORM_BEST, best);
                    form.AddField(FORM_DRAGON, dragon);
                    form.AddField(FORM_TOTAL, total);
                    using (WWW request = new WWW(URL_ADD, form))
                    {
                        yield return request;

                        if (request != null && string.IsNullOrEmpty(request.error) == true)
                        {
                            success = true;
                            connectStatus = CheckInt(request.text);
                            
                            if (connectStatus == 3)
                            {
                                // A submit changes the board, so every cached order is marked
                                // stale before listeners reload.
                                OnNeedRefresh(Levels.Game);
                                _connectedToLB = true;
                                UserData.SaveLeaderboardInfo(lb, pass);
                            }
                            
                            if (OnAddPlayerToLBConnect != null) { OnAddPlayerToLBConnect.Invoke(connectStatus); }
                        }
                    }
                }
            }
        }

        _isConnectingPlayer = false;
        if (success == false)
        {
            if (OnAddPlayerToLBFailed != null) { OnAddPlayerToLBFailed.Invoke(connectStatus); }
        }
        
    }
    private void ClearWWW()
    {
        if (_www != null)
        {
            _www.Dispose();
            _www = null;
        }
    }
    #endregion
    #region Static Methods
    private static string GetHash(string v)
    {
        // ASCII encoding turns any non-ASCII character into '?' before hashing.
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(v);
        using (SHA512 shaM = new SHA512Managed())
        {
            byte[] hashBytes = shaM.ComputeHash(inputBytes);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                // Two lowercase hex digits per byte, so the 64-byte digest becomes 128 characters.
                sb.Append(string.Format("{0:x2}", hashBytes[i]));
            }
            return sb.ToString();
        }
    }
    static string[] ToStringArray()
    {
        // Empty text means nothing to parse; the cached rows stay as they are.
        if (_highscores == string.Empty)
        {
            return null;
        }
        // Undoes Clean's space-to-underscore step, then splits into lines, dropping blank ones.
        _highscores = AddSpaces(_highscores);
        return _highscores.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
    }

    static void ToScoreArray()
    {
        string[] strArr = ToStringArray();
        if (strArr == null)
        {
            return;
        }
        int len = strArr.Length;
        // At most SCORE_GET_QTY rows are used, matching the preallocated list.
        if (len > SCORE_GET_QTY)
        {
            len = SCORE_GET_QTY;
        }
        
        int orderIdx = (int)_order;
		for (int i = 0; i < len; ++i)
		{
            // Each row is name|waves|dragon|items|version; a line with fewer than five non-empty
            // fields leaves that slot as it was.
            string[] run = strArr[i].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (run != null && run.Length > 4)
            {
                int d = CheckInt(run[2]);
                // A dragon index outside the familiar table falls back to 0.
                if(d < 0 || d >= UserData.FamiliarHolder.Familiars.Length)
                {
                    d = 0;
                }

                _leaderBoardStats[orderIdx][i].SetName(run[0]);
                _leaderBoardStats[orderIdx][i].SetStat(GameStatType.Waves, CheckInt(run[1]));
                _leaderBoardStats[orderIdx][i].SetDragon(d);
                _leaderBoardStats[orderIdx][i].SetStat(GameStatType.Items, CheckInt(run[3]));
                _leaderBoardStats[orderIdx][i].SetVersion(CheckInt(run[4]));
            }
		}

        // Slots past the parsed count are reset: 7 lines fill slots 0–6 and reset slots 7 through
        // 19.
        for (int i = len; i < SCORE_GET_QTY; i++)
        {
            _leaderBoardStats[orderIdx][i].Reset();
        }
    }
    /// <summary>
    /// Makes a name fit the row format: spaces become underscores, and '/' and '|' are removed.
    /// </summary>
    static string Clean(string s)
    {
        s = s.Replace(" ", "_");
        s = s.Replace("/", string.Empty);
        s = s.Replace("|", string.Empty);
        return s;
    }

    static string AddSpaces(string s)
    {
        s = s.Replace("_", " ");
        return s;
    }

    /// <summary>
    /// Returns 0 for text that is not an integer or is out of range, so an empty reply reads as
    /// status 0.
    /// </summary>
    static int CheckInt(string s)
    {
        int d = 0;
        int.TryParse(s, out d);
        return d;
    }
    #endregion
}
