/*
 * Holds the player's current spell and tracks its lifecycle as a PlayerSpellState driven by a
 * single timer. UseCustomTime asks PlayerSpellFactory to create the spell and hands it
 * StartSpellLength and StartCoolDown as callbacks. Each of these restarts _tdelayCooldown and
 * changes the state, and the timer's end returns the state to Deactivated. ChangeSpell with
 * instantCooldown, or a positive OverCharge value, can end a running phase early.
 * OnSpellStateChanged reports each state change, and OnSpellChanged reports the spell in Start and
 * after a swap or reset.
 */
using UnityEngine;

public class PlayerSpell : MonoBehaviour
{
    public event System.Action<Spell> OnSpellChanged;
    public event System.Action<PlayerSpellState> OnSpellStateChanged;
    public event System.Action<Spell, StatBonus> OnSpellCreated;

    public Spell _spell;

    private PlayerSpellState _itemState;
    private TimeDelayPlayer _tdelayCooldown;

    private void Awake()
    {
        // One timer serves both the active phase and the cooldown; whichever phase is running, its
        // end sets Deactivated.
        _tdelayCooldown = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() =>
        {
            ChangeState(PlayerSpellState.Deactivated);
        }, gameObject);

        if (_spell != null)
        {
            // Pre-creates three pooled copies of the starting spell.
            GameObjectFactory.InitPooledObjects(_spell.gameObject, 3);
        }

        StatBonus.AddStatChangeListener(StatType.OverCharge, OnOverCharge);
    }

    private void OnDestroy()
    {
        StatBonus.RemoveStatChangeListener(StatType.OverCharge, OnOverCharge);
    }

    private void Start()
    {
        if (OnSpellChanged != null)
        {
            OnSpellChanged(_spell);
        }
    }

    private void OnOverCharge(int stat, int id)
    {
        // Any positive OverCharge total ends a running active phase or cooldown at once. Because
        // the listener is static, a change on any StatBonus triggers it.
        if (stat > 0 && _tdelayCooldown.g_isRunning)
        {
            _tdelayCooldown.StopDelay();
            ChangeState(PlayerSpellState.Deactivated);

            if (OnSpellChanged != null)
            {
                OnSpellChanged(_spell);
            }
        }
    }

    public void Use(PlayerBehaviour user, Vector3 spawnPos, Vector3 targetPos, StatBonus statBonus)
    {
        // A duration of 0 makes UseCustomTime use the factory's normal spell life.
        UseCustomTime(user, spawnPos, targetPos, statBonus, null, 0);
    }

    public void UseCustomTime(PlayerBehaviour user, Vector3 spawnPos, Vector3 targetPos, StatBonus statBonus, System.Action callback, float duration)
    {
        Spell spell;
        if (duration <= 0)
        {
            spell = PlayerSpellFactory.CreateSpell(user, _spell, spawnPos, targetPos, statBonus, StartSpellLength, StartCoolDown);
        }
        else
        {
            spell = PlayerSpellFactory.CreateSpellCustomLife(user, _spell, spawnPos, targetPos, statBonus, StartSpellLength, StartCoolDown, duration);
        }
        // Use passes null, so the spell gets no custom completion callback.
        spell.CustomCompleteCallback = callback;

        if (OnSpellCreated != null)
        {
            OnSpellCreated(spell, statBonus);
        }
    }

    public void ChangeSpell(Spell spell, bool instantCooldown)
    {
        _spell = spell;

        // With instantCooldown, an active or cooling spell resets at once. Without it, the running
        // timer carries on and the new spell inherits the current state.
        if ((instantCooldown && _itemState == PlayerSpellState.CoolingDown) ||
            (instantCooldown && _itemState == PlayerSpellState.IsActive))
        {
            _tdelayCooldown.StopDelay();
            ChangeState(PlayerSpellState.Deactivated);
        }

        if (OnSpellChanged != null)
        {
            OnSpellChanged(_spell);
        }
    }

    private void StartSpellLength(float spellLength)
    {
        // The timer runs for the active time; if nothing restarts it, its end sets Deactivated.
        _tdelayCooldown.StartDelay(spellLength);
        ChangeState(PlayerSpellState.IsActive);
    }

    private void StartCoolDown(float cooldown)
    {
        // A cooldown of 0 or less skips CoolingDown and goes straight to Deactivated.
        if (cooldown > 0)
        {
            _tdelayCooldown.StartDelay(cooldown);
            ChangeState(PlayerSpellState.CoolingDown);
        }
        else
        {
            ChangeState(PlayerSpellState.Deactivated);
        }
    }

    private void ChangeState(PlayerSpellState state)
    {
        _itemState = state;
        if (OnSpellStateChanged != null)
        {
            OnSpellStateChanged(_itemState);
        }
    }

    public bool Deactivated
    {
        get { return _itemState == PlayerSpellState.Deactivated; }
    }

    public PlayerSpellState SpellState
    {
        get { return _itemState; }
    }

    public float CooldownPercent
    {
        // Progress of whichever phase the timer is timing, active or cooldown.
        get { return _tdelayCooldown.g_percentComplete; }
    }

    public Spell Spell
    {
        get { return _spell; }
    }
}
