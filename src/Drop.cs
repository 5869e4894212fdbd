using UnityEngine;
using System;

/// <summary>
/// A dropped pickup that falls under gravity, bounces off the floor and screen edges, and steps
/// through pickup delay, life, flicker and removal on one shared timer.
/// </summary>
public class Drop : MonoBehaviour
{
    // Status descriptions for this tiem drop
    private enum DropTDStatus
    {
        PickupDelay = 0,
        Life = 1,
        Flicker = 2,
        Remove = 3
    }

    // Delay times for each item status descriptions and item type offsets
    private const float PICKUP_DELAY = 0.75f;
    private const float ITEM_OFFSET = -2.0f;
    private const float COIN_OFFSET = 0.0f;
    private const float MISC_OFFSET = 4.0f;    // Non-interactive drops (EG Gold Piles)
    public const float FLOOR_HEIGHT = 0.5f;
    public const float DISABLE_EPSILON = 0.02f;
    private const float FLICKER_TIME = 2.0f;

    /* Public Fields ------------------------------------------------------ */
    // Pick up type 
    public PickUpType _pickUpType;

    // Lifetime of item before flciker. If -1 or less then item lives forever.
    public float _lifeTime = 6.5f;
    //Does Item Lifetime Stat increase the lifetime of this drop?
    public bool _useBonusLifetime = true;
    //Drop Item Speed
    public float _dropSpeed = 20.0f;
    //Bounce off ground, damper.
    public Vector2 _bounceDamp = new Vector2(0.66f, 0.425f);
    //Item Removal delay time (flicker delay)
    public float _removeDelay;
    public float _removeDelayPickup;

    /* Private Fields ----------------------------------------------------- */
    private DropTDStatus _status;
    private bool _firstHitGround = true;
    // Timer that keeps track of the pickup delay, lifetime, flicker, etc
    private TimeDelayPlayer _td;
    private bool _disposed = true;
    private Vector2 _velocity = Vector2.zero;
    private bool _pulled;
    private bool _isInbounds;
    private Magnet _puller;
    private Collider2D _col;
    private const float XDAMP_CONTINUOUS = 0.8f;
    private static readonly Vector2 V_UP = new Vector2(0.0f, 1.0f);
    private float _depth;
    private Rigidbody2D _rigidBody;
    /* Delegates ------------------------------------------------------------ */
    private delegate float BonusTimeDrop();

    private BonusTimeDrop BonusTime;

    /* Events --------------------------------------------------------------- */
    public event Action<Vector2> OnDropBounce;
    public event Action OnDropReleased;
    public event Action OnDropRemoved;
    public event Action<Drop> OnDropDisposed;
    public event Action<Boolean> OnFlicker;
    public event Action<PlayerBehaviour> OnItemPickedUp;
    public event Action OnFirstHitGround;

    #region MonoBehaviour Methods
    /// <summary>
    /// The timer is registered here, so the timer callbacks must not run before Awake. The
    /// component starts disabled and only moves after Release or SetPuller enables it.
    /// </summary>
    private void Awake()
    {
        //when Drop.cs is awake, determine if we want to have another delay for this item based on boost
        BonusTime = _useBonusLifetime ? GetBonusTime : (BonusTimeDrop)(() => { return 0; });     //If BonusTime is set to use the item lifetime boost, then use the private GetBonusTIme fucntion. If not a lambda function is injected that just has a 0 value to remove the art boost.
        _rigidBody = GetComponent<Rigidbody2D>();
        _col = GetComponent<Collider2D>();
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(TDComplete, gameObject);
        //depending on the type of item selected, set the offset. If its an item, have it float a little higher off the ground. if its a coin or none, float much lower.
        switch (_pickUpType)
        {
            // Pickup types not listed here keep a depth of 0, the same as coins.
            case PickUpType.InstantSpell:
                _depth = ITEM_OFFSET;
                break;
            case PickUpType.Coin:
                _depth = COIN_OFFSET;
                break;
            case PickUpType.None:
                _depth = MISC_OFFSET;
                break;
        }
        base.enabled = false;
    }

