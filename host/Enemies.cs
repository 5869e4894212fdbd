// Stand-in for the engine's missing enemy prefabs and wave assets, built in code: the enemies with
// their behaviour states and add-ons, the EnemyFactory that pools them, and the EnemyManager's wave
// managers, waves and spawners.
using System;
using CustomMidevik;
using UnityEngine;
using State = HitableBehaviourState;

static class Enemies
{
    /// <summary>
    /// Built on first use and then kept, so later scene builds hand the same arrays to the new
    /// factory and manager.
    /// </summary>
    static EnemyFactory.EType[] _types;
    static EnemyWaveManager[] _waveManagers;

    /// <summary>The EnemyFactory scene object: every enemy prefab, and where each kind warps in.</summary>
    public static void BuildFactory()
    {
        GameObject go = Build.Obj("EnemyFactory");
        // Dragons and ghosts start at height 9 and bombers at 12. Zombie and BossGolem are in
        // neither list below.
        EnemyWarpManager warp = Build.Add<EnemyWarpManager>(go,
            "_defaultWarp", new EnemyWarpProperties { _types = new EnemyType[0], _heightOffset = 1f, _warpDistance = 5f, _warpOffset = 3f },
            "_warpProperties", new[]
            {
                new EnemyWarpProperties { _types = new[] { EnemyType.Dragon, EnemyType.Ghost }, _startHeight = 9f, _heightOffset = 2f, _warpDistance = 5f, _warpOffset = 3f },
                new EnemyWarpProperties { _types = new[] { EnemyType.Orc_Bomber }, _startHeight = 12f, _heightOffset = 0.5f, _warpDistance = 5f, _warpOffset = 3f },
            });
        Build.Add<EnemyFactory>(go, "_enemies", _types ?? (_types = Engine.BuildAsset(Types)), "_warpManager", warp);
    }

    /// <summary>The "_EnemyManager" scene object Game starts: its wave managers in order.</summary>
    public static void BuildManager()
    {
        Build.Add<EnemyManager>(Build.Obj("_EnemyManager"), "_pEnemyWaves", _waveManagers ?? (_waveManagers = Engine.BuildAsset(WaveManagers)));
    }

    /// <summary>Two boss-ended wave managers, then an endless one whose loops raise the difficulty.</summary>
    static EnemyWaveManager[] WaveManagers()
    {
        // One EnemyWave object ends all three managers, so a change to it changes every boss wave.
        EnemyWave boss = Wave("BossWave", Spawn(EnemyType.BossGolem, 1, 0.5f));
        return new[]
        {
            WaveManager("Waves1", 2, false, new[] { boss },
                Wave("Zombies", Spawn(EnemyType.Zombie, 2, 0f)),
                Wave("ZombiesAndDragon", Spawn(EnemyType.Zombie, 2, 0f), Spawn(EnemyType.Dragon, 1, 2f))),
            WaveManager("Waves2", 2, false, new[] { boss },
                Wave("Ghosts", Spawn(EnemyType.Ghost, 2, 0f), Spawn(EnemyType.Zombie, 2, 1f)),
                Wave("Bombers", Spawn(EnemyType.Orc_Bomber, 1, 0f), Spawn(EnemyType.Dragon, 1, 1f), Spawn(EnemyType.Zombie, 2, 2f))),
            WaveManager("Endless", 3, true, new[] { boss },
                Wave("Horde", Spawn(EnemyType.Zombie, 3, 0f), Spawn(EnemyType.Dragon, 1, 1f), Spawn(EnemyType.Ghost, 1, 2f), Spawn(EnemyType.Orc_Bomber, 1, 3f))),
        };
    }

    /// <summary>
    /// waves goes to _numWaves and need not match the number of normal waves passed: Endless asks
    /// for 3 from the single "Horde" wave.
    /// </summary>
    static EnemyWaveManager WaveManager(string name, int waves, bool endless, EnemyWave[] final, params EnemyWave[] normal)
    {
        return Build.Add<EnemyWaveManager>(new GameObject(name), "_plEnemyWaves", normal, "_finalWave", final, "_numWaves", waves, "_endless", endless);
    }

