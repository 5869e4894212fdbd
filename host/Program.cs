// The start: a console program that plays the engine's part. It registers the scenes and resources
// built in code, loads the first scene and runs frames while it reads typed commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = "data", scene = "Menu", leaderboard = null;
        int seed = 0;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--data": data = args[i + 1]; break;
                case "--seed": seed = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                case "--leaderboard": leaderboard = args[i + 1]; break;
                case "--scene": scene = args[i + 1]; break;
                default:
                    Console.WriteLine("unknown option " + args[i]);
                    return 2;
            }
        }
        Start(data, seed, leaderboard, scene);
        Shell shell = new Shell(Console.Out);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            shell.Execute(line);
        Application.Quit();
        return 0;
    }

    /// <summary>Sets up the engine stand-in for the game and loads the first scene.</summary>
    public static void Start(string data, int seed, string leaderboard, string scene)
    {
        Application.persistentDataPath = Path.GetFullPath(data);
        Directory.CreateDirectory(Application.persistentDataPath);
        UnityEngine.Random.InitState(seed);
        if (leaderboard != null)
            LBManager.Server = leaderboard.TrimEnd('/');
        Scenes.Register();
        Engine.LoadFirstScene(scene);
    }
}
