/*
 * Enemy built on Hitable_Obj that puts each active enemy on its own z-depth slice and scales its
 * health, mass and experience with wave difficulty and size. It also decides when a dead enemy
 * explodes. Enabling an enemy adds its width to a shared static depth total and subscribes it to
 * the static DepthChanged event. Disabling removes that width and raises the event, so enemies
 * enabled later move forward to close the gap. Killing damage from Hit or ApplyDmg goes to
 * Explode(Bullet), which needs enough overkill or _instantExplode before it raises OnEnemyExploded
 * and starts the death delay.
 */
using UnityEngine;

/// <summary>
/// Basic Enemy, used as a foundation.
/// </summary>
public class Abstract_Enemy : Hitable_Obj
{
    // CONSTS
    private static readonly Vector2 V_ZERO = new Vector2(0, 0);
    /// <summary>
    /// Waves at or below this number get no bonus health; each wave past it adds another
    /// _bonusHealthScaling.
    /// </summary>
    private const int BONUS_SCALE_MULTIPLIER_START = 5;
    private const float MASS_OFFSET = 0.5f;
    private const float MAX_SIZE_INCREASE = 1.75f;
    private const float SIZE_INCREASE_INCREMENT = 0.225f;

    // STATIC
    private static float sTotalDepth = 0f;
    /// <summary>
    /// sTotalEnemies counts enabled enemies and sTotalDepth sums their ObjWidthInit; every instance
    /// shares both, along with DepthChanged.
    /// </summary>
    private static int sTotalEnemies = 0;
    private static event System.Action<int, float> DepthChanged;

    // EVENTS
    public event System.Action OnEnemyExploded;
    public event System.Action UpdateStatsEvent;
    public event System.Action<int, AnimatorControllerParameterType> EnemyAnimationEvent;

    /// <summary>
    /// Base z value that the depth slices are stacked onto.
    /// </summary>
    public const int INIT_DEPTH = 10;
    public int _expAmount = 100;
    /// <summary>
    /// Extra health fraction per wave past BONUS_SCALE_MULTIPLIER_START; zero turns the bonus off.
    /// </summary>
    public float _bonusHealthScaling;
    public bool _playHitAnimation = true;

    // FLOATS
    private float _depth;

    // INTS
    private int _depthCount,
                _newExperience;

    // BOOLS
    private bool _isExploded,
                 _lastDmgBullet,
                 _hitFloorDead,
                 _isGolden,
                 _savedKinematic;

    // SERIALIZED
    public bool _instantExplode;
    public Gun_Abstract _gun;

    /// <summary>
    /// Unscaled mass, the base that OnObjScale adds size-based mass to.
    /// </summary>
    private float _initMass;

    // PROPERTIES
    #region PROPERTIES
    public bool IsGolden { set { _isGolden = value; } get { return _isGolden; } }
    public int ExperiencePts { get { return _newExperience; } }
    public Gun_Abstract Gun { get { return _gun; } }
    public bool InstantExplode { get { return _instantExplode; } }
    #endregion

    // UNITY EVENTS
    #region UNITY EVENTS
    protected override void AwakeMidevik()
    {
        base.AwakeMidevik();
        RigidBody.isKinematic = true;
        // Captured before any OnObjScale call, so the size bonus is never added on top of an
        // already scaled mass.
        _initMass = RigidBody.mass;
    }

    void Start()
    {
        UpdateNewStats();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        sTotalEnemies++;
        sTotalDepth += ObjWidthInit;
        // The enemy sits in the middle of its own slice. With widths 2 then 3, the first gets 10 +
        // 2 - 1 = 11 and the second gets 10 + 5 - 1.5 = 13.5.
        _depth = INIT_DEPTH + sTotalDepth - ObjWidthInit * 0.5f;
        // One-based enable order; OnDepthChanged compares it to decide which enemies shift.
        _depthCount = sTotalEnemies;
        DepthChanged += OnDepthChanged;

        // SetPos writes _depth into z, so passing the current position just updates depth.
        SetPos(GetPos()); // fixes depth

        Messenger<Abstract_Enemy, bool>.Broadcast(Messages.ENEMY_ENABLED, this, true);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        sTotalEnemies--;
        sTotalDepth -= ObjWidthInit;
        // Unsubscribes before raising the event, so this enemy does not react to its own removal.
        DepthChanged -= OnDepthChanged;
        if (DepthChanged != null)
            DepthChanged(_depthCount, ObjWidthInit);

        RigidBody.velocity = Vector3.zero;
        // Pooled enemies stay kinematic and still until ResetHitable turns physics back on.
        RigidBody.isKinematic = true;
        Messenger<Abstract_Enemy, bool>.Broadcast(Messages.ENEMY_ENABLED, this, false);
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        // Only the first collision after a reset counts as a landing.
        if (!_hitFloorDead)
        {
            Land(HitFloorStatus.Landed);
            _hitFloorDead = true;
        }
    }
    #endregion

