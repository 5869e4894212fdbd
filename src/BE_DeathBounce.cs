/*
 * Makes a dying enemy bounce each time it lands. DirY is set upward, a spin is added in proportion
 * to its horizontal speed, and a velocity change of (vx × strength, -vy × strength) is requested.
 * For example, velocity (4, -6) with the defaults gives a spin of 1.32 and a change of (6, 9).
 */
using UnityEngine;
using CustomMidevik;

public class BE_DeathBounce : HitableBehaviour
{
    Abstract_Enemy _enemy;
    public float _bounceSpinDamp        = 0.33f;
    public float _bounceStrength        = 1.5f;


	protected override void Init (HitableBehaviourRoot holder)
	{
        _enemy                          = holder.Enemy;
        holder.OnObjectLand             += OnObjLand;
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
        holder.OnObjectLand             -= OnObjLand;
	}

	void OnObjLand(HitFloorStatus status)
	{
		if (status != HitFloorStatus.Landed)
            return;

        _enemy.DirY = 1;

		_enemy.RigidBody.angularVelocity = _enemy.RigidBody.velocity.x * _bounceSpinDamp;
        _enemy.AddForce(new Vector2(_enemy.RigidBody.velocity.x * _bounceStrength, -_enemy.RigidBody.velocity.y * _bounceStrength), ForceMode.VelocityChange);
    }
}
