// Stand-in for the engine's missing Menu scene and the persistent Game prefab, built in code.
using System.IO;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The persistent Game object: its load screen with the camera that shows it during fades, the error log
    /// and the bullets' common sounds, kept through every scene.</summary>
    public static GameObject GamePrefab()
    {
        // The lambda only runs when Prefab invokes it. In each Build.Add call, the arguments after
        // the target object alternate a field name and its value.
        return Prefab("Game", () =>
        {
            GameObject go = new GameObject("Game");
            Camera cam = UICamera(go.transform, "LoadCamera", 3f);
            GameObject load = Build.Obj("LoadScreen", go.transform);
            // The blocker is sized to the screen's pixel size as read when this lambda runs (for
            // example 1920 by 1080 by 0). LoadScreen takes it below as _blocker.
            Build.Add<BoxCollider>(load).size = new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 0f);
            // LoadScreen has to be added before Game. Game's _loadScreen is filled through
            // load.GetComponent<LoadScreen>(), which would return null if this component were not
            // there yet.
            Build.Add<LoadScreen>(load,
                "_background", Build.Sprite(load.transform, "Background"),
                "_foreground", Build.Sprite(load.transform, "Foreground"),
                "_blocker", load.GetComponent<BoxCollider>());
            // Game gets the load camera as _camGame, both player prefabs, and a new empty
            // Texture2D named Cursor.
            Build.Add<Game>(go,
                "_camGame", cam,
                "_loadScreen", load.GetComponent<LoadScreen>(),
                "_playerObject", PlayerPrefab(),
                "_cursor", new Texture2D { name = "Cursor" },
                "_playerUI", PlayerUIPrefab());
            // Path.Combine joins the platform's persistent data folder and Log.txt with the
            // platform's own separator.
            Build.Add<ExceptionLogging>(go, "_saveFile", Path.Combine(Application.persistentDataPath, "Log.txt"));
            // Each sound field is an array of one clip.
            Build.Add<BulletCommonSound>(go, "_audioHit", new[] { Sound("BulletHit") }, "_audioSpawn", new[] { Sound("BulletSpawn") }, "_audioSpawn2", new[] { Sound("BulletSpawn2") });
            return go;
        });
    }

    /// <summary>The pools the game keeps across levels: the enemies' floating health bars.</summary>
    public static GameObject GamePrefabManager()
    {
        return Prefab("GamePrefabManager", () =>
        {
            // The health bar template is a separate root object and is not parented under the
            // manager. The manager only holds its UIHealthBar, and both sliders sit at the bar's
            // origin.
            GameObject bar = new GameObject("UIHealthBar");
            Build.Add<UIHealthBar>(bar,
                "_sliderHealth", GameParts.Slider(bar.transform, "Health", 0f, 0f),
                "_sliderDamage", GameParts.Slider(bar.transform, "Damage", 0f, 0f));
            GameObject go = new GameObject("GamePrefabManager");
            Build.Add<UIGameObjectManager>(go, "_healthbar", bar.GetComponent<UIHealthBar>());
            return go;
        });
    }

    static partial void RegisterMenu()
    {
        Engine.RegisterScene("Menu", BuildMenu);
    }

    /// <summary>Each level's spawner of the persistent Game objects: the first one in a session makes them.</summary>
    public static void Spawner()
    {
        // Every scene build that calls this adds one more GameSpawner object. Each one points at
        // the Game component of GamePrefab() and at the GamePrefabManager() object.
        Build.Add<GameSpawner>(Build.Obj("GameSpawner"), "_game", GamePrefab().GetComponent<Game>(), "_gamePrefabManager", GamePrefabManager());
    }

    static void BuildMenu()
    {
        // Called first, as the Items menu builder also does.
        Spawner();

        GameObject main = Build.Obj("Main Camera", null, 0f, 0f);
        main.tag = "MainCamera";
        Build.Add<Camera>(main);

        // This root finds its layer by the name GUI. The Items menu and the mini menus use
        // LayerManager._lGUI instead.
        Transform ui = Build.Obj("UI Root", null, 0f, 0f, LayerMask.NameToLayer("GUI")).transform;
        UICamera(ui, "Camera", 0f);
        // Three slots with player indices 0, 1 and 2 are placed at x = -400, 0 and 400.
        for (int i = 0; i < 3; i++)
            SaveSlot(ui, i);
        // Play sits in the centre rather than in the right column. It opens the dragon picker and
        // sets _offerTutorial.
        Build.Add<MiniMenuOpenButton>(Build.Button(ui, "Play", 0f, -40f, "Play").gameObject, "_miniMenu", MiniMenu.DragonMenu, "_offerTutorial", true);
        // The right-hand column puts row r at y = 280 - r * 70. That runs from Skills at 280 down
        // to Quit at row 7, y = -210.
        MenuButton<MiniMenuOpenButton>(ui, "Skills", 0, "_miniMenu", MiniMenu.SkillMenu);
        MenuButton<MiniMenuOpenButton>(ui, "Options", 1, "_miniMenu", MiniMenu.OptionsMenu);
        MenuButton<MiniMenuOpenButton>(ui, "Stats", 2, "_miniMenu", MiniMenu.StatsMenu);
        // The leaderboard button is the only one in the column that gets no fields.
        MenuButton<MiniMenuOpenLBButton>(ui, "Leaderboard", 3);
        MenuButton<MiniMenuOpenButton>(ui, "Credits", 4, "_miniMenu", MiniMenu.CreditsMenu);
        MenuButton<LoadLevelButton>(ui, "Items", 5, "_levels", Levels.ItemsMenu);
        MenuButton<Button_Link>(ui, "Link", 6, "_link", "http://example.com/");
        MenuButton<ButtonQuit>(ui, "Quit", 7);
    }

    static void MenuButton<T>(Transform ui, string name, int row, params object[] fields) where T : Component
    {
        // The button's caption is its object name. The fields are passed through unchanged to the
        // component of type T.
        Build.Add<T>(Build.Button(ui, name, 480f, 280f - row * 70f, name).gameObject, fields);
    }

    /// <summary>A save slot: name, level and best wave, tinted by the slot's best dragon.</summary>
    static void SaveSlot(Transform ui, int player)
    {
        // Object names count from one (Slot1 to Slot3), while _player keeps the zero-based index.
        // The x position is -400 + player * 400.
        Button btn = Build.Button(ui, "Slot" + (player + 1), -400f + player * 400f, 200f, null, 300f, 140f);
        Transform t = btn.transform;
        // The button's own UISprite is both _spriteCol and the only entry of _allSprites.
        Build.Add<PlayerSelectButton>(btn.gameObject,
            "_selectSprites", new[] { Build.Sprite(t, "Selected") },
            "_lbl", Build.Label(t, "Name", "", 0f, 40f),
            "_level", Build.Label(t, "Level", "", -80f, -30f),
            "_best", Build.Label(t, "Best", "", 80f, -30f),
            "_spriteCol", btn.GetComponent<UISprite>(),
            "_btn", btn,
            "_player", player,
            "_allSprites", new[] { btn.GetComponent<UISprite>() });
    }
}
