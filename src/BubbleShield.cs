/*
 * A damageable bubble that follows a target with damped spring motion. SpawnBubble sizes and
 * places it from the target's size, resets its health from base plus bonus stats, optionally
 * reflects a percentage of hits back at attackers, and enables the per-frame update. Damage
 * flashes the material, updates its damage shading and knocks the bubble away from the hit.
 * Disposal clears the target's flag and raises OnBubbleBreak.
 */
using UnityEngine;

public class BubbleShield : MonoBehaviour {
    const float WIDTH_OFFSET_ADJUST = 1.2f;
    const float FLASH_TIME = .5f;
    const float FLASH_PERCENT = .95f;
    const float MIN_PERCENT = .33f;

    public event System.Action OnBubbleBreak;
    public Hitable_Obj _obj;
    public float _damp = .95f;
    public float _maxDistance = 5f;
    public float _dmgDamp = 1;
    
    Transform _target;
    int _savedMaxHealth;
    UnityEngine.Vector2 _velocity = Vector2.zero;
    TimeDelayPlayer _tdFlash;
    Transform _transform;
    int _reflectDamage;
    Hitable_Obj _user;
    float _newMaxDistance;
    Vector3 _initS;
    float _widthOffset;
    Material _mat;
    float _targetLowestHealth;

    void Awake()
    {
        GameDelta.OnPaused += OnGamePaused;
        _obj.OnObjectDamaged += OnDamaged;
        _obj.OnObjectDisposed += OnBubbleDisposed;
        _mat = _obj.GetComponent<Renderer>().material;
        // When the flash timer ends, this callback sets the flash to zero; while the timer runs,
        // LateUpdate eases the flash down.
        _tdFlash = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => { SetFlashColor(0f); }, gameObject);
        _transform = GetComponent<Transform>();
        _initS = transform.localScale;

        // _reflectDamage is still 0 at Awake, so this subscription happens only if it was set
        // beforehand; SpawnBubble subscribes once the bonus grants reflect.
        if (_reflectDamage > 0)
        {
            _obj.OnAttacker += OnAttacker;
        }
        // The bubble stays disabled until SpawnBubble sets a target, because LateUpdate reads
        // _target.
        enabled = false;
    }

    void OnDestroy()
    {
        GameDelta.OnPaused -= OnGamePaused;
        _obj.OnObjectDamaged -= OnDamaged;
        _obj.OnObjectDisposed -= OnBubbleDisposed;
        if (_reflectDamage > 0)
        {
            _obj.OnAttacker -= OnAttacker;
        }
    }

    void LateUpdate()
    {
        if (_tdFlash.g_isRunning)
        {
            SetFlashColor(1 - EaseFunctions.EaseQuad(_tdFlash.g_timer, _tdFlash.g_initTime, EaseType.EaseIn));
        }
        Vector2 pos = _transform.position;
        // A spring pulls the bubble toward the target, scaled by player delta time, and the
        // velocity is damped every frame. With the default damp of 0.95, each frame keeps 95% of
        // the velocity.
        _velocity += ((Vector2)_target.position - pos) * GameDelta.g_playerDTime;
        _velocity *= _damp;
        pos += _velocity;
        // Beyond the size-scaled limit the bubble is clamped to that limit.
        if (Vector2.Distance(_target.position, pos) > _newMaxDistance)
        {
             pos = _target.position + _newMaxDistance * Vector3.Normalize(pos - (Vector2)_target.position);
        }
        // The bubble's z is held _widthOffset below the target's, which is 1.2 times the target's
        // width.
        _transform.position = new Vector3(pos.x, pos.y, _target.position.z - _widthOffset);
    }

    void OnGamePaused(bool pause)
    {
        if (_target != null)
        {
            enabled = !pause;
        }
    }

    void OnDamaged(int dmg, Vector3 pos, PopTextType pop)
    {
        _tdFlash.StartDelay(FLASH_TIME);
        UpdateColor();
        // The knockback points from the hit position toward the bubble and is scaled by damage and
        // _dmgDamp.
        _velocity += ((Vector2)(_transform.position - pos)).normalized * dmg * _dmgDamp * GameDelta.g_playerDTime;
    }

    public void SpawnBubble(Hitable_Obj target, StatBonus bonus)
    {
        _user = target;
        _target = target.transform;
        _widthOffset = _user.ObjWidth * WIDTH_OFFSET_ADJUST;
        _transform.localScale = _initS * _user.CurrentSize;
        _transform.position = new UnityEngine.Vector3(_target.position.x, _target.position.y, _target.position.z - _widthOffset);
        _newMaxDistance = _maxDistance * _user.CurrentSize;
        _user.HasBubbleShield = true;

        // Health is the object's initial max plus BubbleHealth; a null bonus uses the base health
        // alone.
        _savedMaxHealth = _obj.g_maxHealthInit;
        if (bonus != null)
        {
            _reflectDamage = bonus.GetStat(StatType.BubbleReflect).Value;
            _savedMaxHealth += bonus.GetStat(StatType.BubbleHealth).Value;
        }
        // Removing the handler first keeps repeated spawns from stacking the reflect handler.
        _obj.OnAttacker -= OnAttacker;
        if (_reflectDamage > 0)
        {
            _obj.OnAttacker += OnAttacker;
        }
        _tdFlash.StartDelay(FLASH_TIME);
        _velocity = UnityEngine.Vector2.zero;
        _obj.ResetHitable(_savedMaxHealth);
        // For shading, one third of max health counts as fully damaged.
        _targetLowestHealth = _obj.g_maxHealth * MIN_PERCENT;
        SetFlashColor(0);
        enabled = true;
        UpdateColor();
    }

    void OnAttacker(int damage, Hitable_Obj attacker)
    {
        // _reflectDamage is a percentage, so a value of 25 against a 40-damage hit returns 10.
        attacker.Damage((int)(_reflectDamage * damage / 100f), PopTextType.Damage);
    }

    void SetFlashColor(float amnt)
    {
        _mat.SetFloat(ShaderManager.GetShaderProperty(ShaderProperties.Flash), amnt * FLASH_PERCENT);
    }

    void UpdateColor()
    {
        // Maps health from max down to the lowest third onto 0 to 1. For example, max 90, low 30
        // and current 60 gives 0.5, and anything below 30 is clamped to 1.
        float percent = 1f - (_obj.g_currentHealth - _targetLowestHealth) / (_obj.g_maxHealth - _targetLowestHealth);
        if (percent > 1)
            percent = 1;

        _mat.SetFloat(ShaderManager.GetShaderProperty(ShaderProperties.DamagePercent), percent);
    }

    void OnBubbleDisposed()
    {
        // Clears the flag set in SpawnBubble before notifying listeners.
        _user.HasBubbleShield = false;
        if (OnBubbleBreak != null)
        {
            OnBubbleBreak();
        }
    }
}
