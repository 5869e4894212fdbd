/*
 * Makes the enemy bob vertically around its spawn height. FixedUpdate accelerates it in its DirY
 * direction while it is below its speed cap. It reverses DirY once it passes _heightOffset above
 * or below the spawn height. Init picks a random start direction. Each enable draws a new speed
 * cap and acceleration, and each reset records the current height as the center.
 */
using UnityEngine;
using CustomMidevik;

public class BE_HoverUpDown : HitableBehaviour
{
	enum Dir
	{
		Up		= 0,
		Down	= 1,
	}

    public MinMaxFloatValue _acc;
    public MinMaxFloatValue _speed;

	Dir _dir;
	float _currentSpeed;
	float _currentAcceleration;
	Abstract_Enemy _enemy;
	float _spawnHeight;
	public float _heightOffset					= 1.5f;

	
	void FixedUpdate ()
	{
		float posY	= _enemy.RigidBody.position.y;
		if (_enemy.DirY == 1)
		{
			// Acceleration is applied only while below the cap, so the vertical speed settles
			// around _currentSpeed in each direction.
			if (_enemy.RigidBody.velocity.y < _currentSpeed)
			{
				Accelerate();
			}

			if (posY > _spawnHeight + _heightOffset)
			{
				_enemy.DirY	= -1;
			}
		}
		else
		{
			if (_enemy.RigidBody.velocity.y > -_currentSpeed)
			{
				Accelerate();
			}

			if (posY < _spawnHeight - _heightOffset)
			{
				_enemy.DirY	= 1;
			}
		}
	}



    protected override void Init (HitableBehaviourRoot holder)
	{
        _enemy                  = holder.Enemy;
        // The subtraction binds before the OR. A value below 0.5 gives 0, then -1, and -1 | 1
        // stays -1. A value from 0.5 upward gives 1 or 2, then 0 or 1, and OR 1 makes 1. The
        // result is therefore always -1 or 1.
        int startDir			= (int)(Random.value * 2) - 1 | 1;					//0<1 = 0 -> Bit 1 mask = 0 -> 0 Dir = -1
        _enemy.DirY				= startDir;
        _enemy.OnObjectReset	+= OnObjReset;
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
        _enemy.OnObjectReset	-= OnObjReset;
	}

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            _currentSpeed			= _speed.RandomValue;
		    _currentAcceleration	= _acc.RandomValue;
        }
    }

    void OnObjReset()
    {
        // Recording the height at reset makes the bobbing center the current spawn point.
        _spawnHeight			= _enemy.GetPos().y;
    }

	void Accelerate()
	{
		// Multiplying by mass makes the resulting acceleration independent of mass. For example,
		// acceleration 3 with mass 2 applies force 6, which gives 3 units/s².
		_enemy.RigidBody.AddForce(new Vector2(0, _enemy.DirY * _currentAcceleration) * _enemy.RigidBody.mass, ForceMode2D.Force);
	}
}
