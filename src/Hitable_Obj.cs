/*
 * Tracks health, damage, death and reuse for a physics object. Awake wires a DamageReceiver onto
 * every child collider, adds a visibility checker and measures width. Damage flows from Hit to
 * Damage to ApplyDmg, which raises damage events, subtracts health and calls Dispose at zero;
 * Dispose marks the object dead and starts a timer that ends in Destroyed, which deactivates it.
 * ResetHitable revives it for reuse, and most state changes are announced through events that
 * other components subscribe to.
 */
#region

using System;
using UnityEngine;

#endregion

[RequireComponent(typeof (Rigidbody2D))]
public class Hitable_Obj : MonoBehaviour
{
    #region Constants

    /// <summary>
    /// Damage multiplier while the Weaken status is active.
    /// </summary>
    private const int WEAKEN_AMPLIFY = 2;

    #endregion

    #region Fields

    /// <summary>
    /// Transform whose position and rotation define ObjectCenter; it defaults to the object's own
    /// transform.
    /// </summary>
    public Transform _transformContainer;

    public Renderer _objRenderer;
    public float _statusAffectPercent = 1f;
    public int _maxHealth = 20;
    /// <summary>
    /// Local offset of the center point, scaled by CurrentSize and rotated with
    /// _transformContainer.
    /// </summary>
    public Vector3 _objectCenter;

    public float _deathTimer = 5;

    /// <summary>
    /// Range for the random size roll on each enable; zero turns the roll off.
    /// </summary>
    public float _sizeOffset;

    #region Protected

    protected Transform _transform;
    protected Rigidbody2D _rigidbody2D;
    private float _currentSizeOffset;
    private float _currentSize = 1f;

    /// <summary>
    /// A float: AddHealth can add fractions, while SetHealth stores whole numbers.
    /// </summary>
    private float _currentHealth;
    private bool _isAlive = true;
    private int _dirx = 1;

    /// <summary>
    /// Working maximum health, set only by ResetHitable.
    /// </summary>
    private int _newMaxHealth;
    
    protected TimeDelayPlayer _delayDeath;
    protected Vector2 _savedVelocity;
    private Hitable_ObjCheckVisible _checkVisible;
    private int _diry;

    private Hitable_ObjStatus _status = new Hitable_ObjStatus();

    #endregion

    #region Private

    #region Status

    private bool _frozen;
    private bool _charmed;
    private bool _hasBubbleShield;

    #endregion

    private Vector3 _initSize;
    private float _objWidth;

    private int _objSpawnId;

    #endregion

    #endregion

    #region Events

    public event Action<bool> OnChangeToColliders;
    public event Action<bool> OnObjectCharmed;
    public event Action<bool> OnObjectFrozen;
    public event Action<HitFloorStatus> OnObjectLand;
    public event Action OnObjectHitFloor;
    
    public event Action OnObjectDisposed;
    public event Action OnObjectDestroyed;

    public event Action OnObjectPreReset;
    public event Action OnObjectReset;
    /// <summary>
    /// Raised once when a Damage call moves the object from alive to dead, with the velocity it
    /// dies with.
    /// </summary>
    public event Action<Vector2> OnObjectDropLoot;

    public event Action<Hitable_Obj> OnObjectDisabled;
    public event Action<int> OnObjectDirXChange;
    public event Action<int> OnObjectDirYChange;

    public event Action OnSizeChange;
    /// <summary>
    /// Private hook that OnEnable raises; AwakeMidevik attaches OnObjScale to it only when
    /// _sizeOffset is nonzero.
    /// </summary>
    private event Action OnObjectScaled;

    public event Action<int, int> OnHealthChanged;

    public event Action<int, Vector3, PopTextType> OnObjectDamaged;
    public event Action<int, Vector3, PopTextType> OnObjectDamagedDead;
    public event Action<int, Hitable_Obj> OnAttacker;

    #endregion

    #region Properties

    public bool IsVisible
    {
        get { return _checkVisible.IsVisible; }
    }

    public bool HasAppearedOnce
    {
        get { return _checkVisible.HasAppearedOnce; }
    }

