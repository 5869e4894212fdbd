/*
 * Keeps save data for three player profiles in ObscuredPrefs and caches only the selected profile
 * in static fields. Int and string slots are keyed by their DataInt or DataString member name plus
 * the profile index, and each set fires that slot's listeners. Per-dragon stats live in a
 * FamiliarHolder and feed profile-wide best and total stats; spell unlock states sit in a
 * dictionary keyed by spell ID. The static constructor builds everything on first use and creates
 * a persistent host whose Unity callbacks save on level preload and on quit.
 */
#region

using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using UnityEngine;

#endregion

public class UserData : MonoBehaviour
{
    // Constants
    private static readonly string[] DataIntStrings;
    private static readonly string[] DataStringStrings;

    /// <summary>
    /// One multicast delegate per slot, indexed like the name arrays; SetPlayerDataInt and
    /// SetPlayerDataString invoke the slot's entry with the new value.
    /// </summary>
    private static readonly Action<int>[] OnDataIntChanged;
    private static readonly Action<string>[] OnDataStringChanged;

    /// <summary>
    /// Sizes _needSkillReset, so a selected index of 3 or more would fall outside that array.
    /// </summary>
    private const int NUM_PLAYERS = 3;
    /// <summary>
    /// Written under V_RESET_&lt;profile&gt; once a skill reset is done; any other stored value
    /// flags the profile as needing one.
    /// </summary>
    private const int V_RESET = 10;

    // Internal variables
    private static readonly bool[] _needSkillReset;

    public const int LEVEL_BONUS = 5;
    public const int LEVEL_BONUS_QTY = 1;

    private static bool _isQuitting;
    /// <summary>
    /// Hold the selected profile's values only; other profiles are read straight from prefs by
    /// GetPlayerDataInt and GetPlayerDataString.
    /// </summary>
    private static ObscuredInt[] _dataInts;
    private static ObscuredString[] _dataStrings;
    private static int _playerSelected;

    /// <summary>
    /// The Cash setter clamps _cash to 0.._maxCash, and LoadTotalAttributes takes _maxCash from the
    /// MaxGoldCap stat.
    /// </summary>
    private static int _cash;
    private static int _maxCash;

    /// <summary>
    /// _totalStats sums every finished game and _bestStats keeps each stat's highest value;
    /// _bestStatsDragonNum names the dragon behind each best, or -1 when none is known.
    /// </summary>
    private static GameStats _totalStats;
    private static GameStats _bestStats;
    private static readonly int[] _bestStatsDragonNum;
    /// <summary>
    /// Maps spell ID to its unlock status for the selected profile; it is filled for every drop's
    /// spell, so lookups of other IDs throw.
    /// </summary>
    private static Dictionary<int, ItemUnlockedStatus> _itemsUnlocked;

    // Skills
    private static StatBonus _skillAttributes;
    /// <summary>
    /// Built by LoadTotalAttributes from a reset plus the skill bonuses.
    /// </summary>
    private static StatBonus _totalAttributes;

    private static FamiliarHolder _familiars;

    /// <summary>
    /// Cap used by CheckMaxLevel and IsMaxLevel; it is 0 until MaxLevel is assigned.
    /// </summary>
    private static int _maxLevel;

    #region Singleton

    private static UserData _instance;

