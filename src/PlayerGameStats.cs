/*
 * Collects per-run player statistics. Awake subscribes to player, bullet, enemy, chest and
 * user-data events, and each handler adds to one slot of a GameStats array indexed by
 * GameStatType. OnPlayerStart clears the counters and allows reporting again. Player death, app
 * quit or destruction then calls OnSaveScore, which fills in the derived values (best no-damage
 * streak, games played, minutes played, waves) and raises OnPlayerStats at most once per run.
 * Reporting happens only if the tutorial was complete when the run started.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(PlayerBehaviour))]
public class PlayerGameStats : MonoBehaviour
{
    /// <summary>
    /// Raised from OnSaveScore with this component once the run's values are final, so subscribers
    /// can read them through GetStat.
    /// </summary>
    public static event Action<PlayerGameStats> OnPlayerStats;

    private GameStats _stats;
    private float _gameTime;
    private bool _statsSent, _tutorialComplete;

    /// <summary>
    /// Highest KillsThisStreak seen this run; it is folded in before damage zeroes the streak and
    /// again when the run is saved.
    /// </summary>
    private int _bestStreak;

    private void Awake()
    {
        _stats = new GameStats();

        GameDelta.OnPaused += OnGamePause;
        Messenger.AddListener(Messages.CHEST_BOUGHT, OnChestBought);

        PlayerBehaviour pBehaviour = GetComponent<PlayerBehaviour>();
        pBehaviour.OnSaveStats += PlayerDeath;
        pBehaviour.OnCashPickedUp += OnCashPickup;
        pBehaviour.OnItemPickedUp += OnItemPickedUp;
        pBehaviour.OnPlayerStart += OnPlayerStart;
        pBehaviour.OnObjectDamaged += OnObjDmg;
        pBehaviour.OnPowerShot += OnPowerShot;
        pBehaviour.Status.OnStatusActivated += OnStatusAffect;
        pBehaviour.Status.OnStatusRefresh += OnStatusAffect;

        Bullet.OnBulletAccuracyShot += OnBulletFired;
        Bullet.OnBulletAccuracyHit += OnBulletHit;

        GoldenEnemy.OnGoldenEnemyKilled += GoldenEnemyKilled;
        Messenger.AddListener(Messages.BOSS_KILLED, OnBossKilled);
        Messenger<Abstract_Enemy>.AddListener(Messages.ENEMY_KILLED, OnKill);
        Messenger.AddListener(Messages.CHEST_EMPTY, OnEmptyChestBought);

        UserData.OnAppQuit += OnSaveScore;
        UserData.OnDataErased += Init;

        UserData.TotalAttributes.AddStatListener(StatType.Familiar, OnFamiliarFound);
    }

    private void OnDestroy()
    {
        // A non-null _stats means Awake ran, so there are subscriptions to undo.
        if (_stats != null)
        {
            GameDelta.OnPaused -= OnGamePause;
            Messenger.RemoveListener(Messages.CHEST_BOUGHT, OnChestBought);

            PlayerBehaviour pBehaviour = GetComponent<PlayerBehaviour>();
            pBehaviour.OnSaveStats -= PlayerDeath;
            pBehaviour.OnCashPickedUp -= OnCashPickup;
            pBehaviour.OnItemPickedUp -= OnItemPickedUp;
            pBehaviour.OnPlayerStart -= OnPlayerStart;
            pBehaviour.OnObjectDamaged -= OnObjDmg;
            pBehaviour.OnPowerShot -= OnPowerShot;
            pBehaviour.Status.OnStatusActivated -= OnStatusAffect;
            pBehaviour.Status.OnStatusRefresh -= OnStatusAffect;

            Bullet.OnBulletAccuracyShot -= OnBulletFired;
            Bullet.OnBulletAccuracyHit -= OnBulletHit;

            GoldenEnemy.OnGoldenEnemyKilled -= GoldenEnemyKilled;
            Messenger.RemoveListener(Messages.BOSS_KILLED, OnBossKilled);
            Messenger<Abstract_Enemy>.RemoveListener(Messages.ENEMY_KILLED, OnKill);
            Messenger.RemoveListener(Messages.CHEST_EMPTY, OnEmptyChestBought);

            UserData.OnAppQuit -= OnSaveScore;
            UserData.OnDataErased -= Init;

            // While the app is quitting, the save comes from the OnAppQuit subscription instead,
            // and _statsSent keeps it from being reported twice.
            if (!UserData.IsQuitting)
            {
                UserData.TotalAttributes.RemoveStatListener(StatType.Familiar, OnFamiliarFound);
                OnSaveScore();
            }
        }
    }

    private void Update()
    {
        // Counts seconds of player time; OnGamePause disables this component, so paused time is
        // not counted.
        _gameTime += GameDelta.g_playerDTime;
    }

    private void OnGamePause(bool pause)
    {
        enabled = !pause;
    }

    private void PlayerDeath()
    {
        // Unlike the per-run counters, this stores the dragon's saved death count plus one, e.g.
        // saved 4 becomes 5.
        _stats.Stats[(int)GameStatType.Deaths] = UserData.GetDragonStat(GameStatType.Deaths, UserData.StartingDragon) + 1;

        OnSaveScore();
    }

    private void OnSaveScore()
    {
        // _statsSent stops a death followed by destruction or quit from reporting twice;
        // OnPlayerStart clears it.
        if (!_statsSent && _tutorialComplete)
        {
            _statsSent = true;

            // A run can end without damage resetting the streak, so the current streak is folded
            // in here.
            UpdateKillStreak();
            _stats.Stats[(int)GameStatType.NoDmgKillStreak] = _bestStreak;
            // Like Deaths, this is the saved total plus one rather than a per-run count.
            _stats.Stats[(int)GameStatType.GamesPlayed] = UserData.GetDragonStat(GameStatType.GamesPlayed, UserData.StartingDragon) + 1;

            // Whole minutes, rounded, e.g. 100 seconds gives 1.67, which becomes 2.
            _stats.Stats[(int)GameStatType.GameTime] = Mathf.RoundToInt(_gameTime / 60f);
            // One extra wave is credited when the Retribution stat is above zero.
            _stats.Stats[(int)GameStatType.Waves] = EnemyManager.WaveNum + (UserData.TotalAttributes.GetStat(StatType.Retribution).Value > 0 ? 1 : 0);

            if (OnPlayerStats != null)
            {
                OnPlayerStats(this);
            }
        }
    }

    private void OnChestBought()
    {
        ++_stats.Stats[(int)GameStatType.ChestsBought];
    }

    private void OnBulletHit()
    {
        ++_stats.Stats[(int)GameStatType.BulletHit];
    }

    private void OnBulletFired()
    {
        ++_stats.Stats[(int)GameStatType.BulletFired];
    }

    private void GoldenEnemyKilled()
    {
        ++_stats.Stats[(int)GameStatType.GoldenEnemiesKilled];
    }

    private void OnBossKilled()
    {
        ++_stats.Stats[(int)GameStatType.BossesKilled];
    }

    private void OnKill(Abstract_Enemy e)
    {
        ++_stats.Stats[(int)GameStatType.Kills];
        // Counts kills since the last damage taken; OnObjDmg sets it back to zero.
        ++_stats.Stats[(int)GameStatType.KillsThisStreak];
    }

    private void OnEmptyChestBought()
    {
        ++_stats.Stats[(int)GameStatType.EmptyChestBought];
    }

    private void OnCashPickup(int cash, Vector3 pos)
    {
        _stats.Stats[(int)GameStatType.Cash] += cash;
    }

    private void OnItemPickedUp(Drop_Spell ds, PickUpType item)
    {
        ++_stats.Stats[(int)GameStatType.Items];
    }

    private void OnPlayerStart()
    {
        // Stats are only reported when the player's Tutorial value is exactly Complete.
        _tutorialComplete = UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Tutorial) == (int)TutorialStep.Complete;

        _statsSent = false;
        // Clears every counter, the game time and the best streak for the new run.
        Init();
    }

    private void OnObjDmg(int dmg, Vector3 pos, PopTextType pType)
    {
        //reset kill streak
        UpdateKillStreak();
        // The streak is recorded before zeroing, e.g. a streak of 7 with a best of 5 raises the
        // best to 7.
        _stats.Stats[(int)GameStatType.KillsThisStreak] = 0;

        // Adds the damage amount, not the number of hits.
        _stats.Stats[(int)GameStatType.DamageTaken] += dmg;
    }

    private void OnPowerShot()
    {
        ++_stats.Stats[(int)GameStatType.PowerShots];
    }

    private void OnStatusAffect(StatusAffector affector)
    {
        // Both activation and refresh land here, so refreshing an effect counts it again; other
        // effects are ignored.
        switch (affector.StatusEffect)
        {
            case StatusEffect.Cursed:
                ++_stats.Stats[(int)GameStatType.Cursed];
                break;
            case StatusEffect.Frozen:
                ++_stats.Stats[(int)GameStatType.Frozen];
                break;
            case StatusEffect.Poison:
                ++_stats.Stats[(int)GameStatType.Poisoned];
                break;
        }
    }

    private void OnFamiliarFound(int value, int id)
    {
        ++_stats.Stats[(int)GameStatType.DragonsFound];
    }

    private void Init()
    {
        // Clears every slot, including Deaths and GamesPlayed, which OnSaveScore rebuilds from
        // saved data.
        for (int i = 0; i < _stats.Stats.Length; ++i)
        {
            _stats.Stats[i] = 0;
        }

        _gameTime = 0;

        _bestStreak = 0;
    }

    private void UpdateKillStreak()
    {
        int streak = _stats.Stats[(int)GameStatType.KillsThisStreak];
        if (_bestStreak < streak)
        {
            _bestStreak = streak;
        }
    }

    public int GetStat(GameStatType stat)
    {
        // Indexes by the enum's integer value, so the value must be below the Stats array length.
        return _stats.Stats[(int)stat];
    }
}
