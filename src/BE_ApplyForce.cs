/*
 * Pushes the enemy with a fixed force when the behaviour is enabled. Impulse and VelocityChange
 * modes push once and disable this component. The other modes keep the component enabled so
 * FixedUpdate pushes again on every physics step. After each push, DirX and DirY are flipped to
 * agree with the sign of the resulting velocity.
 */
using UnityEngine;
using CustomMidevik;

public class BE_ApplyForce : HitableBehaviour
{
    public Vector2 _force;
    public ForceMode _forceMode;
    Abstract_Enemy _obj;

    protected override void Init (HitableBehaviourRoot holder)
	{
        _obj                = holder.Enemy;
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
	}

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            // Setting enabled decides whether Unity keeps calling FixedUpdate, so one-shot modes
            // apply the force only through the call below.
            switch (_forceMode)
            {
                case ForceMode.Impulse:
                case ForceMode.VelocityChange:
                    enabled = false;
                    break;
                default:
                    enabled = true;
                    break;
            }

            ApplyForce();
        }
    }

    void FixedUpdate()
    {
        ApplyForce();
    }

    void ApplyForce()
    {
        _obj.AddForce(_force, _forceMode);

        Vector2 curVel  = _obj.RigidBody.velocity;
        // A direction flips only when the velocity on that axis points the other way. For example,
        // DirX 1 with velocity x -3 becomes -1, while a velocity of 0 leaves it unchanged.
        if ((_obj.DirX > 0 && curVel.x < 0) || (_obj.DirX < 0 && curVel.x > 0))
            _obj.DirX   *= -1;

        if ((_obj.DirY > 0 && curVel.y < 0) || (_obj.DirY < 0 && curVel.y > 0))
            _obj.DirY   *= -1;
    }
}
