/*
 * Runs a loot bag that falls to a resting height and then releases drops one at a time on a timer
 * until its count is used up. Awake picks one of two tick handlers. TickAll walks the fixed fruit
 * drop list in order. Tick rolls a drop tier and falls back through lower tiers, or to coins,
 * until something is released. OnEnable resets the counters and starts the first delay, and every
 * drop restarts the timer. When nothing is left, the bag hides itself, either at once or after a
 * second timer. Each drop raises OnItemGiven and plays the give sound.
 */
using UnityEngine;
using System;
using CustomMidevik;

public class ItemBag : MonoBehaviour
{
    private const float CAN_COLLECT_DELAY = 1.0f;
    private const float ACCELERATION = 0.2f;
    private const float FALL_SPEED = 2f;

    public int _coinMin = 50;
    public int _coinMax = 250;
    public float _frequency = 1f;
    public float _dropChance = 0.33f;
    public DropType _startingDropType = DropType.Uncommon;
    public MinMaxFloatValue _launchLength;
    public MinMaxFloatValue _launchHeight;
    public float _initExtraDelay;
    public float _disappearDelay;
    public bool _canDropLowerTier;
    public MinMaxIntValue _itemsToDrop;
    public Transform _spawnPoint;
    public bool _canAltDrop;
    public StatType _bonusStat;

    public event Action OnItemGiven;

    /// <summary>
    /// Drop timer; it calls whichever of TickAll or Tick Awake picked.
    /// </summary>
    private TimeDelayPlayer _td;
    /// <summary>
    /// Only created when _disappearDelay is above zero, and only used under that same condition.
    /// </summary>
    private TimeDelayPlayer _tdDisappear;

    /// <summary>
    /// OnEnable resets this to 0, so every fall starts slow.
    /// </summary>
    private float _acceleration = 1.0f;

    private int _dropCount;
    private int _itemCount;
    /// <summary>
    /// Static, so every bag shares it; it is reassigned on each roll in Tick.
    /// </summary>
    private static BetterList<Drop> _dropList;
    /// <summary>
    /// Caches this object's Transform; Update reads and writes the position through it.
    /// </summary>
    private Transform transform;

    public AudioClipMidevik _audioGive;



    void Awake()
    {
        transform = GetComponent<Transform>();

        // A negative sample here switches the bag to releasing every fruit drop in order, instead
        // of a counted number of rolled drops.
        if (_itemsToDrop.RandomValue < 0)
        {
            _td = TimerManager.AddTimerCallBack(
                TickAll,
                this.gameObject);
        }
        else
        {
            _td = TimerManager.AddTimerCallBack(
                Tick,
                this.gameObject);
        }

        if (_disappearDelay > 0)
        {
            _tdDisappear = TimerManager.AddTimerCallBack(
                delegate
                {
                    gameObject.SetActive(false);
                }, this.gameObject);
        }
    }

    void OnEnable()
    {
        _acceleration = 0;
        _dropCount = 0;
        // A fresh random count each time the bag is enabled. With a bonus stat set, the player's
        // stat value is added on top; for example, a sample of 3 and a stat of 2 give 5 drops.
        _itemCount = _itemsToDrop.RandomValue;
        if (_bonusStat != StatType.None)
        {
            _itemCount += UserData.TotalAttributes.GetStat(_bonusStat).Value;
        }
        // Awake runs before OnEnable, so _td already exists here; the first drop waits the extra
        // delay as well.
        _td.StartDelay(_frequency + _initExtraDelay);
    }

    void Update()
    {
        var height = transform.position.y;

        // Falls only while above 0.5. The speed grows by 0.2 each frame: the first frame moves 2 ×
        // 0.2 × dt, which is 0.0064 at dt 0.016. The height is clamped so the bag stops at exactly
        // 0.5.
        if (height > 0.5f)
        {
            _acceleration += ACCELERATION;
            height -= FALL_SPEED * _acceleration * GameDelta.g_playerDTime;
            if (height < 0.5f)
            {
                height = 0.5f;
            }
        }
        transform.position = new Vector3(transform.position.x, height, transform.position.z);
    }

    void TickAll()
    {
        // One fruit drop per tick, taken in array order and indexed by _dropCount. Once the array
        // is used up, the bag disappears.
        if (_dropCount < DropFactory.FruitDrops.Length)
        {
            var d = GameObjectFactory.GetObjectInstance(DropFactory.FruitDrops[_dropCount].gameObject).GetComponent<Drop>();
            d.Release(_spawnPoint.position, new Vector2(_launchLength.RandomValue, _launchHeight.RandomValue), true);

            if (OnItemGiven != null)
            {
                OnItemGiven();
            }

            SoundManager.PlaySound(_audioGive);

            _dropCount++;
            _td.StartDelay(_frequency);
        }
        else if (_disappearDelay > 0)
        {
            _tdDisappear.StartDelay(_disappearDelay);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Tick()
    {
        if (_dropCount < _itemCount)
        {
            // Loops until a drop or coins are released. Each failed roll moves type one tier
            // lower: Rare, then Uncommon, then Items, then Common. Starting at Uncommon with every
            // roll failing goes Items, Common, then coins.
            var done = false;
            var type = _startingDropType;
            
            do
            {
                _dropList = DropFactory.GetDrops(type, _dropChance,
                    1, 0, _canAltDrop);

                // A None tier never releases, even if the list came back non-empty; it always ends
                // in coins.
                if (type != DropType.None && _dropList.size > 0)
                {
                    _dropList[0].Release(_spawnPoint.position, new Vector2(_launchLength.RandomValue, _launchHeight.RandomValue), true);
                    done = true;
                }
                else
                {
                    // Without lower-tier fallback, the first failed roll goes straight to coins.
                    if (!_canDropLowerTier)
                    {
                        type = DropType.None;
                    }

                    switch (type)
                    {
                        case DropType.Rare: 
                            type = DropType.Uncommon;
                            break;
                        case DropType.Uncommon:
                            type = DropType.Items;
                            break;
                        case DropType.Items:
                            type = DropType.Common;
                            break;
                        // Reached for Common, None or any other tier. Random.Range with ints
                        // excludes the max, so the +1 makes the range inclusive: 50 to 250 with
                        // the defaults.
                        default:
                            var coinAmnt = UnityEngine.Random.Range(_coinMin, _coinMax + 1);
                            if (coinAmnt > 0)
                            {
                                DropFactory.DropCoins(coinAmnt, _spawnPoint.position,
                                    new Vector2(_launchLength.Min, _launchLength.Max), new Vector2(_launchHeight.Min, _launchHeight.Max), true, StatType.None);
                            }
                            // Ends the loop even when the coin amount is zero or less, so a bag
                            // with no coins simply gives nothing this tick.
                            done = true;
                            break;
                    }
                }
            }
            while (!done);

            SoundManager.PlaySound(_audioGive);

            if (OnItemGiven != null)
            {
                OnItemGiven();
            }

            // Counts the attempt whether a drop or coins came out, then rearms the timer for the
            // next one.
            _dropCount++;
            _td.StartDelay(_frequency);
        }
        else if (_disappearDelay > 0)
        {
            _tdDisappear.StartDelay(_disappearDelay);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
