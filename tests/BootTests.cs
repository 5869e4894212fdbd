/*
 * Runs the built host as a separate process through HostRun.Run, feeding it typed commands and
 * checking what it prints or saves in its data folder, except the last test, which drives the
 * engine inside the test process. Each test uses a fresh data folder from HostRun.NewData, so no
 * saved player or prefs carry over between tests.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void MainMenuShowsTheSlotsAndButtons()
    {
        string output = HostRun.Run(HostRun.NewData(), "wait 3; screen; quit");
        Assert.Contains("scenes: Menu", output);
        Assert.Contains("label UI Root/Slot1/Name: New Game", output);
        Assert.Contains("button UI Root/Slot3", output);
        Assert.Contains("button UI Root/Play", output);
        Assert.Contains("button UI Root/Quit", output);
    }

    [Fact]
    public void QuitButtonSavesAndEnds()
    {
        string data = HostRun.NewData();
        HostRun.Run(data, "wait 1; click Quit; wait 100");
        // The host writes its prefs to PlayerPrefs.txt in the data folder on quitting, so the
        // selected-player key appearing there shows the save ran before exit.
        Assert.Contains("PlayerSelected", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
    }

    [Fact]
    public void LinkButtonOpensItsAddress()
    {
        Assert.Contains("OpenURL: http", HostRun.Run(HostRun.NewData(), "wait 1; click Link"));
    }

    [Fact]
    public void CreditsOpenAndClose()
    {
        string output = HostRun.Run(HostRun.NewData(), "wait 3; click Slot1; wait 2; type NameInput Bob; wait 1; click Yes; wait 2; click Credits; wait 3; screen; click CreditsBack; wait 3; screen");
        // Each screen dump starts with "scenes:", so screens[0] is the text before any dump,
        // screens[1] the dump with credits open and screens[2] the dump after CreditsBack.
        string[] screens = output.Split("scenes:");
        Assert.Contains("button CreditsMenu/CreditsBack", screens[1]);
        // Starting after the first newline skips the dump's scenes line, so only the listed labels
        // and buttons are searched.
        Assert.DoesNotContain("CreditsMenu", screens[2].Substring(screens[2].IndexOf('\n')));
    }

    [Fact]
    public void LoggedErrorsGoToLogFile()
    {
        // InProcess points persistentDataPath at a new folder, so Log.txt there can only hold this
        // test's output.
        HostRun.InProcess();
        Engine.LoadFirstScene("Game");
        Debug.LogError("something broke");
        Assert.Contains("something broke", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Log.txt")));
    }
}
