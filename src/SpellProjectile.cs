/*
 * Fires a pooled bullet from the spell toward the target, then ends the spell right away.
 */
using UnityEngine;

public class SpellProjectile : SpellAbstract
{
    public Bullet _bullet;
    public float _launchVelocity = 10f;

    protected override void OnSpellInitialized()
    {
    }

    protected override void Spawned(PlayerBehaviour user, Vector3 startPos, Vector3 target, StatBonus attributes)
    {
        var b = GameObjectFactory.GetObjectInstance(_bullet.gameObject).GetComponent<Bullet>();
        b.BonusStats = attributes;
        // The direction is flattened to 2D and normalized, then scaled by launch velocity and the
        // SpellSpeed percent. For example, 10 × 1.2 gives 12. A target at the spell's own position
        // gives zero velocity.
        b.Spawn(startPos, ((Vector2)(target - transform.position)).normalized * _launchVelocity *
            (attributes.GetStat(StatType.SpellSpeed).ValuePercent), BulletShooter.Player, false);
        Kill();
    }
}
