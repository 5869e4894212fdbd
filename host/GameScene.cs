// Stand-in for the engine's missing Game scene and its prefabs, built in code: the play field with
// its cameras, floor, walls and environment, the wave managers and enemy factory (host/Enemies.cs),
// the reward chests, the player prefab and the HUD prefab that Game instantiates for the player.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static PlayerBehaviour _gamePlayer;
    static UIPlayer _gameHud;

    /// <summary>The player prefab that Game spawns at "_SpawnPoint".</summary>
    public static PlayerBehaviour PlayerPrefab()
    {
        return _gamePlayer ?? (_gamePlayer = Engine.BuildAsset(GameScene.Player));
    }

    /// <summary>The HUD prefab that Game instantiates and binds to the player.</summary>
    public static UIPlayer PlayerUIPrefab()
    {
        return _gameHud ?? (_gameHud = Engine.BuildAsset(GameScene.Hud));
    }

    static partial void RegisterGame()
    {
        Engine.RegisterScene("Game", GameScene.Build);
    }
}

/// <summary>Small pieces the game's prefabs share: blank art, clips, effects, sounds and sliders.</summary>
static class GameParts
{
    static readonly Dictionary<string, UnityEngine.Object> _cache = new Dictionary<string, UnityEngine.Object>();

    /// <summary>The asset made under this key, built once.</summary>
    public static T Cached<T>(string key, Func<T> build) where T : UnityEngine.Object
    {
        UnityEngine.Object o;
        if (!_cache.TryGetValue(key, out o))
            _cache[key] = o = Engine.BuildAsset(build);
        return (T)o;
    }

    /// <summary>A particle effect: the VFX and one short particle system.</summary>
    public static VFX Vfx(string name, bool loop = false)
    {
        return Cached("Vfx " + name, () =>
        {
            GameObject go = new GameObject("VFX " + name);
            ParticleSystem.MainModule main = Build.Add<ParticleSystem>(Build.Obj("Particles", go.transform)).main;
            main.loop = loop;
            return Build.Add<VFX>(go);
        });
    }

    public static Animation Anim(GameObject go, string clip)
    {
        return Build.Add<Animation>(go, "clip", new AnimationClip { name = clip });
    }

    public static AudioClipMidevik Sfx(string name)
    {
        return new AudioClipMidevik { _clip = new AudioClip { name = name }, _volume = 1f, _initPitch = 1f };
    }

    public static Material Mat(string name)
    {
        return new Material((Shader)null) { name = name };
    }

    public static UISlider Slider(Transform parent, string name, float x, float y)
    {
        GameObject go = Build.Obj(name, parent, x, y);
        return Build.Add<UISlider>(go, "foregroundWidget", Build.Sprite(go.transform, "Fill"));
    }

    /// <summary>A bullet: radius, damage, life, the world acceleration it flies under, and a status it leaves on its target.</summary>
    public static Bullet Bullet(string name, float radius, int damage, float life, Vector2 gravity = default(Vector2), StatusEffect? status = null)
    {
        return Cached("Bullet " + name, () =>
        {
            GameObject go = new GameObject(name);
            Bullet b = Build.Add<Bullet>(go, "_bulletRadius", radius, "_bDamage", damage, "_bulletLife", life, "_stoppingPower", 2, "_velocityWorld", gravity);
            if (status.HasValue)
                Build.Add<StatusAffectBullet>(go, "_statusAffector", Scenes.Status(status.Value));
            return b;
        });
    }

    /// <summary>A shard that flies off, falls and vanishes after its life.</summary>
    public static FlyingDebris Debris(string name)
    {
        return Cached("Debris " + name, () => Build.Add<FlyingDebris>(new GameObject(name), "_randomRotation", Build.Range(-90f, 90f), "_life", 1.5f));
    }
}

/// <summary>The Game scene, the player and the HUD.</summary>
static class GameScene
{
    public const float CameraSize = 8f, CameraHeight = 7f;

