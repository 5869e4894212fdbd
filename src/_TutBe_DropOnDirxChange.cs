/*
 * Counts the enemy's horizontal direction changes after it first appears. On reaching _dirChanges,
 * it plays its sounds, releases a drop at the enemy's position and switches the behaviour root to
 * _exitState. The count restarts whenever the behaviour is enabled.
 */
using UnityEngine;

public class _TutBe_DropOnDirxChange : HitableBehaviour 
{
    public Drop _drop;
    public AudioClipMidevik[] _audio;

    public int _dirChanges = 2;
    public HitableBehaviourState _exitState = HitableBehaviourState.Movement_1;
    int _numChanges;

    Abstract_Enemy _enemy;
    
    
    protected override void Init(HitableBehaviourRoot holder)
    {
        _enemy = holder.Enemy;
        holder.OnDirXChange += OnDirXChange;
    }

    protected override void BehaviourDestroy(HitableBehaviourRoot holder)
    {
        holder.OnDirXChange -= OnDirXChange;
    }

    protected override void OnEnableBehaviour(bool en)
    {
        if(en)
        {
            _numChanges = 0;
        }
    }

    void OnDirXChange(int dir)
    {
        // Turns made before the enemy has first appeared are not counted.
        if (_enemy.HasAppearedOnce)
        {

            _numChanges++;
            if (_numChanges >= _dirChanges)
            {
                for (int i = 0; i < _audio.Length; i++)
                {
                    SoundManager.PlaySound(_audio[i]);
                }

                Drop d = GameObjectFactory.GetObjectInstance(_drop.gameObject).GetComponent<Drop>();
                // The drop is released from the enemy's position with zero starting velocity.
                d.Release(_enemy.TransformContainer.position, Vector2.zero, false);
                Manager.StartBehaviour(_exitState);
            }
        }
    }


    
}
