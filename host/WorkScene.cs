// Stand-in for the engine's missing Game_Workscene: the Game scene plus the game's own test
// helpers a developer plays with (H fires a gun, U starts a delay, a left click raises a rock).
using UnityEngine;

public static partial class Scenes
{
    static partial void RegisterWorkScene()
    {
        Engine.RegisterScene("Game_Workscene", BuildWorkScene);
    }

    static void BuildWorkScene()
    {
        GameScene.Scene();
        GameObject helpers = Build.Obj("TestHelpers", null, 0f, 2f);
        Transform muzzle = Build.Obj("Muzzle", helpers.transform, 0f, 0.5f).transform;
        muzzle.localRotation = Quaternion.Euler(-90f, 0f, 0f);
        Gun_Abstract gun = Build.Add<Gun_Abstract>(Build.Obj("TestGun", helpers.transform), "_defaultBullet", PlayerBullet(),
            "_useDefaultBullet", true, "_speed", Build.Range(14f, 16f), "_bulletSpawnPt", muzzle);
        Build.Add<TestGun>(gun.gameObject, "_gun", gun);
        Build.Add<TestDelay>(Build.Obj("TestDelay", helpers.transform));
        Build.Add<TestRockAttack>(Build.Obj("TestRockAttack", helpers.transform), "_rockAttack", RockAttackPrefab());
        GameObject count = Build.Obj("EnemyCount", helpers.transform, 0f, 12f);
        Build.Add<TestShowEnemyCount>(count, "_text", Build.Add<TextMesh>(count));
        Build.Add<testfindtag>(Build.Obj("FindTag", helpers.transform));
    }

    /// <summary>A rock that rises from the floor, hurting the player and blockers while it rises.</summary>
    public static RockAttack RockAttackPrefab()
    {
        return Prefab("RockAttack", () =>
        {
            GameObject go = new GameObject("RockAttack");
            Build.Add<Rigidbody2D>(go, "isKinematic", true, "gravityScale", 0f);
            Build.Add<BoxCollider2D>(go, "isTrigger", true, "size", new Vector2(1.5f, 4f));
            RockAttack rock = Build.Add<RockAttack>(go, "_vfxSpawning", Effect("Rock Burst"), "_underGroundTime", 0.5f,
                "_riseTime", 0.3f, "_stayTime", 1f, "_lowerTime", 0.5f, "_startHeight", -5f, "_undergroundRiseHeight", -4f, "_targetHeight", 1f);
            Build.Add<RockAttack_Damager>(go, "_rockAttack", rock, "_dmgSender", Build.Add<DamageSender>(go));
            Build.Add<RockAttackSFX>(go, "_audioRising", new[] { Sound("RockRising") }, "_audioRiseStart", new[] { Sound("RockRiseStart") },
                "_audioSink", new[] { Sound("RockSink") });
            return rock;
        });
    }
}
