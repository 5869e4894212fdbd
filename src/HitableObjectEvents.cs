/*
 * Runs a reaction when a Hitable_Obj raises one chosen event. The abstract base subscribes in
 * Awake to the event picked by _event and unsubscribes in OnDestroy; each handler checks the
 * appear-once rule and then calls the subclass's OnEvent with a position. The subclasses here
 * either fire a gun or spawn a gas bullet at that position.
 */
using UnityEngine;

public class HitableEventFireGun : HitableObjectEvent
{
    public Gun_Abstract _gun;
    
    protected override void OnEvent(Vector3 pos)
    {
        _gun.FireBullet();
    }
}

public class HitableEventGas : HitableObjectEvent
{
    public Bullet _b;
    public Vector3 _offset;
    public BulletShooter _shooter = BulletShooter.Enemy;
    public float _radiusBonus = 2f;
    
    protected override void OnEvent(Vector3 pos)
    {
        Bullet b = GameObjectFactory.GetObjectInstance(_b.gameObject).GetComponent<Bullet>();
        // With _radiusBonus 2 and a size offset of 0.1 the first value passed is 2 * 1.1 = 2.2, so
        // larger objects give a larger value.
        b.SetCustomBullet(_radiusBonus * (1 + Obj.CurrentSizeOffset), 0, 0);
        b.Spawn(pos + _offset, Vector2.zero, _shooter, false);
    }
}

public abstract class HitableObjectEvent : MonoBehaviour
{
    public HitableEvent _event = HitableEvent.OnDisposed;
    public Hitable_Obj _obj;
    public bool _mustAppearOnce = true;
    
    private HitFloorStatus _hitFloor;
    
    protected Hitable_Obj Obj
    {
        get
        {
            return _obj;
        }
    }
    
    public enum HitableEvent
    {
        OnDamaged,
        OnDisposed,
        OnBounce,
        OnBounceExit,
        OnLand
    }

    protected virtual void Awake()
    {
        // Falls back to a Hitable_Obj on the same GameObject when none is assigned.
        if (_obj == null)
        {
            _obj = GetComponent<Hitable_Obj>();
        }
        
        switch (_event)
        {
            case HitableEvent.OnDamaged:
                _obj.OnObjectDamaged += OnDamaged;
                break;
            case HitableEvent.OnDisposed:
                _obj.OnObjectDisposed += OnDisposed;
                break;
            // The three floor cases share OnBounce and differ only in which HitFloorStatus it
            // waits for: OnBounce waits for Landed, OnLand for Enter, OnBounceExit for Exit.
            case HitableEvent.OnBounce:
                _obj.OnObjectLand += OnBounce;
                _hitFloor = HitFloorStatus.Landed;
                break;
            case HitableEvent.OnLand:
                _obj.OnObjectLand += OnBounce;
                _hitFloor = HitFloorStatus.Enter;
                break;
            case HitableEvent.OnBounceExit:
                _obj.OnObjectLand += OnBounce;
                _hitFloor = HitFloorStatus.Exit;
                break;
        }
    }

    private void OnDestroy()
    {
        switch (_event)
        {
            case HitableEvent.OnDamaged:
                _obj.OnObjectDamaged -= OnDamaged;
                break;
            case HitableEvent.OnDisposed:
                _obj.OnObjectDisposed -= OnDisposed;
                break;
            case HitableEvent.OnBounce:
                _obj.OnObjectLand -= OnBounce;
                break;
            case HitableEvent.OnLand:
                _obj.OnObjectLand -= OnBounce;
                break;
            case HitableEvent.OnBounceExit:
                _obj.OnObjectLand -= OnBounce;
                break;
        }
    }
    
    private void OnDisposed()
    {
        // Events pass only once the object has been on screen, unless _mustAppearOnce is turned
        // off.
        if (Obj.HasAppearedOnce || !_mustAppearOnce)
        {
            OnEvent(_obj.ObjectCenter);
        }
    }
    
    private void OnBounce(HitFloorStatus status)
    {
        if (Obj.HasAppearedOnce || !_mustAppearOnce)
        {
            // Floor contacts count only while the object is alive.
            if (status == _hitFloor && _obj.g_isAlive)
            {
                OnEvent(_obj.ObjectCenter);
            }
        }
    }

    /// <summary>
    /// Virtual so subclasses can react to damage directly, with the damage amount and type.
    /// </summary>
    protected virtual void OnDamaged(int dmg, Vector3 pos, PopTextType ptype)
    {
        if (Obj.HasAppearedOnce || !_mustAppearOnce)
        {
            OnEvent(pos);
        }
    }

    protected abstract void OnEvent(Vector3 pos);
}
