// Test helpers: the start run as a user would (a separate process fed typed commands), and the
// engine stand-in set up in this process with the host's own scenes and resources.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class HostRun
{
    /// <summary>Typed commands that make player Bob and start a run from the dragon menu, declining the tutorial.</summary>
    public const string NewRun = "wait 3; click Slot1; wait 2; type NameInput Bob; wait 1; click Yes; wait 2; click Play; wait 2; click No; wait 2; click DragonPlay; wait 4";

    /// <summary>A fresh data folder for one test; with playedBefore, the first-play flag is set, so Play offers the tutorial.</summary>
    public static string NewData(bool playedBefore = false)
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        if (playedBefore)
            File.WriteAllText(Path.Combine(dir, "PlayerPrefs.txt"), "FirstPT\ti1\n");
        return dir;
    }

    /// <summary>Starts the host with the data folder and options, types the script, returns what it printed.</summary>
    public static string Run(string data, string script, params string[] options)
    {
        string host = Path.Combine(AppContext.BaseDirectory, "Host.dll");
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        info.ArgumentList.Add(host);
        info.ArgumentList.Add("--data");
        info.ArgumentList.Add(data);
        foreach (string o in options)
            info.ArgumentList.Add(o);
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write(script.Replace("; ", "\n") + "\n");
            p.StandardInput.Close();
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(120000), "host did not exit");
            Assert.Equal(0, p.ExitCode);
            return output + err.Result;
        }
    }

    /// <summary>Runs S seconds of frames in this process.</summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds / Engine.FrameStep); i++)
            Engine.RunFrame();
    }

    /// <summary>The engine stand-in in this process, emptied, with the host's scenes and resources and a new data folder;
    /// the next level's GameSpawner makes the persistent Game objects again, as at a new start.</summary>
    public static void InProcess()
    {
        Engine.Reset();
        foreach (string flag in new[] { "_gameSpawned", "_gamePrefabMgrSpawned" })
            typeof(GameSpawner).GetField(flag, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Application.persistentDataPath = NewData();
        PlayerPrefs.Reload();
        Scenes.Register();
    }

    /// <summary>The work scene in this process, after its first frame.</summary>
    public static void InWorkScene()
    {
        InProcess();
        Engine.LoadFirstScene("Game_Workscene");
        Engine.RunFrame();
    }

    /// <summary>The Game scene loaded in this process for a player past the tutorial, run until its player has started;
    /// before runs first, as objects of an earlier scene.</summary>
    public static PlayerBehaviour InGame(Action before = null)
    {
        InProcess();
        UserData.SetPlayerDataInt(DataInt.Tutorial, 6);
        if (before != null)
            before();
        Engine.LoadFirstScene("Game");
        for (int i = 0; i < 50 && (PlayerBehaviour.Instance == null || PlayerBehaviour.Instance != UnityEngine.Object.FindObjectOfType<PlayerBehaviour>()); i++)
            Engine.RunFrame();
        Assert.Equal(UnityEngine.Object.FindObjectOfType<PlayerBehaviour>(), PlayerBehaviour.Instance);
        return PlayerBehaviour.Instance;
    }
}
