/*
 * Starts the gun shooting on enable, using a random custom bullet when any are set, and stops it
 * on disable. Freezing pauses and resumes shooting. When _maxShots is positive, shots are counted
 * and the gun stops after that many.
 */
using UnityEngine;

public class BE_Shoot : HitableBehaviour
{
	public Bullet[] _customBullets;
    public int _maxShots = 0;

    Gun_Abstract _gun;
    int _currentShots;
    
    // INIT ---

	protected override void Init(HitableBehaviourRoot holder)
	{
		_gun = holder.Enemy.Gun;
        // A _maxShots of 0 or less means no limit, so no shot listener is added.
        if (_maxShots > 0)
            _gun.OnShotFired += OnShotFired;
	}

	protected override void BehaviourDestroy(HitableBehaviourRoot holder) 
	{
        if (_maxShots > 0)
            _gun.OnShotFired -= OnShotFired;
    }

    protected override void OnEnableBehaviour(bool en)
	{
        if (en)
        {
            _currentShots = 0;
            if (_customBullets.Length > 0)
                _gun.Shoot(true, _customBullets[Random.Range(0, _customBullets.Length)]);
            else
                _gun.Shoot(true);
        }
        else
            _gun.Shoot(false);
	}

	protected override void OnObjFrozen(bool frozen)
    {
        base.OnObjFrozen(frozen);
        _gun.Shoot(!frozen, false);
    }

    // REPEATING----

    void OnShotFired(int shots)
    {
        if (IsEnabled)
        {
            _currentShots++;
            // With _maxShots 3, the gun stops after the third shot since this enable.
            if (_currentShots >= _maxShots)
                _gun.Shoot(false);
        }
    }
}
