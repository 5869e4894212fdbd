/*
 * Adds one to the exit count when the enemy's x comes within _minDistance of the player's x. After
 * counting, the enemy must leave that band before it can count again. With _mustExitDistance set,
 * it must also leave the band first after each enable.
 */
using UnityEngine;

public class BE_S_OverPlayer : HitableBehaviour_Exit
{
    public bool _mustExitDistance;

    public float _minDistance = 1f;

    Transform _targetTransform;

    bool _over = true;
    
    bool _mustExit = true;

    protected override void OnEnableBehaviour(bool en)
    {
        base.OnEnableBehaviour(en);

        if (en)
        {
            _mustExit = _mustExitDistance;
            _over = false;
            _targetTransform = PlayerBehaviour.Instance.transform;
        }
    }

	// UPDATE ----

	void Update()
	{
        float myPos = Enemy.RigidBody.position.x;
        float playerPos = _targetTransform.position.x;

        // The first branch waits to enter the band, and the second waits to leave it.
        if (!_over && !_mustExit)
        {
            // With the player at x 3 and _minDistance 1, the band is the open range 2 to 4.
            if (myPos > playerPos - _minDistance && myPos < playerPos + _minDistance)
            {
                _over = true;
                IncreaseCount();    
            }
        }
        else
        {
            // Leaving the band re-arms counting.
            if (myPos > playerPos + _minDistance || myPos < playerPos - _minDistance)
            {
                _mustExit = false;
                _over = false;
            }
        }        
	}
}
