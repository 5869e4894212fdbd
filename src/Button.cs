/*
 * Turns input notifications into C# events: click, hover and press handlers forward to
 * OnButtonClick, OnButtonHover and OnButtonPress, and press handling records the state that
 * IsPressed exposes. Dragging out or in makes a release or press when the matching flag allows it.
 * With _listenOnPause set, a game pause reports a release and unpausing re-sends the remembered
 * state.
 */
using System;

using UnityEngine;

public class Button : MonoBehaviour
{
    // Events
    public Action<bool> OnButtonHover;
    public Action OnButtonClick;
    public Action<bool> OnButtonPress;

    // Public variables
    public bool _releaseOnDragOut = true;
    public bool _pressOnDragIn;
    public bool _listenOnPause;

    // Internal variables
    private bool _pressed;

    #region Unity


    private void Awake()
    {
        if (_listenOnPause)
        {
            GameDelta.OnPaused += OnGamePaused;
        }
    }


    private void OnDestroy()
    {
        if (_listenOnPause)
        {
            GameDelta.OnPaused -= OnGamePaused;
        }
    }


    /// <summary>
    /// Pausing tells listeners the button is up without clearing _pressed, so resuming re-sends the
    /// state held before the pause.
    /// </summary>
    private void OnGamePaused(bool pause)
    {
        if (OnButtonPress != null)
        {
            if (pause)
            {
                OnButtonPress(false);
            }
            else
            {
                OnButtonPress(_pressed);
            }
        }
    }


    private void OnClick()
    {
        if (OnButtonClick != null)
        {
            OnButtonClick();
        }
    }


    private void OnPress(bool press)
    {
        if (OnButtonPress != null)
        {
            // _pressed only changes while something listens to OnButtonPress, so with no listener
            // IsPressed keeps its last value.
            _pressed = press;
            OnButtonPress(press);
        }
    }


    private void OnHover(bool hover)
    {
        if (OnButtonHover != null)
        {
            OnButtonHover(hover);
        }
    }


    private void OnDragOut()
    {
        if (_releaseOnDragOut && _pressed && OnButtonPress != null)
        {
            _pressed = false;
            OnButtonPress(false);
        }
    }


    private void OnDragOver()
    {
        if (_pressOnDragIn && !_pressed && OnButtonPress != null)
        {
            _pressed = true;
            OnButtonPress(true);
        }
    }
    #endregion

    #region Properties

    public bool IsPressed
    {
        get
        {
            return _pressed;
        }
    }
    #endregion
}
