/*
 * Shakes the screen on each damage event, with separate settings for poison and for other damage.
 */
using UnityEngine;

public class HitableShakeCamera : HitableObjectEvent
{
    public float _psnDuration = 0.3f;
    public float _psnSpeed = 5;
    public float _psnMagnitude = 0.1f;
    
    public float _dmgDuration = 0.3f;
    public float _dmgSpeed = 5;
    public float _dmgMagnitude = 0.1f;
    
    /// <summary>
    /// Replaces the base handler, so the appear-once rule and OnEvent are skipped; it only runs
    /// when _event is OnDamaged.
    /// </summary>
    protected override void OnDamaged(int dmg, Vector3 pos, PopTextType ptype)
    {
        if (ptype == PopTextType.Poison)
        {
            Messenger<float, float, float>.Broadcast(Messages.SHAKE_SCREEN, _psnDuration, _psnSpeed, _psnMagnitude);
        }
        else
        {
            Messenger<float, float, float>.Broadcast(Messages.SHAKE_SCREEN, _dmgDuration, _dmgSpeed, _dmgMagnitude);
        }
    }

    protected override void OnEvent(Vector3 pos) { }
}
