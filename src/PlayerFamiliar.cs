/*
 * Links a familiar's gun to a player: while the familiar is enabled it subscribes to the player's
 * shoot, power-shot and disposal events, and it unsubscribes when disabled or before switching
 * players. Shooting state passes straight into the gun, and if the player is already shooting when
 * the familiar subscribes, the gun starts at once. OnPlayerSet listeners are told each time a
 * subscription to a non-null player is made.
 */
using UnityEngine;
using System;

public class PlayerFamiliar : MonoBehaviour {
    public PlayerBehaviour _player;
    public Gun_Abstract _gun;
    public PlayerSpell _chargedShot;
    public UISpell _display;
    public UISpell _displayLocked;

    public FollowSpringy _follow;
    public Vector3 _powerShotForce;
    public float _powerShotReturn = 1f;

    public bool _isMainDragon = true;

    public event Action<PlayerBehaviour> OnPlayerSet;

    private void OnEnable() {
        SetPlayer();
    }
    private void OnDisable() {
        RemovePlayer();
    }

    public void SetFamiliarPlayer(PlayerBehaviour player) {
        // Unsubscribing from the old player first keeps a switch from leaving duplicate handlers
        // on either player.
        RemovePlayer();

        _player = player;
        // A disabled familiar subscribes in OnEnable instead.
        if (isActiveAndEnabled) {
            SetPlayer();
        }

        if (_isMainDragon) {
            _gun.SetFireInstant = true;
        }
    }

    private void SetPlayer() {
        if (_player != null) {

            _player.GetComponent<PlayerController>().OnShoot += OnPlayerShoot;
            // Power-shot recoil needs a spring follower, so this event is wired only when _follow
            // is set; RemovePlayer mirrors the same check.
            if (_follow != null) {
                _player.OnPowerShot += OnPowerShot;
            }
            _player.OnObjectDisposed += OnDisposed;

            if (_player.IsShooting) {
                OnPlayerShoot(true);
            }

            if (OnPlayerSet != null) {
                OnPlayerSet(_player);
            }
        }
    }
    private void RemovePlayer() {
        if (_player != null) {

            _player.GetComponent<PlayerController>().OnShoot -= OnPlayerShoot;
            if (_follow != null) {
                _player.OnPowerShot -= OnPowerShot;
            }
            _player.OnObjectDisposed -= OnDisposed;
        }
    }

    private void OnDisposed() {
        // A disposed player stops the gun, just as if shooting had been released.
        OnPlayerShoot(false);
    }

    private void OnPowerShot() {
        _follow.AddForce(_powerShotForce, _powerShotReturn);
    }
    private void OnPlayerShoot(bool shoot) {
        _gun.Shoot(shoot);
    }

    public PlayerSpell Spell { get { return _chargedShot; } }
    public Gun_Abstract Gun { get { return _gun; } }
    public UISpell Display { get { return _display; } }
    public UISpell DisplayLocked { get { return _displayLocked; } }
}