    /// <summary>The scene: cameras, play field, spawn point, waves, enemies, chests and environment.</summary>
    public static void Build()
    {
        GameObject view = global::Build.Obj("PlayerView");
        global::Build.Add<PlayerView>(view);
        GameObject camGo = global::Build.Obj("GameCamera", view.transform, 0f, CameraHeight);
        camGo.transform.localPosition = new Vector3(0f, CameraHeight, -20f);
        camGo.tag = "MainCamera";
        global::Build.Add<Camera>(camGo, "orthographicSize", CameraSize, "cullingMask", ~(1 << LayerManager._lGUI));
        global::Build.Add<GameCamera>(camGo);
        global::Build.Add<CameraShake>(camGo);
        global::Build.Add<AudioListener>(camGo);

        GameObject floor = global::Build.Obj("Floor", null, 0f, -0.5f, LayerManager._lFloor);
        global::Build.Add<BoxCollider2D>(floor, "size", new Vector2(200f, 1f));
        for (int side = -1; side <= 1; side += 2)
        {
            GameObject wall = global::Build.Obj(side < 0 ? "WallLeft" : "WallRight", null, side * 45f, 10f);
            global::Build.Add<BoxCollider2D>(wall, "isTrigger", true, "size", new Vector2(2f, 40f));
            global::Build.Add<Wall>(wall);
        }
        GameObject killZone = global::Build.Obj("KillZone", null, 0f, -14f);
        global::Build.Add<BoxCollider2D>(killZone, "isTrigger", true, "size", new Vector2(200f, 2f));
        global::Build.Add<KillZone>(killZone);

        global::Build.Obj("_SpawnPoint");
        Enemies.BuildFactory();
        Enemies.BuildManager();
        Chests();
        Environment();
        global::Build.Add<GarbageCollectOnWaveStart>(global::Build.Obj("GarbageCollector"));
    }

    /// <summary>The chests a boss wave drops: three rewards, two treasure-map bonuses, two chest droppers.</summary>
    static void Chests()
    {
        GameObject go = global::Build.Obj("ChestRewardManager");
        Func<string, float, ChestReward> reward = (name, x) =>
        {
            GameObject r = global::Build.Obj(name, go.transform, x, 9f);
            return global::Build.Add<ChestReward>(r, "_drop", Chest("Chest", DropType.Common, 25),
                "_uncommonDrop", Chest("UncommonChest", DropType.Uncommon, 60), "_rareDrop", Chest("RareChest", DropType.Rare, 120),
                "_healthDrop", Chest("HealthChest", DropType.Health, 40), "_magicDrop", Chest("MagicChest", DropType.Items, 200),
                "_dropTime", global::Build.Range(0.5f, 1.5f));
        };
        global::Build.Add<ChestRewardManager>(go,
            "_rewards", new[] { reward("Reward1", -6f), reward("Reward2", 0f), reward("Reward3", 6f) },
            "_bonusRewards", new[] { reward("Bonus1", -9f), reward("Bonus2", -3f), reward("Bonus3", 3f), reward("Bonus4", 9f) },
            "_chestDropper", new[] { reward("Dropper1", -4f), reward("Dropper2", 4f) });
    }

