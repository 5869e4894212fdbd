/*
 * Named points in a bullet's life: spawn, hits, hitting a target, and disposal.
 */
using UnityEngine;

public enum BulletEvent
{
    OnHit       = 0,
    OnSpawn     = 1,
    OnHitTarget = 2,
    OnDispose   = 3

}
