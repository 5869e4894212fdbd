// Stand-in for the engine's missing loot, dragon and bullet prefabs: the FamiliarHolder, DropHolder
// and Factories/BulletFactory resources, built in code from the game's own components. Prefabs are
// assets: each is made once inside Engine.BuildAsset and shared by whatever refers to it. Art is a
// blank placeholder (an empty Renderer, Material, clip or particle system).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static readonly Dictionary<string, UnityEngine.Object> _prefabs = new Dictionary<string, UnityEngine.Object>();

    static partial void RegisterAssets()
    {
        _prefabs.Clear();
        Engine.RegisterResource("FamiliarHolder", BuildFamiliarHolder);
        Engine.RegisterResource("DropHolder", BuildDropHolder);
        Engine.RegisterResource("Factories/BulletFactory", BuildBulletFactory);
    }

    /// <summary>The prefab made under this key, built once as an asset.</summary>
    public static T Prefab<T>(string key, Func<T> build) where T : UnityEngine.Object
    {
        UnityEngine.Object o;
        if (!_prefabs.TryGetValue(key, out o))
        {
            o = Engine.BuildAsset(build);
            _prefabs[key] = o;
        }
        return (T)o;
    }

    static readonly string[] DragonNames = { "Red Dragon", "Blue Dragon", "Green Dragon", "Gold Dragon" };
    static readonly Color[] DragonColors = { new Color(0.9f, 0.2f, 0.15f), new Color(0.2f, 0.45f, 0.95f), new Color(0.25f, 0.8f, 0.3f), new Color(0.95f, 0.8f, 0.2f) };
    static readonly string[] DragonBolts = { "Fire", "Ice", "Poison", "Lightning" };
    static readonly StatusEffect?[] DragonStatus = { null, StatusEffect.Frozen, StatusEffect.Poison, StatusEffect.Electric };

    #region Resources
    static GameObject BuildFamiliarHolder()
    {
        PlayerFamiliar[] dragons = new PlayerFamiliar[DragonNames.Length];
        for (int i = 0; i < dragons.Length; i++)
            dragons[i] = Dragon(i);
        return Build.Add<FamiliarHolder>(Build.Obj("FamiliarHolder"), "_familiars", dragons).gameObject;
    }

    /// <summary>A loot table per DropType (ids fixed: unlocks are saved by id); All and Test hold every spell drop, coins come in
    /// three values, ascending as DropFactory needs. The enemies' alt table sometimes falls to the secondary one. Enemy dragons
    /// carry the eggs, one in four.</summary>
    static GameObject BuildDropHolder()
    {
        Drop_Spell apple = SpellDrop(Fruit(StatSpell(1, "Apple", new Color(0.9f, 0.1f, 0.1f), "Max health +5", StatType.MaxHealth, 5, 0f, 10, true)));
        Drop_Spell cherry = SpellDrop(Fruit(StatSpell(2, "Cherry", new Color(0.8f, 0f, 0.3f), "Damage +2 for 10 s", StatType.Damage, 2, 10f, 0)));
        Drop_Spell grape = SpellDrop(Fruit(StatSpell(3, "Grape", new Color(0.5f, 0.2f, 0.7f), "Fire rate +25% for 10 s", StatType.FireRate, 25, 10f, 0)));
        Drop_Spell heart = HeartDrop();
        Drop_Spell[] items =
        {
            SpellDrop(BubbleSpell(5), PickUpType.UseableItem),
            SpellDrop(ShieldSpell(6, "Shield", 6f), PickUpType.UseableItem),
            SpellDrop(MagnetSpell(7), PickUpType.UseableItem),
            SpellDrop(BombSpell(8), PickUpType.UseableItem),
        };
        Drop_Spell[] uncommon =
        {
            SpellDrop(KeySpell(9)),
            SpellDrop(ShrinkSpell(10)),
            SpellDrop(PowerMoneySpell(11)),
            SpellDrop(StatSpell(12, "Split Shot", new Color(0.9f, 0.6f, 0.2f), "Bullets split on hit for 10 s", StatType.BulletSplit, 2, 10f, 0)),
            SpellDrop(BagSpell(16, "Item Bag", new Color(0.6f, 0.45f, 0.2f), 3, 5)),
        };
        Drop_Spell[] rare =
        {
            SpellDrop(StatSpell(13, "Fire Wall", new Color(1f, 0.4f, 0.1f), "A wall of bullets for 10 s", StatType.BulletWallBonus, 2, 10f, 0)),
            SpellDrop(StatSpell(14, "Bounce Shot", new Color(0.3f, 0.9f, 0.9f), "Bullets bounce for 10 s", StatType.BulletBounce, 2, 10f, 0)),
            SpellDrop(BoltSpell(15, "Storm Bolt", new Color(0.7f, 0.7f, 1f), Bolt("Storm", StatusEffect.Electric, true))),
        };
        Drop_Spell[] veryRare =
        {
            SpellDrop(BoltSpell(17, "Curse Bolt", new Color(0.4f, 0f, 0.5f), Bolt("Curse", StatusEffect.Cursed))),
        };
        Drop_Spell[] bags = { SpellDrop(BagSpell(18, "Fruit Basket", new Color(0.8f, 0.6f, 0.3f), -1, -1)) };
        Drop_Spell[] eggs = new Drop_Spell[DragonNames.Length - 1];
        for (int i = 1; i < DragonNames.Length; i++)
            eggs[i - 1] = EggDrop(i);
        List<Drop_Spell> all = new List<Drop_Spell> { apple, cherry, grape, heart };
        foreach (Drop_Spell[] table in new[] { items, uncommon, rare, veryRare, bags, eggs })
            all.AddRange(table);
        Loot enemyAlt = Loot(0.3f, cherry, grape, heart);
        enemyAlt._altDropType = DropType.EnemySecondaryAlt;
        enemyAlt._altDropChance = 0.1f;

        GameObject go = Build.Obj("DropHolder");
        Build.Add<Drop_Holder>(go,
            "_fruitLoot", Loot(0.35f, apple, cherry, grape),
            "_itemsLoot", Loot(0.1f, items),
            "_uncommonLoot", Loot(0.1f, uncommon),
            "_rareLoot", Loot(0.05f, rare),
            "_veryRaryLoot", Loot(0.05f, veryRare),
            "_bags", Loot(0.05f, bags),
            "_dragonEggs", Loot(0.25f, eggs),
            "_health", Loot(0.2f, heart),
            "_enemyAltLoot", enemyAlt,
            "_enemySecondaryAltLoot", Loot(0.3f, apple),
            "_allDrops", Loot(1f, all.ToArray()),
            "_testDrops", Loot(1f, all.ToArray()),
            "_coins", new[] { Coin("Copper Coin", 1), Coin("Silver Coin", 5), Coin("Gold Coin", 25) });
        return go;
    }

    static GameObject BuildBulletFactory()
    {
        return Build.Add<BulletFactory>(Build.Obj("BulletFactory"), "_enemyExplode", BulletSpawner("Enemy Explode", BulletCreateBullet.CreateOn.Dispose, 0)).gameObject;
    }

    static Loot Loot(float chance, params Drop_Spell[] drops)
    {
        return new Loot { _drops = drops, _dropChance = chance };
    }
    #endregion

    #region Art
    /// <summary>A blank effect: VFX over one particle system (looping ones last until told to stop).</summary>
    public static VFX Effect(string name, bool loop = false)
    {
        return Prefab("VFX " + name, () =>
        {
            GameObject go = Build.Obj("VFX " + name);
            ParticleSystem.MainModule main = Build.Add<ParticleSystem>(Build.Obj("Particles", go.transform)).main;
            main.loop = loop;
            return Build.Add<VFX>(go);
        });
    }

    /// <summary>A spell card: the colour, name and description the UI shows, with a blank icon.</summary>
    public static UISpell SpellCard(string name, Color col, string description = "")
    {
        return Prefab("Card " + name, () =>
        {
            GameObject go = Build.Obj("Card " + name, null, 0f, 0f, LayerManager._lGUI);
            Build.Add<Renderer>(Build.Obj("Icon", go.transform));
            return Build.Add<UISpell>(go, "_col", col, "_name", name, "_description", description);
        });
    }
    #endregion

    #region Dragons
    /// <summary>A dragon: the familiar with its gun (main bullet, wall, sounds, flash), its charged shot and its cards. The gun
    /// fires along the familiar's forward, which the player's perch turns toward the cursor.</summary>
    static PlayerFamiliar Dragon(int num)
    {
        string name = DragonNames[num];
        Color col = DragonColors[num];
        return Prefab(name, () =>
        {
            GameObject go = Build.Obj(name, null, 0f, 0f, LayerManager._lPlayer);
            Build.Add<Renderer>(Build.Obj("Body", go.transform));
            GameObject gunGo = Build.Obj("Gun", go.transform);
            Transform muzzle = Build.Obj("Muzzle", gunGo.transform).transform;
            muzzle.localPosition = new Vector3(0f, 0f, 0.6f);
            Gun_Abstract gun = Build.Add<Gun_Abstract>(gunGo, "_defaultBullet", PlayerBullet(), "_speed", Build.Range(14f, 16f),
                "_bulletSpawnPt", muzzle, "_fireRate", 3f + num * 0.5f, "_offset", 0.02f);
            Build.Add<BulletWall>(gunGo);
            Build.Add<PlayerGun_SFX>(gunGo);
            Build.Add<Gun_VFX>(gunGo, "_fireVfx", Effect("Muzzle Flash"));
            Spell shot = BoltSpell(-1, name + " Shot", col, Bolt(DragonBolts[num], DragonStatus[num], num == 3), 5f);
            PlayerSpell charged = Build.Add<PlayerSpell>(go, "_spell", shot);
            Build.Add<ComponentEnablerHitableObj>(go, "_components", new Behaviour[] { gun });
            PlayerFamiliar familiar = Build.Add<PlayerFamiliar>(go, "_gun", gun, "_chargedShot", charged,
                "_display", SpellCard(name, col), "_displayLocked", SpellCard("Locked " + name, Color.Lerp(col, Color.black, 0.6f)));
            Build.Add<PlayerFamiliarAnimation>(go, "_anim", Build.Add<Animator>(go), "_familiar", familiar);
            return familiar;
        });
    }
    #endregion

    #region Bullets
    /// <summary>A fan of bullets made on an event of the bullet it rides on (the factory's main bullet when none given).</summary>
    public static BulletCreateBullet BulletSpawner(string name, BulletCreateBullet.CreateOn on, int count, Bullet bullet = null)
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
                "_customSeperation", 25f, "_bullets", new BulletCreateBullet.BulletObject[0], "_createOn", on);
        });
    }

    /// <summary>The dragons' main bullet, pooled by BulletFactory: bounce, split, trail, hit effects, glow and the common hit sound.</summary>
    public static BulletFast PlayerBullet()
    {
        return Prefab("Player Bullet", () =>
        {
            GameObject go = Build.Obj("Bullet");
            Build.Add<Bullet_Bounce>(go);
            Build.Add<Bullet_Create>(go, "_splitter", BulletSpawner("Split", BulletCreateBullet.CreateOn.BulletHitObject, 0));
            BulletFast b = Build.Add<BulletFast>(go, "_bulletLife", 2f, "_bDamage", 10, "_stoppingPower", 1, "_bType", BulletType.Normal, "_bulletRadius", 0.2f);
            Build.Add<BulletTrailOnSpawn>(go, "_trailRenderer", Prefab("Trail", () => Build.Add<TrailRendererMidevik>(Build.Obj("Trail"),
                "_tex", new Texture2D { name = "Trail" }, "_startCol", (Color32)Color.white, "_finishCol", (Color32)new Color(1f, 1f, 1f, 0f))));
            Build.Add<BulletVFX>(go, "_hitVFX", Effect("Bullet Hit"), "_hitObjectVFX", Effect("Bullet Hit Target"));
            Build.Add<VFXBulletFollow>(go, "_bulletParent", b, "_vfx", Effect("Bullet Glow", true));
            Build.Add<BulletSFXCommon>(go);
            GameObject mesh = Build.Obj("Mesh", go.transform);
            Build.Add<Renderer>(mesh);
            Build.Add<BulletScaleOnSpawn>(mesh, "_bullet", b);
            return b;
        });
    }

    /// <summary>A spell bolt: a bullet with its sounds, hit effect and rotation, carrying a status effect (none: a piercing bolt
    /// that shakes the camera) and lightning if asked.</summary>
    public static Bullet Bolt(string name, StatusEffect? status, bool lightning = false)
    {
        return Prefab("Bolt " + name, () =>
        {
            GameObject go = Build.Obj(name + " Bolt");
            bool pierce = status == null;
            Bullet b = Build.Add<Bullet>(go, "_bulletLife", 3f, "_bDamage", pierce ? 15 : 3, "_stoppingPower", 3, "_bType", BulletType.Spell, "_bulletRadius", 0.5f, "_destroyOnContact", !pierce);
            Build.Add<BulletRotation>(go);
            Build.Add<BulletSFX>(go, "_audio", new[] { Sound(name + "BoltSpawn") });
            Build.Add<BulletSound>(go, "_b", b, "_auHitTarget", new[] { Sound(name + "BoltHit") }, "_auHit", new AudioClipMidevik[0], "_auSpawn", new AudioClipMidevik[0]);
            Build.Add<BulletVFX>(go, "_hitObjectVFX", Effect(name + " Hit"));
            if (pierce)
            {
                Build.Add<BulletDisposeAfterHits>(go, "_minHits", 3, "_maxHits", 6);
                Build.Add<BulletCameraShake>(go, "_event", BulletCameraShake.OnEvent.OnHitTarget);
            }
            else
            {
                Build.Add<StatusAffectBullet>(go, "_statusAffector", Status(status.Value));
            }
            if (lightning)
                Build.Add<LightningOnHit>(go, "_bullet", b, "_lightning", Prefab("Lightning", () => Build.Add<Lightning>(Build.Obj("Lightning"))));
            return b;
        });
    }

    /// <summary>A status effect a bullet leaves on its target: freeze, poison, electric shock or curse, with its effect.</summary>
    public static StatusAffector Status(StatusEffect effect)
    {
        return Prefab("Status " + effect, () =>
        {
            GameObject go = Build.Obj("Status " + effect);
            StatusAffector s = Build.Add<StatusAffector>(go, "_statusEffect", effect, "_duration", effect == StatusEffect.Cursed ? 8f : 4f);
            switch (effect)
            {
                case StatusEffect.Frozen: Build.Add<Status_Freeze>(go); s._statusColor = new Color(0f, 1f, 1f); break;
                case StatusEffect.Poison: Build.Add<Status_Poison>(go, "_damage", 5, "_frequency", 1f, "_audioTick", new[] { Sound("PoisonTick") }); s._statusColor = Color.green; break;
                case StatusEffect.Electric: Build.Add<Status_Electric>(go); s._statusColor = new Color(1f, 0.92f, 0.016f); break;
                case StatusEffect.Cursed: Build.Add<Status_Cursed>(go); s._statusColor = Color.magenta; break;
            }
            Build.Add<StatusAffectVFX>(go, "_vfx", Effect(effect + " Status", true));
            return s;
        });
    }
    #endregion

    #region Spells
    /// <summary>A spell: Spell with its card, id, life, cooldown and stacks; parts adds what it does; it sounds when cast.</summary>
    static Spell NewSpell(string name, int id, Color col, string description, float life, float cooldown, int maxStacks, Action<GameObject> parts)
    {
        return Prefab("Spell " + name, () =>
        {
            GameObject go = Build.Obj(name);
            Spell spell = Build.Add<Spell>(go, "_id", id, "_uIDisplay", SpellCard(name, col, description), "_baseLife", life,
                "_coolDown", cooldown, "_maxStacks", maxStacks, "_uiItemSort", id < 0 ? UIItemSort.Dragon : UIItemSort.Passive);
            parts(go);
            Build.Add<SFX_Spell>(go, "_spawn", Sound(name));
            return spell;
        });
    }

    /// <summary>Adds SpellAttach to a spell with the effect object it attaches to the caster, made by parts.</summary>
    static void Attach(GameObject spell, string name, Action<GameObject> parts)
    {
        AttachableSpell effect = Prefab("Effect " + name, () =>
        {
            GameObject go = Build.Obj(name + " Effect");
            AttachableSpell a = Build.Add<AttachableSpell>(go);
            parts(go);
            return a;
        });
        Build.Add<SpellAttach>(spell, "_obj", effect);
    }

    /// <summary>A fruit: adds a stat while it lasts (life 0: a lasting bonus that stacks with StackCountFruit).</summary>
    static Spell StatSpell(int id, string name, Color col, string description, StatType stat, int amount, float life, int maxStacks, bool lasting = false)
    {
        return NewSpell(name, id, col, description, life, 0f, maxStacks, go =>
        {
            if (lasting)
            {
                go.GetComponent<Spell>()._stackBonus = StatType.StackCountFruit;
                Build.Add<AttachableStatBonus>(go, "_stat", stat, "_amnt", amount);
            }
            else
            {
                Build.Add<AttachableStatAdd>(go, "_stat", stat, "_amnt", amount, "_id", 100 + (int)stat);
            }
        });
    }

    static Spell Fruit(Spell spell)
    {
        spell._uiItemSort = UIItemSort.Fruit;
        return spell;
    }

    /// <summary>A bolt cast at the target, as a dragon's charged shot (id -1, with a cooldown) or as a pickup.</summary>
    static Spell BoltSpell(int id, string name, Color col, Bullet bolt, float cooldown = 0f)
    {
        return NewSpell(name, id, col, "Casts a bolt", 0f, cooldown, 0,
            go => Build.Add<SpellProjectile>(go, "_bullet", bolt, "_launchVelocity", 12f));
    }

    /// <summary>The shield (AttachableShield, following the caster): the player's post-hit shield and an item. Its life must
    /// be above 0: at 0 the spell counts as permanent and AttachableShield's kill on complete would never end.</summary>
    public static Spell ShieldSpell(int id = -1, string name = "Player Shield", float life = 1f)
    {
        return NewSpell(name, id, new Color(0.6f, 0.8f, 1f), "Shields you", life, 0f, 0, go => Attach(go, "Shield", e =>
        {
            Build.Add<Rigidbody2D>(e, "isKinematic", true, "gravityScale", 0f);
            Build.Add<AttachableShield>(e);
            Build.Add<AttachableFollow>(e);
        }));
    }

    static Spell BubbleSpell(int id)
    {
        return NewSpell("Bubble", id, new Color(0.5f, 0.9f, 1f), "A bubble takes the hits until it breaks", 0f, 0f, 0, go => Attach(go, "Bubble", e =>
        {
            GameObject bubble = Build.Obj("Bubble", e.transform, 0f, 0f, LayerManager._lBlocker);
            Build.Add<Renderer>(bubble);
            Build.Add<Rigidbody2D>(bubble, "isKinematic", true, "gravityScale", 0f);
            Build.Add<CircleCollider2D>(bubble, "radius", 1.2f);
            Hitable_Obj obj = Build.Add<Hitable_Obj>(bubble, "_maxHealth", 50);
            Build.Add<AttachableBubbleShield>(e, "_shield", Build.Add<BubbleShield>(bubble, "_obj", obj));
        }));
    }

    static Spell MagnetSpell(int id)
    {
        return NewSpell("Magnet", id, new Color(0.8f, 0.8f, 0.8f), "Pulls coins to you", 10f, 0f, 0, go => Attach(go, "Magnet", e =>
        {
            e.layer = LayerMask.NameToLayer("Ignore Raycast");
            Build.Add<Rigidbody2D>(e, "isKinematic", true, "gravityScale", 0f);
            Build.Add<CircleCollider2D>(e, "isTrigger", true, "radius", 1f);
            Build.Add<Magnet>(e, "_startSize", 6f, "_attractSpeed", 40);
        }));
    }

    static Spell ShrinkSpell(int id)
    {
        return NewSpell("Shrink", id, new Color(0.9f, 0.5f, 0.9f), "Makes you smaller", 10f, 0f, 0,
            go => Attach(go, "Shrink", e => Build.Add<AttachableChangeSize>(e, "_shrinkSize", 0.7f)));
    }

    /// <summary>Damage grows with cash for the rest of the run (AttachablePowerMoney keeps what it added): the stat it needs is
    /// added first, then the effect attached.</summary>
    static Spell PowerMoneySpell(int id)
    {
        return NewSpell("Power Money", id, new Color(1f, 0.85f, 0.1f), "Damage +1 per 100 cash", 0f, 0f, 0, go =>
        {
            Build.Add<AttachableStatAdd>(go, "_stat", StatType.PowerMoneyAmnt, "_amnt", 100, "_displayPopup", false, "_id", 200);
            Attach(go, "Power Money", e => Build.Add<AttachablePowerMoney>(e));
        });
    }

    /// <summary>A key: +1 Key until a chest takes it (SpellKillOnStat ends the spell at 0 keys).</summary>
    static Spell KeySpell(int id)
    {
        return NewSpell("Key", id, new Color(0.85f, 0.7f, 0.3f), "Opens a chest", 0f, 0f, 3, go =>
        {
            Build.Add<AttachableStatAdd>(go, "_stat", StatType.Key, "_amnt", 1, "_id", 0);
            Build.Add<SpellKillOnStat>(go, "_spell", go.GetComponent<Spell>(), "_stat", StatType.Key, "_killAmount", 0, "_id", 0);
        });
    }

    static Spell BombSpell(int id)
    {
        Bullet bomb = Prefab("Bolt Bomb", () =>
        {
            GameObject go = Build.Obj("Bomb");
            Bullet b = Build.Add<Bullet>(go, "_bulletLife", 0.6f, "_bDamage", 50, "_bType", BulletType.Spell, "_bulletRadius", 0.6f);
            Build.Add<BulletKillAllEnemiesOnDispose>(go);
            Build.Add<BulletCameraShake>(go, "_event", BulletCameraShake.OnEvent.OnDispose);
            return b;
        });
        return BoltSpell(id, "Bomb", new Color(0.3f, 0.3f, 0.3f), bomb);
    }

    /// <summary>A bag that pays out items (a negative count: every fruit in turn).</summary>
    static Spell BagSpell(int id, string name, Color col, int min, int max)
    {
        GameObject bag = Prefab("Bag " + name, () =>
        {
            GameObject go = Build.Obj(name);
            Build.Add<Renderer>(go);
            Build.Add<ItemBag>(go, "_itemsToDrop", new CustomMidevik.MinMaxIntValue { Min = min, Max = max }, "_launchLength", Build.Range(-4f, 4f),
                "_launchHeight", Build.Range(8f, 12f), "_spawnPoint", Build.Obj("Spawn", go.transform, 0f, 1f).transform, "_frequency", 0.5f,
                "_canDropLowerTier", true, "_disappearDelay", 1f, "_audioGive", Sound("BagGive"));
            Build.Add<ItemBagAnimation>(go, "_anim", GameParts.Anim(go, "BagGive"));
            return go;
        });
        return NewSpell(name, id, col, "Pays out loot", 0f, 0f, 0, go => Build.Add<SpellObjectSpawn>(go, "_object", bag));
    }
    #endregion

    #region Drops
    /// <summary>A pickup that falls, bounces, flickers and can be pulled: Drop with its sound, effects and spin.</summary>
    static Drop NewDrop(GameObject go, PickUpType type, int layer)
    {
        go.layer = layer;
        Build.Add<Rigidbody2D>(go, "isKinematic", true, "gravityScale", 0f);
        Build.Add<CircleCollider2D>(go, "isTrigger", true, "radius", 0.4f);
        Drop drop = Build.Add<Drop>(go, "_pickUpType", type, "_removeDelay", 0.1f, "_removeDelayPickup", 0.4f);
        GameObject body = Build.Obj("Body", go.transform);
        Build.Add<Renderer>(body);
        Build.Add<DropFollowVelocity>(body, "_d", drop);
        Build.Add<Drop_Audio>(go, "_maxVelocity", 10f, "_audio", new AudioClipMidevik[0]);
        Build.Add<FX_Drops>(go, "_auPickedUp", Sound("Pickup"), "_vfxDisposed", Effect("Drop Disposed"), "_vfxRemoved", Effect("Drop Removed"), "_heightOffset", 0.5f);
        return drop;
    }

    /// <summary>The drop of a spell: picked up, it unlocks the spell and casts it (or fills an item slot).</summary>
    static Drop_Spell SpellDrop(Spell spell, PickUpType type = PickUpType.InstantSpell, Action<GameObject> extra = null)
    {
        return Prefab("Drop " + spell.name, () =>
        {
            GameObject go = Build.Obj(spell.name);
            NewDrop(go, type, LayerManager._lDrop);
            Build.Add<PickupMagnetObj>(go);
            extra?.Invoke(go);
            return Build.Add<Drop_Spell>(go, "_spell", spell);
        });
    }

    static Drop_Spell HeartDrop()
    {
        return SpellDrop(Fruit(NewSpell("Heart", 4, new Color(1f, 0.3f, 0.4f), "Heals 5", 0f, 0f, 0,
            go => Attach(go, "Heal", e => Build.Add<AttachableHealth>(e, "_regenAmnt", 5)))));
    }

    /// <summary>A dragon egg: unlocks the dragon and counts a familiar found.</summary>
    static Drop_Spell EggDrop(int dragon)
    {
        Spell egg = NewSpell(DragonNames[dragon] + " Egg", 18 + dragon, DragonColors[dragon], "Unlocks the " + DragonNames[dragon], 0f, 0f, 3,
            go => Build.Add<AttachableStatBonus>(go, "_stat", StatType.Familiar, "_amnt", 1));
        return SpellDrop(egg, PickUpType.InstantSpell, go => Build.Add<UnlockFamiliarOnPickup>(go, "_num", dragon));
    }

    static Drop_Coin Coin(string name, int value)
    {
        return Prefab(name, () =>
        {
            GameObject go = Build.Obj(name);
            NewDrop(go, PickUpType.Coin, LayerManager._lDrop);
            Build.Add<PickupMagnetObj>(go);
            Build.Add<FlickerVFX>(go);
            Build.Add<FlickerVFXCoin>(go);
            return Build.Add<Drop_Coin>(go, "_value", value, "_initAmount", 10);
        });
    }

    /// <summary>Gives an enemy a hidden heart that it lets fall with its loot while the player has GoldenHeartPlus.</summary>
    public static DropOnStatAndDispose AddDropOnStat(Hitable_Obj host)
    {
        GameObject spot = Build.Obj("Heart Spot", host.transform, 0f, 1f);
        Build.Add<Renderer>(spot);
        return Build.Add<DropOnStatAndDispose>(host.gameObject, "_stat", StatType.GoldenHeartPlus, "_minValue", 0,
            "_drop", HeartDrop().GetComponent<Drop>(), "_targetSpawn", spot.transform, "_obj", host);
    }
    #endregion
}
