using UnityEngine;

public class ScaleOnStat : MonoBehaviour {
    public PlayerFamiliar _familiar;
    public StatType[] _stats;
    /// <summary> What stat id to use to scaling. Used to not comb through the id every time a stat is changed. </summary>
    public int _scaleOnId;

    private Vector3 _initScale;
    private int _scaleCount;

    /// <summary>
    /// Each matching stat change adds to a counter; e.g. 0.1 per change after 4 changes scales to
    /// 1.4 times, capped at 2.5.
    /// </summary>
    public float _scalePerStat = 0.1f;
    public float _maxScale = 2.5f;

    private void Awake() {
        // Base scale is taken before listening, so a stat change arriving before Start scales
        // from it.
        _initScale = transform.localScale;
        for (int i = 0; i < _stats.Length; i++) {
            StatBonus.AddStatChangeListener(_stats[i], OnStat);
        }
    }
    private void OnDestroy() {
        for (int i = 0; i < _stats.Length; i++) {
            StatBonus.RemoveStatChangeListener(_stats[i], OnStat);
        }
    }

    private void OnStat(int amnt, int id) {
        // Only the configured ID counts; the amount passed in is ignored, so each event adds one
        // step.
        if (_scaleOnId == id) {
            _scaleCount ++;
            float scale = 1f + _scalePerStat * _scaleCount;
            if (scale > _maxScale) {
                scale = _maxScale;
            }
            transform.localScale = _initScale * scale;
        }
    }
}
