/*
 * Brings the object back already dead on every enable: reset, then Kill(false) disposes it and
 * starts the death timer.
 */
using UnityEngine;

public class Hitable_ObjDisposeOnEnable : MonoBehaviour {
    
    public Hitable_Obj _obj;

    private bool _started;

    private void Start()
    {
        _started = true;
        _obj.ResetHitable();
        _obj.Kill(false);
    }

    private void OnEnable()
    {
        if (_started)
        {
            _obj.ResetHitable();
            _obj.Kill(false);    
        }
    }
}
