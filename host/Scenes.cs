// Stand-in for the engine's missing scene and prefab assets: each scene and resource built in code.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
    }
}
