/*
 * Applies its own downward acceleration to the enemy on every physics step while it is airborne. A
 * floor contact with status Enter zeroes the vertical velocity and disables the component, which
 * stops FixedUpdate. Any other landing status, or enabling the behaviour, turns it back on.
 * DropSpeed exposes the pull strength so other behaviours can plan jumps with it.
 */
using UnityEngine;
using CustomMidevik;

public class BE_ApplyGravity : HitableBehaviour
{
    Abstract_Enemy _enemy;
    public float _dropSpeed                 = 17.5f;
	

	void FixedUpdate () 
    {
        float curVelY   = _enemy.RigidBody.velocity.y;
        // Once the body is moving down while still marked as rising, DirY is switched to -1 so the
        // direction follows the motion.
        if (_enemy.DirY > 0 && curVelY < 0)
            _enemy.DirY = -1;

        _enemy.AddForce(new Vector2(0, -_dropSpeed), ForceMode.Acceleration);
	}

    protected override void Init (HitableBehaviourRoot holder)
	{
        _enemy                      = holder.Enemy;
        holder.OnObjectLand         += OnObjLand;
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
        holder.OnObjectLand         -= OnObjLand;
	}

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            enabled = true;
        }
    }

    void OnObjLand(HitFloorStatus status)
    {
        if (status != HitFloorStatus.Enter)
        {
            enabled = true;
        }
        else
        {
            // On touchdown only the vertical velocity is cleared; horizontal speed is kept.
            _enemy.SetForce(new Vector2(_enemy.RigidBody.velocity.x, 0));
            enabled = false;
        }
    }

    public float DropSpeed { get { return _dropSpeed; } }
}
