/*
 * Stores one integer per StatType and notifies listeners when a value changes. StatBonus holds one
 * Stat per enum entry. AddItemAttribute adds to a single stat, then calls the static per-stat
 * listeners shared by all instances, then this instance's own listeners, each with the new total
 * and an id. AddItemAttributes sums another set into this one without raising events, and
 * ResetItemAttributes returns each stat to its initial value.
 */
using System;
using UnityEngine;

[Serializable]
public class StatBonusAdd
{
    public StatType _type;
    public int _bonus;
}

public class Stat
{
    public int _value;
    private int _initValue;

    public Stat()
    {
        // In the constructor _value is still 0, so the initial value is 0 unless Init is called.
        _initValue = _value;
    }

    public void Init(int value)
    {
        _initValue = value;
        Reset();
    }

    public void Reset()
    {
        _value = _initValue;
    }

    public int Value
    {
        get { return _value; }
        set { _value = value; }
    }

    public float ValuePercent
    {
        // Reads the value as a percent bonus: 25 gives 1.25, and -50 gives 0.5.
        get { return 1.0f + (_value / 100.0f); }
    }
}

public class StatBonus
{
    private const int NO_ID = -1;
    /// <summary>
    /// Arrays are sized by the number of StatType names, so indexing by (int)StatType needs the
    /// enum values to run from 0 to count - 1.
    /// </summary>
    public static readonly int NUM_STATS = Enum.GetNames(typeof(StatType)).Length;

    /// <summary>
    /// Static: one delegate per stat, shared by every StatBonus instance, so a listener hears
    /// changes from all of them.
    /// </summary>
    private static Action<int, int>[] _gameStatEvent = new Action<int, int>[NUM_STATS];
    private Action<int,int>[] _statEvent;
    private Stat[] _stats;

    public StatBonus()
    {
        _stats = new Stat[NUM_STATS];
        for (int i = 0; i < _stats.Length; i++)
        {
            _stats[i] = new Stat();
        }
    }

    public static void AddStatChangeListener(StatType stat, Action<int, int> callBack)
    {
        // Delegate.Combine accepts a null first argument, so the first listener becomes the
        // delegate itself. Delegate.Remove returns null once the last listener is gone.
        _gameStatEvent[(int)stat] = (Action<int, int>)Delegate.Combine(_gameStatEvent[(int)stat], callBack);
    }

    public static void RemoveStatChangeListener(StatType stat, Action<int, int> callBack)
    {
        _gameStatEvent[(int)stat] = (Action<int, int>)Delegate.Remove(_gameStatEvent[(int)stat], callBack);
    }

    public void AddStatListener(StatType stat, Action<int, int> callBack)
    {
        if (_statEvent == null)
        {
            // The per-instance array is created only when the first listener is added.
            _statEvent = new Action<int, int>[NUM_STATS];
        }
        _statEvent[(int)stat] = (Action<int, int>)Delegate.Combine(_statEvent[(int)stat], callBack);
    }

    public void RemoveStatListener(StatType stat, Action<int, int> callBack)
    {
        _statEvent[(int)stat] = (Action<int, int>)Delegate.Remove(_statEvent[(int)stat], callBack);
    }

    public void AddItemAttributes(StatBonus ia)
    {
        for (int i = 0; i < _stats.Length; i++)
        {
            // Adds stat by stat at the same index and raises no events.
            _stats[i].Value += ia._stats[i].Value;
        }
    }

    public void AddItemAttribute(StatType stat, int value)
    {
        AddItemAttribute(stat, value, 1, NO_ID);
    }

    public void AddItemAttribute(StatType stat, int value, int numTimes)
    {
        AddItemAttribute(stat, value, numTimes, NO_ID);
    }

    public void AddItemAttribute(StatType stat, int value, int numTimes, int id)
    {
        // value times numTimes: a value of 5 with numTimes 3 adds 15.
        _stats[(int)stat].Value += value * numTimes;
        if (_gameStatEvent[(int)stat] != null)
        {
            // Listeners get the new total, not the change, plus the id; the shorter overloads pass
            // NO_ID, which is -1.
            _gameStatEvent[(int)stat](_stats[(int)stat].Value, id);
        }
        if (_statEvent != null && _statEvent[(int)stat] != null)
        {
            _statEvent[(int)stat](_stats[(int)stat].Value, id);
        }
    }

    public void ResetItemAttributes()
    {
        for (int i = 0; i < _stats.Length; i++)
        {
            // Goes back to the value given to Init, or to 0 if Init was never called.
            _stats[i].Reset();
        }
    }

    public Stat GetStat(StatType type)
    {
        return _stats[(int)type];
    }

    public Stat[] Stats
    {
        get { return _stats; }
    }
}
