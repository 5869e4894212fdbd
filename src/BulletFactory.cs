/*
 * Hands out pooled bullets cloned from one registered main bullet, plus pooled enemy-explosion
 * spawners. Init loads the factory prefab and prewarms five explosion objects. SetMainBullet must
 * run before GetBullet, because GetBullet clones _mainBullet whenever the free list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletFactory : MonoBehaviour {
    const int INIT_BULLET_COUNT = 50;
    const int DMG_BOUNCE = 100;
    const int DMG_WALL = 15;
    const int SP_WALL = 5;

    public BulletCreateBullet _enemyExplode;

    static GameObject _mainBullet;
    static GameObject _enemyExplodeGO;
    static List<BulletFast> _inactiveBullets = new List<BulletFast>();

    public static void Init() {
        BulletFactory bFact = ((GameObject)Resources.Load("Factories/BulletFactory")).GetComponent<BulletFactory>();
        _enemyExplodeGO = bFact._enemyExplode.gameObject;

        GameObjectFactory.InitPooledObjectsPersist(_enemyExplodeGO, 5);
    }

    public static void SetMainBullet(Bullet mainBullet) {
        _mainBullet = mainBullet.gameObject;

        // Creates 50 inactive clones up front and sizes the trail, follow-VFX and VFX helpers on
        // the prefab for that same count.
        _inactiveBullets.Clear();
        for (int i = 0; i < INIT_BULLET_COUNT; i++) {
            BulletFast b = GameObject.Instantiate(_mainBullet).GetComponent<BulletFast>();
            b.gameObject.SetActive(false);
        }

        BulletTrailOnSpawn bullTrl = _mainBullet.GetComponent<BulletTrailOnSpawn>();
        if (bullTrl != null)
            bullTrl.InitTrails(INIT_BULLET_COUNT);

        VFXBulletFollow[] bularrvfx = _mainBullet.GetComponents<VFXBulletFollow>();
        for (int i = 0; i < bularrvfx.Length; i++) {
            bularrvfx[i].Init(INIT_BULLET_COUNT);
        }

        BulletVFX bulVFX = _mainBullet.GetComponent<BulletVFX>();
        if (bulVFX != null)
            bulVFX.Init(25);
    }

    public static void PoolBullet(BulletFast b) {
        _inactiveBullets.Add(b);
    }

    public static Bullet GetMainBullet(StatBonus bonus) {
        BulletFast b = GetBullet(bonus, bonus.GetStat(StatType.BulletBounce).Value, bonus.GetStat(StatType.BulletSplit).Value);
        return b;
    }

    //Called from PlayerShooting
    public static BulletFast GetBullet(StatBonus bonus, int bounceCount, int splitCount) {
        BulletFast b;
        // Reuses the oldest returned bullet first and clones only when none is left. Activation
        // and InitSize run in both cases.
        if (_inactiveBullets.Count > 0) {
            b = _inactiveBullets[0];
            _inactiveBullets.RemoveAt(0);
        } else {
            b = GameObject.Instantiate(_mainBullet.gameObject).GetComponent<BulletFast>();
        }

        b.gameObject.SetActive(true);
        b.InitSize();

        b.BonusStats = bonus;
        b.BulletBounce.SetBounceAmount(0, bounceCount);
        b.BulletCreate.SetSplitCount(splitCount);

        return b;
    }

    public static BulletFast GetBulletWall(StatBonus bonus) {
        // Fetches with a null bonus and no bounces or splits. It then applies the bonus through
        // SetBonusBulletStats with false and passes the DMG_WALL and SP_WALL constants.
        BulletFast b = GetBullet(null, 0, 0);
        b.SetBonusBulletStats(bonus, false);
        b.SetCustomBullet(-1f, DMG_WALL, SP_WALL);        

        return b;
    }

    public static BulletFast GetBulletBounce(StatBonus bonus, int bounces) {
        BulletFast b = GetBullet(bonus, 0, 0);
        b.SetCustomBullet(-1f, DMG_BOUNCE, -1);
        // Replaces the zero bounce amount set in GetBullet with the given bounces and the bonus's
        // BulletBounce stat.
        b.BulletBounce.SetBounceAmount(bounces, bonus.GetStat(StatType.BulletBounce).Value);

        return b;
    }

    //Called from BulletBounce
    public static void EnemyExplode(Vector2 pos, float width, Bullet b) {
        int amount = b.BonusStats.GetStat(StatType.EnemyExplodeBullets).Value;
        // Nothing spawns when the EnemyExplodeBullets stat is zero or below. Otherwise a pooled
        // spawner is initialised from the bullet, given that count and offset by half the enemy
        // width.
        if (amount > 0) {
            BulletCreateBullet bc = GameObjectFactory.GetObjectInstance(_enemyExplodeGO).GetComponent<BulletCreateBullet>();
            bc.Init(b);
            bc.CustomCount = amount;
            bc.DistanceOffsetAdd = width / 2f;
            bc.gameObject.SetActive(false);
        }
    }
}
