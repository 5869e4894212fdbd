/*
 * Holds the enemy near the position it had when enabled, on the chosen axes, by lerping its
 * rigidbody back each physics step.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class BE_StayInPosition : HitableBehaviour
{
	public float _lerpSpeed = 1;
	public bool _stayX = true;
	public bool _stayY = true;

    public float _minHeight = 5;

    private Vector2 _position;
	
	private Abstract_Enemy _enemy;

	private void FixedUpdate ()
	{
		Vector2 newPosition = new Vector2(
			_stayX ? _position.x : _enemy.RigidBody.position.x,
			_stayY ? _position.y : _enemy.RigidBody.position.y);

		// _lerpSpeed is the fraction of the gap closed per step: 1 snaps, 0.5 halves it.
		_enemy.RigidBody.position = Vector2.Lerp(_enemy.RigidBody.position, newPosition, _lerpSpeed);
	}
	
	protected override void Init (HitableBehaviourRoot holder)
	{
		_enemy = holder.Enemy;
	}

	protected override void BehaviourDestroy(HitableBehaviourRoot holder) {}

	protected override void OnEnableBehaviour (bool en)
	{
		if (en)
		{
			_position = _enemy.RigidBody.position;

            // The held height is never below _minHeight.
            if (_position.y < _minHeight)
            {
                _position.y = _minHeight;
            }
        }
	}
}