    /// <summary>
    /// Runs once, on first access to UserData. It sizes the slot arrays from the enums and creates
    /// the host object. It sets the prefs key before any read, then loads the per-profile reset
    /// flags, the familiars and the unlock table. LoadData fills the selected profile's cache last,
    /// because it needs all of these in place.
    /// </summary>
    static UserData()
    {
        _needSkillReset = new bool[NUM_PLAYERS];

        // Stat data
        DataIntStrings = Enum.GetNames(typeof(DataInt));
        DataStringStrings = Enum.GetNames(typeof(DataString));
        OnDataIntChanged = new Action<int>[DataIntStrings.Length];
        OnDataStringChanged = new Action<string>[DataStringStrings.Length];

        _isQuitting = false;
        _playerSelected = 0;
        _cash = 0;
        _totalStats = new GameStats();
        _bestStats = new GameStats();
        _bestStatsDragonNum = new int[GameStats.NUM_STATS];

        // Skills
        _skillAttributes = new StatBonus();
        _totalAttributes = new StatBonus();

        _maxLevel = 0;

        // AddComponent runs the new component's Awake at once, registering the preload and stats
        // listeners; DontDestroyOnLoad keeps it across scene loads.
        _instance = new GameObject("User data").AddComponent<UserData>();
        DontDestroyOnLoad(_instance);

        // Create encryption key
        ObscuredPrefs.CryptoKey = (Resources.Load("ItemUserData") as GameObject).GetComponent<TextMesh>().text;
        // Comes after the key assignment because every ObscuredPrefs read from here on depends on
        // that key.
        _playerSelected = ObscuredPrefs.GetInt("PlayerSelected");

        for (int i = 0; i < NUM_PLAYERS; i++)
        {
            // Example: profile 1 that has stored V_RESET under "V_RESET_1" reads false; any other
            // stored value reads true.
            _needSkillReset[i] = ObscuredPrefs.GetInt(string.Format("V_RESET_{0}", i)) != V_RESET;
        }

        _dataInts = new ObscuredInt[DataIntStrings.Length];
        _dataStrings = new ObscuredString[DataStringStrings.Length];

        // The familiars are created and initialised before LoadData, because LoadDragons reads
        // their count and stores stats into them.
        _familiars = (Instantiate(Resources.Load("FamiliarHolder")) as GameObject).GetComponent<FamiliarHolder>();
        _familiars.Init();
        DontDestroyOnLoad(_familiars);

        // Get all possible drops
        DropFactory.Init();
        // DropFactory.Init is called before AllDrops is read, and InitDrops runs only after the
        // unlock table below is filled.
        Drop_Spell[] d = DropFactory.AllDrops;
        _itemsUnlocked = new Dictionary<int, ItemUnlockedStatus>(d.Length);

        for (int i = 0; i < d.Length; i++)
        {
            int spellId = d[i].Spell.SpellID;
            // Key is prefix, id, then player concatenated with no separator; ids 1 and 11 with
            // players 10 and 0 would collide, which is only avoided while players stay 0 to 2.
            // Only the player selected at startup is read here; a player switch reads its own.
            _itemsUnlocked[spellId] = (ItemUnlockedStatus)ObscuredPrefs.GetInt("IS_" + spellId + _playerSelected);
        }

        DropFactory.InitDrops();

        LoadData();
    }

    #endregion

    #region Events

    public static event Action OnAppQuit;
    public static event Action<GameStatType, int> OnNewHighStat;
    public static event Action OnCashUpdated;
    public static event Action OnResetSkillAttributes;
    public static event Action OnDataLoaded;
    public static event Action OnDataErased;
    public static event Action OnStatsUpdate;

    #endregion

    #region Unity

    /// <summary>
    /// Level preloads trigger SaveData, and finished-game stats go to SaveDragonScore.
    /// </summary>
    private void Awake()
    {
        Messenger<Levels>.AddListener(Messages.LEVEL_PRELOAD, OnLoadLevel);

        PlayerGameStats.OnPlayerStats += SaveDragonScore;
    }


    private void OnDestroy()
    {
        Messenger<Levels>.RemoveListener(Messages.LEVEL_PRELOAD, OnLoadLevel);

        PlayerGameStats.OnPlayerStats -= SaveDragonScore;
    }


    private void OnApplicationQuit()
    {
        // Set before OnAppQuit fires so handlers already see IsQuitting as true; the selected
        // profile is saved afterwards.
        _isQuitting = true;
        if (OnAppQuit != null)
        {
            OnAppQuit();
        }

        SaveData();
    }


