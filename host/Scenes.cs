// Stand-in for the engine's missing scene and prefab assets: each scene and resource is built in
// code from the game's own components. The UI cameras are orthographic with half the screen height
// as their size, so UI positions are in pixels.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        RegisterResources();
        RegisterAssets();
        RegisterMenu();
        RegisterMiniMenus();
        RegisterGame();
    }

    static partial void RegisterResources();
    static partial void RegisterAssets();
    static partial void RegisterMenu();
    static partial void RegisterMiniMenus();
    static partial void RegisterGame();
}
