/*
 * Keeps per-familiar stat counters and unlock flags, indexed by familiar slot. Init must run
 * before any other instance method: it builds the shared colour table once, then allocates a
 * NUM_STATS by familiar-count grid and an unlock array. Reset zeroes both without reallocating
 * them. Setters ignore out-of-range slot numbers, and getters read them as 0 or false.
 */
using UnityEngine;

public class FamiliarHolder : MonoBehaviour     {
    public PlayerFamiliar[] _familiars;
    private int[][] _stats;
    private bool[] _unlockedDragons;
    /// <summary>
    /// Static, so it is shared by every holder; the first Init that finds it null fills it, and it
    /// is indexed like _familiars.
    /// </summary>
    private static Color[] _dragonColors;

    public static Color GetDragonColor(int dragon) {
        return _dragonColors[dragon];
    }

    public void Init() {
        //store color of the spells in familiars
        if (_dragonColors == null) {
            _dragonColors = new Color[_familiars.Length];
            for (int i = 0; i < _dragonColors.Length; i++) {
                // Each colour is the spell's UI colour moved a third of the way toward black, so
                // pure red (1,0,0) becomes about (0.67,0,0).
                _dragonColors[i] = Color.Lerp(_familiars[i].Spell.Spell.UIDisplay.Col, Color.black, 0.33f);
            }
        }

        _stats = new int[GameStats.NUM_STATS][];
        for (int i = 0; i < _stats.Length; i++) {
            _stats[i] = new int[_familiars.Length];
        }
        _unlockedDragons = new bool[_familiars.Length];
    }
    public void Reset() {
        for (int i = 0; i < _stats.Length; i++) {
            for (int j = 0; j < _stats[i].Length; j++) {
                _stats[i][j] = 0;
            }
        }

        for (int i = 0; i < _familiars.Length; i++) {
            _unlockedDragons[i] = false;
        }
    }

    /// <summary>
    /// Reads, adds and writes back through the guarded accessors, so an out-of-range slot changes
    /// nothing.
    /// </summary>
    public void AddStat(GameStatType dragonStat, int dragonNum, int stat) {
        SetStat(dragonStat, dragonNum, stat + GetStat(dragonStat, dragonNum));
    }
    public void SetStat(GameStatType dragonStat, int dragonNum, int stat) {
        if (dragonNum >= 0 && dragonNum < _familiars.Length) {
            _stats[(int)dragonStat][dragonNum] = stat;
        }
    }
    public int GetStat(GameStatType dragonStat, int dragonNum) {
        if (dragonNum >= 0 && dragonNum < _familiars.Length) {
            return _stats[(int)dragonStat][dragonNum];
        }

        return 0;
    }

    public void SetDragonUnlocked(int dragonNum, bool unlocked) {
        if (dragonNum >= 0 && dragonNum < _unlockedDragons.Length) {
            _unlockedDragons[dragonNum] = unlocked;
        }
    }
    public bool CheckDragonUnlocked(int dragonNum) {
        if (dragonNum >= 0 && dragonNum < _unlockedDragons.Length) {
            return _unlockedDragons[dragonNum];
        }

        return false;
    }

    public PlayerFamiliar[] Familiars { get { return _familiars; } }
}
