/*
 * Turns rewards into spawned drops. Init loads the drop holder once and prewarms each coin
 * prefab's pool. GetDrops queries the holder's loot tables, and DropCoins splits a cash amount
 * into coin denominations and scatters them. Init must run before the other members, which use its
 * static fields.
 */
using UnityEngine;

public class DropFactory {
    public const float DROP_SEPERATION = 0.66f;
    const float COIN_SLOWDOWN_ENEMIES = 12f;

    private static Drop_Coin[] _coins;
    private static Drop_Holder _dropHolder;
    private static int[] _coinReward;

    public static void Init() {
        if (_dropHolder == null) {
            _dropHolder = ((GameObject)Resources.Load("DropHolder")).GetComponent<Drop_Holder>();
            _coins = _dropHolder.Coins;
            for (int i = 0; i < _coins.Length; i++) {
                GameObjectFactory.InitPooledObjectsPersist(_coins[i].gameObject, _coins[i].InitAmount);
            }
            _coinReward = new int[_dropHolder.Coins.Length];
        }
    }

    public static void InitDrops() {
        _dropHolder.Init();
    }

    public static BetterList<Drop> GetDrops(DropType dType, bool canAltDrop = true) {
        return GetDrops(dType, 0f, 1, 0f, canAltDrop);
    }

    public static BetterList<Drop> GetDrops(DropType dType, float dropChance, int amount, float extraChance, bool canAltDrop = true) {
        // extraChance is added to dropChance before the roll, so 0.2 plus 0.05 gives 0.25.
        dropChance += extraChance;
        return _dropHolder.GetLoot(dType).GetLoot(dropChance, amount, canAltDrop);
    }

    public static void DropCoins(int amnt, Vector3 pos, Vector2 vX, Vector2 vY, bool pickupDelay, StatType cashMultiplier) {
        int amKilled = amnt;

        if (cashMultiplier != StatType.None) {
            // Above 12 enemies, the multiplied amount is scaled by 12 / TotalEnemies and rounded
            // up: 10, a 1.5 multiplier and 24 enemies give ceil(10 × 1.5 × 0.5) = 8. At 12 or
            // fewer enemies the product is truncated.
            if (EnemyWave.TotalEnemies > COIN_SLOWDOWN_ENEMIES) {
                amKilled = Mathf.CeilToInt(amnt * UserData.TotalAttributes.GetStat(cashMultiplier).ValuePercent * (COIN_SLOWDOWN_ENEMIES / EnemyWave.TotalEnemies));
            } else {
                amKilled = (int)(amnt * UserData.TotalAttributes.GetStat(cashMultiplier).ValuePercent);
            }
        }

        for (int i = 0; i < _coinReward.Length; i++) {
            _coinReward[i] = 0;
        }

        int numCoins = 0;
        // Greedy split from the last coin type to the first. With values 1, 5 and 10 and an amount
        // of 37, it takes three 10s, one 5 and two 1s, six coins in all. Any remainder below the
        // smallest value is not dropped.
        for (int i = _coins.Length - 1; i >= 0; i--) {
            if (amKilled >= _coins[i].Value) {
                int v = amKilled / _coins[i].Value;
                _coinReward[i] = v;
                amKilled -= _coins[i].Value * v;
                numCoins += v;
            }
        }

        //Generate center - we want to center the drops together
        float dropGenCenter = (numCoins - 1) * DROP_SEPERATION * 0.5f;
        int coinID = 0;
        for (int i = 0; i < _coins.Length; i++) {
            for (int j = 0; j < _coinReward[i]; j++) {
                Drop d = GameObjectFactory.GetObjectInstance(_coins[i].gameObject).GetComponent<Drop>();
                d.Release(pos, new Vector2(UnityEngine.Random.Range(vX.x, vX.y) + coinID * DROP_SEPERATION - dropGenCenter, UnityEngine.Random.Range(vY.x, vY.y)), pickupDelay);
                coinID++;
            }
        }
    }

    public static int GetDropID(DropType category) {
        int size = _dropHolder.GetLoot(category).Items.Length;
        return UnityEngine.Random.Range(0, size);
    }

    public static Drop_Spell GetDropByID(DropType category, int id) {
        Drop_Spell drop = null;
        // Returns null for DropType.None, a negative id, a null item array or an id past its end.
        // An empty table's GetDropID result of 0 therefore yields null.
        if (category != DropType.None && id >= 0) {
            Drop_Spell[] drops = _dropHolder.GetLoot(category).Items;
            if (drops != null && id < drops.Length) {
                drop = drops[id];
            }
        }

        return drop;
    }

    public static Drop_Spell[] FruitDrops {
        get { return _dropHolder.GetLoot(DropType.Common).Items; }
    }

    public static Drop_Spell[] AllDrops {
        get { return _dropHolder.GetLoot(DropType.All).Items; }
    }
}