    public int DirY
    {
        get { return _diry; }
        set
        {
            bool change = _diry != value;
            _diry = value;
            // Listeners hear only real changes; setting the same direction again raises nothing.
            // DirX works the same way.
            if (change && OnObjectDirYChange != null)
            {
                OnObjectDirYChange(_diry);
            }
        }
    }

    public int DirX
    {
        get { return _dirx; }
        set
        {
            bool change = _dirx != value;
            _dirx = value;
            if (change && OnObjectDirXChange != null)
            {
                OnObjectDirXChange(_dirx);
            }
        }
    }

    public virtual int g_maxHealth
    {
        get { return _newMaxHealth; }
    }

    public virtual float StatusAffectPercent
    {
        get { return _statusAffectPercent; }
    }

    public bool g_isEnabled
    {
        get { return gameObject.activeSelf; }
    }

    public int g_maxHealthInit
    {
        get { return _maxHealth; }
    }

    public bool g_isAlive
    {
        get { return _isAlive; }
    }
    
    public float g_currentHealth
    {
        get
        {
            return _currentHealth;
        }
    }

    public Vector3 ObjectCenter
    {
        // Example: _objectCenter (0,1,0), CurrentSize 1.5, no rotation and a container at (2,0,0)
        // give (2,1.5,0).
        get { return _transformContainer.position + _transformContainer.rotation * (_objectCenter * CurrentSize); }
    }

    public Hitable_ObjStatus Status
    {
        get { return _status; }
    }

    public float ObjWidth
    {
        get { return _objWidth * CurrentSize; }
    }

    public float ObjWidthInit
    {
        get { return _objWidth; }
    }

    public Transform TransformContainer
    {
        get { return _transformContainer; }
    }

    public bool IsFrozen
    {
        get { return _frozen; }
    }

    public bool IsCharmed
    {
        get { return _charmed; }
    }

    public Rigidbody2D RigidBody
    {
        get { return _rigidbody2D; }
    }

    public Hitable_ObjCheckVisible HitObjCheckVisible
    {
        get { return _checkVisible; }
    }

    public Vector3 Size
    {
        get { return _initSize * CurrentSize; }
    }

    public bool HasBubbleShield
    {
        get { return _hasBubbleShield; }
        set { _hasBubbleShield = value; }
    }

    public int SpawnID
    {
        get
        {
            return _objSpawnId;
        }
    }

    public float CurrentSizeOffset
    {
        get
        {
            return _currentSizeOffset;
        }
    }

    public float CurrentSize
    {
        get
        {
            return _currentSize;
        }
        set
        {
            _currentSize = value;
            // Scale is always taken from the size saved in Awake, so repeated rolls do not
            // compound: an initial scale (2,2,1) at size 0.9 gives (1.8,1.8,0.9).
            _transform.localScale = _initSize * _currentSize;
            if (OnSizeChange != null) OnSizeChange();
        }
    }
    #endregion

    #region Methods

    #region Awake / Destroy

    private void Awake()
    {
        AwakeMidevik();
    }

    private void OnDestroy()
    {
        OnDestroyMidevik();
    }

