/*
 * Fires volleys of bullets, one volley per timer delay while shooting is on. Shoot turns firing on
 * or off and starts the TimeDelayPlayer; each time a delay ends, FireTimed fires a volley and
 * restarts the delay until shooting is turned off. The fire interval and the bullets per volley
 * are derived from the StatBonus attributes through listeners, and ApplyAttributes moves those
 * listeners to a new attribute set. Each volley is spread evenly along the spawn point's up axis,
 * and OnShotFired reports the count to the sound and effect components that subscribe to it.
 */
using UnityEngine;

public class Gun_Abstract : MonoBehaviour {

    /// <summary>
    /// Marks the absence of a custom velocity; _addedVelocity returns to this value after each
    /// volley.
    /// </summary>
    private static readonly Vector3    ZERO_VELOCITY = new Vector3(0f, 0f, 0f);

    public event System.Action<bool> OnGunFiring;
    /// <summary>
    /// Receives the number of bullets in the volley, including any bonus bullets and any extra
    /// bullet.
    /// </summary>
    public event System.Action<int> OnShotFired;
    public  Bullet                  _defaultBullet;
    /// <summary>
    /// When true, pooled copies of the chosen bullet are fired; otherwise BulletFactory builds each
    /// bullet from the gun attributes and the chosen bullet is ignored.
    /// </summary>
    public  bool                    _useDefaultBullet;
    public  int                     _bulletsToShoot = 1;

    public  Transform               _bulletSpawnPt;
    public  float                   _bulletSeperation = 0.25f;
    public  CustomMidevik.MinMaxFloatValue         _speed;
    /// <summary>
    /// Base shots per second; OnFireRateChanged derives the actual interval from it.
    /// </summary>
    public  float                   _fireRate = 1f;
    public  bool                    _resetFireRate = true;
    /// <summary>
    /// Largest random vertical tilt of the shot direction, measured against a forward component of
    /// 1.
    /// </summary>
    public  float                   _offset = 0.05f;
    public  bool                    _offsetBulletRadius = true;
    /// <summary>
    /// Fractional speed spread: 0.1 varies the volley's speed by up to ten percent either way.
    /// </summary>
    public  float                   _depthOffset;
    public  BulletShooter           _shooter;
    public  int                     _initBullets;
                                    
    private TimeDelayPlayer         _timeDelayFire;
    private bool                    _isShooting;
    private StatBonus               _gunAttributes = new StatBonus();
    private Bullet                  _b;
    private Bullet                  _lastBullet;
    private Vector3                 _addedVelocity = ZERO_VELOCITY;
    /// <summary>
    /// Hides the inherited transform property; it is filled in Awake and is null before then.
    /// </summary>
    private Transform               transform;

    private int                     _newBulletAmount;
    private float                   _newFireRate;
    private bool                    _saveBulletStats;
    /// <summary>
    /// When set, Shoot(true) fires at once before the delay starts, and Shoot(false) leaves the
    /// delay running.
    /// </summary>
    private bool                    _setFireInstant;

    private void Awake()
    {
        _saveBulletStats = false;

        _newBulletAmount = _bulletsToShoot;

        transform = base.transform;
        _b = _defaultBullet;
        // AddListeners also pushes the current FireRate and BonusBullet values, so the derived
        // interval and bullet count are set before any shot.
        AddListeners();

        if (_initBullets > 0)
        {
            GameObjectFactory.InitPooledObjects(_defaultBullet.gameObject, _initBullets);
        }

        if(_timeDelayFire == null)
        {
            _timeDelayFire = TimerManager.AddTimerCallBack<TimeDelayPlayer>(FireTimed, gameObject);
        }
    }

    private void OnDestroy()
    {
        RemoveListeners();
    }

    public void Shoot(bool shoot)
    {
        Shoot(shoot, _resetFireRate);
    }

    /// <summary>
    /// Only an idle timer is restarted, so repeated Shoot(true) calls keep the current cadence;
    /// resetFireRate chooses StartDelay over ResumeDelay.
    /// </summary>
    public void Shoot(bool shoot, bool resetFireRate)
    {
        if(OnGunFiring != null)
        {
            OnGunFiring(shoot);
        }

        if(shoot)
        {
            if (_timeDelayFire == null)
            {
                _timeDelayFire = TimerManager.AddTimerCallBack<TimeDelayPlayer>(FireTimed, gameObject);
            }

            if (!_timeDelayFire.g_isRunning)
            {
                if(_setFireInstant)
                {
                    FireBullet();
                }

                if (resetFireRate)
                {
                    _timeDelayFire.StartDelay(_newFireRate);
                }
                else
                {
                    _timeDelayFire.ResumeDelay(_newFireRate);
                }
            }
        }
        else if(_timeDelayFire != null && !_setFireInstant)
        {
            // In fire-instant mode the pending delay still ends, but FireTimed then finds shooting
            // off and does nothing.
            _timeDelayFire.StopDelay();
        }

        _isShooting = shoot;
    }

    public void Shoot(bool shoot, Bullet b)
    {
        // The bullet stays the gun's bullet for later timed and direct shots.
        _b = b;
        Shoot(shoot);
    }

    public void ApplyAttributes(StatBonus attributes)
    {
        // Listeners leave the old set before joining the new one, and joining the new set
        // recomputes the derived values.
        RemoveListeners();
        _gunAttributes = attributes;
        AddListeners();
    }

    public void FireBullet()
    {
        FireBullet(_b);
    }

