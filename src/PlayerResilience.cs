/*
 * Heals the player a random amount at the start of each enemy wave after the first, with the
 * Resilience stat as the maximum. OnResilience runs on every Resilience change and once in Start
 * with the player's current total. It subscribes to ENEMY_WAVE_STARTED the first time the value is
 * positive, and OnDestroy removes both subscriptions.
 */
using UnityEngine;

public class PlayerResilience : MonoBehaviour
{
    public PlayerBehaviour _player;
    public Spell _spell;
    private int _healAmount;
    private bool _hasResilience;

    private void Awake()
    {
        StatBonus.AddStatChangeListener(StatType.Resilience, OnResilience);
    }

    private void Start()
    {
        OnResilience(_player.g_totalAttributes.GetStat(StatType.Resilience).Value, -1);
    }

    private void OnDestroy()
    {
        StatBonus.RemoveStatChangeListener(StatType.Resilience, OnResilience);
        if (_hasResilience)
        {
            _hasResilience = false;
            Messenger<int>.RemoveListener(Messages.ENEMY_WAVE_STARTED, OnWaveStarted);
        }
    }

    private void OnResilience(int value, int id)
    {
        _healAmount = value;
        // Subscribes only once. If the value later drops to 0, the subscription stays but the heal
        // range becomes 0 to 0.
        if (!_hasResilience && _healAmount > 0)
        {
            _hasResilience = true;
            Messenger<int>.AddListener(Messages.ENEMY_WAVE_STARTED, OnWaveStarted);
        }
    }

    private void OnWaveStarted(int waveNum)
    {
        // Wave 1 never heals, and neither does any wave while the player is dead.
        if (waveNum > 1 && _player.g_isAlive)
        {
            // Random.Range with ints leaves out the upper bound, so the +1 makes the range
            // inclusive: _healAmount 3 gives 0 to 3. A roll of 0 shows no message and heals
            // nothing.
            int healAmount = Random.Range(0, _healAmount + 1);
            if (healAmount > 0)
            {
                Messenger<Spell, string>.Broadcast(Messages.SPELL_DESCRIPTION, _spell, string.Format("{0}{1}", " +", healAmount.ToString()));
                _player.AddHealth(healAmount);
            }
        }
    }
}