    protected virtual void AwakeMidevik()
    {
        _transform = GetComponent<Transform>();
        _rigidbody2D = GetComponent<Rigidbody2D>();

        if(_sizeOffset != 0)
        OnObjectScaled += OnObjScale;

        if (_transformContainer == null)
        {
            _transformContainer = _transform;
        }
        // Saved before any roll so CurrentSize always scales from the authored size.
        _initSize = _transform.localScale;

        // Rotation stays locked while alive; Dispose releases it and ResetHitable locks it again.
        _rigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;

        // The death timer calls Destroyed when it runs out.
        _delayDeath = TimerManager.AddTimerCallBack<TimeDelayPlayer>(delegate { Destroyed(); }, gameObject);

        Collider2D[] cols = GetComponentsInChildren<Collider2D>();

        if (cols != null)
        {
            foreach (Collider2D col in cols)
            {
                // Each child collider gets a DamageReceiver bound to this object, added when
                // missing.
                DamageReceiver hitColCheck = col.GetComponent<DamageReceiver>();
                if (hitColCheck == null)
                {
                    hitColCheck = col.gameObject.AddComponent<DamageReceiver>();
                }
                hitColCheck.Init(this);
            }
        }

        _checkVisible = gameObject.GetComponent<Hitable_ObjCheckVisible>();
        if (_checkVisible == null)
        {
            _checkVisible = gameObject.AddComponent<Hitable_ObjCheckVisible>();
        }
        
        if (_objRenderer == null)
        {
            // Width comes from the first child renderer when none is assigned.
            _objWidth = GetComponentInChildren<Renderer>().bounds.size.x;
        }
        else
        {
            _objWidth = _objRenderer.bounds.size.x;
            // An assigned renderer is used only for this width measurement and then cleared.
            _objRenderer = null;
        }

        // g_maxHealth reads the working maximum that ResetHitable stores, unless a subclass
        // overrides it.
        _currentHealth = g_maxHealth;
    }

    protected virtual void OnDestroyMidevik()
    {
        if (_sizeOffset != 0)
            OnObjectScaled -= OnObjScale;
    }

    #endregion

    protected virtual void OnEnable()
    {
        _transform.rotation = Quaternion.identity;
        // Re-rolls the random size offset on each enable, rescaling the transform to match.
        if (OnObjectScaled != null) OnObjectScaled();
    }

    protected virtual void OnDisable()
    {
        // Skipped while the application quits; otherwise listeners learn of the disable and every
        // status effect is cancelled.
        if (!UserData.IsQuitting)
        {
            if (OnObjectDisabled != null)
            {
                OnObjectDisabled(this);
            }
            
            Status.CancelAllAffects();
        }
    }
    
    public void Land(HitFloorStatus status)
    {
        if (OnObjectLand != null)
        {
            OnObjectLand(status);
        }
    }

    public void HitFloor()
    {
        if (OnObjectHitFloor != null)
        {
            OnObjectHitFloor();
        }
    }

    #region Rigidbody

    public void ChangeToColliders(bool collider)
    {
        if (OnChangeToColliders != null)
        {
            OnChangeToColliders(collider);
        }
    }

    /// <summary>
    /// Maps 3D ForceMode values onto Rigidbody2D.AddForce with its default Force mode. With
    /// fixedDeltaTime 0.02 an Impulse of (1,0) becomes a force of (50,0) held for one physics step,
    /// giving the same momentum change; Acceleration and VelocityChange multiply by mass so the
    /// result does not depend on mass.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode mode = ForceMode.Force)
    {
        switch (mode)
        {
            case ForceMode.Force:
                _rigidbody2D.AddForce(force);
                break;
            case ForceMode.Impulse:
                _rigidbody2D.AddForce(force / Time.fixedDeltaTime);
                break;
            case ForceMode.Acceleration:
                _rigidbody2D.AddForce(force * _rigidbody2D.mass);
                break;
            case ForceMode.VelocityChange:
                _rigidbody2D.AddForce((force * _rigidbody2D.mass) / Time.fixedDeltaTime);
                break;
        }
    }

    public void SetForce(Vector2 v)
    {
        if (!_rigidbody2D.isKinematic)
        {
            _rigidbody2D.velocity = v;
        }
    }

    public void SetForce(float x, float y)
    {
        SetForce(new Vector2(x, y));
    }
    #endregion

    #region Take Damage / Heal

    public void Damage(int dmg, Vector3 pos, PopTextType pType, Vector2 force)
    {
        // Alive state is sampled before damage so a killing blow can be told apart from hitting a
        // dead object.
        bool wasAlive = _isAlive;
        ApplyDmg(dmg, pos, pType);
        // Objects that survive are never pushed downward by a hit.
        if (_isAlive && force.y < 0)
            force.y = 0;

        if (gameObject.activeSelf)
        {
            // The loot velocity is read after this impulse, so loot inherits the knockback.
            _rigidbody2D.AddForceAtPosition(force, pos, ForceMode2D.Impulse);
            if (wasAlive && !_isAlive && OnObjectDropLoot != null)
            {
                OnObjectDropLoot(_rigidbody2D.velocity);
            }
        }
        else if (wasAlive && !_isAlive && OnObjectDropLoot != null)
        {
            // An inactive body takes no impulse, so the loot velocity is estimated as impulse over
            // mass: force (4,2) on mass 2 gives (2,1).
            OnObjectDropLoot(force/_rigidbody2D.mass);
        }
    }

