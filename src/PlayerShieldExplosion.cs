/*
 * Spawns a player-owned explosion bullet at this object's position whenever the PlayerShields on
 * the same object breaks. The bullet uses the configured size, damage and stopping power. The
 * handler added in Awake is removed in OnDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerShields))]
public class PlayerShieldExplosion : MonoBehaviour
{
    public Bullet _explosion;
    public float _size;
    public int _damage;
    public int _stoppingPower = 100;

    private void Awake()
    {
        GetComponent<PlayerShields>().OnShieldBreak += ShieldBreak;
    }

    private void OnDestroy()
    {
        GetComponent<PlayerShields>().OnShieldBreak -= ShieldBreak;
    }

    private void ShieldBreak()
    {
        Bullet bullet = GameObjectFactory.GetObjectInstance(_explosion.gameObject).GetComponent<Bullet>();
        bullet.SetCustomBullet(_size, _damage, _stoppingPower);
        bullet.BonusStats = null;
        // A zero direction leaves the explosion where it spawns.
        bullet.Spawn(transform.position, Vector2.zero, BulletShooter.Player, false);
    }
}
