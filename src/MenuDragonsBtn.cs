#region Header
/**
 * MenuDragonsBtn.cs
 *   how the buttons in the menu dragons works
 */
#endregion
#region Namespaces
using UnityEngine;
#endregion

/// <summary>
/// One entry of the dragon picker; _dragonNumber indexes the familiar list and is sent on press.
/// </summary>
public class MenuDragonsBtn : MonoBehaviour
{
    #region Variables
    #region Public
    
    //button
    public Button _btn;

    //dragon number
    public int _dragonNumber;

    //info
    public UILabel _highscoreDragon;
    public UISprite _gradient;
    public UISpellDisplay _display;

    //background
    public UISprite _bkg;
    public FlickerSprite _highlight;
    #endregion
    #region Private

    //the spell to use for display
    private UISpell _uiObj;
    private UISpell _uiObjLocked;
    #endregion
    #endregion
    #region Events

    //the summary for this dragon button has been pressed
    public event System.Action<int> BtnPress;
    #endregion

    #region Interface
    /*
     * awake
     */
    void Awake()
    {
        //gets ui display for this dragon
        PlayerFamiliar f = UserData.FamiliarHolder.Familiars[_dragonNumber];
        _uiObj = f.Display;
        _uiObjLocked = f.DisplayLocked;

        //pool the display object
        GameObjectFactory.InitPooledObjectsPersist(_uiObj.gameObject, 1);

        //hook to btn
        _btn.OnButtonPress += OnBtnPress;

        //highscore and panel display
        MidevikValues.ApplyTextColor(_highscoreDragon, _uiObj.Col);
        _gradient.color = new Color(_uiObj.Col.r, _uiObj.Col.g, _uiObj.Col.b, _gradient.color.a);
    }

    /*
     * on destroy
     */
    void OnDestroy()
    {
        _btn.OnButtonPress -= OnBtnPress;
    }

    /*
     * on enable
     *   repost the image (if it has not been unlocked)
     */
    void OnEnable()
    {
        // Refreshed on every enable so unlocks and best wave counts made since the last visit show
        // up.
        UISpell disp;
        if (UserData.CheckDragonUnlocked(_dragonNumber))
            disp = _uiObj;
        else
            disp = _uiObjLocked;

        //update the ui object display and set it up
        _display.UpdateSpell(disp, gameObject.layer);

        if (_bkg != null)
            _bkg.color = disp.Col;

        //highscore display
        _highscoreDragon.text = UserData.GetDragonStat(GameStatType.Waves, _dragonNumber).ToString();
    }

    /*
     * on disable
     *   hide the object
     */
    void OnDisable()
    {
        // Skipped while quitting, when the display objects may already be torn down.
        if (!UserData.IsQuitting)
            _display.HideSpell();
    }
    #endregion

    #region Public

    /*
     * select/deselect button
     *   forces press, or deselect
     */
    public void Select(bool select)
    {
        // Selecting simulates a press, which also raises BtnPress; deselecting only stops the
        // highlight.
        if (select)
            OnBtnPress(true);
        else
            _highlight.StopFlicker();
    }
    #endregion

    #region Private

    /*
     * button has been pressed
     */
    void OnBtnPress(bool press)
    {
        if (press)
        {
            _highlight.StartFlicker(true, 0.75f);
            if(BtnPress != null)
                BtnPress(_dragonNumber);
        }
    }
    #endregion
}
