/*
 * Watches for the floor under a descending enemy. While enabled, each LateUpdate checks a circle
 * of radius _rayLength × size against the floor and blocker mask. A live enemy with touch damage
 * that reaches a blocker hurts it; anything else calls HitFloor. Either way the check turns itself
 * off, records the landing speed as a fraction of _maxVelDown, and raises OnRayEnter. Awake also
 * adds EnemyKillPointTooLow.
 */
using UnityEngine;

/// <summary>
/// Checks for the floor to hit and removes velocity
/// </summary>
public class RaycastFloor : MonoBehaviour
{
    /// <summary>
    /// A one-slot buffer shared by all instances: no allocation, and only the first overlap is
    /// read.
    /// </summary>
    static Collider2D[] _floorCollisions = new Collider2D[1];

    #region Serialized Field
    public Abstract_Enemy _enemy;
    public float _rayLength = 1f;
    public float _maxVelDown = -15f;
    #endregion

    #region PRIVATE
    float _adjustedRayLength = 1f;
    float _velScale = 1f;
    bool _canEnable;
    Transform _transform;
    EnemyTouchDamage _etd;
    #endregion

    #region PROPERTIES
    public bool CanEnable
    {
        set
        {
            // Enables the check if the enemy is moving down, whatever the value; the value is only
            // stored.
            if (_enemy.DirY < 0)
                enabled = true;

            _canEnable = value;
        }
    }
    public float VelocityScale { get { return _velScale; } }
    #endregion

    #region UNITY METHODS
    void Awake()
    {
        _transform = GetComponent<Transform>();

        _enemy.OnObjectDirYChange += OnDirChange;
        _enemy.OnObjectReset += OnObjReset;
        _enemy.OnObjectDisposed += OnObjDisposed;

        _etd = _enemy.GetComponent<EnemyTouchDamage>();

        // Add a component to receive a call if this enemy needs to be auto-killed if it gets below a certain point
        gameObject.AddComponent<EnemyKillPointTooLow>().Init(_enemy);
    }
    void OnDestroy()
    {
        _enemy.OnObjectDirYChange -= OnDirChange;
        _enemy.OnObjectReset -= OnObjReset;
        _enemy.OnObjectDisposed -= OnObjDisposed;
    }


    public void ResizeRayLength()
    {
        _adjustedRayLength = _rayLength * _enemy.CurrentSize;
    }
    
    void OnObjReset()
    {
        _canEnable = true;
        ResizeRayLength();
        // A _maxVelDown of zero leaves the check off until a downward direction change.
        if(_maxVelDown != 0)
            enabled = true;
    }
    void OnDirChange(int dir)
    {
        // After a hit, _canEnable stays false until the next reset, so direction changes cannot
        // start the check again.
        if (_canEnable && _enemy.g_isAlive)
            enabled = dir < 0;
    }
    void OnObjDisposed()
    {
        enabled = false;        
    }
    #endregion

    #region UPDATE
    void LateUpdate()
    {
        int collided = Physics2D.OverlapCircleNonAlloc(_transform.position, _adjustedRayLength, _floorCollisions, LayerManager._LMFloorBlocker);

        if (collided > 0)
        {
            // A blocker without a Hitable_Obj gets neither damage nor HitFloor.
            if (_etd != null && _floorCollisions[0].gameObject.layer == LayerManager._lBlocker && _enemy.g_isAlive)
            {
                Hitable_Obj h = _floorCollisions[0].gameObject.GetComponent<Hitable_Obj>();
                if (h != null)
                    h.Hit(_etd.NewDamage,
                            _enemy.ObjectCenter, PopTextType.Damage, _enemy);
            }
            else
                _enemy.HitFloor();

            enabled = false;

            // A downward speed of -7.5 against -15 gives 0.5; falling faster than _maxVelDown
            // gives more than 1.
            _velScale = _enemy.RigidBody.velocity.y / _maxVelDown;

            _canEnable = false;

            if (OnRayEnter != null)
                OnRayEnter();
        }
    }
    #endregion

    #region EVENTS
    public event System.Action OnRayEnter;
    #endregion

    #region PROPERTIES
    public Abstract_Enemy Enemy { get { return _enemy; } }
    #endregion
}
