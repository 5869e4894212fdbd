/*
 * Adds one to the exit count when the enemy's direction changes on the configured axis, and
 * optionally only in one direction. The axis is chosen once in Init, and only that axis's event is
 * subscribed. Destroy reads the same flag to unsubscribe.
 */
using UnityEngine;

public class BE_S_DirChanged : HitableBehaviour_Exit
{
    public enum DirChanged
    {
        YDown, YUp, XLeft, XRight, YBoth, XBoth
    }
    public DirChanged _dir;
    
    bool _xChange;

    protected override void Init(HitableBehaviourRoot hb)
    {
        base.Init(hb);

        // XLeft, XRight and XBoth listen to DirX; every other choice listens to DirY.
        if (_dir == DirChanged.XLeft || _dir == DirChanged.XRight || _dir == DirChanged.XBoth)
            _xChange = true;
        else
            _xChange = false;

        if (_xChange)
            hb.OnDirXChange += OnDirXChange;
        else
            hb.OnDirYChange += OnDirYChange;
    }

    protected override void BehaviourDestroy(HitableBehaviourRoot hb)
    {
        base.BehaviourDestroy(hb);

        if (_xChange)
            hb.OnDirXChange -= OnDirXChange;
        else
            hb.OnDirYChange -= OnDirYChange;
    }

    void OnDirXChange(int dir)
    {
        switch (_dir)
        {
            case DirChanged.XLeft:
                if (dir == -1)
                    IncreaseCount();
                break;
            case DirChanged.XRight:
                if (dir == 1)
                    IncreaseCount();
                break;
            // XBoth counts every change. This branch only ever sees X choices, because only the X
            // event is subscribed for them.
            default:
                IncreaseCount();
                break;
        }
    }

    void OnDirYChange(int dir)
    {
        switch (_dir)
        {
            case DirChanged.YUp:
                if (dir == 1)
                    IncreaseCount();
                break;
            case DirChanged.YDown:
                if (dir == -1)
                    IncreaseCount();
                break;
            // YBoth counts every vertical change.
            default:
                IncreaseCount();
                break;
        }
    }
}
