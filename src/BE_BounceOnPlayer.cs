/*
 * Makes a living enemy hop toward the player. Each hop aims at the player's ground position plus a
 * random horizontal offset, with a random flight time. The launch velocity comes from
 * Physics2DExtensions.CalculateSpeed, using the DropSpeed of the required BE_ApplyGravity as
 * gravity. Floor contact handling matches BE_BounceOnFloor: Enter cancels forward motion and
 * Landed triggers a hop.
 */
using UnityEngine;
using CustomMidevik;

[RequireComponent(typeof(BE_ApplyGravity))]
public class BE_BounceOnPlayer : HitableBehaviour
{
    public MinMaxFloatValue _timeToHitPlayer;
    public float _offset;
    Abstract_Enemy _obj;
    float _gravity;
    Vector2 _force;


	protected override void Init (HitableBehaviourRoot holder)
	{
        _obj                        = holder.Enemy;
        holder.OnObjectLand         += OnObjLand;
        // Gravity is read once in Init, so later changes to DropSpeed are not reflected in the
        // aim.
        _gravity                    = GetComponent<BE_ApplyGravity>().DropSpeed;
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
                    Jump();
                    break;
                default:
                    break;
            }
        }
    }

    void Jump()
    {
        Vector3 target  = PlayerBehaviour.Instance.ObjectCenter;
        // Zeroing y targets the floor level under the player rather than the player's center.
        target.y        = 0;
        target.x        += Random.Range(-_offset, _offset);
        float time      = _timeToHitPlayer.RandomValue;

        _obj.DirY       = 1;
        // Gravity is passed negative because BE_ApplyGravity pulls with -DropSpeed.
        _force          = Physics2DExtensions.CalculateSpeed(_obj.TransformContainer.position, target, time, -_gravity);
        // The velocity is multiplied by 1 + drag. For example, drag 0.5 launches at 1.5 times the
        // computed speed.
        _obj.SetForce(_force * (1 + _obj.RigidBody.drag));
    }
}