    private void OnLoadLevel(Levels level)
    {
        SaveData();
    }
    #endregion

    #region Load & Save


    /// <summary>
    /// Wipes the selected profile. Zeroed slots and scores are written to prefs and attributes are
    /// cleared. LoadData then rebuilds the caches from the wiped prefs, which unlocks dragon 0
    /// again, and SaveData persists the result.
    /// </summary>
    public static void ResetData()
    {
        EraseDataPlayer();
        ResetAttributes();
        LoadData();
        SaveData();
    }


    /// <summary>
    /// Refills the cache for _playerSelected without writing prefs, so every slot listener fires
    /// with its loaded value. Totals come from GTS_ keys, LoadDragons rebuilds the bests from
    /// per-dragon stats, and OnDataLoaded fires last.
    /// </summary>
    public static void LoadData()
    {
        for (int i = 0; i < _dataInts.Length; i++)
        {
            var info = (DataInt)i;
            SetPlayerDataInt(info, GetDataIntPrefs(_playerSelected, info));
        }

        for (int i = 0; i < _dataStrings.Length; i++)
        {
            var info = (DataString)i;
            SetPlayerDataString(info, GetDataStringPrefs(_playerSelected, info));
        }

        for (int i = 0; i < GameStats.NUM_STATS; i++)
        {
            // The key joins the prefix, the profile index and the enum member's name, e.g. profile
            // 1 and Waves give "GTS_1Waves".
            _totalStats.SetStat((GameStatType)i, ObscuredPrefs.GetInt("GTS_" + _playerSelected + (GameStatType)i));
            // Stays -1 unless LoadDragons finds a dragon whose value beats the reset best for this
            // stat.
            _bestStatsDragonNum[i] = -1;
        }

        _bestStats.Reset();

        LoadDragons();

        if (OnDataLoaded != null)
        {
            OnDataLoaded();
        }
    }


    /// <summary>
    /// Writes the selected index, every cached slot and the total stats, then calls
    /// ObscuredPrefs.Save. Per-dragon stats, dragon unlocks and item statuses are written when they
    /// change, not here.
    /// </summary>
    public static void SaveData()
    {
        ObscuredPrefs.SetInt("PlayerSelected", _playerSelected);

        // Save everything on the selected player
        for (int i = 0; i < _dataInts.Length; i++)
        {
            var info = (DataInt)i;
            SetDataIntPrefs(_playerSelected, info, GetPlayerDataInt(_playerSelected, info));
        }

        for (int i = 0; i < _dataStrings.Length; i++)
        {
            var info = (DataString)i;
            SetDataStringPrefs(_playerSelected, info, GetPlayerDataString(_playerSelected, info));
        }

        // Save total stats
        for (int i = 0; i < GameStats.NUM_STATS; i++)
        {
            ObscuredPrefs.SetInt("GTS_" + _playerSelected + (GameStatType)i, _totalStats.GetStat((GameStatType)i));
        }

        ObscuredPrefs.Save();
    }


    /// <summary>
    /// Zeroes every int slot and empties every string slot in both cache and prefs, firing slot
    /// listeners. It then clears scores and relocks every spell before raising OnDataErased.
    /// </summary>
    private static void EraseDataPlayer()
    {
        for (int i = 0; i < _dataInts.Length; i++)
        {
            SetPlayerDataInt((DataInt)i, 0, true);
        }

        for (int i = 0; i < _dataStrings.Length; i++)
        {
            SetPlayerDataString((DataString)i, string.Empty, true);
        }

        EraseScores();

        // Locked skills
        Drop_Spell[] d = DropFactory.AllDrops;
        for (int i = 0; i < d.Length; i++)
        {
            SaveItemUnlocked(d[i].Spell.SpellID, ItemUnlockedStatus.Locked);
        }

        // Event
        if (OnDataErased != null)
        {
            OnDataErased();
        }
    }


    private static void ResetAttributes()
    {
        _totalAttributes.ResetItemAttributes();
        _skillAttributes.ResetItemAttributes();
    }


