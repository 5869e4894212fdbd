/*
 * Drives an enemy's Animator from events raised by Abstract_Enemy and its status component. Awake
 * subscribes handlers for pause, generic animation requests, landing, reset, vertical direction
 * and status start or end. The damage handler is added only when _playHitAnimation is set.
 * OnDestroy removes the same handlers. Animator speed is the shared state: freezing and game pause
 * both set it to zero, and _frozen stops an unpause from restarting a frozen enemy.
 */
using UnityEngine;

/// <summary>
/// Animates a randomized OnHit animation based on a number of triggers provided on hit for the ENEMY
/// from a description of a random number of intergers. Also Animates Freezing.
/// </summary>
[RequireComponent(typeof(Abstract_Enemy))]
public class EnemyAnimator : MonoBehaviour
{
    #region AnimID
    /// <summary>
    /// Hashes are computed once and shared by every instance.
    /// </summary>
    static readonly int[] HIT_ANIMS = new int[3] { Animator.StringToHash("OnHit1"), Animator.StringToHash("OnHit2"), Animator.StringToHash("OnHit3") };
    static readonly int ANIM_Alive = Animator.StringToHash("Alive"),
                        ANIM_Falling = Animator.StringToHash("Falling"),
                        ANIM_FlyingUp = Animator.StringToHash("FlyingUp"),
                        ANIM_HitGround = Animator.StringToHash("OnHitGround");
    #endregion

    #region SerField
    public Animator _anim;
    #endregion

    #region PRIVATES
    // BOOLS
    private bool _frozen;

    // COMPONENTS
    private Abstract_Enemy _enemy;
    #endregion

    #region UNITYEVENTS
    void Awake()
    {
        _anim.applyRootMotion = false;
        _enemy = GetComponent<Abstract_Enemy>();
        GameDelta.OnPaused += OnGamePaused;
        _enemy.EnemyAnimationEvent += OnEnemyAnimation;
        if(_enemy._playHitAnimation)
            _enemy.OnObjectDamaged += OnDamaged;
        _enemy.OnObjectLand += OnHitGround;
        _enemy.OnObjectReset += OnReset;
        _enemy.OnObjectDirYChange += OnDirYChange;
        _enemy.Status.OnStatusActivated += OnStatusActivated;
        _enemy.Status.OnStatusComplete += OnStatusComplete;
    }
    void OnDestroy()
    {
        GameDelta.OnPaused -= OnGamePaused;
        _enemy.EnemyAnimationEvent -= OnEnemyAnimation;
        // Checks the same flag as Awake so the removal matches the subscription.
        if(_enemy._playHitAnimation)
            _enemy.OnObjectDamaged -= OnDamaged;
        _enemy.OnObjectLand -= OnHitGround;
        _enemy.OnObjectReset -= OnReset;
        _enemy.OnObjectDirYChange -= OnDirYChange;
        _enemy.Status.OnStatusActivated -= OnStatusActivated;
        _enemy.Status.OnStatusComplete -= OnStatusComplete;
    }
    void OnEnable()
    {
        // A pooled enemy coming back is never left frozen or paused from its last life.
        _frozen = false;
        _anim.speed = 1f;
    }
    #endregion

    #region METHODS
    void OnGamePaused(bool paused)
    {
        // Inactive or frozen enemies ignore pause changes; OnStatusComplete restores speed for
        // frozen ones.
        if (gameObject.activeSelf && !_frozen) _anim.speed = paused ? 0 : 1;
    }
    void OnEnemyAnimation(int anim, AnimatorControllerParameterType type)
    {
        switch (type)
        {
            case AnimatorControllerParameterType.Bool:
                // The value comes from static fields on EnemyAnimatorValues, not from the event,
                // so it must be set before the event is raised.
                _anim.SetBool(anim, EnemyAnimatorValues._boolValue);
                break;

            case AnimatorControllerParameterType.Float:
                _anim.SetFloat(anim, EnemyAnimatorValues._floatValue);
                break;

            case AnimatorControllerParameterType.Int:
                _anim.SetInteger(anim, EnemyAnimatorValues._intValue);
                break;

            case AnimatorControllerParameterType.Trigger:
                _anim.SetTrigger(anim);
                break;
        }
    }
    void OnReset()
    {
        _anim.SetBool(ANIM_Alive, true);
    }

    void OnDirYChange(int y)
    {
        bool falling = y < 0;
        // A y of zero counts as not falling, which sets FlyingUp.
        _anim.SetBool(ANIM_Falling, falling);
        _anim.SetBool(ANIM_FlyingUp, !falling);
    }
    void OnStatusActivated(StatusAffector sA)
    {
        // Freeze effects which animation is playing
        if (sA.StatusEffect == StatusEffect.Frozen)
        {
            _frozen = true;
            _anim.speed = 0;
        }
    }
    void OnStatusComplete(StatusAffector sA, bool complete)
    {
        // Unfreeze effect which animation is playing
        if (sA.StatusEffect == StatusEffect.Frozen && complete)
        {
            // Unfreezes only when the Frozen status completes normally.
            _frozen = false;
            _anim.speed = 1;
        }
    }
    void OnDamaged(int dmg, Vector3 pos, PopTextType pType)
    {
        // Play a random OnHit animation if not frozen
        if (!_frozen)
            _anim.SetTrigger(HIT_ANIMS[Random.Range(0, 3)]);
    }
    void OnHitGround(HitFloorStatus status)
    {
        // Other floor statuses play no animation.
        if (status == HitFloorStatus.Landed)
            _anim.SetTrigger(ANIM_HitGround);
    }
    #endregion
}
