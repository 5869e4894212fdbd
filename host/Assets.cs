// Stand-in for the engine's missing loot, dragon and bullet prefabs: the FamiliarHolder, DropHolder
// and Factories/BulletFactory resources, built in code from the game's own components. Prefabs are
// assets: made once inside Engine.BuildAsset, shared by the resources that use them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static readonly Dictionary<string, UnityEngine.Object> _prefabs = new Dictionary<string, UnityEngine.Object>();

    static partial void RegisterAssets()
    {
        _prefabs.Clear();
        Engine.RegisterResource("FamiliarHolder", () => BuildFamiliarHolder());
        Engine.RegisterResource("DropHolder", () => BuildDropHolder());
        Engine.RegisterResource("Factories/BulletFactory", () => BuildBulletFactory());
    }

    /// <summary>The prefab made under this key, built once as an asset.</summary>
    static T Prefab<T>(string key, Func<T> build) where T : UnityEngine.Object
    {
        UnityEngine.Object o;
        if (!_prefabs.TryGetValue(key, out o))
        {
            o = Engine.BuildAsset(build);
            _prefabs[key] = o;
        }
        return (T)o;
    }

    static GameObject BuildFamiliarHolder()
    {
        GameObject go = Build.Obj("FamiliarHolder");
        PlayerFamiliar[] dragons =
        {
            Dragon(0, "Red Dragon", new Color(0.9f, 0.2f, 0.15f)),
            Dragon(1, "Blue Dragon", new Color(0.2f, 0.45f, 0.95f)),
            Dragon(2, "Green Dragon", new Color(0.25f, 0.8f, 0.3f)),
            Dragon(3, "Gold Dragon", new Color(0.95f, 0.8f, 0.2f)),
        };
        Build.Add<FamiliarHolder>(go, "_familiars", dragons);
        return go;
    }

    static GameObject BuildDropHolder()
    {
        GameObject go = Build.Obj("DropHolder");
        Build.Add<Drop_Holder>(go,
            "_fruitLoot", Loot(),
            "_itemsLoot", Loot(),
            "_uncommonLoot", Loot(),
            "_rareLoot", Loot(),
            "_veryRaryLoot", Loot(),
            "_bags", Loot(),
            "_dragonEggs", Loot(),
            "_health", Loot(),
            "_enemyAltLoot", Loot(),
            "_enemySecondaryAltLoot", Loot(),
            "_allDrops", Loot(),
            "_testDrops", Loot(),
            "_coins", new Drop_Coin[0]);
        return go;
    }

    static GameObject BuildBulletFactory()
    {
        GameObject go = Build.Obj("BulletFactory");
        Build.Add<BulletFactory>(go, "_enemyExplode", BulletSpawner("Enemy Explode", BulletCreateBullet.CreateOn.Dispose, 0, 30f));
        return go;
    }

    /// <summary>A fan of bullets made on an event of the bullet it rides on (the factory's main bullet when none given).</summary>
    public static BulletCreateBullet BulletSpawner(string name, BulletCreateBullet.CreateOn on, int count, float seperation, Bullet bullet = null)
    {
        return Prefab("Spawner " + name, () =>
        {
            BulletCreateBullet.BulletObject fan = new BulletCreateBullet.BulletObject
            {
                _bullet = bullet,
                _ignoreMainContact = true,
                _bulletAngle = new CustomMidevik.BulletAngle { _localSpace = true },
                _addMainVelocityPercent = new CustomMidevik.MinMaxIntValue(),
                _velocity = new CustomMidevik.MinMaxIntValue { Min = 10, Max = 12 },
            };
            return Build.Add<BulletCreateBullet>(Build.Obj(name), "_customBullet", fan, "_customCount", count,
                "_customSeperation", seperation, "_bullets", new BulletCreateBullet.BulletObject[0], "_createOn", on);
        });
    }

    /// <summary>The dragons' main bullet: a fast bullet that can bounce and split, as the player's stats say.</summary>
    public static BulletFast PlayerBullet()
    {
        return Prefab("Player Bullet", () =>
        {
            GameObject go = Build.Obj("Bullet");
            Build.Add<Bullet_Bounce>(go);
            Build.Add<Bullet_Create>(go, "_splitter", BulletSpawner("Split", BulletCreateBullet.CreateOn.BulletHitObject, 0, 20f));
            return Build.Add<BulletFast>(go, "_bulletLife", 2f, "_bDamage", 10, "_stoppingPower", 1, "_bType", BulletType.Normal, "_bulletRadius", 0.2f);
        });
    }

    static Loot Loot(float chance = 1f, params Drop_Spell[] drops)
    {
        return new Loot { _drops = drops, _dropChance = chance };
    }

    /// <summary>A spell card: the colour, name and description the UI shows, with a blank icon.</summary>
    public static UISpell SpellCard(string name, Color col, string description = "")
    {
        return Prefab("Card " + name, () =>
        {
            GameObject go = Build.Obj("UISpell " + name, null, 0f, 0f, LayerManager._lGUI);
            Build.Add<Renderer>(Build.Obj("Icon", go.transform));
            return Build.Add<UISpell>(go, "_col", col, "_name", name, "_description", description);
        });
    }

    /// <summary>A dragon: the familiar with its gun and charged shot, and its spell cards.</summary>
    static PlayerFamiliar Dragon(int num, string name, Color col)
    {
        return Prefab("Dragon " + num, () =>
        {
            GameObject go = Build.Obj(name, null, 0f, 0f, LayerManager._lPlayer);
            Spell shot = Build.Add<Spell>(Build.Obj(name + " Shot"), "_id", -1, "_uIDisplay", SpellCard(name, col), "_uiItemSort", UIItemSort.Dragon);
            PlayerSpell charged = Build.Add<PlayerSpell>(go, "_spell", shot);
            Gun_Abstract gun = Build.Add<Gun_Abstract>(go, "_defaultBullet", PlayerBullet(), "_speed", Build.Range(14f, 14f),
                "_bulletSpawnPt", Build.Obj("Muzzle", go.transform, 0f, 0.5f).transform, "_fireRate", 4f);
            Build.Add<ComponentEnablerHitableObj>(go, "_components", new Behaviour[0]);
            return Build.Add<PlayerFamiliar>(go, "_gun", gun, "_chargedShot", charged,
                "_display", SpellCard(name, col), "_displayLocked", SpellCard("Locked " + name, Color.Lerp(col, Color.black, 0.6f)));
        });
    }
}