    /// <summary>
    /// Clears the stored totals and the in-memory totals and bests. For each dragon it also zeroes
    /// the stored stats and the unlock flag and relocks the dragon in the holder.
    /// </summary>
    private static void EraseScores()
    {
        for (int i = 0; i < GameStats.NUM_STATS; i++)
        {
            ObscuredPrefs.SetInt("GTS_" + _playerSelected + (GameStatType)i, 0);
        }

        _totalStats.Reset();
        _bestStats.Reset();

        for (int i = 0; i < _familiars.Familiars.Length; i++)
        {
            for (int j = 0; j < GameStats.NUM_STATS; j++)
            {
                var stat = (GameStatType)j;
                SaveDragonStat(stat, i, 0);
                SetGameStat(GSTSort.Best, stat, 0, i);
                SetGameStat(GSTSort.Total, stat, 0, i);
            }

            ObscuredPrefs.SetInt("DUL_" + i + _playerSelected, 0);
            _familiars.SetDragonUnlocked(i, false);
        }
    }


    /// <summary>
    /// Clears the attribute bonuses and refunds skill points equal to the profile's level, written
    /// to prefs; e.g. a level 7 profile gets 7 points back.
    /// </summary>
    public static void ResetSkillAttributes()
    {
        ResetAttributes();
        SetPlayerDataInt(DataInt.SkillPoints, GetPlayerSkillPointsQty(_playerSelected), true);

        if (OnResetSkillAttributes != null)
        {
            OnResetSkillAttributes();
        }
    }


    private static int GetPlayerSkillPointsQty(int player)
    {
        int level = GetPlayerDataInt(player, DataInt.Level);

        return level;
    }


    /// <summary>
    /// The key is the attribute name with the profile index appended, e.g. name "X" for profile 2
    /// becomes "X2".
    /// </summary>
    public static void SaveAttributeLevel(string att, int level)
    {
        ObscuredPrefs.SetInt(att + _playerSelected, level);
    }
    public static int LoadAttributeLevel(string att)
    {
        return ObscuredPrefs.GetInt(att + _playerSelected);
    }


    /// <summary>
    /// Zeroes cash directly, without raising OnCashUpdated, and rebuilds the totals from the skill
    /// bonuses; later Cash sets are clamped to the new MaxGoldCap value.
    /// </summary>
    public static void LoadTotalAttributes()
    {
        _cash = 0;

        _totalAttributes.ResetItemAttributes();
        _totalAttributes.AddItemAttributes(_skillAttributes);
        _maxCash = _totalAttributes.GetStat(StatType.MaxGoldCap).Value;
    }


    /// <summary>
    /// Resets the holder, then for each dragon loads its stats from prefs, raises the profile best
    /// wherever this dragon beats it, and restores its unlock flag. If dragon 0 was locked, it is
    /// unlocked and made the starting dragon.
    /// </summary>
    private static void LoadDragons()
    {
        _familiars.Reset();
        int dragonCount = _familiars.Familiars.Length;

        for (int i = 0; i < dragonCount; i++)
        {
            for (int j = 0; j < GameStats.NUM_STATS; j++)
            {
                var stat = (GameStatType)j;
                int val = LoadDragonStat(stat, i, _playerSelected);
                _familiars.SetStat(stat, i, val);

                // If the reset best is 0, Waves of 5 for dragon 0 and 9 for dragon 1 raise the
                // best to 5 and then 9, and dragon 1 is recorded as its holder.
                if (GetGameStat(GSTSort.Best, stat) < val)
                {
                    SetGameStat(GSTSort.Best, stat, val, i);
                }
            }

            _familiars.SetDragonUnlocked(i, ObscuredPrefs.GetInt("DUL_" + i + _playerSelected) != 0);
        }

        if (!CheckDragonUnlocked(0))
        {
            UnlockDragon(0);
            StartingDragon = 0;
        }
    }