    /// <summary>A reward chest: a drop that lands, shows its buy button and opens into loot.</summary>
    static Drop Chest(string name, DropType type, int price)
    {
        return GameParts.Cached("Chest " + name, () =>
        {
            GameObject go = new GameObject(name);
            Renderer renderer = global::Build.Add<Renderer>(go);
            global::Build.Add<Rigidbody2D>(go, "isKinematic", true, "gravityScale", 0f);
            global::Build.Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(1.5f, 1f));
            Drop drop = global::Build.Add<Drop>(go, "_pickUpType", PickUpType.None, "_lifeTime", -1f);
            global::Build.Add<Drop_Chest>(go, "_audioOpen", GameParts.Sfx("ChestOpen"), "_audioItem", GameParts.Sfx("ChestItem"),
                "_price", price, "_priceIncrement", price / 5, "_maxIncrements", 3, "_itemSpawnPoint", global::Build.Obj("ItemSpawn", go.transform, 0f, 1f).transform,
                "_launchHeight", global::Build.Range(8f, 12f), "_dropType", type, "_animOpen", GameParts.Anim(go, "ChestOpen"),
                "_renderer", renderer, "_transparentMat", GameParts.Mat("ChestTransparent"));
            return drop;
        });
    }

    /// <summary>The scenery: generated rocks, the scrolling sky, the skybox and the fog.</summary>
    static void Environment()
    {
        GameObject go = global::Build.Obj("Environment");
        Renderer[] rocks = new Renderer[2];
        for (int i = 0; i < rocks.Length; i++)
            rocks[i] = GameParts.Cached("Rock" + i, () => global::Build.Add<Renderer>(new GameObject("Rock")));
        EnvironmentGenerator[] generators = new EnvironmentGenerator[2];
        Transform[] segments = new Transform[generators.Length];
        for (int i = 0; i < generators.Length; i++)
        {
            GameObject seg = global::Build.Obj("Segment" + i, go.transform);
            segments[i] = seg.transform;
            GameObject gen = global::Build.Obj("Generator", seg.transform, -20f, 0f);
            gen.transform.localPosition = new Vector3(-20f, 0f, 15f);
            GameObject end = global::Build.Obj("End", seg.transform, 20f, 0f);
            end.transform.localPosition = new Vector3(20f, 0f, 15f);
            generators[i] = global::Build.Add<EnvironmentGenerator>(gen, "_distance", 0.3f * i, "_end", end.transform,
                "_rocky", new EnvironmentGenerator.Environment { _objects = rocks, _distance = new Vector2(2f, 6f), _heightOffset = new Vector2(-0.5f, 0.5f) });
        }
        EnvironmentController env = global::Build.Add<EnvironmentController>(go, "_environments", generators, "_mat", GameParts.Mat("Environment"),
            "_fogColor", new Color(0.6f, 0.7f, 0.8f));
        global::Build.Add<RandomEnvironment>(go);
        global::Build.Add<EnvironmentManager>(go, "_environments", segments, "_length", 40f);

        GameObject sky = global::Build.Obj("Sky", null, 0f, 10f);
        global::Build.Add<Skyscroll>(sky, "_renderer", global::Build.Add<Renderer>(sky), "_speed", new Vector2(0.01f, 0f));
        global::Build.Add<SkyboxEnvironment>(sky, "_envController", env, "_sunnyMat", GameParts.Mat("SkySunny"), "_mountainsMat", GameParts.Mat("SkyMountains"),
            "_animSkybox", GameParts.Anim(sky, "SkyCycle"), "_skyBox", global::Build.Add<Skybox>(sky), "_mountainEnvironments", new[] { EnvironmentType.Rocky });

        GameObject fog = global::Build.Obj("Fog");
        RenderSettingsComponent settings = global::Build.Add<RenderSettingsComponent>(fog, "fog", true, "fogColor", new Color(0.6f, 0.7f, 0.8f));
        global::Build.Add<SceneFogSetter>(fog, "_editor", settings, "_mobile", settings, "_standalone", settings, "_webGL", settings, "_ios", settings, "_windowsPhone", settings);
    }

    /// <summary>The player: body, aiming limbs, the familiar's perch that looks at the cursor, shields and stats.</summary>
    public static PlayerBehaviour Player()
    {
        GameObject go = global::Build.Obj("Player", null, 0f, 0f, LayerManager._lPlayer);
        Transform t = go.transform;
        PlayerBehaviour player = global::Build.Add<PlayerBehaviour>(go);
        global::Build.Add<Rigidbody2D>(go, "isKinematic", true, "gravityScale", 0f);
        global::Build.Add<CircleCollider2D>(go, "isTrigger", true, "radius", 1f, "offset", new Vector2(0f, 1f));
        Transform container = global::Build.Obj("Container", t).transform;
        GameObject body = global::Build.Obj("Body", container, 0f, 1f);
        body.transform.localScale = new Vector3(1.5f, 2f, 1f);
        global::Build.Add<SkinnedMeshRenderer>(body);
        Transform spine = global::Build.Obj("Spine", container, 0f, 1.2f).transform;
        Transform arm = global::Build.Obj("Arm", spine, 0.4f, 0.3f).transform;
        GameObject head = global::Build.Obj("Head", spine, 0f, 0.9f, LayerManager._lBlocker);
        global::Build.Add<CircleCollider2D>(head, "isTrigger", true, "radius", 0.4f);
        GameObject root = global::Build.Obj("Root", t, 0f, 1f);
        global::Build.Add<Rigidbody>(root);
        global::Build.Add<BoxCollider>(root);
        GameObject perch = global::Build.Obj("FamiliarPos", t, 0f, 2.8f);

        PlayerController pc = global::Build.Add<PlayerController>(go, "_acceleration", 25f, "_decceleration", 40f, "_maxSpeed", 8f, "_spine", spine, "_head", head.transform, "_arm", arm,
            "_foreArm", global::Build.Obj("ForeArm", arm, 0.3f).transform);
        PlayerSpell item = global::Build.Add<PlayerSpell>(go);
        global::Build.Add<PlayerInvincibleEffect>(go, "_normalShields", Shields("Shields", false), "_fireShields", Shields("FireShields", true), "_rootRenderer", container.gameObject);
        global::Build.Set(player, "_transformContainer", container, "_objectCenter", new Vector3(0f, 1f, 0f), "_maxHealth", 20, "_deathTimer", 2f,
            "_familiarPos", perch.transform, "_playerShield", HitShield(), "_playerItem", item, "_controller", pc);
        global::Build.Add<LookAtMousePosition>(perch, "_player", player);
        global::Build.Add<PlayerExp>(go, "_levelUpVFX", GameParts.Vfx("LevelUp"));
        global::Build.Add<PlayerGameStats>(go);
        global::Build.Add<PlayerRevive>(go, "_root", root.GetComponent<Rigidbody>(), "_vfxAura", GameParts.Vfx("ReviveAura"), "_vfxAuraReturn", GameParts.Vfx("ReviveReturn"));
        global::Build.Add<PlayerResilience>(go, "_player", player, "_spell", HitShield());
        return player;
    }

    /// <summary>The short shield spell a hit gives the player while it flickers.</summary>
    static Spell HitShield()
    {
        return GameParts.Cached("HitShield", () => global::Build.Add<Spell>(new GameObject("HitShield"), "_coolDown", 0f));
    }

    /// <summary>The shield bubbles a shield item raises: two halves that open, break into shards and explode.</summary>
    static GameObject Shields(string name, bool fire)
    {
        GameObject go = new GameObject(name);
        PlayerShieldEffect[] halves = new PlayerShieldEffect[2];
        Animation[] anims = new Animation[halves.Length];
        for (int i = 0; i < halves.Length; i++)
        {
            GameObject half = global::Build.Obj("Half" + i, go.transform, i == 0 ? -0.6f : 0.6f, 0f);
            anims[i] = GameParts.Anim(half, "ShieldOpen");
            halves[i] = global::Build.Add<PlayerShieldEffect>(half, "_debris", GameParts.Debris("ShieldShard"), "_anim", anims[i],
                "_launchDir", new Vector3(i == 0 ? -1f : 1f, 1f, 0f), "_launchForce", global::Build.Range(4f, 6f));
        }
        global::Build.Add<PlayerShields>(go, "_shields", halves, "_offset", new Vector3(0f, 1f, 0f), "_randomStartAnims", anims);
        global::Build.Add<PlayerShieldAudio>(go, "_auBreak", GameParts.Sfx("ShieldBreak"), "_auSpawn", GameParts.Sfx("ShieldSpawn"), "_auDown", GameParts.Sfx("ShieldDown"));
        global::Build.Add<PlayerShieldExplosion>(go, "_explosion", GameParts.Bullet("ShieldBlast", 0.1f, 1, 0.1f), "_size", fire ? 4f : 3f, "_damage", fire ? 10 : 5);
        return go;
    }

    /// <summary>The HUD: health, XP, cash, spell bar, status and shield bars, boss bar, the play field's touch
    /// area and aim slider, pause, death and level-up menus, chest buttons.</summary>
    public static UIPlayer Hud()
    {
        GameObject go = global::Build.Obj("PlayerUI", null, 0f, 0f, LayerManager._lGUI);
        Transform t = go.transform;
        Camera cam = HudCamera(t, "HudCamera");
        Transform menus = global::Build.Obj("Menus", t, 0f, 2000f).transform;
        HudCamera(menus, "MenuCamera");

        Transform top = global::Build.Obj("TopBar", t, 0f, 330f).transform;
        UISprite topBkg = global::Build.Sprite(top, "Background");
        UILabel healthLabel = global::Build.Label(top, "Health", "", -520f, 0f);
        UIHealthBar healthBar = HealthBar(top, "HealthBar", -400f, 0f);
        GameObject xp = global::Build.Obj("XP", top, -150f, 0f);
        UIXPDisplay xpBar = global::Build.Add<UIXPDisplay>(xp, "_bar", global::Build.Add<UISprite>(xp));
        DataLabel(top, "Level", DataInt.Level, -250f);
        DataLabel(top, "Exp", DataInt.Exp, -60f);
        DataLabel(top, "SkillPoints", DataInt.SkillPoints, 40f);
        GameObject cashGo = global::Build.Obj("CashDisplay", top, 400f, 0f);
        global::Build.Add<UICashDisplay>(cashGo, "_cash", global::Build.Label(cashGo.transform, "Cash", ""),
            "_tweenScale", global::Build.Add<TweenScale>(cashGo, "from", Vector3.one * 1.3f, "duration", 0.2f));
        GameObject maxLevel = global::Build.Obj("MaxLevel", top, -150f, -20f);
        global::Build.Label(maxLevel.transform, "Label", "Max level");
        GameObject curse = global::Build.Obj("Cursed", top, 150f, -40f);
        global::Build.Label(curse.transform, "Label", "Cursed");
        GameObject border = global::Build.Obj("HealthBorder", top, -400f, 0f);
        global::Build.Add<UIHealthBarBorder>(border, "_borders", new[] { global::Build.Sprite(border.transform, "Border") },
            "_startColor", Color.white, "_targetColor", Color.red);
        GameObject shake = global::Build.Obj("HealthShake", top, -400f, 0f);
        global::Build.Add<UIHealthBarShakeAnim>(shake, "_anim", GameParts.Anim(shake, "HealthShake"));
        GameObject playerHealth = global::Build.Obj("PlayerHealth", top, -400f, -40f);
        global::Build.Add<UIPlayerHealth>(playerHealth, "_healthSlider", GameParts.Slider(playerHealth.transform, "Slider", 0f, 0f),
            "_healthLabel", global::Build.Label(playerHealth.transform, "Label", ""));

        PlayField(t, out TouchClick sky, out ShootSlider slider);
        Button pause = global::Build.Button(t, "PauseButton", 600f, 330f, "II", 60f, 60f);
        global::Build.Add<PauseButton>(pause.gameObject);
        PauseMenu(menus);
        DeathMenu(menus);
        LevelUp(t);
        BossDisplay(t);
        WaveButtons(t);
        GameObject chestButtons = global::Build.Obj("ChestButtons", t);
        global::Build.Add<UIChestButtonManager>(chestButtons, "_cam", cam, "_buyButton", ChestButton(), "_discountTag", DiscountTag());

        GameObject spells = global::Build.Obj("SpellBar", t, 0f, -320f);
        UITexture fill = global::Build.Add<UITexture>(global::Build.Obj("Cooldown", spells.transform));
        UISpellBar spellBar = global::Build.Add<UISpellBar>(spells);
        global::Build.Add<UISpellBarSpell>(spells, "_spellBarSlider", fill, "_readySprite", global::Build.Sprite(spells.transform, "Ready"));
        global::Build.Add<UIInstantSpellEffect>(spells, "_spellBar", spellBar, "_sprite", global::Build.Sprite(spells.transform, "Flash"), "_vfx", GameParts.Vfx("SpellFlash"));

        GameObject items = global::Build.Obj("Items", t, 500f, -320f);
        UseableItemButton[] itemButtons = new UseableItemButton[3];
        for (int i = 0; i < itemButtons.Length; i++)
            itemButtons[i] = ItemButton(items.transform, "Item" + (i + 1), -120f * i, KeyCode.Alpha1 + i);
        GameObject status = global::Build.Obj("StatusEffects", t, 0f, -250f);
        StatusEffectBar[] bars = new StatusEffectBar[Enum.GetValues(typeof(StatusEffect)).Length];
        for (int i = 0; i < bars.Length; i++)
        {
            GameObject bar = global::Build.Obj(((StatusEffect)i).ToString(), status.transform);
            global::Build.Label(bar.transform, "Label", ((StatusEffect)i).ToString(), 0f, 0f);
            bars[i] = global::Build.Add<StatusEffectBar>(bar, "_effect", (StatusEffect)i, "_bar", global::Build.Sprite(bar.transform, "Bar"));
        }

        GameObject shields = global::Build.Obj("ShieldsUI", t, -400f, 260f);
        GameObject shieldBox = global::Build.Obj("Shields", shields.transform);
        global::Build.Label(shieldBox.transform, "Label", "Shield");
        GameObject shieldIcons = global::Build.Obj("Icons", shieldBox.transform, 60f, 0f);
        global::Build.Add<PlayerShieldsUIShields>(shieldIcons, "_colShield", new Color(0f, 1f, 1f), "_colShieldFire", new Color(1f, 0.5f, 0f),
            "_progBar", global::Build.Sprite(shieldIcons.transform, "Bar"), "_fireShieldSprites", new[] { global::Build.Sprite(shieldIcons.transform, "Fire") },
            "_shieldSprites", new[] { global::Build.Sprite(shieldIcons.transform, "Normal") },
            "_shieldOne", global::Build.Sprite(shieldIcons.transform, "One"), "_shieldTwo", global::Build.Sprite(shieldIcons.transform, "Two"));
        global::Build.Add<PlayerShieldsUI>(shields, "_container", shieldBox, "_countDownBar", GameParts.Slider(shieldBox.transform, "Countdown", 0f, -20f),
            "_shieldSprite", shieldIcons.GetComponent<PlayerShieldsUIShields>());

        global::Build.Add<EnableOnPause>(go, "_objs", new[] { global::Build.Label(menus, "Paused", "Paused", 0f, 200f).gameObject });
        return global::Build.Add<UIPlayer>(go, "_cam", cam,
            "_useItemManager", global::Build.Add<UseableItemManager>(items, "_itemBtnsStandalone", itemButtons, "_itemBtnSingleStandalone", ItemButton(items.transform, "Item", 0f, KeyCode.W)),
            "_healthUI", healthBar, "_healthBarBorder", border.GetComponent<UIHealthBarBorder>(), "_healthUIShake", shake.GetComponent<UIHealthBarShakeAnim>(),
            "_statusEffectUI", global::Build.Add<StatusEffectBarManager>(status, "_cam", cam, "_bar", bars, "_heightOffset", 30f),
            "_shieldUI", shields.GetComponent<PlayerShieldsUI>(), "_healthLabel", healthLabel, "_spellBars", new[] { spellBar }, "_xpBar", xpBar,
            "_playerCurse", global::Build.Add<UIPlayerCurse>(curse), "_btnSky", sky, "_shootSlider", slider,
            "_widgets", new[] { topBkg }, "_bkg", global::Build.Sprite(t, "Background"), "_maxLevelDisplay", global::Build.Add<UIWidget>(maxLevel));
    }

    /// <summary>A UI camera for the GUI layer: the HUD's, which the game turns off while paused, or the menus'.</summary>
    static Camera HudCamera(Transform parent, string name)
    {
        GameObject go = global::Build.Obj(name, parent);
        go.transform.localPosition = new Vector3(0f, 0f, -10f);
        Camera cam = global::Build.Add<Camera>(go, "orthographicSize", UnityEngine.Screen.height / 2f, "cullingMask", 1 << LayerManager._lGUI);
        global::Build.Add<UICamera>(go);
        return cam;
    }

    static UIHealthBar HealthBar(Transform parent, string name, float x, float y)
    {
        GameObject go = global::Build.Obj(name, parent, x, y);
        UIHealthBar bar = global::Build.Add<UIHealthBar>(go, "_sliderHealth", GameParts.Slider(go.transform, "Health", 0f, 0f), "_sliderDamage", GameParts.Slider(go.transform, "Damage", 0f, 0f));
        go.GetComponent<ObjFollow>().enabled = false;
        return bar;
    }

    static void DataLabel(Transform parent, string name, DataInt data, float x)
    {
        GameObject go = global::Build.Obj(name, parent, x, 0f);
        global::Build.Add<UIDataOptionLabel>(go, "_option", data, "_lblLevel", global::Build.Label(go.transform, "Value", ""));
    }

    /// <summary>The play field's touch area (press to shoot, aim at the touch) and the aim slider with its fire button.</summary>
    static void PlayField(Transform parent, out TouchClick touch, out ShootSlider slider)
    {
        Button field = global::Build.Button(parent, "PlayField", 0f, 0f, null, UnityEngine.Screen.width, UnityEngine.Screen.height);
        field.transform.localPosition = new Vector3(0f, 0f, 1f);
        field.GetComponent<BoxCollider>().size = new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 1f);
        touch = global::Build.Add<TouchClick>(field.gameObject);

        GameObject aim = global::Build.Obj("ShootSlider", parent, -400f, -300f);
        UISlider bar = GameParts.Slider(aim.transform, "AimSlider", 0f, 0f);
        bar.value = 0.5f;
        global::Build.Add<BoxCollider>(bar.gameObject).size = new Vector3(300f, 40f, 0f);
        global::Build.Add<Button>(aim);
        slider = global::Build.Add<ShootSlider>(aim, "_slider", bar, "_shootButton", global::Build.Button(aim.transform, "FireButton", 220f, 0f, "Fire", 100f, 60f), "_heightAdjust", 1f);
    }

    static void PauseMenu(Transform parent)
    {
        GameObject go = global::Build.Obj("PauseMenu", parent);
        Transform t = go.transform;
        global::Build.Add<MenuPause>(go, "_continue", global::Build.Button(t, "PauseContinue", 0f, 100f, "Continue"),
            "_restart", global::Build.Button(t, "PauseRestart", 0f, 30f, "Restart"), "_settings", global::Build.Button(t, "PauseSettings", 0f, -40f, "Settings"),
            "_quit", global::Build.Button(t, "PauseQuit", 0f, -110f, "Quit"), "_sound", SoundCommon.MenuButtonConfirm);
    }

    static void DeathMenu(Transform parent)
    {
        GameObject go = global::Build.Obj("DeathMenu", parent);
        Transform t = go.transform;
        global::Build.Label(t, "Title", "You died", 0f, 150f);
        global::Build.Add<MenuDeath>(go, "_restart", global::Build.Button(t, "DeathRestart", 0f, 60f, "Restart"),
            "_btnSkillMenu", global::Build.Button(t, "DeathSkills", 0f, -10f, "Skills"), "_quit", global::Build.Button(t, "DeathQuit", 0f, -80f, "Quit"),
            "_anim", GameParts.Anim(go, "MenuDrop"));
    }

    static void LevelUp(Transform parent)
    {
        GameObject go = global::Build.Obj("LevelUp", parent, 0f, 150f);
        global::Build.Label(go.transform, "Title", "Level up!", 0f, 30f);
        VFX vfx = global::Build.Add<VFX>(global::Build.Obj("Stars", go.transform));
        global::Build.Add<ParticleSystem>(vfx.gameObject);
        global::Build.Add<LevelupPopUp>(go, "_label", global::Build.Label(go.transform, "SkillPoints", ""), "_anim", GameParts.Anim(go, "LevelUp"),
            "_vfx", vfx, "_audio", GameParts.Sfx("LevelUp"));
    }

    static void BossDisplay(Transform parent)
    {
        GameObject go = global::Build.Obj("BossDisplay", parent, 0f, 270f);
        GameObject box = global::Build.Obj("Boss", go.transform);
        global::Build.Add<UIBossDisplay>(go, "_anim", GameParts.Anim(go, "BossFade"), "_label", global::Build.Label(box.transform, "Name", ""),
            "_txtBkg", global::Build.Sprite(box.transform, "NameBackground"), "_healthBar", HealthBar(box.transform, "BossHealth", 0f, -30f), "_bossContainer", box);
    }

    /// <summary>The boss wave's "next wave" button and the reroll button a Reroll stat shows.</summary>
    static void WaveButtons(Transform parent)
    {
        GameObject go = global::Build.Obj("WaveCounter", parent, 0f, 220f);
        global::Build.Add<WaveCounterGo>(go, "_button", global::Build.Button(go.transform, "NextWave", 0f, 0f, "Next wave"));
        GameObject reroll = global::Build.Obj("Reroll", go.transform, 200f, 0f);
        global::Build.Add<WaveCounterReroll>(go, "_holder", reroll, "_btn", global::Build.Button(reroll.transform, "RerollButton", 0f, 0f, "Reroll"));
    }

    static UseableItemButton ItemButton(Transform parent, string name, float x, KeyCode key)
    {
        GameObject go = global::Build.Obj(name, parent, x, 0f);
        global::Build.Sprite(go.transform, "Background");
        return global::Build.Add<UseableItemButton>(go, "_UISpellPos", global::Build.Obj("Spell", go.transform).transform,
            "_labelKey", global::Build.Label(go.transform, "Key", ""), "_keyUse", key);
    }

    static Button_Chest ChestButton()
    {
        return GameParts.Cached("ChestButton", () =>
        {
            GameObject go = global::Build.Obj("BuyChest", null, 0f, 0f, LayerManager._lGUI);
            global::Build.Add<BoxCollider>(go).size = new Vector3(120f, 50f, 0f);
            return global::Build.Add<Button_Chest>(go, "_label", global::Build.Label(go.transform, "Price", ""), "_labelMessage", global::Build.Label(go.transform, "Message", "", 0f, 20f),
                "_buyBtn", global::Build.Add<UISprite>(go), "_colBuy", Color.green, "_colUnlock", new Color(1f, 0.92f, 0.016f), "_colLocked", Color.gray);
        });
    }

    static UILabel DiscountTag()
    {
        return GameParts.Cached("DiscountTag", () => global::Build.Add<UILabel>(global::Build.Obj("Discount", null, 0f, 0f, LayerManager._lGUI)));
    }
}