    static EnemyWave Wave(string name, params EnemySpawner[] spawners)
    {
        return Build.Add<EnemyWave>(new GameObject(name), "_enemyList", spawners);
    }

    static EnemySpawner Spawn(EnemyType type, int count, float delay)
    {
        // Every spawner, the golem's zombies included, takes a spawn delay drawn from 0.5 to 1.5.
        return new EnemySpawner { _enemyType = type, _numEnemies = count, _startDelay = delay, _spawnDelay = Build.Range(0.5f, 1.5f) };
    }

    static EnemyFactory.EType[] Types()
    {
        return new[]
        {
            Type(EnemyType.Zombie, Zombie()), Type(EnemyType.Dragon, Dragon()), Type(EnemyType.Ghost, Ghost()),
            Type(EnemyType.Orc_Bomber, Bomber()), Type(EnemyType.BossGolem, Golem()),
        };
    }

    static EnemyFactory.EType Type(EnemyType type, Abstract_Enemy enemy)
    {
        // Each kind starts with 3 pooled instances.
        return new EnemyFactory.EType { _eType = type, _enemy = enemy, _initInstances = 3 };
    }

    // ---- Enemies -------------------------------------------------------------------------------

    /// <summary>A walker that hops along the floor and now and then leaps at the player.</summary>
    static Abstract_Enemy Zombie()
    {
        // Hop hands over to Leap after 3 to 5 bounces, and Leap goes back to Hop after 2 to 3.
        Abstract_Enemy e = Enemy("Zombie", 20, 100, 1.4f, false,
            Container(State.Default, Hop()), Container(State.Attack_1, Leap()), Container(State.Death, Fall()));
        Build.Add<VFX_OnEnemyDrop>(e.gameObject, "_obj", e, "_vfx", Splat());
        Build.Add<AnimationStatus>(e.gameObject);
        GameParts.Anim(e.gameObject, "Wobble");
        Build.Add<Hitable_ObjCheckDir>(e.gameObject);
        return e;
    }

    /// <summary>A flyer that glides across, then stops to aim and shoot at the player; it may carry a dragon egg.</summary>
    static Abstract_Enemy Dragon()
    {
        // Glide turns to Aim after leaving the screen 1 to 2 times, and Aim returns to Glide after
        // exactly 3 shots.
        Abstract_Enemy e = Enemy("Dragon", 30, 150, 1.6f, true,
            Container(State.Default, Glide()), Container(State.Attack_1, Aim()), Container(State.Death, Fall()));
        // The HitableObjDropLoot comes from Enemy(), so this override has to run after it.
        // Otherwise GetComponent finds nothing.
        e.GetComponent<HitableObjDropLoot>()._dropType = DropType.DragonEggs;
        Gun(e, "IceShard", GameParts.Bullet("IceShard", 0.3f, 1, 4f, new Vector2(0f, -6f), StatusEffect.Frozen), Quaternion.identity, 5f);
        return e;
    }

    /// <summary>A flyer that drifts in, fades out, flies unseen to the far side, reappears and dashes.</summary>
    static Abstract_Enemy Ghost()
    {
        // Drift turns to Vanish after 1 to 2 changes of direction. Vanish goes on to Dash when
        // visible or to Haunt when not, Haunt returns to Vanish, and Dash ends in Drift once it
        // leaves the screen. No Attack_1 state is given.
        Abstract_Enemy e = Enemy("Ghost", 20, 150, 1.4f, true,
            Container(State.Default, Drift()), Container(State.Movement_1, Vanish()), Container(State.Movement_2, Haunt()),
            Container(State.Attack_2, Dash()), Container(State.Death, Fall()));
        Build.Add<VFXHitableFollow>(e.gameObject, "_target", e, "_vfx", Scenes.Effect("GhostTrail", true));
        return e;
    }

