/*
 * Runs two player effects: a flicker of the renderers during a timed invincibility window, and a
 * layered shield that takes hits and adds a fire-rate bonus while it is up. ActivateFlicker hides
 * the renderers and starts two timers: a short repeating one that toggles visibility, and a longer
 * one that ends the flicker and shows the renderers again. ActivateShields sets the layer count,
 * takes a normal or fire shield object from the factory and adds the player's ShieldAdrenaline
 * total as a fire-rate bonus. HitShield removes one layer per hit, and CloseShields ends the
 * shield early. Both take back the stored bonus when the shield ends, and listeners hear of each
 * change through ShieldHealthUpdate, ShieldClose and ShieldBreak.
 */
using UnityEngine;

public class PlayerInvincibleEffect : MonoBehaviour
{
    /// <summary>
    /// Seconds between visibility toggles. Each Flicker call re-arms _tdFlickerEffect with this
    /// delay, so the renderers switch state every 0.09 s.
    /// </summary>
    private const float FLICKER_SPEED = 0.09f;

    public event System.Action<int> ShieldHealthUpdate;
    public event System.Action ShieldClose;
    public event System.Action ShieldBreak;

    /// <summary>
    /// Prefabs handed to GameObjectFactory by GetShield. _fireShield picks which one is used.
    /// </summary>
    public GameObject _normalShields;
    public GameObject _fireShields;
    /// <summary>
    /// Root object whose child renderers Start collects; these are the renderers the flicker hides
    /// and shows.
    /// </summary>
    public GameObject _rootRenderer;

    private Renderer[] _renderers;
    private PlayerShields _shields;
    /// <summary>
    /// _isFlickering is true from ActivateFlicker until StopFlicker. _flickered is true while
    /// EnableRenderers has the renderers hidden.
    /// </summary>
    private bool _isFlickering;
    private bool _flickered;
    /// <summary>
    /// _tdFlicker ends the whole flicker after the requested time. _tdFlickerEffect fires every
    /// FLICKER_SPEED to toggle visibility.
    /// </summary>
    private TimeDelayPlayer _tdFlicker;
    private TimeDelayPlayer _tdFlickerEffect;
    private bool _hasShield;
    private bool _fireShield;
    /// <summary>
    /// Hides Component.transform and is cached in Awake. PlayAnims receives it as the target the
    /// shield follows.
    /// </summary>
    private Transform transform;
    /// <summary>
    /// Shield layers left. ActivateShields sets it to 1 + healthBonus, and HitShield counts it down
    /// to 0.
    /// </summary>
    private int _health = 1;
    private PlayerBehaviour _player;
    /// <summary>
    /// The exact fire-rate amount this component has added to the player, kept so that the same
    /// amount can be subtracted later.
    /// </summary>
    private int _bonusFireRate;

