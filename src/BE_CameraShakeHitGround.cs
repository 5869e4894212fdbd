/*
 * Broadcasts a screen shake with the configured duration, speed and magnitude whenever the enemy
 * first touches the floor. It does this only once the enemy has appeared at least once.
 */
using UnityEngine;
using CustomMidevik;

public class BE_CameraShakeHitGround : HitableBehaviour
{
	public float _duration;
	public float _speed;
	public float _magnitude;
	Abstract_Enemy _enemy;

	protected override void Init (HitableBehaviourRoot holder)
	{
        _enemy					= holder.Enemy;
        holder.OnObjectLand     += OnObjLand;
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
        holder.OnObjectLand     -= OnObjLand;
	}

	void OnObjLand(HitFloorStatus status)
	{
		// Only Enter counts, so one landing sends a single shake rather than one per landing
		// stage.
		if (status == HitFloorStatus.Enter && _enemy.HasAppearedOnce)
		{
			Messenger<float, float, float>.Broadcast(Messages.SHAKE_SCREEN, _duration, _speed, _magnitude);
		}
	}
}
