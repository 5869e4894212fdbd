/*
 * Checks in Game_Workscene that key H fires bullets that hurt an enemy, and that a one-frame left
 * click enables a RockAttack.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class WorkSceneTests
{
    [Fact]
    public void KeyHFiresTheTestGun()
    {
        string output = HostRun.Run(HostRun.NewData(), "wait 1; world; key H; world", "--scene", "Game_Workscene");
        // Text before the first "player Player" is worlds[0], so worlds[1] and worlds[2] are the
        // world dumps before and after key H.
        string[] worlds = output.Split("player Player");
        Assert.Contains("bullets: 0", worlds[1]);
        Assert.Contains("bullets: 1", worlds[2]);
        string hits = HostRun.Run(HostRun.NewData(), "wait 3; screen; " + string.Concat(Enumerable.Repeat("key H; wait 0.5; world; ", 14)), "--scene", "Game_Workscene");
        Assert.Contains("label TestHelpers/EnemyCount", hits);
        Assert.DoesNotContain("Exception", hits);
        // Passes if any enemy line shows current health below its maximum, for example 7/10.
        Assert.Contains(Regex.Matches(hits, @"enemy .* health (\d+)/(\d+)"), m => int.Parse(m.Groups[1].Value) < int.Parse(m.Groups[2].Value));
    }

    [Fact]
    public void LeftClickRaisesARock()
    {
        HostRun.InWorkScene();
        Assert.DoesNotContain(Object.FindObjectsOfType<RockAttack>(), r => r.enabled);
        // The key is held for exactly one frame, which counts as the click.
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.RunFrame();
        Input.SetKey(KeyCode.Mouse0, false);
        Assert.Contains(Object.FindObjectsOfType<RockAttack>(), r => r.enabled);
    }
}
