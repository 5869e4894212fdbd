/*
 * Moves an enemy from side to side by pushing it toward a speed drawn at random from a range each
 * time the behaviour is enabled; the enemy's DirX sets the direction.
 */
using UnityEngine;

public class _TutBE_MoveSideToSide_NoCheck : HitableBehaviour 
{
    public CustomMidevik.MinMaxFloatValue _speedX;
    float _speed;
    Abstract_Enemy _enemy;

    void FixedUpdate()
    {
        Vector2 rigVelocity = _enemy.RigidBody.velocity;

        float netForce = _enemy.DirX * _speed;
        // Force is added only while the x velocity is below the target speed in the direction of
        // travel, so the enemy accelerates up to that speed and then coasts; with a target of 3, a
        // velocity of 2 gets a push and 3.5 does not.
        if ((netForce > 0 && netForce > rigVelocity.x) || (netForce < 0 && netForce < rigVelocity.x))
        {
            _enemy.AddForce(new Vector2(netForce, 0), ForceMode.Acceleration);
        }
    }


    protected override void Init(HitableBehaviourRoot holder)
    {
        _enemy = holder.Enemy;
    }

    protected override void BehaviourDestroy(HitableBehaviourRoot holder)
    {
        
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            _speed = _speedX.RandomValue;
        }
    }
}
