using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Contact damage from an enemy attack: while enabled, a living target on the layers enemy bullets
/// hit (player and blockers) takes _damage when one of its colliders enters this trigger, once per
/// target each time the sender is enabled.
/// </summary>
public class DamageSender : MonoBehaviour
{
    public int _damage = 1;

    private List<int> _damagedObjects = new List<int>();

    private void OnEnable()
    {
        _damagedObjects.Clear();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Trigger messages also reach a disabled component, so the switch is checked here.
        if (!enabled || ((1 << col.gameObject.layer) & LayerManager._bulletLMFPlayer) == 0)
            return;

        DamageReceiver dr = col.GetComponent<DamageReceiver>();
        if (dr != null && dr.Host.g_isAlive && !_damagedObjects.Contains(dr.Host.SpawnID))
        {
            _damagedObjects.Add(dr.Host.SpawnID);
            dr.Host.Damage(_damage, dr.Host.ObjectCenter, PopTextType.Damage);
        }
    }
}
