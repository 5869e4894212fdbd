/*
 * Tests one full seeded run, plus in-process checks of bullet damage, wave scaling, experience
 * levels, coin splitting, enemy freezing and behaviours, bullet collision, the player view and the
 * familiar. The scripted run passes --seed 1 so its random choices repeat from run to run. Its
 * output is cut on "scenes:" and "bullets: " and read with Last and Enemies.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Returns the last number printed for the label, which is its latest HUD value; Last() throws
    /// if the label never appears.
    /// </summary>
    static int Last(string output, string label)
    {
        return Regex.Matches(output, Regex.Escape(label) + @": (\d+)").Select(m => int.Parse(m.Groups[1].Value)).Last();
    }

    static string[] Enemies(string world)
    {
        return world.Split('\n').Where(l => l.StartsWith("enemy ")).ToArray();
    }

    /// <summary>A run from the dragon menu: enemies come and move, holding the mouse on the play field shoots them,
    /// kills raise XP and cash, enemies reused from the pool stay above the floor for the whole minute, and leaving
    /// through the pause menu keeps the waves reached as the slot's best.</summary>
    [Fact]
    public void ShootingKillsWavesOfEnemiesForXpCashAndABestWave()
    {
        // Four hundred world dumps, taken every 5 frames, follow the run. The regex below then
        // checks that no enemy in any dump has a y below -1.
        string output = HostRun.Run(HostRun.NewData(true), HostRun.NewRun + "; world; mouse 640 500; mousedown; wait 1; world; wait 20; screen; "
            + string.Concat(Enumerable.Repeat("frames 5; world; ", 400)) + "key Escape; click PauseQuit; wait 1; click Yes; wait 6; screen", "--seed", "1");
        Assert.DoesNotContain(Regex.Matches(output, @"enemy \S+ at \([-\d.]+, ([-\d.]+)\)"), m => float.Parse(m.Groups[1].Value) < -1f);
        string[] worlds = output.Split("bullets: ");
        Assert.NotEmpty(Enemies(worlds[0]));
        Assert.NotEqual(Enemies(worlds[0]), Enemies(worlds[1]));
        // worlds[2] begins with the bullet count from the dump taken after the mouse was held for
        // a second, and that count must not be zero.
        Assert.Matches("^[1-9]", worlds[2]);
        string run = output.Split("scenes:")[1];
        Assert.True(Last(run, "TopBar/Exp/Value") > 0);
        Assert.True(Last(run, "TopBar/CashDisplay/Cash") > 0);
        // After Yes, the slot menu shows slot 1's best wave, which must be at least 2.
        Assert.True(Last(output, "label UI Root/Slot1/Best") >= 2);
    }

    /// <summary>
    /// Damage 2 adds to the base 10 for 12. CritChance 1000 makes the shot crit, and CritMultiplier
    /// 50 gives 12 × 1.5 = 18. With LethalShot also at 1000 the result is 60, five times 12. Each
    /// Spawn recomputes the damage from the current stats.
    /// </summary>
    [Fact]
    public void BulletDamageAddsTheDamageStatThenCritOrLethalMultiplies()
    {
        HostRun.InProcess();
        Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();
        bullet.SetCustomBullet(0.1f, 10, 1);
        StatBonus stats = new StatBonus();
        stats.AddItemAttribute(StatType.Damage, 2);
        stats.AddItemAttribute(StatType.CritMultiplier, 50);
        bullet.BonusStats = stats;
        bullet.Spawn(Vector2.zero, new Vector2(0f, 1f), BulletShooter.Player);
        Assert.Equal(12, bullet.g_bulletDamage);
        stats.AddItemAttribute(StatType.CritChance, 1000);
        bullet.Spawn(Vector2.zero, new Vector2(0f, 1f), BulletShooter.Player);
        Assert.Equal(18, bullet.g_bulletDamage);
        stats.AddItemAttribute(StatType.LethalShot, 1000);
        bullet.Spawn(Vector2.zero, new Vector2(0f, 1f), BulletShooter.Player);
        Assert.Equal(60, bullet.g_bulletDamage);
    }

    [Fact]
    public void DifficultyAndEnemyCountRiseWithEachWavePastThirtyThree()
    {
        // From wave 33 to wave 35, the difficulty multiplier rises by 0.15 and the spawn
        // multiplier by 0.1, and TotalEnemies grows for a spawner set to 20.
        EnemySpawner spawner = new EnemySpawner { _numEnemies = 20 };
        EnemyManager.WaveNum = 33;
        float difficulty = EnemyManager.WaveDifficultyMultiplier, spawns = EnemyManager.EnemySpawnMultiplier;
        int enemies = spawner.TotalEnemies;
        EnemyManager.WaveNum++;
        EnemyManager.WaveNum++;
        Assert.Equal(difficulty + 0.15f, EnemyManager.WaveDifficultyMultiplier, 4);
        Assert.Equal(spawns + 0.1f, EnemyManager.EnemySpawnMultiplier, 4);
        Assert.True(spawner.TotalEnemies > enemies);
    }

    [Fact]
    public void ExperienceLevelsUpAtRisingThresholdsWithCarryOver()
    {
        HostRun.InProcess();
        UserData.MaxLevel = 100;
        UserData.SetPlayerDataInt(DataInt.Level, 0);
        UserData.SetPlayerDataInt(DataInt.Exp, 0);
        UserData.SetPlayerDataInt(DataInt.SkillPoints, 0);
        PlayerExp exp = new GameObject("Player").AddComponent<PlayerExp>();
        exp._levelUpVFX = new GameObject("LevelUp").AddComponent<VFX>();
        Engine.RunFrame();
        // At 999 exp the player stays at level 0, and one more point reaches level 1 with one
        // skill point. Adding 5500 then gives two more levels and leaves 500, so those two levels
        // took 5000 between them.
        UserData.AddPlayerDataInt(DataInt.Exp, 999);
        Assert.Equal(0, UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Level));
        UserData.AddPlayerDataInt(DataInt.Exp, 1);
        Assert.Equal(1, UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Level));
        Assert.Equal(1, UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.SkillPoints));
        UserData.AddPlayerDataInt(DataInt.Exp, 5500);
        Assert.Equal(3, UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Level));
        Assert.Equal(500, UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Exp));
    }

    [Fact]
    public void CoinsSplitIntoTheFewestCoinsLargestFirst()
    {
        HostRun.InProcess();
        GameObject cam = new GameObject("Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<GameCamera>();
        DropFactory.Init();
        // 37 splits as 25 + 5 + 5 + 1 + 1; inactive coins are left out of the count.
        DropFactory.DropCoins(37, Vector3.zero, Vector2.zero, Vector2.zero, false, StatType.None);
        int[] values = UnityEngine.Object.FindObjectsOfType<Drop_Coin>().Where(c => c.gameObject.activeInHierarchy).Select(c => c.Value).OrderBy(v => v).ToArray();
        Assert.Equal(new[] { 1, 1, 5, 5, 25 }, values);
    }

    /// <summary>
    /// The ghost's Attack_2 state leaves one active dasher, which must be enabled again after the
    /// ghost is frozen and unfrozen.
    /// </summary>
    [Fact]
    public void ADashingGhostDashesAgainWhenUnfrozen()
    {
        HostRun.InWorkScene();
        Abstract_Enemy ghost = EnemyFactory.Instance.GetEnemy(EnemyType.Ghost);
        ghost.ResetHitable();
        ghost.GetComponent<HitableBehaviourManager>().StartBehaviour(HitableBehaviourState.Attack_2);
        BE_MoveDasher dasher = Object.FindObjectsOfType<BE_MoveDasher>().Single(d => d.gameObject.activeInHierarchy);
        ghost.Freeze(true);
        ghost.Freeze(false);
        Assert.True(dasher.enabled);
    }

    /// <summary>
    /// The enemy's container holds only the Default state. It goes through pause, unpause and
    /// freeze with no behaviour to act on, then must survive a hit of 1.
    /// </summary>
    [Fact]
    public void AnEnemyInAStateWithNoBehavioursCanBePausedFrozenAndHurt()
    {
        HostRun.InWorkScene();
        Abstract_Enemy enemy = Object.Instantiate(Engine.BuildAsset(() => global::Enemies.Enemy("Still", 20, 100, 1f, true, global::Enemies.Container(HitableBehaviourState.Default))));
        enemy.ResetHitable();
        GameDelta.ForcePause(true);
        GameDelta.ForcePause(false);
        enemy.Freeze(true);
        enemy.Damage(1, PopTextType.Damage);
        Assert.True(enemy.g_isAlive);
    }

    /// <summary>
    /// The ledge is 0.06 thick at y 1.43, and the bullet starts at y 1 moving 25 upward, so one
    /// step can carry it past the ledge between positions. The bullet must still be gone after two
    /// frames.
    /// </summary>
    [Fact]
    public void ABulletStepLongerThanItsSquareStillHitsWhatItCrosses()
    {
        HostRun.InProcess();
        GameDelta.InitAllSpeeds();
        GameObject cam = new GameObject("Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<GameCamera>();
        Build.Add<BoxCollider2D>(Build.Obj("Ledge", null, 0f, 1.43f, LayerManager._lFloor), "size", new Vector2(10f, 0.06f));
        Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();
        bullet.SetCustomBullet(0.01f, 1, 1);
        bullet.Spawn(new Vector2(0f, 1f), new Vector2(0f, 25f), BulletShooter.Player);
        Engine.RunFrame();
        Engine.RunFrame();
        Assert.False(bullet.gameObject.activeSelf);
    }

    /// <summary>
    /// The view is built in the InGame setup and kept across the scene load. After a second it must
    /// still be at (3, 4, 5).
    /// </summary>
    [Fact]
    public void TheViewStaysAtItsStartWhileLockedAsThePlayerStarts()
    {
        Vector3 start = new Vector3(3f, 4f, 5f);
        PlayerView view = null;
        HostRun.InGame(() =>
        {
            view = Object.Instantiate(Engine.BuildAsset(() => new GameObject("View").AddComponent<PlayerView>()), start, Quaternion.identity);
            Object.DontDestroyOnLoad(view.gameObject);
        });
        HostRun.Wait(1f);
        Assert.Equal(start, view.transform.position);
    }

    /// <summary>
    /// The familiar is disabled before it gets the player. Holding shoot does nothing until it is
    /// enabled, and then its gun shoots while the press is still held.
    /// </summary>
    [Fact]
    public void ADisabledFamiliarGivenThePlayerDoesNotShoot()
    {
        PlayerBehaviour player = HostRun.InGame();
        PlayerFamiliar familiar = player.Familiar;
        familiar.enabled = false;
        familiar.SetFamiliarPlayer(player);
        player.playerController.ShootPress(true);
        Assert.False(familiar.Gun.IsShooting);
        familiar.enabled = true;
        Assert.True(familiar.Gun.IsShooting);
    }
}
