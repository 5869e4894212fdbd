/*
 * Spawns a firing effect for each volley the sibling gun fires, at _spawnPos or else at the gun's
 * spawn point, shifted by a fixed offset.
 */
using UnityEngine;

[RequireComponent(typeof(Gun_Abstract))]
public class Gun_VFX : MonoBehaviour {

    public VFX                  _fireVfx;
    public Transform            _spawnPos;
    public FollowSpringy        _springFollowVelocity;
    public Vector3              _offset;
    private Transform           _spawnPt;
    private Gun_Abstract        _gun;
    private void Awake()
    {
        _gun = GetComponent<Gun_Abstract>();
        _gun.OnShotFired += OnFire;

        if (_spawnPos == null)
        {
            _spawnPt = _gun.SpawnPoint;
        }
        else
        {
            _spawnPt = _spawnPos;
        }
    }

    private void OnDestroy()
    {
        _gun.OnShotFired -= OnFire;
    }

    private void OnFire(int shots)
    {
        // Scale grows a quarter as fast as the bullet's size: a bullet at twice its initial radius
        // gives 1 + (2 - 1) × 0.25 = 1.25, and an unchanged bullet gives 1.
        VFX v = ParticleFactory.CreateParticle(_fireVfx, _spawnPt.position + _offset, 1 + ((_gun.LastBullet.g_bulletRadius / _gun.LastBullet.g_bulletInitRadius) - 1) * 0.25f, _spawnPt.rotation);

        if (_springFollowVelocity != null)
        {
            // The effect is given the follower's current velocity, if one is set.
            v.GetComponent<VelocityAdd>().SetVelocity(_springFollowVelocity.Velocity);
        }
    }
}
