// Stand-in for the engine's missing Game scene and its prefabs, built in code: the play field with
// its cameras, floor, walls and environment, the wave managers and enemy factory (host/Enemies.cs),
// the reward chests, the player prefab and the HUD prefab that Game instantiates for the player.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The player prefab that Game spawns at "_SpawnPoint".</summary>
    public static PlayerBehaviour PlayerPrefab()
    {
        // Goes through Scenes.Prefab under the key "Player", with GameScene.Player as the builder
        // for the object that Game spawns.
        return Prefab("Player", GameScene.Player);
    }

    /// <summary>The HUD prefab that Game instantiates and binds to the player.</summary>
    public static UIPlayer PlayerUIPrefab()
    {
        // Same pattern for the HUD: the key "PlayerUI", with GameScene.Hud as the builder. Its
        // result is a UIPlayer already wired to its bars, cameras and menus.
        return Prefab("PlayerUI", GameScene.Hud);
    }

    /// <summary>
    /// As a partial void method, RegisterGame's calls do nothing unless this body exists, so Game
    /// is registered only through it.
    /// </summary>
    static partial void RegisterGame()
    {
        // The Scene method group has two overloads; the one used is whichever matches
        // RegisterScene's delegate parameter.
        Engine.RegisterScene("Game", GameScene.Scene);
    }
}

/// <summary>Small pieces the game's prefabs share: blank art, clips, effects, sounds and sliders.</summary>
static class GameParts
{
    /// <summary>
    /// Adds an Animation whose clip field holds a new AnimationClip that carries only the given
    /// name and no keyframes.
    /// </summary>
    public static Animation Anim(GameObject go, string clip)
    {
        return Build.Add<Animation>(go, "clip", new AnimationClip { name = clip });
    }

    /// <summary>
    /// The (Shader) cast picks Material's Shader constructor; a bare null would match both that one
    /// and the Material-copying constructor and not compile. Only the name is set.
    /// </summary>
    public static Material Mat(string name)
    {
        return new Material((Shader)null) { name = name };
    }

    public static UISlider Slider(Transform parent, string name, float x, float y)
    {
        // The slider object sits at (x, y) under the parent, and its child sprite "Fill" is wired
        // as the slider's foreground widget.
        GameObject go = Build.Obj(name, parent, x, y);
        return Build.Add<UISlider>(go, "foregroundWidget", Build.Sprite(go.transform, "Fill"));
    }

    /// <summary>A bullet: radius, damage, life, the world acceleration it flies under, and a status it leaves on its target.</summary>
    public static Bullet Bullet(string name, float radius, int damage, float life, Vector2 gravity = default(Vector2), StatusEffect? status = null)
    {
        // The key is "Bullet " plus the name, so two bullets with the same name but other stats
        // use one key. default(Vector2) is (0, 0), so without a gravity argument the world
        // acceleration is zero. The stopping power is fixed at 2 for every bullet.
        return Scenes.Prefab("Bullet " + name, () =>
        {
            GameObject go = new GameObject(name);
            Bullet b = Build.Add<Bullet>(go, "_bulletRadius", radius, "_bDamage", damage, "_bulletLife", life, "_stoppingPower", 2, "_velocityWorld", gravity);
            // StatusEffect? lets the caller leave the status out; only when a value is given does
            // the bullet get a StatusAffectBullet built from Scenes.Status.
            if (status.HasValue)
                Build.Add<StatusAffectBullet>(go, "_statusAffector", Scenes.Status(status.Value));
            return b;
        });
    }

    /// <summary>A shard that flies off, falls and vanishes after its life.</summary>
    public static FlyingDebris Debris(string name)
    {
        // Each shard gets a random rotation drawn from -90 to 90 and a life of 1.5, under the key
        // "Debris " plus the name.
        return Scenes.Prefab("Debris " + name, () => Build.Add<FlyingDebris>(new GameObject(name), "_randomRotation", Build.Range(-90f, 90f), "_life", 1.5f));
    }
}

/// <summary>The Game scene, the player and the HUD.</summary>
static class GameScene
{
    /// <summary>
    /// orthographicSize is half the visible height in world units, so the game camera shows 16
    /// units from bottom to top; CameraHeight lifts it 7 units above PlayerView's origin.
    /// </summary>
    const float CameraSize = 8f, CameraHeight = 7f;

    /// <summary>The scene: cameras, play field, spawn point, waves, enemies, chests and environment.</summary>
    public static void Scene()
    {
        // Without an argument the scene is the full game, with waves, enemy factory and chests all
        // built.
        Scene(true);
    }

