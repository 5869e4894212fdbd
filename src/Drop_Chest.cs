using UnityEngine;
using CustomMidevik;
using System;

/// <summary>
/// A purchasable chest that rides on a Drop. It places a buy button on first landing and spills an
/// item, fruit or coins when bought with a skeleton key, cash or a key.
/// </summary>
[RequireComponent(typeof(Drop))]
public class Drop_Chest : MonoBehaviour
{
    private const string EMPTY = "";
    private const float MAX_LAUNCH_X = 6.5f;
    private const float CAN_COLLECT_DELAY = 1f;

    /* Public Fields ------------------------------------------------------ */
    //Audio
    public AudioClipMidevik _audioOpen;
    public AudioClipMidevik _audioItem;

    //Chest Price & increase per chest opened
    public int _price;
    public int _priceIncrement;
    public int _maxIncrements;

    //Spawn position of item prefab that spills out of the chest
    public Transform _itemSpawnPoint;
    //Use a non-one time purchase (magic chest) that keeps dropping all items continuously, insert new item each time chest is opened.
    public bool _oneTimePurchase = true;
    public bool _canAltDrop = true;
    //Btn height above chest.
    public float _btnHeight = 2.5f;

    //drop items can launch at (this is really their x,y momentum, not the up force applied. Use drop base script to change that)
    public MinMaxFloatValue _launchHeight;

    //Type of item to retrieve from DropFactory - offsets price
    public DropType _dropType;

    public Animation _animOpen;
    public Renderer _renderer;
    public Material _transparentMat;
    /* Private Fields ----------------------------------------------------- */
    private Drop_Spell _spellToDrop;
    private UISpell _lastUISpell;
    private Button_Chest _btn;
    private Transform _btnTransform;
    private Drop _drop;
    private Drop _chestDrop;
    private Material _initMat;
    private bool _opened;
    private int _newPrice;
    private float _discount;
    private bool _hasDropInChest;
    private bool _hasSpell;
    private bool _buttonAppeared;
    /* Events --------------------------------------------------------------- */
    public event Action OnChestReleased;
    public event Action<Boolean> OnButtonAppear;

