/*
 * Reports one boss's lifecycle to the UI. A reset broadcasts BOSS_SPAWNED and sets the static
 * count to 1, and disposal broadcasts BOSS_KILLED and sets it to 0. Each health change raises
 * OnBossHealthChanged with the previous and new health fractions.
 */
using UnityEngine;

/// <summary>
/// Monitors an Abstract_Enemy object to see when it's been spawned, died,
/// and whenever it's health changes. Broadcasts a message
/// and triggers an event.
/// </summary>
[RequireComponent(typeof(Hitable_Obj))]
public class EnemyBoss : MonoBehaviour
{
    public static event System.Action<float, float, Color, string> OnBossHealthChanged;

    private Hitable_Obj _obj;
    private float _previousHealth;
    /// <summary>
    /// Set to 1 or 0, never incremented, so it only shows whether a boss is active.
    /// </summary>
    private static int _bossCount = 0;

    public static int BossCount { get { return _bossCount; } }

    public string _name = "Boss";
    public Color _uiColor = Color.gray;

    //****************************************************************
    #region UNITY EVENTS
    void Awake()
    {
        _obj = GetComponent<Hitable_Obj>();
        _obj.OnObjectReset += OnEReset;
        _obj.OnObjectDisposed += OnEDisposed;
        _obj.OnHealthChanged += OnHealthChanged;
    }
    void OnDestroy()
    {
        _obj.OnObjectReset -= OnEReset;
        _obj.OnObjectDisposed -= OnEDisposed;
        _obj.OnHealthChanged -= OnHealthChanged;
    }
    #endregion

    void OnEReset()
    {
        // Full health, used as the "previous" value for the first change after a spawn.
        _previousHealth = 1f;
        _bossCount = 1;
        Messenger<string, Color>.Broadcast(Messages.BOSS_SPAWNED, _name, _uiColor);
    }

    void OnEDisposed()
    {
        _bossCount = 0;
        Messenger.Broadcast(Messages.BOSS_KILLED);
    }

    void OnHealthChanged(int h, int m)
    {
        if (OnBossHealthChanged != null)
        {
            // 30 out of 120 gives 0.25; negative health is clamped to 0.
            float percent = (float)h / (float)m;
            if (percent < 0) percent = 0;
            OnBossHealthChanged(_previousHealth, percent, _uiColor, _name);
            // Updated only while someone listens, so a late subscriber's first "previous" value
            // may be stale.
            _previousHealth = percent;
        }
    }
}
