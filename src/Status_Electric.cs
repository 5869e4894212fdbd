/*
 * On affect, replaces the target's velocity once, scaling the horizontal part and slowing only a
 * downward vertical part.
 */
using UnityEngine;

[RequireComponent(typeof(StatusAffector))]
public class Status_Electric : MonoBehaviour {

    public float _slowPercentX;
    public float _slowPercentY = 0.5f;

    void Awake()
    {
        StatusAffector sA = GetComponent<StatusAffector>();

        sA.OnTargetAffect += OnTargetAffect;
    }

    void OnDestroy()
    {
        StatusAffector sA = GetComponent<StatusAffector>();

        sA.OnTargetAffect -= OnTargetAffect;
    }

    void OnTargetAffect(Hitable_Obj obj, StatBonus stats)
    {
        float ySpeed = obj.RigidBody.velocity.y;

        // With the defaults, x is multiplied by 0 and a falling y by 0.5: (4, -6) becomes (0, -3),
        // while (4, 6) becomes (0, 6).
        obj.SetForce(
            (obj.RigidBody.velocity.x * _slowPercentX),
            ySpeed < 0 ? (ySpeed * _slowPercentY) : ySpeed);
    }
}
