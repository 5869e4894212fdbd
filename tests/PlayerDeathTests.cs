/*
 * Tests the player's damage and death. xUnit builds one DeathRun and shares it across
 * PlayerDeathTests; that instance plays a single scripted run until Bob dies and walks through the
 * death menu, and the first three tests only read its screens and stats. The remaining tests use
 * their own runs or in-process setups for armour, evade, revive, rewards, flicker, shield
 * adrenaline and bubble shields. Healths pulls the current health out of each HUD dump so a run's
 * damage can be followed value by value.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One run of Bob, who has played one earlier run (best wave 7): enemies hurt him until he dies, the death
/// menu's Skills, Restart and Quit are tried in turn, then the game is started again to see the stats.</summary>
public class DeathRun
{
    /// <summary>
    /// Index 0 is the output before the first dump. Then 1 is 20 seconds in, 2 the death menu, 3
    /// its Skills screen, 4 the dragon menu reached from Restart, and 5 the menu after Quit.
    /// </summary>
    public readonly string[] Screens;
    public readonly string Stats;

    public DeathRun()
    {
        // One earlier run is saved with 7 waves, 1 game and 1 death, so the stats afterwards show
        // what the new run added.
        string data = PlayerDeathTests.Save("DS_000\ti7\nGTS_0Waves\ti7\nDS_700\ti1\nGTS_0GamesPlayed\ti1\nDS_1200\ti1\nGTS_0Deaths\ti1\n");
        Screens = HostRun.Run(data, PlayerDeathTests.Start + "; wait 20; screen; wait 150; screen; click DeathSkills; wait 2; screen; click SkillBack; wait 2; "
            + "click DeathRestart; wait 2; screen; click DragonBack; wait 2; click DeathQuit; wait 4; screen").Split("scenes:");
        // A second run on the same folder reads what the death saved.
        Stats = HostRun.Run(data, "wait 3; click Stats; wait 2; click StatsRuns; wait 2; screen");
    }
}

public class PlayerDeathTests : IClassFixture<DeathRun>
{
    /// <summary>
    /// Shared script from the slot menu through Play and DragonPlay into a started run.
    /// </summary>
    public const string Start = "wait 3; click Slot1; wait 2; click Play; wait 2; click DragonPlay; wait 4";

    readonly DeathRun _run;

    public PlayerDeathTests(DeathRun run)
    {
        _run = run;
    }

    /// <summary>A data folder with player Bob past the tutorial, and the given save lines.</summary>
    public static string Save(string lines)
    {
        string data = HostRun.NewData(true);
        File.AppendAllText(Path.Combine(data, "PlayerPrefs.txt"), "PlayerName0\tsBob\nV_RESET_0\ti10\nTutorial0\ti6\n" + lines);
        return data;
    }

    /// <summary>
    /// Captures the number before the slash in each HUD health label, in dump order, allowing a
    /// minus sign.
    /// </summary>
    static int[] Healths(string output)
    {
        return Regex.Matches(output, @"TopBar/Health: (-?\d+)/").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    }

    [Fact]
    public void EnemiesHurtThePlayerAndTheHudShowsIt()
    {
        // The 20-second dump must hold exactly one health label, and its value must be below 20.
        Assert.True(Healths(_run.Screens[1]).Single() < 20);
    }

    [Fact]
    public void DeathShowsTheDeathMenuWhoseButtonsLeadOn()
    {
        Assert.Contains("label PlayerUI(Clone)/Menus/DeathMenu/Title: You died", _run.Screens[2]);
        Assert.Contains("label SkillMenu/Title: Skills", _run.Screens[3]);
        Assert.Contains("label DragonMenu/Title: Dragons", _run.Screens[4]);
        // The dump after Quit begins with " Menu", the first scene listed.
        Assert.StartsWith(" Menu", _run.Screens[5]);
    }

    [Fact]
    public void TheRunIsSavedAsEachStatsBestPerDragonAndItsTotal()
    {
        // Best waves stays at 7 while the total rises from 7 to 8, and games played and deaths
        // each go from the saved 1 to 2.
        Assert.Contains("StatsPage/Waves/Best: 7", _run.Stats);
        Assert.Contains("StatsPage/Waves/Total: 8", _run.Stats);
        Assert.Contains("StatsPage/GamesPlayed/Total: 2", _run.Stats);
        Assert.Contains("StatsPage/Deaths/Best: 2", _run.Stats);
        Assert.Contains("StatsPage/Deaths/Total: 2", _run.Stats);
    }

    [Fact]
    public void AMessagePostedAfterTheDeathFadesIn()
    {
        HostRun.InProcess();
        GameDelta.InitAllSpeeds();
        GameObject go = new GameObject("GameMessage");
        // The object stays inactive while Build.Add fills its fields, so any Awake or OnEnable
        // runs only once they are set.
        go.SetActive(false);
        GameMessage message = Build.Add<GameMessage>(go, "_panel", Build.Add<UIPanel>(go), "_label", Build.Label(go.transform, "Text", ""));
        go.SetActive(true);
        Messenger<string>.Broadcast(Messages.GAME_MESSAGE, "Wave 1");
        HostRun.Wait(0.5f);
        // PLAYER_DEATH comes between the two messages, and the second message must still be shown
        // and fading in half a second later.
        Messenger.Broadcast(Messages.PLAYER_DEATH);
        Messenger<string>.Broadcast(Messages.GAME_MESSAGE, "Wave 2");
        HostRun.Wait(0.5f);
        Assert.Equal("Wave 2", message._label.text);
        Assert.True(message._panel.alpha > 0f);
    }

    [Fact]
    public void ArmourLeavesEachHitOneDamageAndEvadeSometimesDodges()
    {
        // Armour and evade are both at level 5. The distinct health values read 20, 19, and so on
        // down to 0 with no gap, so every hit that landed took exactly one, and "Lucky!" shows at
        // least one dodge.
        string output = HostRun.Run(Save("SkillArmorLvlAtt0\ti5\nSkillEvadeLvlAtt0\ti5\n"), Start + string.Concat(Enumerable.Repeat("; wait 0.5; screen", 200)));
        int[] health = Healths(output).Distinct().ToArray();
        Assert.Equal(Enumerable.Range(0, 21).Reverse(), health);
        Assert.Contains("Lucky!", output);
    }

    [Fact]
    public void ReviveLiftsThePlayerOnceAtATenthOfHealth()
    {
        // After "1UP" appears, the highest health seen is 2, a tenth of 20. "You died" comes
        // later, so the revive did not lift him a second time.
        string output = HostRun.Run(Save("SkillReviveLvlAtt0\ti5\n"), Start + string.Concat(Enumerable.Repeat("; wait 1; screen", 100)));
        int revive = output.IndexOf(": 1UP");
        Assert.True(revive > 0);
        Assert.Equal(2, Healths(output.Substring(revive)).Max());
        Assert.True(output.IndexOf("You died") > revive);
    }

    /// <summary>
    /// Dumps are taken every 0.25 s and counted from the first one that has the player. The drop
    /// first appears at index 4 or 5, about 1 to 1.25 seconds in, with x between 0 and 1 and y of
    /// at least 8. The saved reward type is 0 afterwards.
    /// </summary>
    [Fact]
    public void AnEarnedRewardDropsFromAboveASecondAfterTheNextStartOnlyOnce()
    {
        string data = Save("RewardType0\ti4\nReward0\ti0\nRewardEarned0\ti1\n");
        string output = HostRun.Run(data, "wait 3; click Slot1; wait 2; click Play; wait 2; click DragonPlay" + string.Concat(Enumerable.Repeat("; wait 0.25; world", 16)));
        string[] worlds = output.Split("bullets:").SkipWhile(w => !w.Contains("player Player")).ToArray();
        int drop = worlds.TakeWhile(w => !w.Contains("drop ")).Count();
        Assert.InRange(drop, 4, 5);
        Assert.Matches(@"drop \S+ at \(0\.\d+, 8\.", worlds[drop]);
        Assert.Contains("RewardType0\ti0", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
    }

    /// <summary>
    /// With five Flicker points, the player is still flickering 1.3 s after the hit and has stopped
    /// by 1.6 s, which brackets the end of the half second those points add.
    /// </summary>
    [Fact]
    public void FlickerAddsATenthOfASecondOfInvincibilityAPoint()
    {
        PlayerBehaviour player = HostRun.InGame();
        player.g_totalAttributes.AddItemAttribute(StatType.Flicker, 5);
        player.Damage(1, PopTextType.Damage);
        HostRun.Wait(1.3f);
        Assert.True(player.g_shield.IsFlickering);
        HostRun.Wait(0.3f);
        Assert.False(player.g_shield.IsFlickering);
    }

    /// <summary>
    /// Ten adrenaline points are added before the shield goes up and ten more while it is up. Fire
    /// rate rises by 20, so points added while shielded count at once, and the whole bonus goes
    /// when the shield drops.
    /// </summary>
    [Fact]
    public void ShieldAdrenalineRaisesFireRateOnlyWhileAShieldIsUp()
    {
        PlayerBehaviour player = HostRun.InGame();
        StatBonus stats = player.g_totalAttributes;
        int fireRate = stats.GetStat(StatType.FireRate).Value;
        stats.AddItemAttribute(StatType.ShieldAdrenaline, 10);
        player.ActivateShields(true);
        stats.AddItemAttribute(StatType.ShieldAdrenaline, 10);
        Assert.Equal(fireRate + 20, stats.GetStat(StatType.FireRate).Value);
        player.ActivateShields(false);
        Assert.Equal(fireRate, stats.GetStat(StatType.FireRate).Value);
    }

    /// <summary>
    /// A second ActivateShields(true) while the shield is already up must not add the 10 again.
    /// </summary>
    [Fact]
    public void ShieldsRaisedAgainKeepOneAdrenalineBonus()
    {
        PlayerBehaviour player = HostRun.InGame();
        StatBonus stats = player.g_totalAttributes;
        int fireRate = stats.GetStat(StatType.FireRate).Value;
        stats.AddItemAttribute(StatType.ShieldAdrenaline, 10);
        player.ActivateShields(true);
        player.ActivateShields(true);
        Assert.Equal(fireRate + 10, stats.GetStat(StatType.FireRate).Value);
        player.ActivateShields(false);
        Assert.Equal(fireRate, stats.GetStat(StatType.FireRate).Value);
    }

    /// <summary>
    /// Builds the object once as an asset template and instantiates a copy; ResetHitable then
    /// starts it at _maxHealth. When bubble is set, a BubbleShield is added and linked to the same
    /// Hitable_Obj through _obj.
    /// </summary>
    static Hitable_Obj Hitable(int health, bool bubble)
    {
        Hitable_Obj obj = UnityEngine.Object.Instantiate(Engine.BuildAsset(() =>
        {
            GameObject go = new GameObject(bubble ? "Bubble" : "Hitable");
            Build.Add<Renderer>(go);
            Build.Add<Rigidbody2D>(go, "isKinematic", true, "gravityScale", 0f);
            Hitable_Obj h = Build.Add<Hitable_Obj>(go, "_maxHealth", health);
            if (bubble)
                Build.Add<BubbleShield>(go, "_obj", h);
            return h;
        }));
        obj.ResetHitable();
        return obj;
    }

    /// <summary>
    /// With reflect at 50, half of each hit goes back: a hit of 10 takes the bubble from 50 to 40
    /// and the attacker from 20 to 15.
    /// </summary>
    [Fact]
    public void ABubbleWithReflectHurtsWhatHitsIt()
    {
        PlayerBehaviour player = HostRun.InGame();
        Hitable_Obj bubble = Hitable(50, true), attacker = Hitable(20, false);
        StatBonus bonus = new StatBonus();
        bonus.AddItemAttribute(StatType.BubbleReflect, 50);
        bubble.GetComponent<BubbleShield>().SpawnBubble(player, bonus);
        bubble.Hit(10, bubble.ObjectCenter, PopTextType.Damage, attacker);
        Assert.Equal(40, bubble.g_currentHealth);
        Assert.Equal(15, attacker.g_currentHealth);
    }

    /// <summary>
    /// At CurrentSize 2, the player is moved 30 units away and one frame runs; the bubble is then
    /// pulled back to 10 units from the player.
    /// </summary>
    [Fact]
    public void ABubbleKeepsWithinItsLimitScaledByTheTargetsSize()
    {
        PlayerBehaviour player = HostRun.InGame();
        player.CurrentSize = 2f;
        BubbleShield bubble = Hitable(50, true).GetComponent<BubbleShield>();
        bubble.SpawnBubble(player, null);
        player.transform.position += new Vector3(30f, 0f, 0f);
        Engine.RunFrame();
        Assert.Equal(10f, Vector2.Distance(player.transform.position, bubble.transform.position), 2);
    }
}