    /// <summary>A shielded flyer that patrols, drops bombs over the player and flees when hurt; it leaves gas and drops useable items.</summary>
    static Abstract_Enemy Bomber()
    {
        // Patrol turns to Bomb when over the player. Bomb goes back to Patrol after 1 to 1.5 s, or
        // to Flee after 2 to 3 hits, and Flee returns to Patrol after 0.6 to 1 s.
        Abstract_Enemy e = Enemy("OrcBomber", 40, 200, 1.8f, true,
            Container(State.Default, Patrol()), Container(State.Attack_1, Bomb()), Container(State.Attack_2, Flee()), Container(State.Death, Fall()));
        // As with the dragon, this depends on Enemy() having added the loot component.
        e.GetComponent<HitableObjDropLoot>()._dropType = DropType.Items;
        Gun(e, "Bomb", GameParts.Bullet("Bomb", 0.4f, 2, 4f, new Vector2(0f, -10f)), Quaternion.LookRotation(Vector3.down), 1f);
        Build.Add<BubbleShieldOnReset>(e.gameObject, "_obj", e, "_shield", Bubble());
        Build.Add<HitableEventGas>(e.gameObject, "_event", HitableObjectEvent.HitableEvent.OnDisposed,
            "_b", GameParts.Bullet("Gas", 0.5f, 1, 2f, Vector2.zero, StatusEffect.Poison), "_offset", Vector3.zero);
        Build.Add<Rigidbody>(e.gameObject);
        Build.Add<BoxCollider>(e.gameObject).enabled = false;
        Build.Add<AnimationHitableObj>(e.gameObject);
        return e;
    }

    /// <summary>The boss: a stone golem that stomps, fires volleys, shrinks as it breaks, and falls apart into zombies.</summary>
    static Abstract_Enemy Golem()
    {
        // Stomp turns to Barrage after 2 to 3 bounces, Barrage to Slam after 3 shots, and Slam
        // back to Stomp after one bounce.
        Abstract_Enemy e = Enemy("StoneGolem", 400, 1000, 3f, false,
            Container(State.Default, Stomp()), Container(State.Attack_1, Barrage()), Container(State.Attack_2, Slam()), Container(State.Death, Fall()));
        GameObject go = e.gameObject;
        Build.Set(e, "_instantExplode", true);
        Build.Set(go.GetComponent<Rigidbody2D>(), "mass", 5f);
        // Boulders leave upward at speed 8, three to a volley, and the (0, -8) acceleration pulls
        // them back down.
        Gun(e, "Boulder", GameParts.Bullet("Boulder", 0.5f, 2, 5f, new Vector2(0f, -8f), StatusEffect.Cursed), Quaternion.LookRotation(new Vector3(0f, 1f, 0f)), 8f, 3, 3f);
        Build.Add<EnemyBoss>(go, "_name", "Stone Golem", "_uiColor", new Color(0.6f, 0.5f, 0.4f));
        Build.Add<HitableShakeCamera>(go, "_event", HitableObjectEvent.HitableEvent.OnDamaged);
        // Reads e.Gun, which Gun() sets as its last step, so this has to stay after the Gun call
        // above. Placed before it, this would pick up whatever e.Gun held then.
        Build.Add<HitableEventFireGun>(go, "_event", HitableObjectEvent.HitableEvent.OnBounce, "_gun", e.Gun);
        // Finds the RaycastFloor on the FloorRay that Enemy() built under this object, so this
        // works only on an object made by Enemy().
        Build.Add<RaycastResizeOnEvent>(go, "_event", HitableObjectEvent.HitableEvent.OnLand, "_raycast", go.GetComponentInChildren<RaycastFloor>());
        // Breaks into two zombies, thrown out with x velocity 2 to 4 and y velocity 6 to 9.
        Build.Add<CreateEnemyOnEvent>(go, "_event", CreateEnemyOnEvent.EventCreate.OnDispose, "_enemyList", new[] { Spawn(EnemyType.Zombie, 2, 0f) },
            "_xVelocity", Build.Range(2f, 4f), "_yVelocity", Build.Range(6f, 9f));
        Build.Add<ScaleToSizeOnSpawn>(go, "_obj", e);
        Build.Add<ShrinkWithHealth>(go, "_obj", e, "_shrinkPercent", 0.6f);
        Transform[] parts = new Transform[4];
        for (int i = 0; i < parts.Length; i++)
            parts[i] = Build.Obj("Part" + i, e.TransformContainer, i % 2 == 0 ? -0.6f : 0.6f, i < 2 ? 0.6f : -0.6f).transform;
        // One rock prefab serves all four parts.
        FreeFallDebris rock = Rock();
        Build.Add<GolemDisposeParts>(go, "_obj", e, "_head", rock, "_body", rock, "_leftHand", rock, "_rightHand", rock,
            "_headPos", parts[0], "_bodyPos", parts[1], "_leftHandPos", parts[2], "_rightHandPos", parts[3]);
        Build.Add<CreateOnHitableDispose>(go, "_objCreate", Scenes.Effect("Rubble").gameObject, "_hitableObj", e, "_target", e.TransformContainer);
        // Takes the first golden drop, so the DropHolder must hold at least one rare drop or coin,
        // or this throws.
        Build.Add<DropOnStatAndDispose>(go, "_stat", StatType.ChestDropper, "_minValue", 0, "_drop", GoldenDrops()[0], "_targetSpawn", parts[1], "_obj", e);
        return e;
    }

