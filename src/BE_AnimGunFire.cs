/*
 * Fires a named Animator trigger on the owning enemy each time its gun reports a shot. This
 * happens only while the behaviour is enabled; the subscription itself stays active from Init to
 * BehaviourDestroy.
 */
using UnityEngine;
using CustomMidevik;

public class BE_AnimGunFire : HitableBehaviour
{
    public string _animation = "AnimationName";
    Abstract_Enemy _enemy;
    int _anim;


	protected override void Init (HitableBehaviourRoot holder)
	{
        // The parameter name is hashed once, so each shot passes an integer id instead of a
        // string.
        _anim                       = Animator.StringToHash(_animation);
        _enemy                      = holder.Enemy;
        _enemy.Gun.OnShotFired      += OnGunFire;
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
        _enemy.Gun.OnShotFired      -= OnGunFire;
	}

    void OnGunFire(int shots)
    {
        if (IsEnabled)
        {
            _enemy.PlayAnimation(_anim, AnimatorControllerParameterType.Trigger);
        }
    }
}
