/*
 * Checks the save slots through scripted runs: creating a player by name, ignoring a blank name,
 * keeping slots apart, and flagging a new profile for the skill reset. A restart on the same
 * folder shows what was written.
 */
using System.IO;
using Xunit;

public class SaveSlotTests
{
    /// <summary>
    /// Types Bob into the name menu for slot 1 and confirms.
    /// </summary>
    const string CreateBob = "wait 3; click Slot1; wait 2; type NameInput Bob; wait 1; click Yes; wait 2";

    [Fact]
    public void CreatedPlayerIsInItsSlotAfterRestart()
    {
        string data = HostRun.NewData();
        HostRun.Run(data, CreateBob + "; quit");
        string output = HostRun.Run(data, "wait 3; screen");
        Assert.Contains("label UI Root/Slot1/Name: Bob", output);
        Assert.Contains("label UI Root/Slot2/Name: New Game", output);
    }

    [Fact]
    public void EmptyNameIsIgnoredAndNoReturnsToTheNameMenu()
    {
        // The name is typed as spaces only, so no "ok?" prompt appears. After a real name, No
        // returns to the name menu and slot 2 still reads New Game.
        string output = HostRun.Run(HostRun.NewData(), "wait 3; click Slot2; wait 2; type NameInput    ; wait 1; screen; type NameInput Ann; wait 1; click No; wait 2; screen");
        string[] parts = output.Split("scenes:");
        Assert.DoesNotContain("ok?", parts[1]);
        Assert.Contains("button PlayerNameMenu/NameConfirm", parts[2]);
        Assert.Contains("label UI Root/Slot2/Name: New Game", parts[2]);
    }

    [Fact]
    public void EachSlotKeepsItsOwnPlayer()
    {
        string data = HostRun.NewData();
        string output = HostRun.Run(data, CreateBob + "; click Slot2; wait 2; type NameInput Ann; wait 1; click Yes; wait 2; click Slot1; wait 2; screen");
        Assert.Contains("label UI Root/Slot1/Name: Bob", output);
        Assert.Contains("label UI Root/Slot2/Name: Ann", output);
    }

    [Fact]
    public void NewProfileIsFlaggedForSkillResetOnce()
    {
        string data = HostRun.NewData();
        HostRun.Run(data, "wait 3; quit");
        // A fresh folder gets the reset flag for slot 0 just from starting and quitting.
        Assert.Contains("V_RESET_0\ti10", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
    }
}