    /// <summary>An enemy: a round body of the given width on the hitable layer, its behaviour states, and the
    /// add-ons every enemy has (floor ray and squash, touch damage, effects, sounds, health bar, damage numbers,
    /// loot, hit flash, golden chance, animator).</summary>
    public static Abstract_Enemy Enemy(string name, int health, int exp, float width, bool flyer, params HitableBehaviourContainer[] states)
    {
        GameObject go = Build.Obj(name, null, 0f, 0f, LayerManager._lHitable);
        Abstract_Enemy e = Build.Add<Abstract_Enemy>(go);
        // Flyers get a drag of 1 and walkers none. Gravity scale is 0 for all; the behaviours that
        // need falling add BE_ApplyGravity.
        Build.Set(go.GetComponent<Rigidbody2D>(), "gravityScale", 0f, "drag", flyer ? 1f : 0f);
        // Radius is 0.45 of the width: 1.4 gives 0.63, and the golem's 3 gives 1.35.
        Build.Add<CircleCollider2D>(go, "isTrigger", true, "radius", width * 0.45f);
        Transform container = Build.Obj("Container", go.transform).transform;
        GameObject body = Build.Obj("Body", container);
        body.transform.localScale = Vector3.one * width;
        SkinnedMeshRenderer renderer = Build.Add<SkinnedMeshRenderer>(body);
        Build.Set(e, "_transformContainer", container, "_maxHealth", health, "_expAmount", exp, "_sizeOffset", 0.1f, "_deathTimer", 3f, "_bonusHealthScaling", 0.05f);
        Build.Add<HitableBehaviourManager>(go, "_behaviours", states);

        GameObject ray = Build.Obj("FloorRay", go.transform);
        // The ray reaches half the width, just past the collider's 0.45: a width of 1.4 gives 0.7.
        RaycastFloor floor = Build.Add<RaycastFloor>(ray, "_enemy", e, "_rayLength", width * 0.5f, "_maxVelDown", -15f);
        Build.Add<SqueezeBounce>(container.gameObject, "_rayCastCheck", floor, "_squishTime", 0.1f, "_stretchTime", 0.15f,
            "_maxSquishScale", new Vector3(1.3f, 0.7f, 1f), "_maxStrechScale", new Vector3(0.85f, 1.2f, 1f));
        Build.Add<EnemyTouchDamage>(go, "_damage", 2);  // scaled by size and truncated: 1 would leave a smaller enemy harmless
        Build.Add<FX_Enemy>(go, "_VfxExplode", Scaled("Explode"), "_vfxSpawn", Scaled("Spawn"), "_vfxLand", Scaled("Land"),
            "_auDeath", new[] { new AudioClip { name = name + "Death" } }, "_audioLand", flyer ? SoundCommon.None : SoundCommon.EnemyLandLight);
        Build.Add<FX_Hitable>(go, "_vfxDisposed", Scenes.Effect("Poof"), "_vfxDestroy", Scenes.Effect("Vanish"), "_vfxHit", Scenes.Effect("Hit"),
            "_objSpawnOnDispose", new GameObject[0]);
        // A width of 1.4 puts the bar 1.12 above the pivot.
        Build.Add<HealthBar>(go, "_uiHealthbar", Scenes.GamePrefabManager().GetComponent<UIGameObjectManager>()._healthbar, "_offset", new Vector3(0f, width * 0.8f, 0f));
        Build.Add<HitableObjDamagePopup>(go);
        // Integer division: 100 exp gives 5 to 10 coins, 150 gives 7 to 15 and 1000 gives 50 to
        // 100. Anything under 10 exp gives none.
        Build.Add<HitableObjDropLoot>(go, "_coinDropsAmount", new MinMaxIntValue { Min = exp / 20, Max = exp / 10 }, "_dropType", DropType.Common);
        // The hit flash and the golden material below share the same body renderer.
        Build.Add<HitableObjHitVFX>(go, "_renderers", new Renderer[] { renderer });
        Build.Add<Hitable_ObjSFX>(go, "_auSpawn", new[] { Scenes.Sound(name + "Spawn") }, "_auDispose", new[] { Scenes.Sound(name + "Dispose") },
            "_auDmg", new[] { Scenes.Sound(name + "Hurt") });
        Build.Add<Hitable_ObjSFXCollide>(go, "_audioClips", new[] { Scenes.Sound(name + "Bump") });
        // GoldenDrops runs for each enemy built, so each one loads the DropHolder again.
        Build.Add<GoldenEnemy>(go, "_enemy", e, "_renderer", renderer, "_matGolden", GameParts.Mat("Golden"), "_drops", GoldenDrops(),
            "_vfxObject", Scenes.Effect("GoldenSparkle", true));
        Build.Add<EnemyAnimator>(go, "_anim", Build.Add<Animator>(container.gameObject));
        return e;
    }