    /// <summary>
    /// A locked dragon reads 0 for every stat, whatever is stored for it.
    /// </summary>
    public static int GetDragonStat(GameStatType stat, int dragonNum)
    {
        int val = 0;
        if (CheckDragonUnlocked(dragonNum))
        {
            val = _familiars.GetStat(stat, dragonNum);
        }

        return val;
    }


    /// <summary>
    /// A locked index falls back to familiar 0, which LoadDragons keeps unlocked.
    /// </summary>
    public static PlayerFamiliar GetFamiliar(int dragonNum)
    {
        int d = 0;
        if (CheckDragonUnlocked(dragonNum))
        {
            d = dragonNum;
        }

        return _familiars.Familiars[d];
    }


    /// <summary>
    /// Writes the flag only on the locked-to-unlocked change, e.g. dragon 3 on profile 1 stores 1
    /// under "DUL_31".
    /// </summary>
    public static void UnlockDragon(int dragonNum)
    {
        if (!CheckDragonUnlocked(dragonNum))
        {
            _familiars.SetDragonUnlocked(dragonNum, true);
            ObscuredPrefs.SetInt("DUL_" + dragonNum + _playerSelected, 1);
        }
    }


    public static bool CheckDragonUnlocked(int dragonNum)
    {
        return _familiars.CheckDragonUnlocked(dragonNum);
    }


    /// <summary>
    /// The StartingDragon int data is read as the current dragon. Totals
    /// accumulate every stat, but only for an unlocked dragon; the event fires either way.
    /// </summary>
    private static void SaveDragonScore(PlayerGameStats stats)
    {
        int dragon = _dataInts[(int)DataInt.StartingDragon];
        if (CheckDragonUnlocked(dragon))
        {
            for (int i = 0; i < GameStats.NUM_STATS; i++)
            {
                var stat = (GameStatType)i;
                // A dragon's record only ever rises: with a record of 12, a game of 8 leaves it at
                // 12, while a game of 15 stores 15 and may become the profile best. The total
                // gains the game's value in both cases.
                if (_familiars.GetStat(stat, dragon) < stats.GetStat(stat))
                {
                    int val = stats.GetStat(stat);
                    SaveDragonStat(stat, dragon, val);

                    if (val > GetGameStat(GSTSort.Best, stat))
                    {
                        SetGameStat(GSTSort.Best, stat, val, dragon);
                        _bestStatsDragonNum[i] = dragon;

                        // Only a new best wave count changes the saved best dragon and raises
                        // OnNewHighStat.
                        if (stat == GameStatType.Waves)
                        {
                            SetPlayerDataInt(DataInt.BestDragon, dragon, true);
                            if (OnNewHighStat != null)
                            {
                                OnNewHighStat(stat, val);
                            }
                        }
                    }
                }

                AddGameStat(GSTSort.Total, stat, stats.GetStat(stat));
            }
        }

        // Event
        if (OnStatsUpdate != null)
        {
            OnStatsUpdate();
        }
    }


    /// <summary>
    /// The key joins the stat number, dragon and profile without separators, e.g. stat 2, dragon 1,
    /// profile 0 give "DS_210".
    /// </summary>
    private static void SaveDragonStat(GameStatType dragonStat, int dragonNum, int stat)
    {
        _familiars.SetStat(dragonStat, dragonNum, stat);
        ObscuredPrefs.SetInt("DS_" + (int)dragonStat + dragonNum + _playerSelected, stat);
    }


    public static int LoadDragonStat(GameStatType dragonStat, int dragonNum, int player)
    {
        return ObscuredPrefs.GetInt("DS_" + (int)dragonStat + dragonNum + player);
    }


    /// <summary>
    /// Reading falls back to 0 when the stored dragon is locked. Writing changes the cache only,
    /// and it reaches prefs at the next SaveData.
    /// </summary>
    public static int StartingDragon
    {
        get
        {
            int d = _dataInts[(int)DataInt.StartingDragon];

            // Not unlocked
            if (!CheckDragonUnlocked(d))
            {
                d = 0;
            }

            return d;
        }

        set
        {
            _dataInts[(int)DataInt.StartingDragon] = value;
        }
    }