    public void FireBullet(Bullet bullet)
    {
        int bulletsToShoot = _newBulletAmount;

        // Random.Range with ints excludes 99, so rolls run from 0 to 98; a stat value of 25 adds a
        // bullet on rolls 0 to 24, which is 25 chances in 99.
        if(_gunAttributes.GetStat(StatType.ExtraBulletChance).Value > Random.Range(0,99))
        {
            bulletsToShoot += 1;
        }

        // Direction and speed are rolled once per volley, so every bullet in the volley shares
        // them.
        Vector3 offset = transform.rotation * new Vector3(0, Random.Range(-_offset, _offset), 1);
        float speed = _speed.RandomValue * _gunAttributes.GetStat(StatType.BulletSpeed).ValuePercent * (1f + Random.Range(-_depthOffset, _depthOffset));
        Vector3 pos;

        for(int n = 0; n < bulletsToShoot; n++)
        {
            Bullet b;

            if (_useDefaultBullet)
            {
                b = GameObjectFactory.GetObjectInstance(bullet.gameObject).GetComponent<Bullet>();
            }
            else
            {
                b = BulletFactory.GetMainBullet(_gunAttributes);
            }

            pos = _bulletSpawnPt.position;

            if(_offsetBulletRadius)
            {
                pos += _bulletSpawnPt.forward * b.g_bulletRadius;
            }

            // Centers the volley on the spawn point, with step s equal to the separation plus the
            // bullet diameter: three bullets with s of 1 get offsets of -1, 0 and +1, and two
            // bullets get -0.5 and +0.5.
            pos += (_bulletSpawnPt.up * ((n + 1) * (_bulletSeperation + (b.g_bulletRadius * 2)) - (_bulletSeperation + (b.g_bulletRadius * 2)) * (bulletsToShoot + 1) / 2f));

            // A custom velocity replaces both the rolled direction and the rolled speed.
            if (_addedVelocity.sqrMagnitude == 0)
            {
                b.Spawn(pos, (offset.normalized * speed), _shooter, _saveBulletStats);
            }
            else
            {
                b.Spawn(pos, _addedVelocity, _shooter, _saveBulletStats);
            }

            _lastBullet = b;
        }
        // Clearing the value here limits CustomVelocity to a single volley.
        _addedVelocity = ZERO_VELOCITY;

        if(OnShotFired != null)
        {
            OnShotFired(bulletsToShoot);
        }
    }

    private void FireTimed()
    {
        if (_isShooting)
            FireBullet(_b);

        // Checked again after firing, so a Shoot(false) made by an OnShotFired handler stops the
        // chain without re-arming the timer.
        if (_isShooting)
            _timeDelayFire.StartDelay(_newFireRate);
    }

    private void RemoveListeners()
    {
        _gunAttributes.RemoveStatListener(StatType.FireRate, OnFireRateChanged);
        _gunAttributes.RemoveStatListener(StatType.BonusBullet, OnBonusBullets);
    }

    private void AddListeners()
    {
        _gunAttributes.AddStatListener(StatType.FireRate, OnFireRateChanged);
        _gunAttributes.AddStatListener(StatType.BonusBullet, OnBonusBullets);

        // The id -1 goes with this initial push; neither handler reads the id.
        OnFireRateChanged(_gunAttributes.GetStat(StatType.FireRate).Value, -1);
        OnBonusBullets(_gunAttributes.GetStat(StatType.BonusBullet).Value, -1);

    }

    private void OnFireRateChanged(int value, int id)
    {
        // Turns a percentage bonus into a delay in seconds: _fireRate 2 with value 50 gives 1 / (2
        // × 1.5), about 0.33 seconds.
        _newFireRate = 1f / (_fireRate * (1 + value / 100f));
    }

    private void OnBonusBullets(int value, int id) 
    {

        // Replaces the count rather than adding to it; the bonus is always applied to the fixed
        // base count.
        _newBulletAmount = _bulletsToShoot + value;
    }

    #region Accessors
    public BulletShooter Shooter
    {
        get
        {
            return _shooter;
        }
        set
        {
            _shooter = value;
        }
    }

    public float BulletSeperation
    {
        get
        {
            return _bulletSeperation;
        }
    }

    public Transform SpawnPoint
    {
        get
        {
            return _bulletSpawnPt;
        }
    }

    public bool IsShooting
    {
        get
        {
            return _isShooting;
        }
    }

    public bool TDRunning
    {
        get
        {
            return _timeDelayFire.g_isRunning;
        }
    }

    /// <summary>
    /// The bullet currently being fired, which Shoot(bool, Bullet) can replace; DefaultBulletInit
    /// still returns the inspector bullet.
    /// </summary>
    public Bullet DefaultBullet
    {
        get
        {
            return _b;
        }
        set {
            _b = value;
        }
    }

    public Bullet DefaultBulletInit
    {
        get
        {
            return _defaultBullet;
        }
    }

    /// <summary>
    /// The Vector2 becomes a Vector3 with a z of 0 and is used for the next volley only.
    /// </summary>
    public Vector2 CustomVelocity
    {
        set
        {
            _addedVelocity = value;
        }
    }

    public bool SaveBulletStats
    {
        set
        {
            _saveBulletStats = value;
        }
    }

    public StatBonus GunAttributes
    {
        get
        {
            return _gunAttributes;
        }
    }

    /// <summary>
    /// The bullet spawned last in the most recent volley, which is the one furthest along the up
    /// axis.
    /// </summary>
    public Bullet LastBullet
    {
        get
        {
            return _lastBullet;
        }
    }

    public bool SetFireInstant
    {
        set {
            _setFireInstant = value;
        }
    }
    #endregion

}
