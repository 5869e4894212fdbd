/*
 * Shows a pooled health bar above a Hitable_Obj only while its health is strictly between empty
 * and full. The bar is taken from a shared object manager on the first such change, and it is
 * deactivated when health reaches full or zero, or when the object is disposed.
 */
using UnityEngine;

[RequireComponent(typeof(Hitable_Obj))]
public class HealthBar : MonoBehaviour {
    public UIHealthBar _uiHealthbar;
    UIHealthBar _healthBar;
    bool _hasHealthbar = false;
    Hitable_Obj _obj;
    public Vector3 _offset = Vector3.up;

    void Awake() {
        _obj = GetComponent<Hitable_Obj>();
        _obj.OnHealthChanged += OnHealthChanged;
        _obj.OnObjectDisposed += HideHealth;
    }

    void OnDestroy() {
        _obj.OnHealthChanged -= OnHealthChanged;
        _obj.OnObjectDisposed -= HideHealth;
    }

    void OnHealthChanged(int health, int maxhealth) {

        // For example, 30 of 120 gives 0.25 and shows the bar, while 120 of 120 gives 1.0 and
        // hides it.
        float value = (float)health / ((float)maxhealth);

        if (value > 0.0f && value < 1.0f) {
            if (!_hasHealthbar) {
                _hasHealthbar = true;
                _healthBar = UIGameObjectManager.Instance.GetObject(_uiHealthbar.gameObject).GetComponent<UIHealthBar>();
                // The offset scales with the object's current size, so larger objects get the bar
                // higher above them.
                _healthBar.EnableSliders(GetComponent<Transform>(), _offset * _obj.CurrentSize);
                enabled = true;
            }
            _healthBar.UpdateSlider(value);
        } else {
            HideHealth();
        }
    }

    void HideHealth() {
        if (_hasHealthbar) {
            enabled = false;
            _hasHealthbar = false;
            if (_healthBar != null) {
                _healthBar.gameObject.SetActive(false);
            }
        }
    }
}
