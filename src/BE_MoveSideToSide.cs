/*
 * Pushes a landed enemy horizontally at a speed rolled each time the behaviour is enabled. Landing
 * events switch the component, and with it the pushing, on and off.
 */
using UnityEngine;
using CustomMidevik;

[RequireComponent(typeof(BE_ChangeDirOffScreen))]
public class BE_MoveSideToSide : HitableBehaviour
{
    const float GOLDEN_SPEED_MULTIPLIER = 1.75f;
    
    public MinMaxFloatValue _speedX;

    float _speed;
    Abstract_Enemy _enemy;

	void FixedUpdate()
	{
		Vector2 lastVelocity = _enemy.RigidBody.velocity;
		float pushX          = _enemy.DirX * _speed;

		// Force is added only while the x-velocity is below the target in the push direction,
		// which caps the speed. For example, pushX 3 with a velocity of 3.5 adds nothing.
		if (pushX > 0f && pushX > lastVelocity.x || pushX < 0f && pushX < lastVelocity.x)
			_enemy.AddForce(new Vector2(pushX, 0f), ForceMode.Acceleration);
	}

    // INIT ----

	protected override void Init(HitableBehaviourRoot holder)
	{
		_enemy = holder.Enemy;
		holder.OnObjectLand += OnObjectLand;
	}

	protected override void BehaviourDestroy(HitableBehaviourRoot holder)
	{
        holder.OnObjectLand -= OnObjectLand;
	}

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            // The speed scales with the enemy's size, and golden enemies go 1.75 times faster.
            _speed = _speedX.RandomValue * _enemy.CurrentSize;
            if (_enemy.IsGolden)
                _speed *= GOLDEN_SPEED_MULTIPLIER;
        }
    }

    // REPEATING EVENTS ----

	void OnObjectLand(HitFloorStatus status)
	{
		// Any status other than Landed stops the push.
		enabled = status == HitFloorStatus.Landed;
	}
}
