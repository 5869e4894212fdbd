// Stand-in for the engine's missing scene and prefab assets: each scene and resource is built in
// code from the game's own components. The UI cameras are orthographic with half the screen height
// as their size, so UI positions are in pixels.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        LayerCollisions();
        RegisterResources();
        RegisterAssets();
        RegisterMenu();
        RegisterMiniMenus();
        RegisterGame();
        RegisterWorkScene();
        RegisterTutorials();
        RegisterItemsMenu();
    }

    /// <summary>
    /// The project's layer collision matrix: the search triggers meet only hitable objects, the
    /// magnets (on Ignore Raycast) only drops.
    /// </summary>
    static void LayerCollisions()
    {
        int magnet = LayerMask.NameToLayer("Ignore Raycast");
        for (int layer = 0; layer < 32; layer++)
        {
            Physics2D.IgnoreLayerCollision(LayerManager._lEnemySearch, layer, layer != LayerManager._lHitable);
            Physics2D.IgnoreLayerCollision(magnet, layer, layer != LayerManager._lDrop);
        }
    }

    static partial void RegisterResources();
    static partial void RegisterAssets();
    static partial void RegisterMenu();
    static partial void RegisterMiniMenus();
    static partial void RegisterGame();
    static partial void RegisterTutorials();
    static partial void RegisterItemsMenu();
    static partial void RegisterWorkScene();
}
