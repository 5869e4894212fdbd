/*
 * Deals touch damage to player-layer Hitable_Obj objects that enter the enemy's trigger. A timer
 * limits it to one hit per half second, and it skips while the enemy is dead, frozen or charmed.
 * The damage scales with enemy size through UpdateStatsEvent.
 */
using UnityEngine;

[RequireComponent(typeof(Abstract_Enemy))]
public class EnemyTouchDamage : MonoBehaviour
{
    const float TOUCH_DAMAGE_DELAY = 0.5f;

    public int _damage = 1;
    public event System.Action EnemyTouchEvent;

    TimeDelayPlayer _tdTouchDamage;
    Abstract_Enemy _enemy;
    int _newDamage;

    public int NewDamage { get { return _newDamage; } }
	
    void Awake()
    {
        // Used as a cooldown: while g_isRunning is true, touches deal no damage.
        _tdTouchDamage = TimerManager.AddTimer<TimeDelayPlayer>(gameObject);
        _enemy = GetComponent<Abstract_Enemy>();
        _enemy.UpdateStatsEvent += OnUpdateStats;
        _newDamage = _damage;
    }
    void OnDestroy()
    {
        _enemy.UpdateStatsEvent -= OnUpdateStats;
    }
	void OnDisable()
    {
        // Clears the cooldown so a reused enemy can hit right away.
        _tdTouchDamage.StopDelay();
    }
    void OnTriggerEnter2D(Collider2D o)
    {
        if (_enemy.g_isAlive && !_tdTouchDamage.g_isRunning && o.gameObject.layer == LayerManager._lPlayer &&
            !_enemy.IsFrozen && !_enemy.IsCharmed)
        {
            Hitable_Obj obj = o.GetComponent<Hitable_Obj>();
            if (obj != null)
            {
                obj.Damage(_newDamage,
                    obj.ObjectCenter, PopTextType.Damage);
                _tdTouchDamage.StartDelay(TOUCH_DAMAGE_DELAY);

                if (EnemyTouchEvent != null)
                    EnemyTouchEvent();
            }
        }
    }

    void OnUpdateStats()
    {
        // Truncates: 3 damage at size 1.225 gives 3.
        _newDamage = (int)(_damage * _enemy.CurrentSize);
    }
}