    private void Awake()
    {
        transform = base.transform;
        _player = GetComponent<PlayerBehaviour>();
        // Registers on the static per-stat list shared by every StatBonus. OnDestroy removes it
        // again, so the list does not keep calling a destroyed component.
        StatBonus.AddStatChangeListener(StatType.ShieldAdrenaline, OnGetShieldAdrenaline);
        // The timers form a loop: _tdFlickerEffect calls Flicker, which re-arms it, until
        // _tdFlicker's StopFlicker stops it.
        _tdFlicker = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() =>
        {
            StopFlicker();
        }, gameObject);
        _tdFlickerEffect = TimerManager.AddTimerCallBack<TimeDelayPlayer>(() =>
        {
            Flicker();
        }, gameObject);
        GameDelta.OnPaused += OnGamePaused;
    }

    private void OnDestroy()
    {
        GameDelta.OnPaused -= OnGamePaused;
        StatBonus.RemoveStatChangeListener(StatType.ShieldAdrenaline, OnGetShieldAdrenaline);
    }

    private void Start()
    {
        _renderers = _rootRenderer.GetComponentsInChildren<Renderer>();
    }

    private void OnGamePaused(bool pause)
    {
        // Acts only mid-flicker. On pause the player is shown and toggling stops. On resume
        // Flicker restarts from the visible state, so its first toggle hides the player.
        if (_isFlickering)
        {
            if (pause)
            {
                EnableRenderers(true);
                _tdFlickerEffect.StopDelay();
            }
            else
            {
                Flicker();
            }
        }
    }

    /// <summary>
    /// Only re-applies while a shield is up: the earlier amount is taken back, then the new total
    /// added.
    /// </summary>
    private void OnGetShieldAdrenaline(int amnt, int id)
    {
        if (_hasShield)
        {
            // amnt is ignored; the player's own total is reread, because the static listener fires
            // for a change on any StatBonus. Example: stored 5, new total 8 adds -5 and then +8, a
            // net +3.
            _player.AddStatBonus(StatType.FireRate, -_bonusFireRate, -1);
            _bonusFireRate = _player.g_totalAttributes.GetStat(StatType.ShieldAdrenaline).Value;
            _player.AddStatBonus(StatType.FireRate, _bonusFireRate, -1);
        }
    }

    public void ActivateFlicker(float time)
    {
        // A call made while a flicker is already running is ignored, so the end time is not pushed
        // back.
        if (!_isFlickering)
        {
            _isFlickering = true;
            // The renderers hide at once; the first toggle back comes FLICKER_SPEED later.
            EnableRenderers(false);
            _tdFlickerEffect.StartDelay(FLICKER_SPEED);
            _tdFlicker.StartDelay(time);
        }
    }

    /// <summary>
    /// healthBonus 0 gives a one-hit shield; 2 gives three layers. Calling again while shielded
    /// breaks the old shield and takes back its fire-rate bonus first.
    /// </summary>
    public void ActivateShields(int healthBonus, bool fireShield)
    {
        // Both are set before GetShield runs, because GetShield reads _fireShield to pick the
        // prefab.
        _fireShield = fireShield;
        _health = 1 + healthBonus;

        if (_hasShield)
        {
            // This fires the old PlayerShields object's OnShieldBreak (for example its explosion),
            // but not this component's ShieldBreak event.
            _shields.BreakShields();
            if (_bonusFireRate > 0)
            {
                _player.AddStatBonus(StatType.FireRate, -_bonusFireRate, -1);
                _bonusFireRate = 0;
            }
        }

        _shields = GetShield();
        _hasShield = true;
        _shields.PlayAnims(transform);

        int bonusFireRate = _player.g_totalAttributes.GetStat(StatType.ShieldAdrenaline).Value;

        // Only a positive ShieldAdrenaline total is stored and added to FireRate.
        if (bonusFireRate > 0)
        {
            _bonusFireRate = bonusFireRate;
            _player.AddStatBonus(StatType.FireRate, _bonusFireRate, -1);
        }

        // PlayerShieldsUI subscribes here through g_shield; its first update shows the HUD and
        // starts the countdown.
        if (ShieldHealthUpdate != null)
        {
            ShieldHealthUpdate(_health);
        }
    }

    public void CloseShields()
    {
        if (_hasShield)
        {
            // Plays the closing animation instead of breaking the shield. It raises ShieldClose
            // but neither ShieldBreak nor ShieldHealthUpdate.
            _shields.CloseShields();
            _hasShield = false;

            if (_bonusFireRate > 0)
            {
                _player.AddStatBonus(StatType.FireRate, -_bonusFireRate, -1);
                _bonusFireRate = 0;
            }
            if (ShieldClose != null)
            {
                ShieldClose();
            }
        }
    }

    public void HitShield()
    {
        if (_hasShield)
        {
            // Each hit breaks the visible shield object, and a fresh instance replaces it if
            // layers remain. Example with _health 3: hit to 2 with a new shield, hit to 1 with a
            // new shield, hit to 0, at which point the bonus is removed, ShieldBreak is raised and
            // then ShieldHealthUpdate(0) is sent.
            _shields.BreakShields();
            _health--;
            if (_health > 0)
            {
                _shields = GetShield();
                _shields.PlayAnims(transform);
            }
            else
            {
                _hasShield = false;

                if (_bonusFireRate > 0)
                {
                    _player.AddStatBonus(StatType.FireRate, -_bonusFireRate, -1);
                    _bonusFireRate = 0;
                }

                if (ShieldBreak != null)
                {
                    ShieldBreak();
                }
            }

            // Sent on every hit, including the last one with 0, which PlayerShieldsUI treats as a
            // close.
            if (ShieldHealthUpdate != null)
            {
                ShieldHealthUpdate(_health);
            }
        }
    }

    private void Flicker()
    {
        // Passing _flickered inverts the current visibility, because EnableRenderers stores the
        // opposite of what it applied.
        EnableRenderers(_flickered);
        _tdFlickerEffect.StartDelay(FLICKER_SPEED);
    }

    private void StopFlicker()
    {
        // The guard makes a second timer end, or a call after a pause, do nothing.
        if (_isFlickering)
        {
            _isFlickering = false;
            EnableRenderers(true);
            _tdFlickerEffect.StopDelay();
        }
    }

    private void EnableRenderers(bool enable)
    {
        for (int i = 0; i < _renderers.Length; i++)
        {
            _renderers[i].enabled = enable;
        }
        // true means the renderers are now hidden; Flicker reads this to choose the next state.
        _flickered = !enable;
    }

    private PlayerShields GetShield()
    {
        // The caller then attaches the new instance to the player through PlayAnims.
        if (_fireShield)
        {
            return GameObjectFactory.GetObjectInstance(_fireShields.gameObject).GetComponent<PlayerShields>();
        }
        return GameObjectFactory.GetObjectInstance(_normalShields.gameObject).GetComponent<PlayerShields>();
    }

    public bool IsFlickering
    {
        get { return _isFlickering; }
    }

    public bool HasShield
    {
        get { return _hasShield; }
    }
}
