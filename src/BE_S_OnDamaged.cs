/*
 * Adds one to the exit count per damage event, whatever the amount or hit type.
 */
using UnityEngine;

public class BE_S_OnDamaged : HitableBehaviour_Exit
{
    protected override void Init(HitableBehaviourRoot hb)
    {
        base.Init(hb);
        
        hb.OnObjectDamaged += OnObjectDamaged;
    }

    protected override void BehaviourDestroy(HitableBehaviourRoot hb)
    {
        base.BehaviourDestroy(hb);

        hb.OnObjectDamaged -= OnObjectDamaged;
    }

    void OnObjectDamaged(int dmg, Vector3 pos, PopTextType pType)
    {
        IncreaseCount();
    }
}