    public static HitableBehaviourContainer Container(State state, params HitableBehaviourRoot[] behaviours)
    {
        return new HitableBehaviourContainer { _state = state, _pBehaviours = behaviours };
    }

    /// <summary>A gun on the enemy: its bullet, facing, speed, and for a shooter the volley and rate.</summary>
    static void Gun(Abstract_Enemy e, string name, Bullet bullet, Quaternion facing, float speed, int volley = 1, float rate = 1f)
    {
        GameObject go = Build.Obj(name + "Gun", e.TransformContainer);
        go.transform.localRotation = facing;
        // Min and max speed are the same, so bullets always leave at exactly the given speed.
        Gun_Abstract gun = Build.Add<Gun_Abstract>(go, "_defaultBullet", bullet, "_useDefaultBullet", true, "_bulletSpawnPt", go.transform,
            "_speed", Build.Range(speed, speed), "_bulletsToShoot", volley, "_fireRate", rate, "_shooter", BulletShooter.Enemy, "_offsetBulletRadius", false);
        // Only one gun per enemy: a second Gun call replaces the _gun set here.
        Build.Set(e, "_gun", gun);
    }

    static VFX_Scaled Scaled(string vfx)
    {
        return new VFX_Scaled { _vfx = Scenes.Effect(vfx), _scaleAdjust = 1f };
    }

