/*
 * Spawns pooled VFX instances: every overload ends in a GameObjectFactory lookup keyed on the
 * prefab, then plays the effect at a position, rotation and scale, defaulting to scale 1 and
 * identity rotation.
 */
using UnityEngine;

public class ParticleFactory {
    public static VFX CreateParticle(VFX p, Vector3 pos) {
        return CreateParticle(p, pos, 1f);
    }
    public static VFX CreateParticle(VFX p, Vector3 pos, float scale) {
        return CreateParticle(p, pos, scale, Quaternion.identity);
    }
    public static VFX CreateParticle(VFX p, Vector3 pos, float scale, Quaternion rot) {
        if (p != null) {
            VFX vfx = GameObjectFactory.GetObjectInstance(p.gameObject).GetComponent<VFX>();
            vfx.Play(pos, rot, scale);
            return vfx;
        }
        return null;
    }
    /// <summary>
    /// Works like the full CreateParticle but changes the emitter shape before playing; a null
    /// prefab returns null without touching the pool.
    /// </summary>
    public static VFX CreateParticleShape(VFX p, Vector3 pos, float scale, Quaternion rot, ParticleSystemShapeType type) {
        if (p != null) {
            VFX vfx = GameObjectFactory.GetObjectInstance(p.gameObject).GetComponent<VFX>();
            vfx.ChangeShape(type);
            vfx.Play(pos, rot, scale);
            return vfx;
        }
        return null;
    }
}
