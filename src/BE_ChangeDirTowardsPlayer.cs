/*
 * Keeps the enemy heading toward the player. When _turnAtBounce is false, Update flips DirX once
 * the enemy has passed the player by more than _minDistanceForTurn. When _turnAtBounce is true,
 * that per-frame check is disabled. The floor contact handler stays subscribed in both modes, and
 * each Enter contact points DirX at the player.
 */
using UnityEngine;
using CustomMidevik;

public class BE_ChangeDirTowardsPlayer : HitableBehaviour
{
    public bool _turnAtBounce;
    Transform _target;
    Abstract_Enemy _enemy;
    public float _minDistanceForTurn = 5;


    void Update()
    {
        float selfX = _enemy.RigidBody.position.x;
        float targetX = _target.position.x;

        // For example, DirX 1, self x 12, player x 6 and minimum 5: 12 > 11, so the enemy turns
        // back.
        if (_enemy.DirX > 0 && selfX > targetX + _minDistanceForTurn
            || _enemy.DirX < 0 && selfX < targetX - _minDistanceForTurn)
        {
            _enemy.DirX         *= -1;
        }
    }

    protected override void Init (HitableBehaviourRoot holder)
	{
        _enemy                  = holder.Enemy;
        holder.OnObjectLand     += OnObjLand;
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
        holder.OnObjectLand     -= OnObjLand;
	}

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            // The player transform is captured on enable; Update and OnObjLand read it.
            _target             = PlayerBehaviour.Instance.transform;
        }

        if (_turnAtBounce)
        {
            // Disabling stops only Update; the event handler keeps running.
            enabled             = false;
        }
    }

    void OnObjLand(HitFloorStatus status)
    {
        if (status == HitFloorStatus.Enter)
        {
            _enemy.DirX         = _enemy.RigidBody.position.x > _target.position.x ? -1 : 1;
        }
    }
}
