/*
 * Checks the tutorial through scripted runs from a new player: both tutorial levels leading into
 * the game, resuming too early, hiding a message on pause, and the prompt offered on a later Play.
 * Progress is read back from PlayerPrefs.txt with Saved.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    const string NewPlayer = "wait 3; click Slot1; wait 2; type NameInput Bob; wait 1; click Yes; wait 2";

    /// <summary>Tutorial_1 after Play: wait for the dragon's drop, sweep the floor to catch it, pause and resume.</summary>
    const string FirstLevel = "wait 30; hold A; wait 2; release A; hold D; wait 4; release D; wait 4; key Escape; wait 1; key Escape; wait 12";

    /// <summary>Tutorial_2: shoot the middle target, then the two from the sides; cast the spell up at the stack.</summary>
    const string SecondLevel = "mouse 640 405; mousedown; wait 2; mouseup; mouse 140 450; mousedown; wait 3; mouseup; mouse 1140 450; mousedown; wait 3; mouseup; "
        + "wait 3; mouse 640 495; wait 0.5; key Space; wait 6";

    static string Saved(string data)
    {
        return File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));
    }

    [Fact]
    public void NewPlayerPlaysTheTutorialIntoTheGameAndIsNotOfferedItAgain()
    {
        string data = HostRun.NewData();
        // Scenes 1 to 3 are Tutorial_1, Tutorial_2 and Game, the last with a Zombie. The saved
        // tutorial value ends at 6, and the next Play goes straight to the dragon menu.
        string output = HostRun.Run(data, NewPlayer + "; click Play; wait 5; screen; " + FirstLevel + "; screen; " + SecondLevel + "; screen; world; quit");
        string[] parts = output.Split("scenes:");
        Assert.Contains("label TutorialUI/MoveMessage/Text: Move with A and D", parts[1]);
        Assert.StartsWith(" Tutorial_1", parts[1]);
        Assert.StartsWith(" Tutorial_2", parts[2]);
        Assert.StartsWith(" Game", parts[3]);
        Assert.Contains("enemy Zombie", parts[3]);
        Assert.Contains("Tutorial0\ti6", Saved(data));
        Assert.Contains("button DragonMenu/DragonPlay", HostRun.Run(data, "wait 3; click Play; wait 2; screen"));
    }

    [Fact]
    public void ResumingBeforeTheStepItWaitsForKeepsTheLevelAndCountsNoGame()
    {
        string data = HostRun.NewData();
        // Pausing and resuming within five seconds stays in Tutorial_1, keeps the saved value at 1
        // and counts no game played.
        string output = HostRun.Run(data, NewPlayer + "; click Play; wait 5; key Escape; wait 1; key Escape; wait 5; screen; quit");
        Assert.StartsWith(" Tutorial_1", output.Split("scenes:")[1]);
        string saved = Saved(data);
        Assert.Contains("Tutorial0\ti1", saved);
        Assert.Contains("GTS_0GamesPlayed\ti0", saved);
    }

    [Fact]
    public void AMessageShownAgainHidesAgainOnPause()
    {
        HostRun.InProcess();
        Engine.LoadFirstScene("Tutorial_1");
        GameObject again = new GameObject("Again");
        again.AddComponent<Button>();
        // The extra TutorialStepOnUnpause goes from Start_1 back to Start_1. The loop checks twice
        // that the move message is visible after 5 seconds and hidden while paused.
        Build.Add<TutorialStepOnUnpause>(again, "_reqStep", TutorialStep.Start_1, "_nextStep", TutorialStep.Start_1);
        for (int i = 0; i < 2; i++)
        {
            HostRun.Wait(5f);
            Assert.NotNull(GameObject.Find("TutorialUI/MoveMessage"));
            GameDelta.Pause(true);
            HostRun.Wait(2f);
            Assert.Null(GameObject.Find("TutorialUI/MoveMessage"));
            GameDelta.Pause(false);
        }
    }

    [Fact]
    public void LaterPlayAsksYesResumesAtTheReachedLevelNoMarksItDone()
    {
        string data = HostRun.NewData();
        // WriteAllText replaces the whole file, so 4 is the only saved tutorial value. Yes resumes
        // at Tutorial_2; in a second run, No opens the dragon menu and saves 6.
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "FirstPT\ti1\nPlayerSelected\ti0\nPlayerName0\tsBob\nTutorial0\ti4\n");
        string output = HostRun.Run(data, "wait 3; click Play; wait 2; screen; click Yes; wait 3; screen; quit");
        string[] parts = output.Split("scenes:");
        Assert.Contains("label ConfirmBox(Clone)/Positioner/Title: Play tutorial?", parts[1]);
        Assert.StartsWith(" Tutorial_2", parts[2]);

        output = HostRun.Run(data, "wait 3; click Play; wait 2; click No; wait 2; screen; quit");
        Assert.Contains("button DragonMenu/DragonPlay", output);
        Assert.Contains("Tutorial0\ti6", Saved(data));
    }
}
