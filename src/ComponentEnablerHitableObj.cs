using UnityEngine;

/// <summary>
/// Keeps its components enabled while the bound Hitable_Obj lives: they turn off when it dies and
/// back on when it is reset, as on a revive.
/// </summary>
public class ComponentEnablerHitableObj : MonoBehaviour {
    public Behaviour[] _components;

    private Hitable_Obj _obj;

    private void OnDestroy() {
        if (_obj != null) {
            _obj.OnObjectDisposed -= OnDisposed;
            _obj.OnObjectReset -= OnReset;
        }
    }

    public void Init(Hitable_Obj obj) {
        _obj = obj;
        _obj.OnObjectDisposed += OnDisposed;
        _obj.OnObjectReset += OnReset;

        EnableComponents(_obj.g_isAlive);
    }

    private void OnDisposed() {
        EnableComponents(false);
    }

    private void OnReset() {
        EnableComponents(true);
    }

    private void EnableComponents(bool enable) {
        for (int i = 0; i < _components.Length; i++) {
            _components[i].enabled = enable;
        }
    }
}