    /// <summary>The loot a golden enemy drops: the rare items of the DropHolder, or its coins.</summary>
    static Drop[] GoldenDrops()
    {
        // Resources.Load gives null when there is no "DropHolder" asset, and then GetComponent
        // throws.
        Drop_Holder holder = ((GameObject)Resources.Load("DropHolder")).GetComponent<Drop_Holder>();
        // Rare loot when there is any, else the coins. The cast lets both arrays go through one
        // ConvertAll.
        Component[] items = holder._rareLoot._drops.Length > 0 ? (Component[])holder._rareLoot._drops : holder.Coins;
        // Entries without a Drop component come back as null.
        return Array.ConvertAll(items, d => d.GetComponent<Drop>());
    }

    static VFX Splat()
    {
        return Scenes.Prefab("Vfx Splat", () =>
        {
            GameObject go = new GameObject("VFX Splat");
            Build.Add<ParticleSystem>(go);
            Build.Add<VelocityAdd>(go, "_velocityDamp", 0.9f);
            return Build.Add<VFX>(go);
        });
    }

    static FreeFallDebris Rock()
    {
        return Scenes.Prefab("GolemRock", () =>
        {
            GameObject go = new GameObject("GolemRock");
            Build.Add<Renderer>(go);
            return Build.Add<FreeFallDebris>(go, "_rigidbody", Build.Add<Rigidbody2D>(go), "_minMaxVX", Build.Range(0.5f, 1f), "_minMaxVY", Build.Range(0.5f, 1f), "_spinForce", 5f);
        });
    }

    /// <summary>The bubble a shielded enemy spawns with: a hitable that soaks shots until it bursts.</summary>
    static BubbleShield Bubble()
    {
        return Scenes.Prefab("Bubble", () =>
        {
            GameObject go = Build.Obj("Bubble", null, 0f, 0f, LayerManager._lHitable);
            Hitable_Obj h = Build.Add<Hitable_Obj>(go, "_maxHealth", 20, "_deathTimer", 0.2f);
            Build.Set(go.GetComponent<Rigidbody2D>(), "isKinematic", true, "gravityScale", 0f);
            Build.Add<CircleCollider2D>(go, "isTrigger", true, "radius", 0.5f);
            Build.Add<Renderer>(go);
            // Scale 2.4 turns the 0.5 collider radius into 1.2 in the world, wider than the
            // bomber's own 0.81.
            go.transform.localScale = Vector3.one * 2.4f;
            Build.Add<HitableObjDamagePopup>(go);
            return Build.Add<BubbleShield>(go, "_obj", h);
        });
    }

    // ---- Behaviours ----------------------------------------------------------------------------

    /// <summary>A behaviour prefab: a root and the behaviours that run together while it is the state's pick.</summary>
    public static HitableBehaviourRoot Be(string name, Action<GameObject> add)
    {
        return Scenes.Prefab("Be " + name, () =>
        {
            GameObject go = new GameObject(name);
            HitableBehaviourRoot root = Build.Add<HitableBehaviourRoot>(go);
            add(go);
            return root;
        });
    }

    static void Exit<T>(GameObject go, int min, int max, State exit, params object[] fields) where T : HitableBehaviour_Exit
    {
        // The caller's fields go to Add, and count and exit state are set afterwards for every
        // exit. Equal min and max, as in Aim's 3 and 3, make the count exact.
        Build.Set(Build.Add<T>(go, fields), "_count", new MinMaxIntValue { Min = min, Max = max }, "_exitState", exit);
    }

    static void Walk(GameObject go, float speed)
    {
        Build.Add<BE_ChangeDirOffScreen>(go);
        // ±20%: a speed of 2.5 gives 2 to 3.
        Build.Add<BE_MoveSideToSide>(go, "_speedX", Build.Range(speed * 0.8f, speed * 1.2f));
        Build.Add<BE_RotateFaceTowardsDir>(go);
    }

