// Stand-in for the engine's missing Resources assets: the prefabs the game loads by path, built in
// code. Art is a blank placeholder; the crypto key text of ItemUserData is left blank.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// A UI camera of its own: orthographic, half the screen high, so one unit is one pixel. A touch
    /// goes to the camera of greatest depth that has a collider under it.
    /// </summary>
    public static Camera UICamera(Transform parent, string name = "Camera", float depth = 1f)
    {
        GameObject go = Build.Obj(name, parent);
        Camera cam = Build.Add<Camera>(go);
        cam.orthographicSize = UnityEngine.Screen.height / 2f;
        cam.depth = depth;
        cam.cullingMask = 1 << go.layer;
        Build.Add<UICamera>(go);
        return cam;
    }

    static partial void RegisterResources()
    {
        Engine.RegisterResource("ItemUserData", () =>
        {
            GameObject go = new GameObject("ItemUserData");
            go.AddComponent<TextMesh>().text = "";
            return go;
        });
        Engine.RegisterResource("Textures/LightningLine", () => new Texture2D { name = "LightningLine" });
        Engine.RegisterResource("LBOptions", () => Build.Add<LBOptions>(new GameObject("LBOptions")).gameObject);
        Engine.RegisterResource("Factories/SoundFactory", SoundFactoryPrefab);
        Engine.RegisterResource("PopTextManager", PopTextManagerPrefab);
        Engine.RegisterResource("ConfirmBox", ConfirmBoxPrefab);
    }

    /// <summary>A sound: a blank clip at full volume.</summary>
    public static AudioClipMidevik Sound(string name)
    {
        return new AudioClipMidevik { _clip = new AudioClip { name = name } };
    }

    static GameObject SoundFactoryPrefab()
    {
        GameObject go = new GameObject("SoundFactory");
        Build.Add<SoundFactory>(go,
            "_songMenus", new AudioClip { name = "SongMenus" },
            "_songGame", new AudioClip { name = "SongGame" },
            "_songBoss", new AudioClip { name = "SongBoss" },
            "_enemyPopLight", new[] { Sound("EnemyPopLight") },
            "_enemyLandLight", new[] { Sound("EnemyLandLight") },
            "_enemyLandHeavy", new[] { Sound("EnemyLandHeavy") },
            "_itemLand", new[] { Sound("ItemLand") },
            "_menuButtonConfirm", Sound("MenuButtonConfirm"),
            "_menuButtonCancel", Sound("MenuButtonCancel"),
            "_heavyBoop", Sound("HeavyBoop"),
            "_lightBoop", Sound("LightBoop"));
        return go;
    }

    /// <summary>One pooled pop text per type: a label that animates, shows and fades.</summary>
    static GameObject PopTextManagerPrefab()
    {
        GameObject go = new GameObject("PopTextManager");
        Camera cam = UICamera(go.transform, "PopTextCamera");
        PopTextType[] types = (PopTextType[])Enum.GetValues(typeof(PopTextType));
        PopStats[] stats = new PopStats[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            GameObject pop = Build.Obj("Pop" + types[i]);
            Animation anim = Build.Add<Animation>(pop);
            anim.clip = new AnimationClip { name = "Pop" };
            Build.Add<TextPopNewBS>(pop, "_label", Build.Add<UILabel>(pop), "_anim", anim);
            stats[i] = new PopStats { _textPop = pop.GetComponent<TextPopNewBS>(), _type = types[i] };
        }
        Build.Add<PopTextMgr>(go, "_cam", cam, "_popStats", stats);
        return go;
    }

    /// <summary>The question box: a title, Yes and No, shown above everything by its own camera.</summary>
    static GameObject ConfirmBoxPrefab()
    {
        GameObject go = new GameObject("ConfirmBox");
        go.transform.position = new Vector3(0f, 3000f, 0f);
        UICamera(go.transform, "Camera", 2f);
        Transform positioner = Build.Obj("Positioner", go.transform).transform;
        Build.Add<ConfirmBox>(go,
            "_title", Build.Label(positioner, "Title", "", 0f, 60f),
            "_confirm", Build.Button(positioner, "Yes", -100f, -40f, "Yes"),
            "_btnsCancel", new[] { Build.Button(positioner, "No", 100f, -40f, "No") },
            "_positioner", positioner,
            "_shadeSprite", Build.Sprite(go.transform, "Shade"));
        return go;
    }
}