    public void Damage(int dmg, PopTextType pType)
    {
        Damage(dmg, ObjectCenter, pType);
    }

    public void Damage(int dmg, Vector3 pos, PopTextType pType)
    {
        bool wasAlive = _isAlive;
        ApplyDmg(dmg, pos, pType);
        // Same death check as the force overload, using the body's current velocity.
        if (wasAlive && !_isAlive && OnObjectDropLoot != null)
        {
            OnObjectDropLoot(_rigidbody2D.velocity);
        }
    }
    
    protected virtual void ApplyDmg(int dmg, Vector3 pos, PopTextType pType)
    {
        // Zero or negative damage and a bubble shield both block everything below, including
        // events and the health update.
        if (dmg > 0 && !_hasBubbleShield)
        {
            if (Status.CheckStatusActive(StatusEffect.Weaken))
            {
                // Example: 7 damage becomes 14, and plain Damage text becomes Amplified; crit,
                // lethal and poison text keep their type.
                dmg *= WEAKEN_AMPLIFY;
                if (pType == PopTextType.Damage) pType = PopTextType.Amplified;
            }
            
            // Listeners see the final amount before health drops; hits on an already dead object
            // go to OnObjectDamagedDead instead.
            if (_isAlive)
            {
                if (OnObjectDamaged != null)
                {
                    OnObjectDamaged(dmg, pos, pType);
                }
            }
            else
            {
                if (OnObjectDamagedDead != null)
                {
                    OnObjectDamagedDead(dmg, pos, pType);
                }
            }

            _currentHealth -= dmg;

            // Only the first time health reaches zero disposes; later hits keep lowering health
            // without disposing again.
            if (_currentHealth <= 0 && _isAlive)
            {
                Dispose();
            }
            UpdateHealth();
        }
    }

    #endregion

    #region Kill / Destroy

    public void Kill(bool destroy)
    {
        Dispose();
        if (destroy)
        {
            // Calls StartDelay again with zero after Dispose started it with _deathTimer.
            _delayDeath.StartDelay(0);
        }
    }

    #endregion

    public void SetHealth(float percent)
    {
        if (percent < 0)
            percent = 0;

        // Negative percents are treated as zero, and the result is truncated: 25 max health at 0.5
        // gives 12.
        _currentHealth = (int)(g_maxHealth * percent);

        UpdateHealth();
    }

    public void PushAway(Vector2 newPos)
    {
        if (g_isAlive)
        {
            // Places the body beside newPos on the DirX side, half the unscaled width plus one
            // unit away: width 2 and DirX -1 give newPos + (-2,0).
            _rigidbody2D.position = newPos + new Vector2((DirX * _objWidth * 0.5f) + DirX, 0);
        }
    }

    #region Status affects

    public virtual void Freeze(bool freeze)
    {
        _frozen = freeze;
        if (OnObjectFrozen != null)
        {
            OnObjectFrozen(freeze);
        }
    }

    public virtual void Charm(bool charmed)
    {
        _charmed = charmed;
        if (OnObjectCharmed != null)
        {
            OnObjectCharmed(charmed);
        }
    }

    #endregion

