/*
 * Tracks experience for the selected player and handles level-ups. Below max level, Awake
 * subscribes to enemy kills, which add experience scaled by XPMultiplier, and to Exp changes,
 * which check the level threshold. Each level needs _nextLevelUp*(level+1) experience, and any
 * surplus carries over into the next level. The listeners are removed on player death, app quit,
 * destroy, or on reaching max level.
 */
using UnityEngine;

public class PlayerExp: MonoBehaviour
{
	public static event System.Action<int> OnLevelUp;
	public event System.Action<int, int> OnExpUpdated, OnExpInit;
	public VFX _levelUpVFX;

	public int _nextLevelUp = 1000;
	private int _next;
	/// <summary>
	/// Ensures the unsubscribes in RemoveListeners run only once, although several events can call
	/// it.
	/// </summary>
	private bool _hasExpListener;

	private void Awake()
	{
		if(!UserData.IsMaxLevel)
		{
			_hasExpListener = true;
			UserData.OnAppQuit += RemoveListeners;
			UserData.AddDataIntListener(DataInt.Exp, ExpUpdated);
			Messenger<Abstract_Enemy>.AddListener(Messages.ENEMY_KILLED, OnEnemyKilled);
			Messenger.AddListener(Messages.PLAYER_DEATH, RemoveListeners);
		}
	}

	private void OnDestroy()
	{
		RemoveListeners();
	}
	
	private void Start()
	{
		// With _nextLevelUp at 1000 and the player at level 2, the next threshold is 1000*3 =
		// 3000.
		_next = _nextLevelUp*(UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Level)+1);
		if(OnExpInit!=null)
			OnExpInit(UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Exp), _next);
	}

	private void OnEnemyKilled(Abstract_Enemy e)
	{
		// Multiplies ExperiencePts by the percentage multiplier and truncates the result to an
		// int.
		UserData.AddPlayerDataInt(DataInt.Exp, (int)(e.ExperiencePts*UserData.TotalAttributes.GetStat(StatType.XPMultiplier).ValuePercent), false);
	}

	private void ExpUpdated(int newExp)
	{
		if(newExp>=_next)
			LevelUp(newExp);
		if(OnExpUpdated!=null)
			OnExpUpdated(UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Exp), _next);
	}

	private void LevelUp(int exp)
	{
		int lvl = UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Level);
		// Consumes thresholds one level at a time. From level 0 with 3500 exp: subtracting 1000
		// gives level 1 with 2500, subtracting 2000 gives level 2 with 500, and 500 is below 3000,
		// so the loop stops.
		do
		{
			exp -= _nextLevelUp*(lvl+1);
			lvl++;
		}while(exp>=_nextLevelUp*(lvl+1));
		
		int skillPointsAmnt = 1;
		if(lvl%5==0 || lvl == 1)
		{
			skillPointsAmnt = 1;
		}
		
		_next = _nextLevelUp*(lvl+1);
		UserData.SetPlayerDataInt(DataInt.Level, lvl, false);
		UserData.SetPlayerDataInt(DataInt.Exp, exp, false);
		UserData.AddPlayerDataInt(DataInt.SkillPoints, skillPointsAmnt, false);
		
		if(OnLevelUp!=null)
			OnLevelUp(skillPointsAmnt);
		VFX particle = ParticleFactory.CreateParticle(_levelUpVFX, transform.position, 1, _levelUpVFX.transform.rotation);
		particle.transform.parent = transform;
		
		// At max level the leftover experience is set to 0 and the listeners are removed, so no
		// further experience is gained.
		if(UserData.IsMaxLevel)
		{
			UserData.SetPlayerDataInt(DataInt.Exp, 0, false);
			RemoveListeners();
		}
	}

	private void RemoveListeners()
	{
		if(_hasExpListener)
		{
			_hasExpListener = false;
			UserData.OnAppQuit -= RemoveListeners;
			UserData.RemoveDataIntListener(DataInt.Exp, ExpUpdated);
			Messenger<Abstract_Enemy>.RemoveListener(Messages.ENEMY_KILLED, OnEnemyKilled);
			Messenger.RemoveListener(Messages.PLAYER_DEATH, RemoveListeners);
		}
	}
}
