/*
 * Spins the enemy about its local Y axis each physics step, and disables itself on landing when
 * _cancelOnHitFloor is set.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class BE_Spin : HitableBehaviour
{
	public float _spinForce;
    public bool _cancelOnHitFloor = true;
    
	private Transform _transform;
	private float _spin;

	private void FixedUpdate ()
	{
		_transform.Rotate(0, _spin, 0, Space.Self);
	}
	
	protected override void Init(HitableBehaviourRoot holder)
	{
		_transform = holder.Enemy.transform;
        holder.OnObjectLand += OnObjectLand;
	}

	protected override void BehaviourDestroy(HitableBehaviourRoot holder)
    {
        holder.OnObjectLand -= OnObjectLand;
    }

	protected override void OnEnableBehaviour(bool en)
	{
		// Runs on both enable and disable; a _spinForce of 10 gives a spin between -10 and 10
		// degrees per step.
		_spin = Random.Range(-_spinForce, _spinForce);
	}

    private void OnObjectLand(HitFloorStatus status)
    {
        if (_cancelOnHitFloor && status == HitFloorStatus.Landed)
        {
            this.enabled = false;
        }
    }
}