    static HitableBehaviourRoot Hop()
    {
        return Be("Hop", go =>
        {
            Build.Add<BE_ApplyGravity>(go);
            Build.Add<BE_BounceOnFloor>(go, "_jumpHeight", Build.Range(7f, 9f), "_jumpLength", Build.Range(1.5f, 2.5f));
            Walk(go, 2.5f);
            Build.Add<BE_Animation>(go, "_animation", "Walk", "_type", AnimatorControllerParameterType.Bool, "_boolValue", true);
            Exit<BE_S_Bounce>(go, 3, 5, State.Attack_1);
        });
    }

    static HitableBehaviourRoot Leap()
    {
        return Be("Leap", go =>
        {
            Build.Add<BE_ApplyGravity>(go);
            Build.Add<BE_BounceOnPlayer>(go, "_timeToHitPlayer", Build.Range(0.9f, 1.2f), "_offset", 1f);
            Build.Add<BE_ChangeDirTowardsPlayer>(go, "_turnAtBounce", true);
            Build.Add<BE_CameraShakeHitGround>(go, "_duration", 0.2f, "_speed", 10f, "_magnitude", 0.1f);
            Build.Add<BE_HitableParticles>(go, "_vfx", Scenes.Effect("Dust"));
            Build.Add<BE_AnimationTouchHitableObj>(go, "_animation", "Bite");
            Exit<BE_S_Bounce>(go, 2, 3, State.Default);
        });
    }

    static HitableBehaviourRoot Fall()
    {
        return Be("Fall", go =>
        {
            Build.Add<BE_ApplyGravity>(go);
            Build.Add<BE_DeathBounce>(go);
            Build.Add<BE_Spin>(go, "_spinForce", 10f);
        });
    }

    static HitableBehaviourRoot Glide()
    {
        return Be("Glide", go =>
        {
            Build.Add<BE_HoverUpDown>(go, "_acc", Build.Range(3f, 5f), "_speed", Build.Range(1f, 2f));
            Walk(go, 3f);
            Exit<BE_S_ExitScreen>(go, 1, 2, State.Attack_1);
        });
    }

    static HitableBehaviourRoot Aim()
    {
        return Be("Aim", go =>
        {
            Build.Add<BE_StayInPosition>(go, "_lerpSpeed", 0.2f, "_minHeight", 4f);
            Build.Add<BE_RotateTowardsPlayer>(go, "_lerpTime", 0.5f);
            Build.Add<BE_ShootPlayer>(go, "_initDelayFirstShot", 0.5f, "_fireFrequency", Build.Range(0.8f, 1.2f), "_timeToHitPlayer", Build.Range(1f, 1.4f),
                "_customBullets", new Bullet[0], "_offset", 1f);
            Build.Add<BE_AnimGunFire>(go, "_animation", "Shoot");
            Exit<BE_S_ExitAfterShotsFired>(go, 3, 3, State.Default);
        });
    }

    static HitableBehaviourRoot Drift()
    {
        return Be("Drift", go =>
        {
            Build.Add<BE_ChangeDirOffScreen>(go);
            Build.Add<BE_MoveSideToSide>(go, "_speedX", Build.Range(2f, 3f));
            Build.Add<BE_RotateFaceTowardsVector>(go, "_lookDir", new Vector3(0f, 0f, -1f), "_rotateTime", 0.5f);
            Exit<BE_S_DirChanged>(go, 1, 2, State.Movement_1, "_dir", BE_S_DirChanged.DirChanged.XBoth);
        });
    }

    static HitableBehaviourRoot Vanish()
    {
        return Be("Vanish", go =>
        {
            Build.Add<BE_StayInPosition>(go, "_lerpSpeed", 0.1f, "_minHeight", 4f);
            Build.Add<BE_S_Vanish>(go, "_visibleState", State.Attack_2, "_invisibleState", State.Movement_2, "_timer", Build.Range(1f, 1.5f));
        });
    }