    // FUNCTIONS
    #region FUNCTIONS
    public void PauseRigidbody(bool pause)
    {
        if (pause)
        {
            // Saves velocity and kinematic state so unpausing can restore the body exactly.
            _savedVelocity = _rigidbody2D.velocity;
            _savedKinematic = _rigidbody2D.isKinematic;

            _rigidbody2D.velocity = V_ZERO;
            _rigidbody2D.isKinematic = true;
            _rigidbody2D.freezeRotation = true;
        }
        else
        {
            // Dead enemies get rotation back on unpause; live ones keep rotation frozen.
            if(!g_isAlive)
                _rigidbody2D.freezeRotation = false;

            // LAST because it resets velocity
            _rigidbody2D.isKinematic = _savedKinematic;
            if (!_savedKinematic)
                _rigidbody2D.velocity = _savedVelocity;
        }
    }
    public void PlayerDeath()
    {
        // With any Retribution stat the enemy dies and explodes at once, but only if it has not
        // exploded yet; otherwise it is charmed.
        if (UserData.TotalAttributes.GetStat(StatType.Retribution).Value > 0 && !_isExploded)
        {
            Kill(false);
            Explode();
        }
        else
        {
            Charm(true);
        }
    }
    public void PlayAnimation(int anim, AnimatorControllerParameterType type)
    {
        if (EnemyAnimationEvent != null && gameObject.activeSelf)
            EnemyAnimationEvent(anim, type);
    }
    public void SetPos(Vector2 pos)
    {
        _transform.position = new Vector3(pos.x, pos.y, _depth);
    }

    public Vector2 GetPos()
    {
        return _transform.position;
    }

    public override void Freeze(bool freeze)
    {
        base.Freeze(freeze);

        if (freeze)
        {
            RigidBody.velocity = Vector3.zero;
        }
        RigidBody.isKinematic = freeze;
    }
    public override void ResetHitable()
    {
        ChangeToColliders(false);
        _hitFloorDead = false;
        _isExploded = false;
        RigidBody.isKinematic = false;

        // Health = base × size × wave difficulty × EnemyHealthLower percent, times a wave bonus.
        // At wave 8 with scaling 0.1 the bonus is 1 + 3 × 0.1 = 1.3.
        if (_bonusHealthScaling > 0f && EnemyManager.WaveNum > BONUS_SCALE_MULTIPLIER_START)
        {
            float bonus = 1f + (EnemyManager.WaveNum - BONUS_SCALE_MULTIPLIER_START) * _bonusHealthScaling;
            base.ResetHitable(g_maxHealthInit * CurrentSize * EnemyManager.WaveDifficultyMultiplier * UserData.TotalAttributes.GetStat(StatType.EnemyHealthLower).ValuePercent * bonus);
        }
        else
            base.ResetHitable(g_maxHealthInit * CurrentSize * EnemyManager.WaveDifficultyMultiplier * UserData.TotalAttributes.GetStat(StatType.EnemyHealthLower).ValuePercent);
    }
    protected override void ApplyDmg(int dmg, Vector3 pos, PopTextType pType)
    {
        base.ApplyDmg(dmg, pos, pType);
        // Explodes here only for killing damage that did not come from a Normal bullet; Hit
        // handles those so it can pass the bullet along. The flag is then cleared for the next
        // hit.
        if (!g_isAlive && !_lastDmgBullet)
            Explode(null);

        _lastDmgBullet = false;
    }
    public override void Hit(Bullet bullet, Vector2 pos)
    {
        // Set before base.Hit so that ApplyDmg, if it runs during this hit, leaves the explosion
        // to the call below.
        _lastDmgBullet = bullet.g_bulletType == BulletType.Normal;

        base.Hit(bullet, pos);

        if (!g_isAlive)
            Explode(bullet);
    }
    protected override void OnObjScale()
    {
        base.OnObjScale();
        // A difficulty multiplier of 2 grows size by 1 + 1 × 0.225 = 1.225 per call, capped at
        // 1.75.
        CurrentSize *= (1f + (EnemyManager.WaveDifficultyMultiplier - 1f) * SIZE_INCREASE_INCREMENT);
        if (CurrentSize > MAX_SIZE_INCREASE)
            CurrentSize = MAX_SIZE_INCREASE;

        // Adds 0.5 mass per unit of size over 1, so size 1.75 adds 0.375.
        RigidBody.mass = _initMass + (CurrentSize - 1f) * MASS_OFFSET;

        UpdateNewStats();
    }
    #endregion

    // METHODS
    #region METHODS
    protected override void Dispose()
    {
        // Guards on g_isAlive, so disposal, the collider switch and the ENEMY_KILLED broadcast
        // happen once per life.
        if (g_isAlive)
        {
            base.Dispose();
            ChangeToColliders(true);
            Messenger<Abstract_Enemy>.Broadcast(Messages.ENEMY_KILLED, this);
        }
    }
    private void UpdateNewStats()
    {
        // Truncates: 100 experience at size 1.225 gives 122.
        _newExperience = (int)(_expAmount * CurrentSize);
        if (UpdateStatsEvent != null)
            UpdateStatsEvent();
    }
    void OnDepthChanged(int depthCount, float width)
    {
        // Only enemies enabled after the removed one react. Each moves back by the removed width
        // and lowers its index, so the indices stay contiguous.
        if (depthCount < _depthCount)
        {
            _depthCount--;
            _depth -= width;
            SetPos(GetPos());
        }
    }
    void ReceiveDamage(int dmg)
    {
        Damage(dmg, ObjectCenter, PopTextType.Damage);
    }
    private void Explode(Bullet b)
    {
        if (!_isExploded)
        {   // instadeath
            // Overkill check: with StatEnemyPop 50 and max health 200, the enemy explodes once
            // health is -100 or lower.
            if (g_currentHealth <= -(g_maxHealth * (UserData.TotalAttributes.GetStat(StatType.StatEnemyPop).Value / 100f)) || _instantExplode)
            {
                if (b != null)
                    BulletFactory.EnemyExplode(ObjectCenter, ObjWidth, b);

                Explode();
            }
        }
    }

    void Explode()
    {
        if (OnEnemyExploded != null)
            OnEnemyExploded();

        _isExploded = true;
        // Death delay of zero; _isExploded blocks any further explosion.
        _delayDeath.StartDelay(0f);
    }
    #endregion
}
