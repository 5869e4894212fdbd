/*
 * Drives the familiar's animator from its gun and spell events: the first shot of a firing run
 * triggers OnFirstBullet and later shots trigger OnFireBullet, a created spell counts as one shot,
 * and pausing freezes the animator speed. Subscriptions last from Awake to OnDestroy, so they stay
 * in place while the object is disabled.
 */
using UnityEngine;

public class PlayerFamiliarAnimation : MonoBehaviour {
    public Animator _anim;
    public PlayerFamiliar _familiar;

    private bool _firstBullet;

    private static readonly int ANIM_FireBullet = Animator.StringToHash("OnFireBullet");
    private static readonly int ANIM_FirstBullet = Animator.StringToHash("OnFirstBullet");
    private static readonly int ANIM_Fly = Animator.StringToHash("FlyingUp");

    private void Awake() {
        GameDelta.OnPaused += OnGamePaused;
        _familiar.Gun.OnShotFired += OnShoot;
        _familiar.Gun.OnGunFiring += OnGunFiring;
        if (_familiar.Spell != null) {
            _familiar.Spell.OnSpellCreated += OnSpellCreated;
        }
    }
    private void OnDestroy() {
        GameDelta.OnPaused -= OnGamePaused;
        _familiar.Gun.OnShotFired -= OnShoot;
        _familiar.Gun.OnGunFiring -= OnGunFiring;
        if (_familiar.Spell != null) {
            _familiar.Spell.OnSpellCreated -= OnSpellCreated;
        }
    }

    private void OnEnable() {
        _anim.SetBool(ANIM_Fly, true);
    }

    private void OnGamePaused(bool paused) {
        // Inactive objects are skipped, so a familiar that is inactive when a pause changes keeps
        // its old animator speed.
        if (this.gameObject.activeSelf) {
            _anim.speed = paused ? 0 : 1;
        }
    }

    private void OnGunFiring(bool shooting) {
        // A new firing run counts as the first bullet only when the gun's TDRunning is false.
        if (shooting && !_familiar.Gun.TDRunning) {
            _firstBullet = true;
        }
    }

    private void OnSpellCreated(Spell spell, StatBonus bonus) {
        OnShoot(1);
    }

    private void OnShoot(int shots) {
        if (!_firstBullet) {
            _anim.SetTrigger(ANIM_FireBullet);
        }
        else {
            _anim.SetTrigger(ANIM_FirstBullet);
            _firstBullet = false;
        }
    }
}
