/*
 * Scales a hitable object by its health ratio. It restores full size on destruction and on
 * disable, except while the game is quitting.
 */
using UnityEngine;

public class ShrinkWithHealth : MonoBehaviour {
    public Hitable_Obj _obj;
    public float _shrinkPercent = 0.1f;

    void Awake() {
        if (_obj == null) {
            _obj = GetComponent<Hitable_Obj>();
        }

        _obj.OnHealthChanged += OnHealthChanged;
        _obj.OnObjectDestroyed += OnObjectDestroyed;
    }

    void OnDisable() {
        if(!UserData.IsQuitting)
            _obj.CurrentSize = 1f;
    }

    void OnDestroy() {
        _obj.OnHealthChanged -= OnHealthChanged;
        _obj.OnObjectDestroyed -= OnObjectDestroyed;
    }

    void OnObjectDestroyed() {
        _obj.CurrentSize = 1f;
    }

    void OnHealthChanged(int h, int m) {
        // Size runs from _shrinkPercent at zero health to 1 at full health: 25 of 100 with 0.1
        // gives 0.1 + 0.9 × 0.25 = 0.325.
        _obj.CurrentSize = Mathf.Lerp(_shrinkPercent, 1f, (float)h / (float)m);
    }
}
