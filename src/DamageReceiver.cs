using UnityEngine;

/// <summary>
/// Sits on each collider of a Hitable_Obj and hands the hits that collider takes to that object.
/// </summary>
public class DamageReceiver : MonoBehaviour
{
    private Hitable_Obj _host;

    public Hitable_Obj Host
    {
        get { return _host; }
    }

    public void Init(Hitable_Obj host)
    {
        _host = host;
    }

    public void BulletDamageReceived(Bullet bullet, Vector3 pos)
    {
        _host.Hit(bullet, pos);
    }
}
