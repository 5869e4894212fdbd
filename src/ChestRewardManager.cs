/*
 * Coordinates the scene's ChestReward components. Awake records each chest's starting pose in
 * arrays parallel to the three chest sets, and later shuffles of the chest arrays pair chests with
 * those fixed poses in a new order. The normal set drops when the UI countdown starts, or the
 * bonus set once the treasure-map stat has changed in the current level, while the chest-dropper
 * stat re-drops its own set. Static boss fields feed WaveBonusCount, which ChestReward reads for
 * its rare chance.
 */
using UnityEngine;

public class ChestRewardManager : MonoBehaviour
{
	public ChestReward[] _rewards;
	public ChestReward[] _bonusRewards;
    public ChestReward[] _chestDropper;
	private Vector3[] _initPos;
	private Quaternion[] _initRot;
	private Vector3[] _initPosBonus;
	private Quaternion[] _initRotBonus;
    private Vector3[] _initPosChestDropper;
    private Quaternion[] _initRotChestDropper;
    /// <summary>
    /// These are static so WaveBonusCount can be read without an instance, and Awake resets both
    /// for each new manager.
    /// </summary>
    private static bool _firstBossComplete = false;
    private static int _firstBossWaveNum;

	private bool _hasTreasureMap;

    #region MonoBehaviour Methods
    private void Awake()
    {
        _hasTreasureMap = false;
        _firstBossWaveNum = 0;
        _firstBossComplete = false;
		_initPos = new Vector3[_rewards.Length];
		_initRot = new Quaternion[_rewards.Length];
		for(int i = 0; i < _rewards.Length; i++)
		{
			_initPos[i] = _rewards[i].transform.position;
			_initRot[i] = _rewards[i].transform.rotation;
		}
		_initPosBonus = new Vector3[_bonusRewards.Length];
		_initRotBonus = new Quaternion[_bonusRewards.Length];
		for(int i = 0; i < _bonusRewards.Length; i++)
		{
			_initPosBonus[i] = _bonusRewards[i].transform.position;
			_initRotBonus[i] = _bonusRewards[i].transform.rotation;
		}
        _initPosChestDropper = new Vector3[_chestDropper.Length];
        _initRotChestDropper = new Quaternion[_chestDropper.Length];
        for (int i = 0; i < _chestDropper.Length; i++)
        {
            _initPosChestDropper[i] = _chestDropper[i].transform.position;
            _initRotChestDropper[i] = _chestDropper[i].transform.rotation;
        }
        Messenger<float>.AddListener(Messages.START_UI_COUNTDOWN, OnDropRewards);
        Messenger.AddListener(Messages.BOSS_KILLED, OnBossKilled);
        Messenger<Levels>.AddListener(Messages.LEVEL_FADE_START, OnLvlLoaded);
        StatBonus.AddStatChangeListener(StatType.TreasureMap, OnGetTreasureMap);
        StatBonus.AddStatChangeListener(StatType.ChestDropper, OnChestDropper);
	}

    private void OnBossKilled()
    {
        // Only the first boss kill is recorded. The listener then unsubscribes, which is why
        // OnDestroy removes it only when no boss was killed.
        if (!_firstBossComplete)
        {
            _firstBossWaveNum = EnemyManager.WaveNum;
            _firstBossComplete = true;
            Messenger.RemoveListener(Messages.BOSS_KILLED,OnBossKilled);
        }
    }

    private void OnDestroy()
    {
        Messenger<Levels>.RemoveListener(Messages.LEVEL_FADE_START, OnLvlLoaded);
        if (!_firstBossComplete)
        {
            Messenger.RemoveListener(Messages.BOSS_KILLED, OnBossKilled);
        }
        Messenger<float>.RemoveListener(Messages.START_UI_COUNTDOWN, OnDropRewards);
        StatBonus.RemoveStatChangeListener(StatType.TreasureMap, OnGetTreasureMap);
        StatBonus.RemoveStatChangeListener(StatType.ChestDropper, OnChestDropper);
    }
    #endregion

    #region Private Methods
    private void OnLvlLoaded(Levels level)
    {
        _hasTreasureMap = false;
    }

    private void OnGetTreasureMap(int val, int id)
    {
        _hasTreasureMap = true;
        if (EnemyWaveManager.RewardsAvailable)
        {
            // Integer Random.Range excludes its maximum, so only the last two bonus chests can be
            // picked: with five chests, index 3 or 4.
            int i = Random.Range(_bonusRewards.Length - 2, _bonusRewards.Length);
            _bonusRewards[i].DropChest(_initPosBonus[i], _initRotBonus[i]);
        }
    }

    private void OnChestDropper(int val, int id)
    {
        // Previous drops are removed before the shuffle so that each chest clears the drop it
        // released itself.
        for (int i = 0; i < _chestDropper.Length; i++)
        {
            _chestDropper[i].RemovePreviousDrop();
        }
        Shuffle(_chestDropper);
        for (int i = 0; i < _chestDropper.Length; i++)
            _chestDropper[i].DropChest(_initPosChestDropper[i], _initRotChestDropper[i]);
    }

	private void OnDropRewards(float timer)
	{
		DropRewards();
	}
	
	private void DropRewards()
	{
		if(!_hasTreasureMap)
		{
			Shuffle(_rewards);
			for(int i = 0; i < _rewards.Length; i++)
				_rewards[i].DropChest(_initPos[i], _initRot[i]);
		}
		else
		{
			Shuffle(_bonusRewards);
			for(int i = 0; i < _bonusRewards.Length; i++)
				_bonusRewards[i].DropChest(_initPosBonus[i], _initRotBonus[i]);
		}
	}

	private void Shuffle(ChestReward[] rewards)
	{
		for(int i = rewards.Length-1; i > 0; i--)
		{
			// The swap partner is always below i, so with two or more chests every chest ends in a
			// different slot. With chests A, B, C the result is either B, C, A or C, A, B.
			int rand = UnityEngine.Random.Range(0, i);
			ChestReward temp = rewards[i];
			rewards[i] = rewards[rand];
			rewards[rand] = temp;
		}
	}
    #endregion

    #region Properties
    public static int WaveBonusCount
    {
        // This counts waves since the first boss, so it is 0 before any boss kill.
        get { return _firstBossComplete ? EnemyManager.WaveNum - _firstBossWaveNum : 0; }
    }
    #endregion

}
