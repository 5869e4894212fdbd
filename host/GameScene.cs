// Stand-in for the engine's missing Game scene and its prefabs, built in code.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The player prefab that Game spawns at "_SpawnPoint".</summary>
    public static PlayerBehaviour PlayerPrefab()
    {
        return null;
    }

    /// <summary>The HUD prefab that Game instantiates and binds to the player.</summary>
    public static UIPlayer PlayerUIPrefab()
    {
        return null;
    }

    static partial void RegisterGame()
    {
    }
}