    /*
       Runs after lifetime delay has ended.
     */
    private void TDComplete()
    {
        // Each delay end advances one stage: PickupDelay goes to Life, Life to Flicker, Flicker
        // disposes, and Remove hides the object.
        switch (_status)
        {
            case DropTDStatus.PickupDelay:
                StartLife();
                break;
            case DropTDStatus.Life:
                if (OnFlicker != null)
                    OnFlicker(true);
                _status = DropTDStatus.Flicker;
                // Flicker always lasts FLICKER_TIME (2 seconds) whatever the lifetime was.
                _td.StartDelay(FLICKER_TIME);
                break;
            case DropTDStatus.Flicker:
                Dispose(false);
                break;
            case DropTDStatus.Remove:
                Remove();
                break;
        }
    }

    private void FixedUpdate()
    {
        // Gravity is applied as a constant downward acceleration of _dropSpeed scaled by the
        // player delta time.
        _velocity -= V_UP * _dropSpeed * GameDelta.g_playerDTime;
        // Horizontal drag only applies on screen and when no magnet pulls. Example: with delta
        // 0.02, x keeps 1 - 0.8*0.02 = 0.984 of its value each step.
        if (!_pulled && _isInbounds)
            _velocity.x *= 1 - XDAMP_CONTINUOUS * GameDelta.g_playerDTime;
        
        Vector2 pos = _rigidBody.position + _velocity * GameDelta.g_playerDTime;

        #region Boundry Checking
        
        // Once it is set true it stays true until the next Release, so a drop entering the screen
        // is never treated as out of bounds again.
        if (!_isInbounds)
            _isInbounds = pos.x > GameCamera.Instance.MinX && pos.x < GameCamera.Instance.MaxX;
        if (pos.y < FLOOR_HEIGHT)                        //Bounce when hits the bottom
        {
            pos.y = FLOOR_HEIGHT;
            // The flag is false only between Release and the first floor contact, so
            // OnFirstHitGround fires once per release.
            if (!_firstHitGround)
            {
                _firstHitGround = true;
                if (OnFirstHitGround != null)
                    OnFirstHitGround();
            }
            float dampX = _bounceDamp.x;
            // Pulled or off-screen drops keep their full horizontal speed on a bounce, so they can
            // still reach the magnet or the screen.
            if (_pulled || !_isInbounds)
                dampX = 1;
            _velocity = new Vector2(_velocity.x * dampX, -_velocity.y * _bounceDamp.y);

            // Below the threshold the drop stops and disables itself, so FixedUpdate stops
            // running. Example: velocity (0.1, 0.1) gives 0.02, which is not below 0.02 and keeps
            // moving. A pulled drop never stops.
            if (!_pulled && _velocity.sqrMagnitude < DISABLE_EPSILON)
            {
                _velocity.x = 0;
                _velocity.y = 0;
                base.enabled = false;
            }
            
            if (OnDropBounce != null)
                OnDropBounce(_velocity);
        }
        // Only velocity pointing outward flips, so a drop outside the screen moving back toward it
        // is not turned away again.
        if ((_velocity.x > 0 && pos.x > GameCamera.Instance.MaxX) || (_velocity.x < 0 && pos.x < GameCamera.Instance.MinX))  //Bounce if item hits screen boundry, but not if its already offscreen and wants to get back onscreen to bounce ground with.
            _velocity.x = -_velocity.x;
        #endregion

        _rigidBody.MovePosition(pos);
    }

    #endregion