    #endregion

    #region Stats

    /// <summary>
    /// An index inside the familiar range returns that dragon's own stat, whatever the sort; -1 or
    /// any out-of-range index selects a profile-wide figure. Average divides the total by all
    /// dragons' GamesPlayed, e.g. 25 over 4 games gives 6.25, rounded to 6, or 0 with no games.
    /// AverageDragons takes the mean across dragons, e.g. 5, 6 and 8 give 6.33, rounded to 6.
    /// CumulBestDragons sums the dragons' values.
    /// </summary>
    public static int GetGameStat(GSTSort sort, GameStatType stat, int dragonNum = -1)
    {
        int val = 0;

        if (dragonNum < 0 || dragonNum >= _familiars.Familiars.Length)
        {
            switch (sort)
            {
                case GSTSort.Average:
                    int games = 0;

                    for (int i = 0; i < _familiars.Familiars.Length; i++)
                    {
                        games += _familiars.GetStat(GameStatType.GamesPlayed, i);
                    }

                    if (games > 0)
                    {
                        val = Mathf.RoundToInt(_totalStats.GetStat(stat) / (float)games);
                    }

                    break;
                case GSTSort.AverageDragons:
                    for (int i = 0; i < _familiars.Familiars.Length; i++)
                    {
                        val += _familiars.GetStat(stat, i);
                    }

                    val = Mathf.RoundToInt((float)val / _familiars.Familiars.Length);
                    break;
                case GSTSort.CumulBestDragons:
                    for (int i = 0; i < _familiars.Familiars.Length; i++)
                    {
                        val += _familiars.GetStat(stat, i);
                    }
                    break;
                case GSTSort.Best:
                    val = _bestStats.GetStat(stat);
                    break;
                case GSTSort.Total:
                    val = _totalStats.GetStat(stat);
                    break;
                default:
                    break;
            }
        }
        else
        {
            val = _familiars.GetStat(stat, dragonNum);
        }

        return val;
    }


    /// <summary>
    /// Only Best and Total are stored; setting Best also records which dragon holds it, and other
    /// sorts are ignored.
    /// </summary>
    private static void SetGameStat(GSTSort sort, GameStatType stat, int value, int dragonNum)
    {
        switch (sort)
        {
            case GSTSort.Best:
                _bestStats.SetStat(stat, value);
                _bestStatsDragonNum[(int)stat] = dragonNum;
                break;
            case GSTSort.Total:
                _totalStats.SetStat(stat, value);
                break;
            default:
                break;
        }
    }