    static HitableBehaviourRoot Haunt()
    {
        return Be("Haunt", go =>
        {
            Build.Add<BE_MoveFlyToSide>(go, "_flyToNearestSide", false, "_sideOffset", new Vector2(-3f, 9f), "_flightDuration", 2.5f, "_exitState", State.Movement_1);
            Build.Add<BE_RotateCycle>(go, "_timer", Build.Range(1f, 2f), "_rotationOffset", new Vector3(0f, 180f, 0f));
        });
    }

    static HitableBehaviourRoot Dash()
    {
        return Be("Dash", go =>
        {
            Build.Add<BE_MoveDasher>(go, "_pushForce", new Vector2(6f, 0f), "_dashWhile", BE_MoveDasher.DashWhile.Always);
            Build.Add<BE_ChangeDirOffScreen>(go);
            Exit<BE_S_ExitScreen>(go, 1, 1, State.Default);
        });
    }

    static HitableBehaviourRoot Patrol()
    {
        return Be("Patrol", go =>
        {
            Build.Add<BE_HoverUpDown>(go, "_acc", Build.Range(2f, 3f), "_speed", Build.Range(0.5f, 1f), "_heightOffset", 0.5f);
            Walk(go, 2f);
            Exit<BE_S_OverPlayer>(go, 1, 1, State.Attack_1, "_mustExitDistance", true, "_minDistance", 1f);
        });
    }

    static HitableBehaviourRoot Bomb()
    {
        return Be("Bomb", go =>
        {
            Build.Add<BE_StayInPosition>(go, "_lerpSpeed", 0.2f, "_minHeight", 6f);
            Build.Add<BE_ShootInstant>(go, "_delayFire", 0.4f, "_customBullets", new Bullet[0]);
            Exit<BE_S_Timer>(go, 1, 1, State.Default, "_timer", Build.Range(1f, 1.5f));
            Exit<BE_S_OnDamaged>(go, 2, 3, State.Attack_2);
        });
    }

    static HitableBehaviourRoot Flee()
    {
        return Be("Flee", go =>
        {
            Build.Add<BE_ApplyForce>(go, "_force", new Vector2(0f, 2f), "_forceMode", ForceMode.Acceleration);
            // The timer keeps running while the bomber is off screen.
            Exit<BE_S_Timer>(go, 1, 1, State.Default, "_timer", Build.Range(0.6f, 1f), "_enemyMustBeVisible", false);
        });
    }

    static HitableBehaviourRoot Stomp()
    {
        return Be("Stomp", go =>
        {
            Build.Add<BE_ApplyGravity>(go, "_dropSpeed", 20f);
            Build.Add<BE_BounceOnFloor>(go, "_jumpHeight", Build.Range(10f, 12f), "_jumpLength", Build.Range(2f, 3f));
            Walk(go, 1.5f);
            Build.Add<BE_CameraShakeHitGround>(go, "_duration", 0.4f, "_speed", 8f, "_magnitude", 0.3f);
            Exit<BE_S_Bounce>(go, 2, 3, State.Attack_1);
        });
    }

    static HitableBehaviourRoot Barrage()
    {
        return Be("Barrage", go =>
        {
            Build.Add<BE_StayInPosition>(go, "_minHeight", 0f);
            // Capped at 3 shots, the same count that Barrage's exit waits for.
            Build.Add<BE_Shoot>(go, "_customBullets", new Bullet[0], "_maxShots", 3);
            Exit<BE_S_ExitAfterShotsFired>(go, 3, 3, State.Attack_2);
        });
    }

    static HitableBehaviourRoot Slam()
    {
        return Be("Slam", go =>
        {
            Build.Add<BE_ApplyGravity>(go, "_dropSpeed", 20f);
            // A jump length of 0 to 0.5 makes the slam go almost straight up and down.
            Build.Add<BE_BounceOnFloor>(go, "_jumpHeight", Build.Range(14f, 16f), "_jumpLength", Build.Range(0f, 0.5f));
            Build.Add<BE_ShootInstant>(go, "_delayFire", 0.6f, "_customBullets", new Bullet[0]);
            Exit<BE_S_Bounce>(go, 1, 1, State.Default);
        });
    }
}