    #region MonoBehaviour Methods
    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so these handlers survive the pool
        // toggling the object on and off.
        _drop = GetComponent<Drop>();       //Subscribe to events with regard to locating and spawning the item and buy button, and to make sure button goes away if killed by player or boss wave
        _drop.OnDropReleased += OnRelease;  //Upon released - Retrieve a new item/spell prefab for this _drop if it is not oneTimePurchase, also focus on this Drop - A LOT of stuff has to be disabled in other scripts if the chest is bought, including the button/item
        _drop.OnFirstHitGround += HitGround; //Upon first hitting the ground - place the buy button above the chest
        _drop.OnDropDisposed += DropDisposed; //Upon item death - ClearButton
        _initMat = _renderer.material;
        // The price resets here and on level load. Otherwise random increments or magic chest
        // increases from one level would carry over.
        _newPrice = _price;
        Messenger<Levels>.AddListener(Messages.LEVEL_FADE_START, OnLvlLoad);
    }

    private void OnDestroy()
    {
        _drop.OnDropReleased -= OnRelease;
        _drop.OnFirstHitGround -= HitGround;
        _drop.OnDropDisposed -= DropDisposed;
        Messenger<Levels>.RemoveListener(Messages.LEVEL_FADE_START, OnLvlLoad);
    }

    private void OnEnable()
    {
        //Broadcast when a boss wave is to be sustained
        Messenger.AddListener(Messages.END_BOSS_CONTINUE, ClearChest);
        //When the player is killed, remove the chest/buy button/item
        Messenger.AddListener(Messages.PLAYER_DEATH, ClearButton);
        //Whenever a transparent chest thingy is acquired, we have to make sure this chest has the transparency
        StatBonus.AddStatChangeListener(StatType.TransparentChests, OnXRayGlasses);
        //When cash changes, update the displayed cost of this chest
        UserData.OnCashUpdated += UpdatePrice;
        StatBonus.AddStatChangeListener(StatType.Key, OnGetKey);                     //Make sure the displayed cost isnt skeleton keys when player has a skeleton key
        StatBonus.AddStatChangeListener(StatType.SkeletonKeyGold, OnGetKey);
        StatBonus.AddStatChangeListener(StatType.SkeletonKeyRed, OnGetKey);
        StatBonus.AddStatChangeListener(StatType.SkeletonKeyItems, OnGetKey);
    }

    private void OnDisable()
    {
        UserData.OnCashUpdated -= UpdatePrice;
        StatBonus.RemoveStatChangeListener(StatType.Key, OnGetKey);                     //Make sure the displayed cost isnt skeleton keys when player has a skeleton key
        StatBonus.RemoveStatChangeListener(StatType.SkeletonKeyGold, OnGetKey);
        StatBonus.RemoveStatChangeListener(StatType.SkeletonKeyRed, OnGetKey);
        StatBonus.RemoveStatChangeListener(StatType.SkeletonKeyItems, OnGetKey);
        _buttonAppeared = false;
        StatBonus.RemoveStatChangeListener(StatType.TransparentChests, OnXRayGlasses);
        //If this chest is disabled during a level reset and the spell was visible, hide it again.
        if (_hasSpell && _lastUISpell != null)
        {
            _lastUISpell.gameObject.SetActive(false);
            _hasSpell = false;
        }
        //Things that are being messed with in lvl reset
        _hasDropInChest = false;
        // Clears the button before the PLAYER_DEATH listener goes away, so a disabled chest never
        // leaves an orphaned button.
        ClearButton();
        Messenger.RemoveListener(Messages.PLAYER_DEATH, ClearButton);
        Messenger.RemoveListener(Messages.END_BOSS_CONTINUE, ClearChest);
        // Rewinds the open animation to frame 0 so a reused chest shows up closed.
        _animOpen.cullingType = AnimationCullingType.BasedOnRenderers;
        _animOpen.clip.SampleAnimation(_animOpen.gameObject, 0);
        _animOpen.Stop();
    }

    private void LateUpdate()
    {
        // The button tracks the chest every frame because the chest can keep bouncing after the
        // button appears.
        if (_buttonAppeared)
        {
            UIChestButtonManager.Instance.PositionButton(_btnTransform, new Vector3(_itemSpawnPoint.position.x, _itemSpawnPoint.position.y + _btnHeight));
        }
    }

    #endregion

    #region Private Methods
    //Makes it so chest always starts at an innitial price. This is necessary because a chest in one level could have been increased by 10, and lets say the chest had a limit of 5 iterations (stops 10 incrementing by 10), it would never be able to decrement on level reset.
    private void OnLvlLoad(Levels lvl)
    {
        _newPrice = _price;
    }

    //If xray specs are being picked up, activate the item inside the chest.
    private void OnXRayGlasses(int val, int id)
    {
        ActivateItem(); 
    }

    //Released from Drop.cs when _Drops released, set price up one iteration and retrieve new chest item and force item to spill out (happens to be the itemSpawnPoint position)
    private void OnRelease()
    {
        // Each release rolls 0 to _maxIncrements steps. Example: price 50, increment 10 and max 3
        // give 50, 60, 70 or 80.
        if (_priceIncrement > 0)
        {
            // The Random.Range int overload excludes the max, hence the + 1.
            _newPrice = _price + _priceIncrement * UnityEngine.Random.Range(0, _maxIncrements + 1);
        }

        _buttonAppeared = false;
        RetrieveNewDrop();
        _opened = false;
        ActivateItem();

        if (OnChestReleased != null)
            OnChestReleased();
    }

    //Gets a new item from Drop factory (spell boxes that are spawned if this chest isnt one time purchase) and asks it if its a Drop_spell, so it can use the spells arcane name for texture n smell.
    private void RetrieveNewDrop()
    {
        //Get a new drop 
        BetterList<Drop> drops = DropFactory.GetDrops(_dropType, 1, 1, 0, _canAltDrop);
        // If the factory returns nothing, _hasDropInChest keeps its old value and the previous
        // _chestDrop stays in use.
        if (drops.size > 0)
        {
            _chestDrop = drops[0];
            _hasDropInChest = true;
            _spellToDrop = _chestDrop.GetComponent<Drop_Spell>();
        }
    }

    //If player has X-ray specs, remove the normal rendering (chest) material, and switch it to transparency version, also if its a spell box, show the spell's name over the transparent box.
    private void ActivateItem()
    {
        // Opened chests are left alone so a stat change does not swap the material back
        // mid-purchase.
        if (!_opened)
        {
            if (UserData.TotalAttributes.GetStat(StatType.TransparentChests).Value > 0)
            {
                _renderer.material = _transparentMat;
                if (_hasDropInChest && _spellToDrop != null)
                {
                    // A label already shown is hidden before its replacement is fetched.
                    if (_hasSpell)
                    {
                        _lastUISpell.gameObject.SetActive(false);
                    }
                    _lastUISpell = UISpellFactory.GetUISpell(_spellToDrop.Spell.UIDisplay, _itemSpawnPoint, LayerManager._lDrop);
                    _lastUISpell.Scale(Drop_Spell.UISPELL_SIZE);
                    _hasSpell = true;
                }
            }
            else
            {
                _renderer.material = _initMat;
            }
        }
    }

    //Subscribed to by the three levels of chest, if theres a boss wave and the boss chest button is pressed, do that.
    private void ClearChest()
    {
        // Remove hides the chest, and the disposal event clears the button.
        _drop.Remove();
    }
    //Event released from Button_Chest script, making sure its cursor was inside it, and player clicked inside the cursor
    private void BuyPress(bool press)
    {
        if (press)
            Buy();
    }

    /* 
       Purchase the item from the chest, first by ensuring the cost is payable either by key/skeleton key/cash
    */                         
    public void Buy()
    {
        //Check to see if can be bought with a skeleton key.
        bool canBuy = HasSkeletonKey(true);
        //If not bought with a skeleton key, buy with cash or key
        if (!canBuy)                                    
        {
            if (ChestPrice <= UserData.Cash)
            {
                canBuy = true;
                UserData.Cash -= ChestPrice;
            }
            else if (HasKey())
            {
                canBuy = true;
                PopTextEffect(PopTextType.Key);
                PlayerBehaviour.Instance.g_totalAttributes.AddItemAttribute(StatType.Key, -1, 1, 0);
            }
        }
        //If bought, do other stuff like play sound, open chest.
        if (canBuy)                                    
        {
            Messenger.Broadcast(Messages.CHEST_BOUGHT);
            //Sound - If this is the first purchase of a reusable chest, play the open sound, but dont play it again every time a new spell box is dropped. 
            if (!_opened)
                SoundManager.PlaySound(_audioOpen);
            SoundManager.PlaySound(_audioItem);
            _opened = true;
            _animOpen.cullingType = AnimationCullingType.AlwaysAnimate;
            _animOpen.Play();
            // Launch direction leans toward screen centre. A chest right of 0 throws x in [-6.5,
            // 0], one left of 0 throws in [0, 6.5], and one at 0 throws either way.
            float minX = -MAX_LAUNCH_X;
            float maxX = MAX_LAUNCH_X;
            float x = transform.position.x;
            if (x > 0)
            {
                maxX = 0;
            }
            else if (x < 0)
            {
                minX = 0;
            }
            //decide what can be dropped
            bool hasItem = true;
            if (_hasDropInChest)
            {
                // A spell already at max stacks is not given again. The chest pays coins instead.
                if (_spellToDrop != null && PlayerSpellFactory.CheckSpellMaxStacks(_spellToDrop.Spell))
                {
                    hasItem = false;
                }
                if (_hasSpell)
                {
                    _lastUISpell.gameObject.SetActive(false);
                    _hasSpell = false;
                }
            }
            else
            {
                hasItem = false;
            }

            // The ChestFruit stat is in thousandths. Example: 250 gives a 0.25 amount passed to
            // the common drop factory.
            float fruitChance = UserData.TotalAttributes.GetStat(StatType.ChestFruit).Value / 1000f;
            if (fruitChance > 0)
            {
                BetterList<Drop> fruitDrops = DropFactory.GetDrops(DropType.Common, fruitChance, 1, 0, false);
                for (int i = 0; i < fruitDrops.size; i++)
                {
                    fruitDrops[i].Release(_itemSpawnPoint.position, new Vector2(UnityEngine.Random.Range(minX, maxX), _launchHeight.RandomValue), true);
                }
            }
            if (hasItem)
            {
                Drop drop = GameObjectFactory.GetObjectInstance(_chestDrop.gameObject).GetComponent<Drop>();
                drop.GetComponent<Drop>().Release(_itemSpawnPoint.position, new Vector2(UnityEngine.Random.Range(minX, maxX), _launchHeight.RandomValue), true);
            }
            else
            {
                Messenger.Broadcast(Messages.CHEST_EMPTY);
                // The coin count ranges from 1 to ChestPrice - 1. A price of 1 or less makes the
                // range empty.
                DropFactory.DropCoins(UnityEngine.Random.Range(1, ChestPrice), _itemSpawnPoint.position, new Vector2(-MAX_LAUNCH_X, MAX_LAUNCH_X), new Vector2(_launchHeight.Min, _launchHeight.Max), true, StatType.None);
            }
            //Material change back to non-transparent colouring
            _renderer.material = _initMat;

            //Things to change if the magic chest
            if (!_oneTimePurchase)
            {
                // A reusable chest gets more expensive each purchase and loads a new item. A
                // one-time chest disposes itself and its button.
                _newPrice += UserData.TotalAttributes.GetStat(StatType.MagicChestCostIncrease).Value;
                UpdatePrice();
                RetrieveNewDrop();
            }
            else
            {
                ClearButton();
                _drop.Dispose(true);    //Stop farting around with ground time/invincibilty time
            }
        }
    }

    //First ground hit, refers to before any bouncing, if the chest drops and doesnt even hit the ground, then the button/item ignores this. Place button above chest because the button Update() using Drop.cs collider to find its position, which is BELOW the _itemSpawnPoint.
    private void HitGround()
    {
        // The button is created once per release. Later floor hits are ignored until ClearButton
        // nulls it.
        if (_btn == null)
        {
            _btn = UIChestButtonManager.Instance.PlaceBuyButton(new Vector3(_itemSpawnPoint.position.x, _itemSpawnPoint.position.y + _btnHeight)).GetComponent<Button_Chest>();
            _btnTransform = _btn.transform;
            _btn.OnButtonClick += Buy;
            UpdatePrice();
            _buttonAppeared = true;
            if (OnButtonAppear != null)
                OnButtonAppear(true);
        }
    }

    //Get the new cost displayed over the chest after player buys item from chest.
    private void OnGetKey(int amnt, int val)
    {
        UpdatePrice();
    }

    //Make sure the button is either coin sprite or key sprite depending on selection, highlighting red if not able to be bought, or skeleton key prefab.
    private void UpdatePrice()
    {
        if (_btn != null)
        {
            // With a skeleton key the price text is shown as affordable by key, not by cash.
            if (HasSkeletonKey(false)) //If this button uses a skeleton key, dont show the price
                _btn.SetText(ChestPrice.ToString(), false, true);
            else 
                _btn.SetText(ChestPrice.ToString(), ChestPrice <= UserData.Cash, HasKey());
        }
    }

    //WHen the drop is removed due to being in boss wave, if the player kills themself, in the physical game world, or the player touches it, dispose of the chest/button
    private void DropDisposed(Drop d)
    {
        ClearButton();
    }

    //Remove button from button manager, setting it inactive and nulling it with a script removal. Also button is no longer "appeared" the event broadcast allows the player to refocus on this chest if the player did not buy it. (example of one time chest)
    private void ClearButton()
    {
        if (_btn != null)
        {
            // Unsubscribes before releasing the button, so a pooled button is not wired to a stale
            // chest.
            _btn.OnButtonClick -= Buy;
            _btn.gameObject.SetActive(false);
            _btn = null;
            _buttonAppeared = false;
            if (OnButtonAppear != null)
                OnButtonAppear(false);
        }
    }
    //Always on the chest prefab. Didnt make sense to have a mag chest discount versus a purple chest discount when only one of them has a discount at a time.
    public void SetDiscount(float discount)
    {
        _discount = discount;
        UpdatePrice();
    }
    
    //Pop a pop text fucntion
    private void PopTextEffect(PopTextType pType)
    {
        PopTextMgr.PopText(EMPTY, new Vector3(_itemSpawnPoint.position.x, _btnHeight-1, 0), pType);
    }

    //Check for skeleton keys, if the skeleton key exists and show popText is true, a popup will appear saying "used 1 key" (used 1 skeleton key).
    private bool HasSkeletonKey(bool showPopUp)
    {
        bool hasSkeleton = false;
        // Only Health, Rare and Items chests accept skeleton keys. Other drop types always return
        // false.
        switch (_dropType)
        {
            case DropType.Health:
                hasSkeleton = PlayerBehaviour.Instance.g_totalAttributes.GetStat(StatType.SkeletonKeyRed).Value > 0;
                if (hasSkeleton && showPopUp)
                    PopTextEffect(PopTextType.KeySkeletonRed);
                break;
            case DropType.Rare:
                hasSkeleton = PlayerBehaviour.Instance.g_totalAttributes.GetStat(StatType.SkeletonKeyGold).Value > 0;
                if (hasSkeleton && showPopUp)
                    PopTextEffect(PopTextType.KeySkeletonGold);
                break;
            case DropType.Items:
                hasSkeleton = PlayerBehaviour.Instance.g_totalAttributes.GetStat(StatType.SkeletonKeyItems).Value > 0;
                if (hasSkeleton && showPopUp)
                    PopTextEffect(PopTextType.KeySkeletonItems);
                break;
        }
        return hasSkeleton;
    }
    //Check if player has a key
    private bool HasKey()
    {
        return PlayerBehaviour.Instance.g_totalAttributes.GetStat(StatType.Key).Value > 0;
    }
    #endregion

    #region Properties
    /* Public Properties ---------------------------------------- */
    public bool ButtonAppeared
    {
        get { return _buttonAppeared; }
    }
    /* Return certain point above chest for display of popText of "x key(s) were used"*/
    public Vector3 ButtonPosition
    {
        get { return new Vector3(_itemSpawnPoint.position.x, _itemSpawnPoint.position.y + _btnHeight, 0); }
    }

    /// <summary>
    /// The discount is a fraction that is floored. Example: price 75 with a discount of 0.1 gives
    /// floor(67.5) = 67.
    /// </summary>
    private int ChestPrice { get { return Mathf.FloorToInt(_newPrice * (1 - _discount)); } }
    #endregion
}
