/*
 * Behaviour states for hittable objects: default, death, and three attack and three movement
 * variants.
 */
using UnityEngine;

public enum HitableBehaviourState
{
    Default         =   0,
    Death           =   1,
    Attack_1        =   2,
    Attack_2        =   3,
    Attack_3        =   4,
    Movement_1      =   5,
    Movement_2      =   6,
    Movement_3      =   7
}