    #region Public Methods
    /*
       Set position using vector 3, set dpeth using private field _depth, set velocity when released from a spell prefab
    */                         
    public void Release(Vector2 pos, Vector2 momentum, bool collectDelay = false)
    {
        //When enabled, the drop is moved in FixedUpdate, provides an initial upward velocity
        base.enabled = true;
        // Reset per release so the bounds and drag rules start fresh for this launch.
        _isInbounds = false;
        _disposed = false;

        // A pooled drop may still be registered with a magnet from an earlier life, so it is
        // unregistered before it is reused.
        if (_pulled)            //If was pulled by a magnet, then stop pulling when released from a spell prefab.
        {
            _puller.RemovePullDrop(this);
            _pulled = false;
        }

        //If this drop uses a lifetime
        if (_lifeTime > -1f)
        {
            // With the delay the collider stays off for PICKUP_DELAY (0.75 seconds), and StartLife
            // enables it when the delay ends.
            if (collectDelay)           //If this item is told to be released and has a pickup delay, then delay its collider from being checked by the player collider, otherwise have its invincibilty case into its lifetime.
            {
                _col.enabled = false;
                _status = DropTDStatus.PickupDelay;
                _td.StartDelay(PICKUP_DELAY);
            }
            else
            {
                StartLife();        //If there is no pickup delay, start the lifetime delay sequence immediately, Same thing is done at the end of the pickup delay but for items with pickup delays.
            }
        }
        else                                        //If lifetime has no value, theres no flicker delay, which means theres no invincibility, which means there shoudnt be an invincibilty case, therefore it moves straight into its lifetime case
        {
            // A lifetime of -1 or less means no timer at all: the drop is collectable at once and
            // never flickers or expires.
            _col.enabled = true;
            _td.StopDelay();
        }

        _velocity = Vector2.zero;               //Fix a bug that has the gold silver drop thru floor (had left over momentum when released?)
        // Arms OnFirstHitGround for this release.
        _firstHitGround = false;
        _velocity = momentum;                   //Give drop some momentum through prefab definition
        transform.position = new Vector3(pos.x, pos.y, _depth);         //Update position and z-depth to be in front/behind others based on type.

        //Some items can spawn offscreen so they dont get picked up, but when they release they will have a velocity into the direction of the screen so they're onscreen before the pickup delay is finished.
        if (pos.x > GameCamera.Instance.MaxX)
            _velocity.x = pos.x - GameCamera.Instance.MaxX;
        else if (pos.x < GameCamera.Instance.MinX)
             _velocity.x = pos.x - GameCamera.Instance.MinX;

        if (OnDropReleased != null)
            OnDropReleased();
    }

    /* Pickup an item. Checks if this item has already been disposed of (was removed from world due to boss wave or character magnet or player touch), if so its ignored and dont tigger item pickup*/
    public void PickUp(PlayerBehaviour player)
    {
        // The _disposed guard makes pickup fire only once. A drop that is never released starts
        // disposed, so it cannot be picked up.
        if (!_disposed)
        {
            Dispose(true);
            if (OnItemPickedUp != null)
                OnItemPickedUp(player);
        }
    }

    /// <summary>
    /// This is idempotent. Only the first call sets the Remove stage and starts the removal delay.
    /// The pickup delay is used when picked up and _removeDelay otherwise.
    /// </summary>
    public void Dispose(bool pickedUp)
    {
        if (!_disposed)
        {
            _disposed = true;
            if (OnFlicker != null)
                OnFlicker(false);
            _status = DropTDStatus.Remove;
            _td.StartDelay(pickedUp ? _removeDelayPickup : _removeDelay);       //Start remove delay (either flicker delay or the magnet removal), which is longer if picked up to allow the item to get sucked up to the character. Pickup = true if still on screen, false if item time out.
            if (OnDropDisposed != null)
                OnDropDisposed(this);
            _col.enabled = false;                           //make it so its not able to be craked up again while being sucked into character.
            if (_pulled)                                    //If was sucked into via magnet, remove self from character drop pull list, otherwise stop and finish flicker.
            {
                _pulled = false;
                _puller.RemovePullDrop(this);
            }
        }
    }

    /* Remove this drop from the game world. */                        
    public void Remove()
    {
        // Dispose does nothing if the drop was already disposed, so removing it cannot restart the
        // removal timer.
        Dispose(false);
        gameObject.SetActive(false);            //hide the object in the world
        if (OnFlicker != null)
            OnFlicker(false);
        if (OnDropRemoved != null)
            OnDropRemoved();
    }
    #endregion

    #region Private Methods
    /* Starts the item lifetime delay. */
    private void StartLife()
    {
        _col.enabled = true;                //permit the pickup by supplying the collider with this drop.
        _status = DropTDStatus.Life;
        // The lifetime is the base value plus the ItemLifetime stat, or plus 0 when
        // _useBonusLifetime was false at Awake.
        _td.StartDelay(_lifeTime + BonusTime());
    }

    private float GetBonusTime()
    {
        return UserData.TotalAttributes.GetStat(StatType.ItemLifetime).Value;
    }
    #endregion

    #region Properties
    public float RemoveDelayPickup
    {
        get { return _removeDelayPickup; }
    }

    public Vector2 Velocity
    {
        get { return _velocity; }
        set { _velocity = value; }
    }

    //If magent = true, always in the player well.
    public void SetPuller(Magnet m)
    {
        // Enabling the component makes FixedUpdate move the drop even if it had come to rest.
        _puller = m;
        _pulled = true;
        base.enabled = true;
    }

    public bool IsPulled
    {
        get { return _pulled; }
    }
    #endregion

}