    /// <summary>The scene; without waves (the tutorial's levels) no enemy factory, wave manager or chests.</summary>
    public static void Scene(bool waves)
    {
        Scenes.Spawner();
        GameObject view = Build.Obj("PlayerView");
        Build.Add<PlayerView>(view);
        // The game camera is a child of PlayerView at (0, 7, -20), so it looks along +z at the
        // play field from 20 units in front. The MainCamera tag lets Camera.main find it. Its
        // culling mask drops only the GUI layer, which the two cameras built by HudCamera draw
        // instead.
        GameObject camGo = Build.Obj("GameCamera", view.transform);
        camGo.transform.localPosition = new Vector3(0f, CameraHeight, -20f);
        camGo.tag = "MainCamera";
        Build.Add<Camera>(camGo, "orthographicSize", CameraSize, "cullingMask", ~(1 << LayerManager._lGUI));
        Build.Add<GameCamera>(camGo);
        Build.Add<CameraShake>(camGo);
        Build.Add<AudioListener>(camGo);

        // Centred at y -0.5 with a height of 1, the floor spans y -1 to 0, so its top surface lies
        // on y 0, level with the spawn point at the origin. At 200 wide it reaches far past both
        // walls.
        GameObject floor = Build.Obj("Floor", null, 0f, -0.5f, LayerManager._lFloor);
        Build.Add<BoxCollider2D>(floor, "size", new Vector2(200f, 1f));
        // side takes only -1 and 1, giving WallLeft at x -17 and WallRight at x 17, both centred
        // at y 10. With a width of 2 their inner edges are at x -16 and 16, and the 40-unit height
        // spans y -10 to 30.
        for (int side = -1; side <= 1; side += 2)
        {
            GameObject wall = Build.Obj(side < 0 ? "WallLeft" : "WallRight", null, side * 17f, 10f);
            Build.Add<BoxCollider2D>(wall, "isTrigger", true, "size", new Vector2(2f, 40f));
            Build.Add<Wall>(wall);
        }
        // The kill zone spans y -15 to -13, 13 units under the floor's top, across the same
        // 200-unit width as the floor.
        GameObject killZone = Build.Obj("KillZone", null, 0f, -14f);
        Build.Add<BoxCollider2D>(killZone, "isTrigger", true, "size", new Vector2(200f, 2f));
        Build.Add<KillZone>(killZone);

        Build.Obj("_SpawnPoint");  // Game.SpawnPlayer then moves the player to Game's own place, the origin too
        if (waves)
        {
            Enemies.BuildFactory();
            Enemies.BuildManager();
            Chests();
        }
        // Environment, the garbage collector and GameAds are built in both modes, so levels
        // without waves still get scenery and the ad reward spot.
        Environment();
        Build.Add<GarbageCollectOnWaveStart>(Build.Obj("GarbageCollector"));
        Build.Add<GameAds>(Build.Obj("GameAds", null, 0f, 9f));  // the first one persists; an earned reward drops from here
    }

    /// <summary>The chests a boss wave drops: three rewards, two treasure-map bonuses, two chest droppers.</summary>
    static void Chests()
    {
        // Every reward slot is a child of the manager at height 9, the same height as GameAds;
        // only x varies between slots.
        GameObject go = Build.Obj("ChestRewardManager");
        // Each call builds one ChestReward and asks Chest for its five chest kinds: common 25,
        // uncommon 60, rare 120, health 40 and items 200. The drop time is a range from 0.5 to
        // 1.5.
        Func<string, float, ChestReward> reward = (name, x) =>
        {
            GameObject r = Build.Obj(name, go.transform, x, 9f);
            return Build.Add<ChestReward>(r, "_drop", Chest("Chest", DropType.Common, 25),
                "_uncommonDrop", Chest("UncommonChest", DropType.Uncommon, 60), "_rareDrop", Chest("RareChest", DropType.Rare, 120),
                "_healthDrop", Chest("HealthChest", DropType.Health, 40), "_magicDrop", Chest("MagicChest", DropType.Items, 200),
                "_dropTime", Build.Range(0.5f, 1.5f));
        };
        // Nine slots in all: three rewards at x -6, 0 and 6, four bonuses at -9, -3, 3 and 9, and
        // two droppers at -4 and 4.
        Build.Add<ChestRewardManager>(go,
            "_rewards", new[] { reward("Reward1", -6f), reward("Reward2", 0f), reward("Reward3", 6f) },
            "_bonusRewards", new[] { reward("Bonus1", -9f), reward("Bonus2", -3f), reward("Bonus3", 3f), reward("Bonus4", 9f) },
            "_chestDropper", new[] { reward("Dropper1", -4f), reward("Dropper2", 4f) });
    }

