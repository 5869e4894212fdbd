/*
 * When the watched Hitable_Obj is disposed, takes an instance of _objCreate from GameObjectFactory
 * and places it at _target's rotation and position.
 */
using UnityEngine;

public class CreateOnHitableDispose : MonoBehaviour {
    
    public GameObject _objCreate;
    public Hitable_Obj _hitableObj;
    public Transform _target;
    public bool _resetLocalScale = true;

    private void Awake()
    {
        _hitableObj.OnObjectDisposed += OnObjDisposed;
    }

    private void OnDestroy()
    {
        _hitableObj.OnObjectDisposed -= OnObjDisposed;
    }

    private void OnObjDisposed()
    {
        Transform t = GameObjectFactory.GetObjectInstance(_objCreate.gameObject).GetComponent<Transform>();
        t.rotation = _target.rotation;
        t.position = _target.position;
        if (_resetLocalScale)
        {
            // The target's world scale is copied into the new object's local scale.
            t.localScale = _target.lossyScale;
        }
    }
}
