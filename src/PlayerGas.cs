/*
 * Once the player gains the PoisonGas stat, spawns gas bullets at the player's position at random
 * intervals from _fartFrequency, each with a random size from _fartSize, and spawns one last cloud
 * when the player object is disposed. Enabling gas swaps the stat listener for a disposal
 * listener, and OnDestroy removes whichever one is active.
 */
using UnityEngine;
using CustomMidevik;

[RequireComponent(typeof(PlayerBehaviour))]
public class PlayerGas : MonoBehaviour
{
    public Bullet _b;
    public MinMaxFloatValue _fartSize, _fartFrequency;

    private PlayerBehaviour _pBehaviour;
    private bool _gasEnabled;

    private TimeDelayPlayer _tdFart;

	private void Awake()
    {
        // The callback calls Fart(true), which schedules the next delay, so the timer keeps
        // repeating.
        _tdFart = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() => { Fart(true); }, gameObject);

        _pBehaviour = GetComponent<PlayerBehaviour>();

        StatBonus.AddStatChangeListener(StatType.PoisonGas, OnGetPoisonGas);
    }

    private void OnDestroy()
    {
        if (!_gasEnabled)
        {
            StatBonus.RemoveStatChangeListener(StatType.PoisonGas, OnGetPoisonGas);
        }
        else
        {
            _pBehaviour.OnObjectDisposed -= OnPlayerDeath;
        }
    }

    private void OnGetPoisonGas(int val, int id)
    {
        // Only the first stat change enables gas; later changes are no longer heard.
        if (!_gasEnabled)
        {
            _gasEnabled = true;
            StatBonus.RemoveStatChangeListener(StatType.PoisonGas, OnGetPoisonGas);

            _pBehaviour.OnObjectDisposed += OnPlayerDeath;

            _tdFart.StartDelay(_fartFrequency.RandomValue);
        }
    }

    private void OnPlayerDeath()
    {
        Fart(false);
    }

    private void Fart(bool repeat)
    {
        Bullet b = GameObjectFactory.GetObjectInstance(_b.gameObject).GetComponent<Bullet>();
        b.SetCustomBullet(_fartSize.RandomValue, 0, 0);
        b.BonusStats = null;
        // Spawned with zero velocity, so the cloud stays where the player was.
        b.Spawn(_pBehaviour.TransformContainer.position, Vector2.zero, BulletShooter.Player, false);

        if (repeat)
        {
            _tdFart.StartDelay(_fartFrequency.RandomValue);
        }
        else
        {
            // The final cloud on disposal also cancels any pending repeat.
            _tdFart.StopDelay();
        }
    }
}
