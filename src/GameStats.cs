/*
 * Holds per-game counters indexed by GameStatType, plus a name, a familiar index and a version.
 * Reset zeroes the counters and clears the name and index but leaves the version as it is. SetName
 * is the only call that marks the record as set.
 */
using System;

public class GameStats
{
	/// <summary>
	/// There is one slot per GameStatType name, so the casts used as indices rely on the enum
	/// values running from 0 to NUM_STATS-1.
	/// </summary>
	public static readonly int NUM_STATS  = Enum.GetNames(typeof(GameStatType)).Length;
	private int[] _gStats;
	private string _name;
	private int _dragonNum;
	private int _version;
	private bool _isSet;

	public GameStats()
	{
		_gStats = new int[NUM_STATS];
		Reset();
	}

	public void AddStat(GameStatType stat, int addAmnt)
	{
		_gStats[(int)stat]+=addAmnt;
	}

	public void SetStat(GameStatType stat, int value)
	{
		_gStats[(int)stat] = value;
	}

	public int GetStat(GameStatType stat)
	{
		return _gStats[(int)stat];
	}

	public void SetName(string n)
	{
		_isSet = true;
		_name = n;
	}

	public void SetVersion(int v)
	{
		_version = v;
	}

	public void SetDragon(int d)
	{
		// An out-of-range index falls back to 0, so both -1 and Familiars.Length store 0.
		if(d<0 || d>=UserData.FamiliarHolder.Familiars.Length)
		{
			d = 0;
		}
		_dragonNum = d;
	}

	public void Reset()
	{
		_isSet = false;
		_name = string.Empty;
		_dragonNum = 0;
		for(int i = 0; i < NUM_STATS; i++)
		{
			_gStats[i] = 0;
		}
	}

	public int Version {get{ return _version;}}
	public bool IsSet {get{ return _isSet;}}
	public string Name {get{ return _name;}}
	public int DragonNum {get{ return _dragonNum;}}
	/// <summary>
	/// Returns the field's array itself, so writes through it change these stats.
	/// </summary>
	public int[] Stats {get{ return _gStats;}}
}
