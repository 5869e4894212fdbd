/*
 * Fires a named Animator trigger on the enemy when its EnemyTouchDamage component reports touching
 * the player. This happens only while the behaviour is enabled.
 */
using UnityEngine;
using CustomMidevik;

public class BE_AnimationTouchHitableObj : HitableBehaviour
{
    public string _animation = "AnimationName";
    Abstract_Enemy _enemy;
    int _anim;
    EnemyTouchDamage _eTD;


	protected override void Init (HitableBehaviourRoot holder)
	{
        _anim                       = Animator.StringToHash(_animation);
        _enemy                      = holder.Enemy;
        // Init requires an EnemyTouchDamage on the enemy's object; without one, the subscription
        // on the next line throws.
        _eTD                        = _enemy.GetComponent<EnemyTouchDamage>();
        _eTD.EnemyTouchEvent        += OnTouchPlayer;
	}

	protected override void BehaviourDestroy (HitableBehaviourRoot holder)
	{
        // Unsubscription is skipped while the application quits, and when no touch component was
        // found.
        if (!UserData.IsQuitting && _eTD != null)
        {
            _eTD.EnemyTouchEvent    -= OnTouchPlayer;
        }
	}

    void OnTouchPlayer()
    {
        if (IsEnabled)
        {
            _enemy.PlayAnimation(_anim, AnimatorControllerParameterType.Trigger);
        }
    }
}
