#region Header
/**
 * ConfirmBox.cs
 *   Quick confirm/cancel buttons to be used anywhere
 *   static function to call to use the box
 */
#endregion
#region Namespaces
using UnityEngine;
using System;
#endregion

/// <summary>
/// Singleton dialog loaded from the "ConfirmBox" resource on first Open and kept across scenes;
/// only one request is live at a time, a new Open cancels the previous one.
/// </summary>
public class ConfirmBox : MonoBehaviour
{
    #region Variables
    #region Public

    //actions for confirm and cancel
    public Action OnClickConfirm;
    public Action OnClickCancel;

    //buttons
    public Button _confirm;
    public Button[] _btnsCancel;

    //text
    public UILabel _title;

    //parent
    public Transform _positioner;

    //sprites
    public UISprite _shadeSprite;
    #endregion

    #region Private

    //all widgets
    UIWidget[] _widgets;

    //singleton and start position
    private static ConfirmBox _instance;
    private Vector3 _initPos;

    //whether already opened
    //used to make sure only one box will be opened at a time
    private static bool _isOpen;

    //how much to shade the background by
    private static float _startAlphaShade = 0;
    #endregion
    #endregion

    #region Interface
    /*
     * awake
     */
    private void Awake()
    {
        //positioning
        _initPos = _positioner.localPosition;

        //button setup
        _confirm.OnButtonClick += OnConfirmClick;
        SetCancelButtonsClick(OnCancelClick);
        _widgets = GetComponentsInChildren<UIWidget>();
    }

    /*
     * on destroy
     */
    private void OnDestroy()
    {
        //turn off actions
        _confirm.OnButtonClick -= OnConfirmClick;
        SetCancelButtonsClick(null);
    }
    #endregion

    #region Public

    /*
     * open the box
     *   some functions to open it based on which variables are used
     */
    public static void Open(Action aConfirm, string text) { Open(aConfirm, text, Vector3.zero, null); }
    public static void Open(Action aConfirm, string text, Vector3 localPos)    { Open(aConfirm, text, localPos, null); }
    public static void Open(Action aConfirm, string text, Action aCancel) { Open(aConfirm, text, Vector3.zero, aCancel); }
    public static void Open(Action aConfirm, string text, bool useShade) { Open(aConfirm, text, Vector3.zero, null, useShade); }
    public static void Open(Action aConfirm, string text, Vector3 localPos, Action aCancel, bool useShade = false)
    {
        //if doesn't exist, instantiate
        if (_instance == null)
        {
            // Created lazily so scenes need not contain the box; the prefab's own shade alpha is
            // remembered as the value to restore when shading is requested.
            _instance = ((GameObject)Instantiate(Resources.Load("ConfirmBox"))).GetComponent<ConfirmBox>();
            _startAlphaShade = _instance._shadeSprite.alpha;

            //keep it after scene switch
            DontDestroyOnLoad(_instance.gameObject);
        }

        //if already open, have to auto cancel it
        if (_isOpen)
            _instance.OnCancelClick();

        //set whether to use shade;
        _instance._shadeSprite.alpha = useShade ? _startAlphaShade : 0;

        //reposition
        _instance._positioner.localPosition = _instance._initPos + localPos;

        //set text
        _instance._title.text = text;

        //update the widgets
        for (int i = 0; i < _instance._widgets.Length; i++)
        {
            // Anchors are reset and recomputed after moving the positioner so anchored widgets
            // follow the new offset and new text.
            _instance._widgets[i].ResetAnchors();
            _instance._widgets[i].UpdateAnchors();
        }

        //actions
        _instance.OnClickConfirm = aConfirm;
        // A null cancel action is allowed; closing then only hides the box.
        _instance.OnClickCancel  = aCancel;

        //show gameobject, set active
        NGUITools.SetActive(_instance.gameObject, true);

        //mark as open
        _isOpen = true;
    }

    /*
     * setting up confirm/cancel buttons
     *   to respond to press/click, call Actions when done
     */
    private void SetCancelButtonsPress(Action<bool> action)
    {
        // Assigns rather than adds, so every cancel button holds exactly one handler; passing null
        // clears them all.
        for (int i = 0; i < _btnsCancel.Length; i++)
            _btnsCancel[i].OnButtonPress = action;
    }
    private void SetCancelButtonsClick(Action action)
    {
        for (int i = 0; i < _btnsCancel.Length; i++)
            _btnsCancel[i].OnButtonClick = action;
    }
    #endregion

    #region Private

    /*
     * confirm and cancel actions
     *   close down ui, call appropriate action
     */
    private void OnConfirmPress(bool press)
    {
        if (press)
            OnConfirmClick();
    }
    private void OnConfirmClick()
    {
        // Cleared, hidden and marked closed before the call, so a repeated click cannot fire the
        // same confirm twice and a callback that calls Open again keeps its new box.
        Action confirm = OnClickConfirm;
        OnClickConfirm = null;
        NGUITools.SetActive(gameObject, false);
        _isOpen = false;

        if (confirm != null)
            confirm();
    }
    private void OnCancelPress(bool press)
    {
        if (press)
            OnCancelClick();
    }
    private void OnCancelClick()
    {
        // Same ordering as confirm: clear, hide and clear the open flag, then the callback.
        Action cancel = OnClickCancel;
        OnClickCancel = null;
        NGUITools.SetActive(gameObject, false);
        _isOpen = false;

        if (cancel != null)
            cancel();
    }
    #endregion

    #region Properties

    /*
     * whether the box is already open
     *   generally used so it doesn't block locked buttons next to it / make those unclickable
     */
    public static bool IsOpen { get { return _isOpen; } }
    #endregion
}
