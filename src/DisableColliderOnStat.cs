/*
 * Switches a 2D collider by stat: each time a player instance is set it turns on, and each change
 * of _stat turns it off only while the new value equals _valueDisable.
 */
using UnityEngine;

public class DisableColliderOnStat : MonoBehaviour {
    public Collider2D _col;
    public StatType _stat;
    public int _valueDisable = 1;

    private void Awake() {
        StatBonus.AddStatChangeListener(this._stat, OnStatChange);
        PlayerBehaviour.OnPlayerInstanceSet += OnGameStart;
    }
    private void OnDestroy() {
        StatBonus.RemoveStatChangeListener(this._stat, OnStatChange);
        PlayerBehaviour.OnPlayerInstanceSet -= OnGameStart;
    }

    private void OnGameStart() {
        _col.enabled = true;
    }

    private void OnStatChange(int value, int id) {
        // With the default of 1, a value of 1 disables the collider, while 0 or 2 enables it.
        _col.enabled = value != this._valueDisable;
    }
}
