/*
 * Shows the shield HUD for a player. SetPlayer subscribes to the player's shield events. The first
 * health update shows the container and starts a bar that empties over the player's
 * ShieldInvincibilityTime. A close, or a health of 0, hides the container again.
 */
using UnityEngine;

public class PlayerShieldsUI : MonoBehaviour
{
    public GameObject _container;
    public UIProgressBar _countDownBar;
    public PlayerShieldsUIShields _shieldSprite;

    private bool _active;
    private PlayerBehaviour _player;
    private TimeDelayPlayer _tdPlayer;

    private void Awake()
    {
        _tdPlayer = TimerManager.AddTimer<TimeDelayPlayer>(gameObject);
    }

    private void OnDestroy()
    {
        if (_player != null)
        {
            _player.g_shield.ShieldHealthUpdate -= OnShieldUpdate;
            _player.g_shield.ShieldClose -= OnShieldClose;
        }
    }

    private void Start()
    {
        NGUITools.SetActive(_container, false);
    }

    private void Update()
    {
        // Runs every frame, even while the HUD is hidden. At a g_percentComplete of 0.25, the bar
        // reads 0.75.
        _countDownBar.value = Mathf.Lerp(1.0f, 0.0f, _tdPlayer.g_percentComplete);
    }

    public void SetPlayer(PlayerBehaviour p)
    {
        _player = p;
        _player.g_shield.ShieldHealthUpdate += OnShieldUpdate;
        _player.g_shield.ShieldClose += OnShieldClose;
    }

    private void OnShieldUpdate(int health)
    {
        // Only the first update after a close starts the countdown; later hit updates just refresh
        // the sprites.
        if (!_active)
        {
            _countDownBar.value = 1.0f;
            _active = true;
            NGUITools.SetActive(_container, true);
            _tdPlayer.StartDelay(_player.ShieldInvincibilityTime);
        }

        // The fire look follows the player's FireShields stat, not the kind of shield actually
        // spawned.
        _shieldSprite.UpdateShields(health, _player.g_totalAttributes.GetStat(StatType.FireShields).Value > 0);

        if (health == 0)
        {
            OnShieldClose();
        }
    }

    private void OnShieldClose()
    {
        _active = false;
        NGUITools.SetActive(_container, false);
    }
}
