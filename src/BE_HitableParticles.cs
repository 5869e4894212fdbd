/*
 * Spawns a pooled particle effect at floor level under the enemy when it hits the floor. By
 * default this happens only on the first hit after each enable. Init pre-creates _initVfx
 * instances of the effect. Clearing _playOnlyOnce plays the effect on every hit.
 */
using UnityEngine;
using CustomMidevik;

public class BE_HitableParticles : HitableBehaviour
{
	public VFX _vfx;
    public int _initVfx         = 5;
    public bool _playOnlyOnce   = true;
    public Vector3 _offset;
    bool _canPlay;
    Abstract_Enemy _enemy;

    protected override void Init (HitableBehaviourRoot holder)
	{
        _enemy                  = holder.Enemy;
        GameObjectFactory.InitPooledObjects(_vfx.gameObject, _initVfx);
        holder.OnObjHitFloor += OnHitFloor;
    }

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
        holder.OnObjHitFloor -= OnHitFloor;
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if (en)
        {
            _canPlay            = true;
        }
    }

    void OnHitFloor()
    {
        // _canPlay is re-armed on every enable, so with _playOnlyOnce set each enable gets one
        // effect.
        if (_canPlay || !_playOnlyOnce)
        {
            // y is forced to 0 so the effect sits on the ground plane below the center; x and z
            // follow the enemy, then _offset is added.
            ParticleFactory.CreateParticle(_vfx, new Vector3(_enemy.ObjectCenter.x, 0, _enemy.ObjectCenter.z) + _offset);
            _canPlay        = false;
        }
    }
}
