/*
 * Keeps a reward drop for the selected player in UserData as a type, an ID and an earned flag, and
 * announces changes through OnRewardSet. After a run, the wave count picks a new reward type. When
 * the next player instance is set, an earned reward is spawned after a delay and the stored reward
 * is cleared. Only the first instance builds the timer, survives scene loads and subscribes to the
 * data, player and stats events.
 */
using System;
using UnityEngine;

public class GameAds : MonoBehaviour
{
    public static event Action OnShowAd;
    public static event Action<Drop_Spell, bool> OnRewardSet;
    public static event Action OnConnectionFailed;
    public static event Action OnInitFailed;

    /// <summary>
    /// Holds the drop looked up in OnPlayerStart so that the timer callback can spawn it.
    /// </summary>
    static Drop_Spell _reward = null;

    const string VIDEO_AD = "rewardedVideo";

    static Vector2 _initPos;
    static TimeDelayPlayer _tdReward;
    static bool _isPlayingAd, _isInit, _hasInstance;
    static Action cm;

    void Awake()
    {
        if (!_hasInstance)
        {
            _hasInstance = true;
            // The timer callback gets an instance of the stored reward drop from GameObjectFactory
            // and releases it at the saved start position.
            _tdReward = TimerManager.AddTimerCallBack<TimeDelayPlayer>(delegate
            {
                GameObjectFactory.GetObjectInstance(_reward.gameObject).GetComponent<Drop>().Release(_initPos, new Vector2(1, 0.01f), false);
            }, gameObject);

            // The position of the first instance is captured once and used as the release point
            // for every later reward.
            _initPos = GetComponent<Transform>().position;
            DontDestroyOnLoad(gameObject);
            UserData.OnDataLoaded += OnDataLoad;
			PlayerBehaviour.OnPlayerInstanceSet += OnPlayerStart;
            PlayerGameStats.OnPlayerStats += OnPlayerStats;
        }
    }

    void Start()
    {
        OnDataLoad();
    }

    void OnDestroy()
    {
        if (_hasInstance)
        {
            UserData.OnDataLoaded -= OnDataLoad;
			PlayerBehaviour.OnPlayerInstanceSet -= OnPlayerStart;
            PlayerGameStats.OnPlayerStats -= OnPlayerStats;
        }
    }

	void OnPlayerStart()
	{
		// An earned reward is looked up by type and ID and dropped after a delay of 1. In every
		// case the stored reward is then reset to None, so it is paid out only once.
		if (RewardType != DropType.None)
		{
			if (IsRewardEarned)
			{
				Drop_Spell spell = DropFactory.GetDropByID(RewardType, RewardID);
				_reward = spell;
				if (_reward != null)
					_tdReward.StartDelay(1);
			}
		}

		SetReward(DropType.None, false);
	}

    void OnDataLoad()
    {
		// Reports the stored reward and its earned flag to listeners, for example after the player
		// data has loaded.
		if (GameAds.OnRewardSet != null)
			GameAds.OnRewardSet(DropFactory.GetDropByID(RewardType, RewardID), IsRewardEarned);
    }

    /// <summary>
    /// The earned flag is cleared first, then the ID and type are written. They must be written
    /// before EarnReward, which reads them back from UserData. Data is saved at the end on both
    /// paths.
    /// </summary>
    public static void SetReward(DropType reward, bool earned)
    {
        UserData.SetPlayerDataInt(DataInt.RewardEarned, 0, true);
        int rewardID = DropFactory.GetDropID(reward);
        UserData.SetPlayerDataInt(DataInt.Reward, rewardID, true);
        UserData.SetPlayerDataInt(DataInt.RewardType, (int)reward, true);
        if (earned)
            EarnReward();
        else
        {
			if (GameAds.OnRewardSet != null)
                GameAds.OnRewardSet(DropFactory.GetDropByID(reward, rewardID), false);
        }
        UserData.Save();
    }

    void OnPlayerStats(PlayerGameStats stats)
    {
        int waves = stats.GetStat(GameStatType.Waves);
        // Fewer than 5 waves gives no reward. From 5 waves it is Common 67% or Items 33%; from 15,
        // Rare 20% or Items; from 30, DragonEggs 20%, Uncommon 20%, otherwise
        // VeryRare 10% or Rare.
        if (waves >= 5)
        {
            // This Common/Items roll is made for every run of 5 or more waves but is kept only
            // below 15 waves; the higher branches overwrite it. For example, 40 waves with rolls
            // 0.5 and then 0.95 gives VeryRare.
            DropType newrewardType = UnityEngine.Random.value > 0.33f ? DropType.Common : DropType.Items;
            if (waves >= 30)
            {
                float rand = UnityEngine.Random.value;
                if (rand > 0.8f)
                    newrewardType = DropType.DragonEggs;
                else if (rand > 0.2f)
                    newrewardType = UnityEngine.Random.value > 0.9f ? DropType.VeryRare : DropType.Rare;
                else
                    newrewardType = DropType.Uncommon;
            }
            else if (waves >= 15)
                newrewardType = UnityEngine.Random.value > 0.8f ? DropType.Rare : DropType.Items;
            SetReward(newrewardType, false);
        }
		else
		{
			SetReward(DropType.None, false);
		}
    }

    public static void ShowAd()
    {
		if (GameAds.OnShowAd != null)
            GameAds.OnShowAd();
    }

    public static bool CheckAdReady()
    {
        return false;
    }

    /// <summary>
    /// Listeners are told before the flag is written as 1, so IsRewardEarned read inside a handler
    /// still returns the previous value.
    /// </summary>
    public static void EarnReward()
    {
        if (GameAds.OnRewardSet != null)
            GameAds.OnRewardSet(DropFactory.GetDropByID(RewardType, RewardID), true);
        UserData.SetPlayerDataInt(DataInt.RewardEarned, 1, true);
    }

    /// <summary>
    /// These properties read from UserData for UserData.PlayerSelected, so they follow whichever
    /// player is selected.
    /// </summary>
    static bool IsRewardEarned
    {
        get { return UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.RewardEarned) == 1; }
    }

    public static DropType RewardType
    {
        get { return (DropType)UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.RewardType); }
    }
    static int RewardID
    {
        get { return UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Reward); }
    }
}
