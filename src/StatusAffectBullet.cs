/*
 * When the sibling Bullet hits, starts a persistent pooled StatusAffector on the target, passing
 * the bullet's bonus stats.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class StatusAffectBullet : MonoBehaviour
{
    public StatusAffector _statusAffector;

    Bullet _bullet;

    void Awake()
    {
        _bullet = GetComponent<Bullet>();

        _bullet.OnBulletHitTarget += OnBulletHitTarget;
    }

    void OnDestroy()
    {
        _bullet.OnBulletHitTarget -= OnBulletHitTarget;
    }

    void OnBulletHitTarget(Hitable_Obj target)
    {
        // A new instance per hit. Whether it stacks or refreshes is decided in StartAffect.
        var s = GameObjectFactory.GetObjectInstancePersist(_statusAffector.gameObject).GetComponent<StatusAffector>();
        s.StartAffect(target, _bullet.BonusStats);
    }
}
