using System.Linq;
using UnityEngine;
using Xunit;

public class WorkSceneTests
{
    [Fact]
    public void KeyHFiresTheTestGun()
    {
        string output = HostRun.Run(HostRun.NewData(), "wait 1; world; key H; world", "--scene", "Game_Workscene");
        string[] worlds = output.Split("player Player");
        Assert.Contains("bullets: 0", worlds[1]);
        Assert.Contains("bullets: 1", worlds[2]);
        Assert.Contains("label TestHelpers/EnemyCount", HostRun.Run(HostRun.NewData(), "wait 3; screen", "--scene", "Game_Workscene"));
    }

    [Fact]
    public void LeftClickRaisesARock()
    {
        HostRun.InProcess();
        Engine.LoadFirstScene("Game_Workscene");
        Engine.RunFrame();
        Assert.DoesNotContain(Object.FindObjectsOfType<RockAttack>(), r => r.enabled);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.RunFrame();
        Input.SetKey(KeyCode.Mouse0, false);
        Assert.Contains(Object.FindObjectsOfType<RockAttack>(), r => r.enabled);
    }
}
