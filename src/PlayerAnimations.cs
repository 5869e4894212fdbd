/*
 * Drives the player Animator from the controller's movement, turning events, run-speed stat and
 * pause state, and switches the Animator on or off when the player object is reset or disposed.
 */
using UnityEngine;

public class PlayerAnimations : MonoBehaviour {
    static readonly int ANIM_SPEED = Animator.StringToHash ("Speed");
    static readonly int ANIM_SPEED_MULTIPLIER = Animator.StringToHash ("SpeedMultiplier");
    static readonly int ANIM_TURNING = Animator.StringToHash ("Turning");

    public Animator _anim;
    public PlayerController _controller;
    public PlayerBehaviour _behaviour;

    void Awake()
    {
        GameDelta.OnPaused += OnGamePaused;
        // Applied at once, so a player created while the game is already paused starts frozen.
        OnGamePaused(GameDelta.g_isPaused);

        StatBonus.AddStatChangeListener(StatType.RunSpeed, OnChangeRunSpeed);

        _behaviour.OnObjectReset += OnObjReset;
        _behaviour.OnObjectDisposed += OnObjDisposed;
        _controller.OnTurningEvent += OnTurn;
    }

    void OnDestroy()
    {
        GameDelta.OnPaused -= OnGamePaused;

        StatBonus.RemoveStatChangeListener(StatType.RunSpeed, OnChangeRunSpeed);

        _behaviour.OnObjectReset -= OnObjReset;
        _behaviour.OnObjectDisposed -= OnObjDisposed;
        _controller.OnTurningEvent -= OnTurn;
    }

    void LateUpdate()
    {
        // Speed is positive when the player moves toward the side the mouse is on and negative
        // when backing away, scaled by max speed. With MoveSpeed -3 and _maxSpeed 6, mouse Left
        // gives 0.5 and mouse Right gives -0.5, and zero speed gives 0.
        if ((_controller.MousePos == PlayerMousePos.Left && _controller.MoveSpeed <= 0)
          ||
            (_controller.MousePos == PlayerMousePos.Right && _controller.MoveSpeed >= 0)) {

            _anim.SetFloat(ANIM_SPEED, Mathf.Abs(_controller.MoveSpeed) / _controller._maxSpeed);
        }
        else {
            _anim.SetFloat(ANIM_SPEED, -Mathf.Abs(_controller.MoveSpeed) / _controller._maxSpeed);
        }
    }

    void OnTurn(bool turn) {
        _anim.SetBool(ANIM_TURNING, turn);
    }

    #region Speed
    void OnChangeRunSpeed(int id, int value) {
        // The handler's arguments are ignored; the multiplier always comes from the total
        // run-speed stat.
        _anim.SetFloat (ANIM_SPEED_MULTIPLIER, UserData.TotalAttributes.GetStat (StatType.RunSpeed).ValuePercent);
    }
    #endregion

    #region GamePaused
    void OnGamePaused(bool pause)
    {
        _anim.speed = pause ? 0 : 1;
        // Disabling the component also stops LateUpdate from writing speed while paused.
        enabled = !pause;
    }
    #endregion

    #region CombatListeners
    void OnObjReset() { _anim.enabled = true; }
    void OnObjDisposed() { _anim.enabled = false; }
    #endregion
}