    private static void AddGameStat(GSTSort sort, GameStatType stat, int amnt)
    {
        switch (sort)
        {
            case GSTSort.Best:
                _bestStats.AddStat(stat, amnt);
                break;
            case GSTSort.Total:
                _totalStats.AddStat(stat, amnt);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Returns -1 for a stat no dragon has claimed since the last LoadData.
    /// </summary>
    public static int GetBestDragonByStat(GameStatType stat)
    {
        return _bestStatsDragonNum[(int)stat];
    }

    #endregion

    #region Leaderboards

    /// <summary>
    /// Writes both strings to the cache and to prefs, firing each slot's listeners.
    /// </summary>
    public static void SaveLeaderboardInfo(string lb, string pw)
    {
        SetPlayerDataString(DataString.LastLeaderboard, lb, true);
        SetPlayerDataString(DataString.LastLeaderboardPass, pw, true);
    }


    public static string LastLeaderboard
    {
        get
        {
            return _dataStrings[(int)DataString.LastLeaderboard];
        }
    }


    public static string LeaderboardPassword
    {
        get
        {
            return _dataStrings[(int)DataString.LastLeaderboardPass];
        }
    }


    /// <summary>
    /// Only flushes writes already made to prefs; cached slots are not written, unlike SaveData.
    /// </summary>
    public static void Save()
    {
        ObscuredPrefs.Save();
    }
    #endregion

    #region Properties

    /// <summary>
    /// A profile counts as created once its PlayerName slot is non-empty; other profiles are read
    /// from prefs.
    /// </summary>
    public static bool IsPlayerCreated
    {
        get
        {
            return !string.IsNullOrEmpty(GetPlayerDataString(_playerSelected, DataString.PlayerName));
        }
    }


    public static int PlayerSelected
    {
        get
        {
            return _playerSelected;
        }

        set
        {
            // Saves the outgoing profile before switching, then loads the new one and its unlock
            // states; setting the same index does nothing.
            if (value != _playerSelected)
            {
                SaveData();
                _playerSelected = value;

                // The new profile's unlock states are read before LoadData, whose listeners check them.
                Drop_Spell[] d = DropFactory.AllDrops;
                for (int i = 0; i < d.Length; i++)
                {
                    int spellId = d[i].Spell.SpellID;
                    _itemsUnlocked[spellId] = (ItemUnlockedStatus)ObscuredPrefs.GetInt("IS_" + spellId + _playerSelected);
                }

                LoadData();
            }
        }
    }


    public static int Cash
    {
        get
        {
            return _cash;
        }

        // Clamps and then always raises OnCashUpdated: with _maxCash 500, setting 620 stores 500
        // and setting -3 stores 0.
        set
        {
            _cash = value;
            if (_cash < 0)
            {
                _cash = 0;
            }
            else if (_cash > _maxCash)
            {
                _cash = _maxCash;
            }

            // Event
            if (OnCashUpdated != null)
            {
                OnCashUpdated();
            }
        }
    }


    public static FamiliarHolder FamiliarHolder
    {
        get
        {
            return _familiars;
        }
    }


    /// <summary>
    /// Listeners also fire on every LoadData and erase, because those go through the same setters.
    /// </summary>
    public static void AddDataIntListener(DataInt option, Action<int> callback)
    {
        OnDataIntChanged[(int)option] += callback;
    }


    public static void RemoveDataIntListener(DataInt option, Action<int> callback)
    {
        OnDataIntChanged[(int)option] -= callback;
    }


    public static void AddDataStringListener(DataString option, Action<string> callback)
    {
        OnDataStringChanged[(int)option] += callback;
    }


    public static void RemoveDataStringListener(DataString option, Action<string> callback)
    {
        OnDataStringChanged[(int)option] -= callback;
    }


    /// <summary>
    /// The selected profile reads the cache, which may hold values not yet saved; any other index
    /// reads that profile's prefs.
    /// </summary>
    public static int GetPlayerDataInt(int player, DataInt data)
    {
        return player == _playerSelected ? _dataInts[(int)data] : GetDataIntPrefs(player, data);
    }


    /// <summary>
    /// Always targets the selected profile. Without setInPrefs the value stays in the cache until
    /// SaveData, and listeners fire even when the value does not change.
    /// </summary>
    public static void SetPlayerDataInt(DataInt data, int newVal, bool setInPrefs = false)
    {
        if (setInPrefs)
        {
            SetDataIntPrefs(_playerSelected, data, newVal);
        }

        _dataInts[(int)data] = newVal;
        if (OnDataIntChanged[(int)data] != null)
        {
            OnDataIntChanged[(int)data](newVal);
        }
    }


    public static void AddPlayerDataInt(DataInt option, int addVal, bool setInPrefs = false)
    {
        // Builds on the cached value with no clamp, so a negative addVal subtracts and can go
        // below zero.
        SetPlayerDataInt(option, _dataInts[(int)option] + addVal, setInPrefs);
    }


    public static string GetPlayerDataString(int player, DataString data)
    {
        return player == _playerSelected ? _dataStrings[(int)data] : GetDataStringPrefs(player, data);
    }


    public static void SetPlayerDataString(DataString data, string newVal, bool setInPrefs = false)
    {
        if (setInPrefs)
        {
            SetDataStringPrefs(_playerSelected, data, newVal);
        }

        _dataStrings[(int)data] = newVal;
        if (OnDataStringChanged[(int)data] != null)
        {
            OnDataStringChanged[(int)data](newVal);
        }
    }


    private static string GetDataStringPrefs(int player, DataString data)
    {
        return ObscuredPrefs.GetString(DataStringStrings[(int)data] + player, string.Empty);
    }


    private static void SetDataStringPrefs(int player, DataString data, string val)
    {
        ObscuredPrefs.SetString(DataStringStrings[(int)data] + player, val);
    }


    private static int GetDataIntPrefs(int player, DataInt data)
    {
        // The key is the slot name plus the profile index, e.g. Level for profile 2 reads
        // "Level2".
        return ObscuredPrefs.GetInt(DataIntStrings[(int)data] + player);
    }


    private static void SetDataIntPrefs(int player, DataInt data, int val)
    {
        ObscuredPrefs.SetInt(DataIntStrings[(int)data] + _playerSelected, val);
    }

    #endregion

    #region Skills

    /// <summary>
    /// Writes prefs only when the status changes; the itemId must already be in the table, which
    /// holds only spell IDs from AllDrops.
    /// </summary>
    public static void SaveItemUnlocked(int itemId, ItemUnlockedStatus unlocked)
    {
        int unlock = (int)unlocked;
        if ((int)_itemsUnlocked[itemId] != unlock)
        {
            _itemsUnlocked[itemId] = unlocked;
            ObscuredPrefs.SetInt("IS_" + itemId + _playerSelected, unlock);
        }
    }


    public static ItemUnlockedStatus CheckItemUnlocked(int itemNum)
    {
        // IDs of 0 or below count as unlocked without a lookup.
        return itemNum > 0 ? _itemsUnlocked[itemNum] : ItemUnlockedStatus.Unlocked;
    }


    public static StatBonus SkillAttributes
    {
        get
        {
            return _skillAttributes;
        }
    }


    public static StatBonus TotalAttributes
    {
        get
        {
            return _totalAttributes;
        }
    }

    #endregion

    #region Level

    public static bool IsQuitting
    {
        get
        {
            return _isQuitting;
        }
    }


    public static int MaxLevel
    {
        set
        {
            _maxLevel = value;
        }
    }


    public static bool IsMaxLevel
    {
        get
        {
            // Compares the cached Level with _maxLevel, so it reads true while the cap is still 0.
            return _dataInts[(int)DataInt.Level] >= _maxLevel;
        }
    }


    /// <summary>
    /// Example: level 32 with a cap of 30 drops to 30 with 0 Exp, both in the cache only, and
    /// refunds 30 skill points to prefs. The profile is then marked as reset done, and prefs are
    /// flushed.
    /// </summary>
    public static void CheckMaxLevel()
    {
        int lev = GetPlayerDataInt(_playerSelected, DataInt.Level);
        if (lev > _maxLevel)
        {
            SetPlayerDataInt(DataInt.Level, _maxLevel);
            SetPlayerDataInt(DataInt.Exp, 0);
            ResetSkillAttributes();
            NeedsSkillsResetComplete();

            ObscuredPrefs.Save();
        }
    }


    public static bool NeedsSkillReset
    {
        get
        {
            return _needSkillReset[_playerSelected];
        }
    }


    /// <summary>
    /// Stores the marker for the selected profile and flushes at once, so the flag survives even
    /// without a later SaveData.
    /// </summary>
    public static void NeedsSkillsResetComplete()
    {
        _needSkillReset[_playerSelected] = false;
        ObscuredPrefs.SetInt("V_RESET_" + _playerSelected, V_RESET);
        ObscuredPrefs.Save();
    }
    #endregion
}
