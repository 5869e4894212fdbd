/*
 * Pushes the enemy sideways with a constant acceleration, but only while it moves vertically in
 * the direction chosen by _dashWhile. The push is scaled by the player's DragonSlow stat. Init
 * caches the enemy and subscribes to vertical-direction changes and DragonSlow stat changes.
 * Enabling the behaviour computes the scaled force, then lets OnDirYChange decide whether the
 * component, and so FixedUpdate, should run. Freezing switches pushing off. Unfreezing repeats the
 * same direction test against the enemy's current DirY.
 */
using UnityEngine;

public class BE_MoveDasher : HitableBehaviour
{
    public enum DashWhile
    {
        GoingDown,
        GoingUp,
        Always
    }
    public Vector2 _pushForce;
    
    public DashWhile _dashWhile;

    Abstract_Enemy _enemy;
    Vector2 _newPushForce;

    // FIXED UPDATE ---

    void FixedUpdate()
    {
        // No push until the enemy has appeared. The sign of DirX sets the side: with _newPushForce
        // (5,0) and DirX -1, each physics step adds (-5,0) as acceleration.
        if (_enemy.HasAppearedOnce)
            _enemy.AddForce((float)_enemy.DirX * _newPushForce, ForceMode.Acceleration);
    }
    

    // INIT ---
   
    protected override void Init(HitableBehaviourRoot holder)
    {
        _enemy = holder.Enemy;
        
        holder.OnDirYChange += OnDirYChange;
        // The force is recomputed whenever DragonSlow changes, so a stat change during a fight
        // takes effect at once.
        StatBonus.AddStatChangeListener(StatType.DragonSlow, OnDragonSlow);
    }
    
    protected override void BehaviourDestroy(HitableBehaviourRoot holder)
    {
        holder.OnDirYChange -= OnDirYChange;
        StatBonus.RemoveStatChangeListener(StatType.DragonSlow, OnDragonSlow);
    }
    
    void OnDragonSlow(int val, int id)
    {
        GetPushForce();
    }
  
    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            GetPushForce();
            // Start switched off; OnDirYChange then turns it back on only if the current DirY
            // matches _dashWhile.
            enabled = false;
            OnDirYChange(_enemy.DirY);
        }
    }
    
    void GetPushForce()
    {
        // If _pushForce is (10,2) and ValuePercent is 0.8, the applied force becomes (8,1.6).
        _newPushForce = _pushForce * PlayerBehaviour.Instance.g_totalAttributes.GetStat(StatType.DragonSlow).ValuePercent;
    }

    protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);

        bool shouldEnable = false;

        // While frozen, shouldEnable stays false, so no push is applied.
        if (!frozen)
        {
            switch (_dashWhile)
            {
                case DashWhile.GoingDown:
                    if (_enemy.DirY < 0)
                        shouldEnable = true;
                    break;
                case DashWhile.GoingUp:
                    if (_enemy.DirY > 0)
                        shouldEnable = true;
                    break;
                default:
                    shouldEnable = true;
                    break;
            }
        }

        enabled = shouldEnable;
    }

    // REPEATING EVENTS ----

    void OnDirYChange(int dir)
    {
        bool shouldEnable = false;

        // GoingDown needs DirY below 0 and GoingUp needs it above 0, so a DirY of 0 disables both;
        // Always falls to default and enables for any direction.
        switch (_dashWhile)
        {
            case DashWhile.GoingDown:
                if (dir < 0)
                    shouldEnable = true;
                break;
            case DashWhile.GoingUp:
                if (dir > 0)
                    shouldEnable = true;
                break;
            default:
                shouldEnable = true;
                break;
        }
        enabled = shouldEnable;
    }
    
}
