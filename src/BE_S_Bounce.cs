/*
 * Adds one to the exit count each time the enemy lands.
 */
using UnityEngine;

public class BE_S_Bounce : HitableBehaviour_Exit
{
    protected override void Init(HitableBehaviourRoot hb)
    {
        base.Init(hb);

        hb.OnObjectLand += OnObjLand;
    }

    protected override void BehaviourDestroy(HitableBehaviourRoot hb)
    {
        base.BehaviourDestroy(hb);

        hb.OnObjectLand -= OnObjLand;
    }

    void OnObjLand(HitFloorStatus status)
    {
        // Other floor statuses are ignored.
        if (status == HitFloorStatus.Landed)
            IncreaseCount();
    }
}