    /// <summary>A reward chest: a drop that lands, shows its buy button (with a discount tag under the Discount stat) and opens into loot.</summary>
    internal static Drop Chest(string name, DropType type, int price)
    {
        // The key is "Chest " plus the name, so all nine ChestRewards name the same five keys.
        // Kinematic with zero gravity scale, the body is not moved by physics forces. Its trigger
        // box is 1.5 by 1.
        return Scenes.Prefab("Chest " + name, () =>
        {
            GameObject go = new GameObject(name);
            Renderer renderer = Build.Add<Renderer>(go);
            Build.Add<Rigidbody2D>(go, "isKinematic", true, "gravityScale", 0f);
            Build.Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(1.5f, 1f));
            Drop drop = Build.Add<Drop>(go, "_pickUpType", PickUpType.None, "_lifeTime", -1f);
            // The price increment is the price divided by 5 in integer division: 25 gives 5, 60
            // gives 12, 120 gives 24, 40 gives 8 and 200 gives 40, with at most 3 increments. The
            // ItemSpawn point sits one unit above the chest, and _renderer is the Renderer added
            // at the top.
            Build.Add<Drop_Chest>(go, "_audioOpen", Scenes.Sound("ChestOpen"), "_audioItem", Scenes.Sound("ChestItem"),
                "_price", price, "_priceIncrement", price / 5, "_maxIncrements", 3, "_itemSpawnPoint", Build.Obj("ItemSpawn", go.transform, 0f, 1f).transform,
                "_launchHeight", Build.Range(8f, 12f), "_dropType", type, "_animOpen", GameParts.Anim(go, "ChestOpen"),
                "_renderer", renderer, "_transparentMat", GameParts.Mat("ChestTransparent"));
            Build.Add<DropChest_Discount>(go);
            // The prefab is handed out as its Drop; Drop_Chest and the discount component sit on
            // the same object.
            return drop;
        });
    }

    /// <summary>The scenery: generated rocks, the scrolling sky, the skybox and the fog.</summary>
    static void Environment()
    {
        // Both generators share the same two rock prefabs, Rock0 and Rock1, each a bare Renderer.
        GameObject go = Build.Obj("Environment");
        Renderer[] rocks = new Renderer[2];
        for (int i = 0; i < rocks.Length; i++)
            rocks[i] = Scenes.Prefab("Rock" + i, () => Build.Add<Renderer>(new GameObject("Rock")));
        EnvironmentGenerator[] generators = new EnvironmentGenerator[2];
        Transform[] segments = new Transform[generators.Length];
        // Each segment holds a generator at local (-20, 0, 15) and an end marker at (20, 0, 15).
        // Build.Obj is given only x and y, so localPosition is set again to push both 15 units
        // deeper in z. Generator to end is 40 units, the same as the manager's _length.
        for (int i = 0; i < generators.Length; i++)
        {
            GameObject seg = Build.Obj("Segment" + i, go.transform);
            segments[i] = seg.transform;
            GameObject gen = Build.Obj("Generator", seg.transform, -20f, 0f);
            gen.transform.localPosition = new Vector3(-20f, 0f, 15f);
            GameObject end = Build.Obj("End", seg.transform, 20f, 0f);
            end.transform.localPosition = new Vector3(20f, 0f, 15f);
            // The first generator gets a distance of 0, the second 0.3. Rocks take a distance
            // range of 2 to 6 and a height offset range of -0.5 to 0.5.
            generators[i] = Build.Add<EnvironmentGenerator>(gen, "_distance", 0.3f * i, "_end", end.transform,
                "_rocky", new EnvironmentGenerator.Environment { _objects = rocks, _distance = new Vector2(2f, 6f), _heightOffset = new Vector2(-0.5f, 0.5f) });
        }
        // The fog colour here is the same (0.6, 0.7, 0.8) that RenderSettingsComponent gets below;
        // changing only one leaves the controller and the render settings on different colours.
        EnvironmentController env = Build.Add<EnvironmentController>(go, "_environments", generators, "_mat", GameParts.Mat("Environment"),
            "_fogColor", new Color(0.6f, 0.7f, 0.8f));
        Build.Add<RandomEnvironment>(go);
        // The manager gets the segment transforms, while the controller above gets the generators
        // inside them.
        Build.Add<EnvironmentManager>(go, "_environments", segments, "_length", 40f);

        GameObject sky = Build.Obj("Sky", null, 0f, 10f);
        // The sky sits at y 10 and scrolls at 0.01 along x only.
        Build.Add<Skyscroll>(sky, "_renderer", Build.Add<Renderer>(sky), "_speed", new Vector2(0.01f, 0f));
        // The mountains material is tied to the Rocky environment alone, and the skybox component
        // is given the controller built above.
        Build.Add<SkyboxEnvironment>(sky, "_envController", env, "_sunnyMat", GameParts.Mat("SkySunny"), "_mountainsMat", GameParts.Mat("SkyMountains"),
            "_animSkybox", GameParts.Anim(sky, "SkyCycle"), "_skyBox", Build.Add<Skybox>(sky), "_mountainEnvironments", new[] { EnvironmentType.Rocky });

        GameObject fog = Build.Obj("Fog");
        // One RenderSettingsComponent fills every platform slot, so each platform gets the same
        // fog settings.
        RenderSettingsComponent settings = Build.Add<RenderSettingsComponent>(fog, "fog", true, "fogColor", new Color(0.6f, 0.7f, 0.8f));
        Build.Add<SceneFogSetter>(fog, "_editor", settings, "_mobile", settings, "_standalone", settings, "_webGL", settings, "_ios", settings, "_windowsPhone", settings);
    }

    /// <summary>The player: body, aiming limbs, the familiar's perch that looks at the cursor, shields and stats.</summary>
    public static PlayerBehaviour Player()
    {
        // The player starts at the origin on the player layer. Kinematic with zero gravity scale,
        // it is not moved by physics forces. The trigger circle of radius 1, raised by 1, covers y
        // 0 to 2 and is centred on the same point as _objectCenter below.
        GameObject go = Build.Obj("Player", null, 0f, 0f, LayerManager._lPlayer);
        Transform t = go.transform;
        PlayerBehaviour player = Build.Add<PlayerBehaviour>(go);
        Build.Add<Rigidbody2D>(go, "isKinematic", true, "gravityScale", 0f);
        Build.Add<CircleCollider2D>(go, "isTrigger", true, "radius", 1f, "offset", new Vector2(0f, 1f));
        Transform container = Build.Obj("Container", t).transform;
        GameObject body = Build.Obj("Body", container, 0f, 1f);
        body.transform.localScale = new Vector3(1.5f, 2f, 1f);
        Build.Add<SkinnedMeshRenderer>(body);
        // The spine is at y 1.2 and the arm 0.4 right and 0.3 up from it. The head is 0.9 above
        // the spine, at y 2.1 in the player's frame, on the blocker layer with its own trigger of
        // radius 0.4.
        Transform spine = Build.Obj("Spine", container, 0f, 1.2f).transform;
        Transform arm = Build.Obj("Arm", spine, 0.4f, 0.3f).transform;
        GameObject head = Build.Obj("Head", spine, 0f, 0.9f, LayerManager._lBlocker);
        Build.Add<CircleCollider2D>(head, "isTrigger", true, "radius", 0.4f);
        // Root carries a 3D Rigidbody and BoxCollider, unlike the 2D ones above; PlayerRevive
        // takes that Rigidbody through GetComponent further down.
        GameObject root = Build.Obj("Root", t, 0f, 1f);
        Build.Add<Rigidbody>(root);
        Build.Add<BoxCollider>(root);
        // The familiar's perch is at y 2.8, above the head's trigger, which reaches 2.5.
        GameObject perch = Build.Obj("FamiliarPos", t, 0f, 2.8f);

        // PlayerController needs the spine, head and arm, so they are built first; the fore arm is
        // made inline as a child of the arm, 0.3 along x.
        PlayerController pc = Build.Add<PlayerController>(go, "_acceleration", 25f, "_decceleration", 40f, "_maxSpeed", 8f, "_spine", spine, "_head", head.transform, "_arm", arm,
            "_foreArm", Build.Obj("ForeArm", arm, 0.3f).transform);
        PlayerSpell item = Build.Add<PlayerSpell>(go);
        Build.Add<PlayerInvincibleEffect>(go, "_normalShields", Shields("Shields", false), "_fireShields", Shields("FireShields", true), "_rootRenderer", container.gameObject);
        // PlayerBehaviour was added first so later components can be handed it, but its own fields
        // are set only here, once the controller, spell item and perch exist.
        Build.Set(player, "_transformContainer", container, "_objectCenter", new Vector3(0f, 1f, 0f), "_maxHealth", 20, "_deathTimer", 2f,
            "_familiarPos", perch.transform, "_playerShield", Scenes.ShieldSpell(), "_playerItem", item, "_controller", pc);
        // LookAtMousePosition sits on the perch, not on the player, and is given the player.
        Build.Add<LookAtMousePosition>(perch, "_player", player);
        Build.Add<PlayerExp>(go, "_levelUpVFX", Scenes.Effect("LevelUp"));
        Build.Add<PlayerGameStats>(go);
        // PlayerRevive gets the Root rigidbody and two effects, and PlayerResilience holds its own
        // Resilience spell prefab with a green card.
        Build.Add<PlayerRevive>(go, "_root", root.GetComponent<Rigidbody>(), "_vfxAura", Scenes.Effect("ReviveAura"), "_vfxAuraReturn", Scenes.Effect("ReviveReturn"));
        Build.Add<PlayerResilience>(go, "_player", player, "_spell", Scenes.Prefab("Resilience", () => Build.Add<Spell>(new GameObject("Resilience"),
            "_uIDisplay", Scenes.SpellCard("Resilience", Color.green, "Heals a little as each wave starts"))));
        return player;
    }

    /// <summary>The shield bubbles a shield item raises: two halves that open, break into shards and explode.</summary>
    static GameObject Shields(string name, bool fire)
    {
        GameObject go = new GameObject(name);
        PlayerShieldEffect[] halves = new PlayerShieldEffect[2];
        Animation[] anims = new Animation[halves.Length];
        // Half0 sits at x -0.6 and Half1 at 0.6. Each is launched up and out on its own side, (-1,
        // 1, 0) or (1, 1, 0), with a force of 4 to 6, and sheds ShieldShard debris.
        for (int i = 0; i < halves.Length; i++)
        {
            GameObject half = Build.Obj("Half" + i, go.transform, i == 0 ? -0.6f : 0.6f, 0f);
            anims[i] = GameParts.Anim(half, "ShieldOpen");
            halves[i] = Build.Add<PlayerShieldEffect>(half, "_debris", GameParts.Debris("ShieldShard"), "_anim", anims[i],
                "_launchDir", new Vector3(i == 0 ? -1f : 1f, 1f, 0f), "_launchForce", Build.Range(4f, 6f));
        }
        // The same anims array serves as the halves' own clips and as the random start animations,
        // so both refer to the same two Animation components.
        Build.Add<PlayerShields>(go, "_shields", halves, "_offset", new Vector3(0f, 1f, 0f), "_randomStartAnims", anims);
        Build.Add<PlayerShieldAudio>(go, "_auBreak", Scenes.Sound("ShieldBreak"), "_auSpawn", Scenes.Sound("ShieldSpawn"), "_auDown", Scenes.Sound("ShieldDown"));
        // Normal and fire shields both use the "Bullet ShieldBlast" key; only the blast size (3 or
        // 4) and damage (5 or 10) differ.
        Build.Add<PlayerShieldExplosion>(go, "_explosion", GameParts.Bullet("ShieldBlast", 0.1f, 1, 0.1f), "_size", fire ? 4f : 3f, "_damage", fire ? 10 : 5);
        return go;
    }

    /// <summary>The HUD: top bar (health, XP, level, cash), the play field's touch area and aim slider, spell bar,
    /// item buttons, status and shield bars, boss bar, level-up popup, wave and chest buttons; and, seen by a camera
    /// of their own that stays on while the HUD's is off for a pause, the pause and death menus and the item bar.</summary>
    public static UIPlayer Hud()
    {
        // The whole HUD is on the GUI layer, which the game camera leaves out and both HUD cameras
        // draw.
        GameObject go = Build.Obj("PlayerUI", null, 0f, 0f, LayerManager._lGUI);
        Transform t = go.transform;
        Camera cam = HudCamera(t, "HudCamera", 0.5f);
        // The menus sit 2000 units up because both cameras draw the whole GUI layer, so only
        // distance keeps them apart. With one unit per pixel, on a screen 1080 tall the HUD camera
        // sees y -540 to 540 and never reaches the menus, whose lowest parts are near y 1615. The
        // menu camera, at depth 1.5, draws after the HUD's.
        Transform menus = Build.Obj("Menus", t, 0f, 2000f).transform;
        HudCamera(menus, "MenuCamera", 1.5f);
        Transform top = TopBar(t);
        PlayField(t);
        // The pause button sits top right at (600, 330), 60 by 60, level with the top bar.
        Build.Add<PauseButton>(Build.Button(t, "PauseButton", 600f, 330f, "II", 60f, 60f).gameObject);
        LevelUp(t);
        BossDisplay(t);
        WaveButtons(t);
        // The chest buttons get the HUD camera, not the menu one, together with the buy button and
        // discount tag prefabs.
        Build.Add<UIChestButtonManager>(Build.Obj("ChestButtons", t), "_cam", cam, "_buyButton", ChestButton(), "_discountTag", DiscountTag());
        PauseMenu(menus);
        DeathMenu(menus);
        ItemBar(menus);
        TutorialScenes.HudParts(t);
        // The Paused label is placed under Menus, so only the menu camera shows it.
        Build.Add<EnableOnPause>(go, "_objs", new[] { Build.Label(menus, "Paused", "Paused", 0f, 200f).gameObject });
        // Arguments are evaluated left to right, so ItemButtons, StatusBars, ShieldsUI and
        // SpellBar are built here, and the Background sprite last of all. Transform.Find looks
        // only at direct children, so "Health" finds TopBar's label, not the slider of that name
        // inside HealthBar. The UIHealthBar found under top is the top bar's, not the boss bar's.
        return Build.Add<UIPlayer>(go, "_cam", cam, "_useItemManager", ItemButtons(t), "_healthUI", top.GetComponentInChildren<UIHealthBar>(),
            "_healthBarBorder", top.GetComponentInChildren<UIHealthBarBorder>(), "_healthUIShake", top.GetComponentInChildren<UIHealthBarShakeAnim>(),
            "_statusEffectUI", StatusBars(t, cam), "_shieldUI", ShieldsUI(t), "_healthLabel", top.Find("Health").GetComponent<UILabel>(),
            "_spellBars", new[] { SpellBar(t) }, "_xpBar", top.GetComponentInChildren<UIXPDisplay>(), "_playerCurse", top.GetComponentInChildren<UIPlayerCurse>(),
            "_btnSky", go.GetComponentInChildren<TouchClick>(), "_shootSlider", go.GetComponentInChildren<ShootSlider>(),
            "_widgets", new[] { top.GetComponent<UISprite>() }, "_bkg", Build.Sprite(t, "Background"), "_maxLevelDisplay", top.Find("MaxLevel").GetComponent<UIWidget>());
    }

    /// <summary>The top bar: health label and bars, XP bar, level, XP and skill points, cash, max-level and curse signs.</summary>
    static Transform TopBar(Transform parent)
    {
        // The bar sits at y 330, near the top edge once the HUD camera shows 360 or more units
        // above centre. The health label is at x -520; the health bar, border and shake all sit at
        // -400, on top of each other. Level is at -250, the XP bar at -150, XP at -60, skill
        // points at 40 and cash at 400.
        Transform top = Build.Obj("TopBar", parent, 0f, 330f).transform;
        Build.Add<UISprite>(top.gameObject);
        Build.Label(top, "Health", "", -520f, 0f);
        HealthBar(top, "HealthBar", -400f, 0f);
        GameObject border = Build.Obj("HealthBorder", top, -400f, 0f);
        Build.Add<UIHealthBarBorder>(border, "_borders", new[] { Build.Sprite(border.transform, "Border") }, "_startColor", Color.white, "_targetColor", Color.red);
        GameObject shake = Build.Obj("HealthShake", top, -400f, 0f);
        Build.Add<UIHealthBarShakeAnim>(shake, "_anim", GameParts.Anim(shake, "HealthShake"));
        GameObject xp = Build.Obj("XP", top, -150f, 0f);
        Build.Add<UIXPDisplay>(xp, "_bar", Build.Add<UISprite>(xp));
        DataLabel(top, "Level", DataInt.Level, -250f);
        DataLabel(top, "Exp", DataInt.Exp, -60f);
        DataLabel(top, "SkillPoints", DataInt.SkillPoints, 40f);
        GameObject cash = Build.Obj("CashDisplay", top, 400f, 0f);
        // The cash tween starts from 1.3 times scale and lasts 0.2 seconds.
        Build.Add<UICashDisplay>(cash, "_cash", Build.Label(cash.transform, "Cash", ""), "_tweenScale", Build.Add<TweenScale>(cash, "from", Vector3.one * 1.3f, "duration", 0.2f));
        // MaxLevel and Cursed sit below the bar line, at y -20 and -40; UIPlayer finds MaxLevel by
        // this exact name.
        GameObject maxLevel = Build.Obj("MaxLevel", top, -150f, -20f);
        Build.Add<UIWidget>(maxLevel);
        Build.Label(maxLevel.transform, "Label", "Max level");
        GameObject curse = Build.Obj("Cursed", top, 150f, -40f);
        Build.Add<UIPlayerCurse>(curse);
        Build.Label(curse.transform, "Label", "Cursed");
        return top;
    }

    static UISpellBar SpellBar(Transform parent)
    {
        GameObject go = Build.Obj("SpellBar", parent, 0f, -320f);
        UISpellBar bar = Build.Add<UISpellBar>(go);
        // The cooldown is a UITexture under the bar and the ready state a sprite beside it. The
        // flash effect is given a reference back to the same bar.
        Build.Add<UISpellBarSpell>(go, "_spellBarSlider", Build.Add<UITexture>(Build.Obj("Cooldown", go.transform)), "_readySprite", Build.Sprite(go.transform, "Ready"));
        Build.Add<UIInstantSpellEffect>(go, "_spellBar", bar, "_sprite", Build.Sprite(go.transform, "Flash"), "_vfx", Scenes.Effect("SpellFlash"));
        return bar;
    }

    /// <summary>The useable item slots: three keyed 1 to 3 when the player has several, one keyed W otherwise.</summary>
    static UseableItemManager ItemButtons(Transform parent)
    {
        // The slots sit at x 0, -120 and -240 within the Items group at (500, -320).
        // KeyCode.Alpha1 + i gives Alpha1, Alpha2 and Alpha3 because those key codes are
        // consecutive.
        Transform items = Build.Obj("Items", parent, 500f, -320f).transform;
        UseableItemButton[] buttons = new UseableItemButton[3];
        for (int i = 0; i < buttons.Length; i++)
            buttons[i] = ItemButton(items, "Item" + (i + 1), -120f * i, KeyCode.Alpha1 + i);
        // The single slot, keyed W, sits at x 0, the same spot as Item1.
        return Build.Add<UseableItemManager>(items.gameObject, "_itemBtnsStandalone", buttons, "_itemBtnSingleStandalone", ItemButton(items, "Item", 0f, KeyCode.W));
    }

    /// <summary>A countdown bar for each status effect, stacked over the player.</summary>
    static StatusEffectBarManager StatusBars(Transform parent, Camera cam)
    {
        // There is one bar per StatusEffect value, all at the group's origin. The cast from i
        // assumes the enum's values run from 0 to count minus 1. Each bar's name and label are the
        // enum name.
        GameObject go = Build.Obj("StatusEffects", parent, 0f, -250f);
        StatusEffectBar[] bars = new StatusEffectBar[Enum.GetValues(typeof(StatusEffect)).Length];
        for (int i = 0; i < bars.Length; i++)
        {
            string effect = ((StatusEffect)i).ToString();
            GameObject bar = Build.Obj(effect, go.transform);
            Build.Label(bar.transform, "Label", effect);
            bars[i] = Build.Add<StatusEffectBar>(bar, "_effect", (StatusEffect)i, "_bar", Build.Sprite(bar.transform, "Bar"));
        }
        // The manager gets the HUD camera and a height offset of 30.
        return Build.Add<StatusEffectBarManager>(go, "_cam", cam, "_bar", bars, "_heightOffset", 30f);
    }

    /// <summary>The shield display: one or two shields, normal or fire, and the time they have left.</summary>
    static PlayerShieldsUI ShieldsUI(Transform parent)
    {
        // The display is placed at (-400, 260), under the health bar, which sits at x -400 in the
        // top bar.
        GameObject go = Build.Obj("ShieldsUI", parent, -400f, 260f);
        GameObject box = Build.Obj("Shields", go.transform);
        Build.Label(box.transform, "Label", "Shield");
        Transform icons = Build.Obj("Icons", box.transform, 60f, 0f).transform;
        // Cyan marks normal shields and orange fire ones; One and Two are separate sprites for the
        // shield count.
        PlayerShieldsUIShields shields = Build.Add<PlayerShieldsUIShields>(icons.gameObject, "_colShield", new Color(0f, 1f, 1f), "_colShieldFire", new Color(1f, 0.5f, 0f),
            "_progBar", Build.Sprite(icons, "Bar"), "_fireShieldSprites", new[] { Build.Sprite(icons, "Fire") }, "_shieldSprites", new[] { Build.Sprite(icons, "Normal") },
            "_shieldOne", Build.Sprite(icons, "One"), "_shieldTwo", Build.Sprite(icons, "Two"));
        return Build.Add<PlayerShieldsUI>(go, "_container", box, "_countDownBar", GameParts.Slider(box.transform, "Countdown", 0f, -20f), "_shieldSprite", shields);
    }

    /// <summary>A UI camera for the GUI layer: the HUD's, which the game turns off while paused, or the menus' above it.</summary>
    static Camera HudCamera(Transform parent, string name, float depth)
    {
        GameObject go = Build.Obj(name, parent);
        // z -10 puts the camera in front of widgets at z 0 and of the play field at z 1.
        go.transform.localPosition = new Vector3(0f, 0f, -10f);
        // An orthographic size of half the screen height gives one world unit per pixel: on a
        // 720-pixel screen it is 360, so the view spans y -360 to 360. The size is read once, when
        // the camera is built.
        Camera cam = Build.Add<Camera>(go, "orthographicSize", UnityEngine.Screen.height / 2f, "cullingMask", 1 << LayerManager._lGUI, "depth", depth);
        Build.Add<UICamera>(go);
        return cam;
    }

    static UIHealthBar HealthBar(Transform parent, string name, float x, float y)
    {
        GameObject go = Build.Obj(name, parent, x, y);
        // The health and damage sliders both sit at the bar's origin, one over the other.
        UIHealthBar bar = Build.Add<UIHealthBar>(go, "_sliderHealth", GameParts.Slider(go.transform, "Health", 0f, 0f), "_sliderDamage", GameParts.Slider(go.transform, "Damage", 0f, 0f));
        // GetComponent returns null when no ObjFollow is present, so this line relies on one being
        // on the object once UIHealthBar is added. The boss bar built through here is switched off
        // the same way.
        go.GetComponent<ObjFollow>().enabled = false;
        return bar;
    }

    static void DataLabel(Transform parent, string name, DataInt data, float x)
    {
        GameObject go = Build.Obj(name, parent, x, 0f);
        // Each label shows one DataInt value through a child label "Value" that starts empty.
        Build.Add<UIDataOptionLabel>(go, "_option", data, "_lblLevel", Build.Label(go.transform, "Value", ""));
    }

    /// <summary>The play field's touch area (press to shoot, aim at the touch) and the aim slider with its fire button.</summary>
    static void PlayField(Transform parent)
    {
        // The button covers the screen, at one unit per pixel under the HUD camera, and its
        // BoxCollider is set to the same size.
        Button field = Build.Button(parent, "PlayField", 0f, 0f, null, UnityEngine.Screen.width, UnityEngine.Screen.height);
        // z 1 puts it behind widgets at z 0, as seen from the HUD camera at z -10, so those
        // widgets are nearer the camera than the field.
        field.transform.localPosition = new Vector3(0f, 0f, 1f);
        field.GetComponent<BoxCollider>().size = new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 1f);
        Build.Add<TouchClick>(field.gameObject);

        GameObject aim = Build.Obj("ShootSlider", parent, -400f, -300f);
        UISlider bar = GameParts.Slider(aim.transform, "AimSlider", 0f, 0f);
        // The aim slider starts at 0.5, the middle. Its collider is 300 by 40 with no depth, and
        // the fire button sits 220 to its right.
        bar.value = 0.5f;
        Build.Add<BoxCollider>(bar.gameObject).size = new Vector3(300f, 40f, 0f);
        Build.Add<ShootSlider>(aim, "_slider", bar, "_shootButton", Build.Button(aim.transform, "FireButton", 220f, 0f, "Fire", 100f, 60f), "_heightAdjust", 1f);
    }

    static void PauseMenu(Transform parent)
    {
        // Low in its panel, so the Quit box that MenuPause opens 385 above it sits in the middle of the screen.
        GameObject go = Build.Obj("PauseMenu", parent, 0f, -385f);
        Transform t = go.transform;
        // The buttons step down 70 at a time from 485 to 275, which within Menus comes to 100, 30,
        // -40 and -110.
        Build.Add<MenuPause>(go, "_continue", Build.Button(t, "PauseContinue", 0f, 485f, "Continue"),
            "_restart", Build.Button(t, "PauseRestart", 0f, 415f, "Restart"), "_settings", Build.Button(t, "PauseSettings", 0f, 345f, "Settings"),
            "_quit", Build.Button(t, "PauseQuit", 0f, 275f, "Quit"), "_sound", SoundCommon.MenuButtonConfirm);
    }

    static void DeathMenu(Transform parent)
    {
        GameObject go = Build.Obj("DeathMenu", parent);
        Transform t = go.transform;
        // The title is at 150 and the buttons at 60, -10 and -80, 70 apart, with the ad bonus
        // under them at -170.
        Build.Label(t, "Title", "You died", 0f, 150f);
        AdBonus(t);
        Build.Add<MenuDeath>(go, "_restart", Build.Button(t, "DeathRestart", 0f, 60f, "Restart"),
            "_btnSkillMenu", Build.Button(t, "DeathSkills", 0f, -10f, "Skills"), "_quit", Build.Button(t, "DeathQuit", 0f, -80f, "Quit"),
            "_anim", GameParts.Anim(go, "MenuDrop"));
    }

    /// <summary>The end-of-run reward offer under the death menu: shown when earned, or while an ad is ready to earn it.</summary>
    static void AdBonus(Transform menu)
    {
        GameObject go = Build.Obj("AdBonus", menu, 0f, -170f);
        GameObject bonus = Build.Obj("Bonus", go.transform);
        Build.Add<UIWidget>(bonus);
        // The menu background gets two heights, 520 with the bonus and 380 without, 140 apart; the
        // bonus has its own background as well.
        Build.Add<VideoAdBonusDisplay>(go, "_bonusDisplay", bonus.GetComponent<UIWidget>(), "_bkg", Build.Sprite(menu, "Background"),
            "_bkgBonusDisplay", Build.Sprite(bonus.transform, "Background"), "_bkgHeightBonus", 520, "_bkgHeightNoBonus", 380,
            "_rewardText", Build.Label(bonus.transform, "RewardText", "Watch a video for a reward", 0f, 30f), "_btnReward", Build.Button(bonus.transform, "WatchAd", 0f, -30f, "Watch"),
            "_display", Build.Add<UISpellDisplay>(Build.Obj("Reward", bonus.transform, -200f, 0f)),
            "_rewardFg", Build.Sprite(bonus.transform, "RewardFg"), "_rewardBkg", Build.Sprite(bonus.transform, "RewardBkg"));
    }

    /// <summary>The items in use, shown while paused or dead: a slot each, and the one hovered described.</summary>
    static void ItemBar(Transform parent)
    {
        // The selected item panel is at y -200, and the Lowest marker at -330 under Menus is
        // passed as its lowest target position.
        GameObject shown = Build.Obj("SelectedItem", parent, 0f, -200f);
        Build.Add<SelectedItemDisplay>(shown, "_spell", Build.Add<UISpellDisplay>(Build.Obj("Spell", shown.transform, -200f, 0f)),
            "_title", Build.Label(shown.transform, "Title", "", 0f, 20f), "_description", Build.Label(shown.transform, "Description", "", 0f, -20f),
            "_coloredSprites", new[] { Build.Sprite(shown.transform, "Background") }, "_targetPosMax", Build.Obj("Lowest", parent, 0f, -330f).transform,
            "_moffsetTransform", Build.Add<MenuOffsetTransform>(shown));
        GameObject bar = Build.Obj("ItemBar", parent, 0f, -120f);
        // Slots are 80 apart both ways, so the slot prefab's 70 by 70 collider leaves a 10-unit
        // gap between neighbours.
        Build.Add<UIItemBarManager>(bar, "_itemPrefab", ItemSlot(), "_seperation", 80f, "_verticalSeperation", 80f,
            "_itemHolder", Build.Obj("Items", bar.transform).transform, "_itemDisplay", shown.GetComponent<SelectedItemDisplay>());
    }

    static UIItemBar ItemSlot()
    {
        return Scenes.Prefab("ItemSlot", () =>
        {
            // The slot is built on the GUI layer, so slots placed under Menus are drawn by the HUD
            // cameras.
            GameObject go = Build.Obj("ItemSlot", null, 0f, 0f, LayerManager._lGUI);
            Build.Add<BoxCollider>(go).size = new Vector3(70f, 70f, 0f);
            return Build.Add<UIItemBar>(go, "_label", Build.Label(go.transform, "Stacks", "", 0f, -30f), "_progressBar", Build.Sprite(go.transform, "Bar"),
                "_display", Build.Add<UISpellDisplay>(Build.Obj("Spell", go.transform)), "_btn", Build.Add<Button>(go), "_highlightAnim", GameParts.Anim(go, "Highlight"));
        });
    }

    static void LevelUp(Transform parent)
    {
        // The popup is at y 150, with its title 30 above and the skill point label at its centre;
        // Stars is a VFX object that carries a ParticleSystem.
        GameObject go = Build.Obj("LevelUp", parent, 0f, 150f);
        Build.Label(go.transform, "Title", "Level up!", 0f, 30f);
        VFX vfx = Build.Add<VFX>(Build.Obj("Stars", go.transform));
        Build.Add<ParticleSystem>(vfx.gameObject);
        Build.Add<LevelupPopUp>(go, "_label", Build.Label(go.transform, "SkillPoints", ""), "_anim", GameParts.Anim(go, "LevelUp"),
            "_vfx", vfx, "_audio", Scenes.Sound("LevelUp"));
    }

    static void BossDisplay(Transform parent)
    {
        GameObject go = Build.Obj("BossDisplay", parent, 0f, 270f);
        GameObject box = Build.Obj("Boss", go.transform);
        // The boss health bar goes through HealthBar, 30 below the name, and the container is the
        // Boss child, not the display object.
        Build.Add<UIBossDisplay>(go, "_anim", GameParts.Anim(go, "BossFade"), "_label", Build.Label(box.transform, "Name", ""),
            "_txtBkg", Build.Sprite(box.transform, "NameBackground"), "_healthBar", HealthBar(box.transform, "BossHealth", 0f, -30f), "_bossContainer", box);
    }

    /// <summary>The boss wave's "next wave" button and the reroll button a Reroll stat shows.</summary>
    static void WaveButtons(Transform parent)
    {
        GameObject go = Build.Obj("WaveCounter", parent, 0f, 220f);
        // The reroll holder is 200 right of the next-wave button; WaveCounterReroll sits on
        // WaveCounter and is given the holder.
        Build.Add<WaveCounterGo>(go, "_button", Build.Button(go.transform, "NextWave", 0f, 0f, "Next wave"));
        GameObject reroll = Build.Obj("Reroll", go.transform, 200f, 0f);
        Build.Add<WaveCounterReroll>(go, "_holder", reroll, "_btn", Build.Button(reroll.transform, "RerollButton", 0f, 0f, "Reroll"));
    }

    static UseableItemButton ItemButton(Transform parent, string name, float x, KeyCode key)
    {
        // The key label starts empty, and the spell spot is a child "Spell" at the button's
        // origin.
        GameObject go = Build.Obj(name, parent, x, 0f);
        Build.Sprite(go.transform, "Background");
        return Build.Add<UseableItemButton>(go, "_UISpellPos", Build.Obj("Spell", go.transform).transform,
            "_labelKey", Build.Label(go.transform, "Key", ""), "_keyUse", key);
    }

    static Button_Chest ChestButton()
    {
        return Scenes.Prefab("ChestButton", () =>
        {
            // Its collider is 120 by 50, and it is green to buy, yellow to unlock and grey when
            // locked.
            GameObject go = Build.Obj("BuyChest", null, 0f, 0f, LayerManager._lGUI);
            Build.Add<BoxCollider>(go).size = new Vector3(120f, 50f, 0f);
            return Build.Add<Button_Chest>(go, "_label", Build.Label(go.transform, "Price", ""), "_labelMessage", Build.Label(go.transform, "Message", "", 0f, 20f),
                "_buyBtn", Build.Add<UISprite>(go), "_colBuy", Color.green, "_colUnlock", new Color(1f, 0.92f, 0.016f), "_colLocked", Color.gray);
        });
    }

    static UILabel DiscountTag()
    {
        // The tag is only a UILabel, named Discount, on the GUI layer.
        return Scenes.Prefab("DiscountTag", () => Build.Add<UILabel>(Build.Obj("Discount", null, 0f, 0f, LayerManager._lGUI)));
    }
}