    public virtual void Hit(Bullet bullet, Vector2 pos)
    {
        // Passive bullets deal no damage, which makes ApplyDmg do nothing, but their stopping
        // power still pushes the object.
        int dmg = bullet.IsPassive ? 0 : bullet.g_bulletDamage;
        PopTextType pType = PopTextType.Damage;
        // Lethal and crit text is used only for real damage to a living object.
        if (dmg > 0 && _isAlive)
        {
            switch (bullet.BulletDmgType)
            {
                case BulletDamageType.Lethal:
                    pType = PopTextType.Lethal;
                    break;
                case BulletDamageType.Crit:
                    pType = PopTextType.Critical;
                    break;
            }
        }
        float force = bullet.g_stoppingPower;
        
        // Push direction is the bullet's travel direction when it moves and does not push from
        // center; otherwise it points from the bullet's previous position to the center, and the
        // hit point becomes the center.
        if (!bullet.g_pushFromCenter && bullet.g_velocity.sqrMagnitude > 0)
        {
            Damage(dmg, pos, pType, bullet.g_velocity.normalized*force);
        }
        else
        {
            Damage(dmg, ObjectCenter, pType, ((Vector2) (ObjectCenter - bullet.PrevPositon)).normalized*force);
        }
    }

    public void Hit(int damage, Vector3 pos, PopTextType pType, Hitable_Obj sender)
    {
        // Applies damage with no knockback, then reports the sender to OnAttacker listeners.
        Damage(damage, pos, pType);
        if (OnAttacker != null)
        {
            OnAttacker(damage, sender);
        }
    }
    
    public void AddHealth(float amnt)
    {
        // Non-positive amounts add nothing but still raise OnHealthChanged; health is capped at
        // g_maxHealth.
        if (amnt > 0)
        {
            _currentHealth += amnt;
            if (_currentHealth > g_maxHealth)
                _currentHealth = g_maxHealth;
        }

        UpdateHealth();
    }

    public void CancelStatusAffects()
    {
        Status.CancelAllAffects();
    }

    #region Reset Hitable
    
    public virtual void ResetHitable()
    {
        ResetHitable(g_maxHealthInit);
    }
    
    public virtual void ResetHitable(float newMaxHealth)
    {
        // Revives the object for reuse. Order matters: state is cleared, the death timer stopped
        // and rotation relocked before SetActive(true) runs OnEnable and its size roll, and
        // OnObjectPreReset always fires before OnObjectReset.
        _objSpawnId = Game.GetSpawnID();
        _hasBubbleShield = false;
        SetForce(Vector2.zero);
        _delayDeath.StopDelay();
        _rigidbody2D.constraints = RigidbodyConstraints2D.FreezeRotation;

        // Rounded up: 20.4 becomes 21.
        _newMaxHealth = Mathf.CeilToInt(newMaxHealth);
        _isAlive = true;
        _charmed = false;

        _currentHealth = g_maxHealth;
        UpdateHealth();
        gameObject.SetActive(true);
        
        if (OnObjectPreReset != null) OnObjectPreReset();
        if (OnObjectReset != null) OnObjectReset();
    }

    protected virtual void OnObjScale()
    {
        // With _sizeOffset 0.2 the size lands between 0.8 and 1.2, and CurrentSize applies the
        // scale and raises OnSizeChange.
        _currentSizeOffset = UnityEngine.Random.Range(-_sizeOffset, _sizeOffset);
        CurrentSize = 1 + _currentSizeOffset;
    }

    #endregion

    #region Private

    protected virtual void Dispose()
    {
        // Runs once per life; _isAlive guards against repeat calls from damage or Kill.
        if (_isAlive)
        {
            // Releasing constraints lets the dead body rotate freely.
            _rigidbody2D.constraints = RigidbodyConstraints2D.None;

            _isAlive = false;
            if (OnObjectDisposed != null)
            {
                OnObjectDisposed();
            }

            _delayDeath.StartDelay(_deathTimer);
        }
    }

    protected virtual void Destroyed()
    {
        _isAlive = false;
        if (gameObject.activeSelf)
        {
            if (OnObjectDestroyed != null)
            {
                OnObjectDestroyed();
            }
            gameObject.SetActive(false);
        }
    }

    protected void UpdateHealth()
    {
        if (OnHealthChanged != null)
        {
            // Health is reported rounded up, so 12.5 shows as 13.
            OnHealthChanged(Mathf.CeilToInt(_currentHealth), g_maxHealth);
        }
    }

    #endregion

    #endregion
}
