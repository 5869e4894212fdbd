/*
 * Makes a living enemy hop along the floor. On first contact it cancels horizontal motion in the
 * facing direction, and once landed it launches a new hop. The hop has a random height and a
 * random length scaled by facing and size.
 */
using UnityEngine;
using CustomMidevik;

public class BE_BounceOnFloor : HitableBehaviour
{
    public MinMaxFloatValue _jumpHeight;
    public MinMaxFloatValue _jumpLength;
    Abstract_Enemy _obj;

    protected override void Init (HitableBehaviourRoot holder)
	{
        _obj                        = holder.Enemy;
        holder.OnObjectLand         += OnObjLand;
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
        holder.OnObjectLand         -= OnObjLand;
	}

    void OnObjLand(HitFloorStatus status)
    {
        if (_obj.g_isAlive)
        {
            switch (status)
            {
                case HitFloorStatus.Enter:
                    //To reduce jumping effect when following player (if moving e.g.)
                    if (_obj.RigidBody.velocity.x * _obj.DirX > 0)
                        _obj.SetForce(0, _obj.RigidBody.velocity.y);
                    break;
                case HitFloorStatus.Landed:
                    _obj.DirY = 1;
                    // Horizontal speed is length × DirX × CurrentSize. For example, length 3, DirX
                    // -1 and size 2 give -6, and height goes straight to the vertical speed.
                    _obj.AddForce(new Vector2(_jumpLength.RandomValue * _obj.DirX * _obj.CurrentSize, _jumpHeight.RandomValue), ForceMode.VelocityChange);
                    break;
                default:
                    break;
            }
        }
    }
}
