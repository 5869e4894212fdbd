#region Header
/**
 * MenuDragons.cs
 *   starting dragon selection
 *   uses MenuDragonsBtn and such for it
 */
#endregion
#region Namespaces
using UnityEngine;
#endregion

/// <summary>
/// Starting-dragon picker; only an unlocked dragon is saved as the starting one, a locked selection
/// just shows "Locked".
/// </summary>
public class MenuDragons : MonoBehaviour
{
    #region Variables
    #region Public
    
    //buttons for when dragon is unlocked or not
    //or lock menu
    public Button _btnDisable;
    public UIWidget _btnNotAvailable;
    public UILabel _name;
    public UISprite _bkgSprite;
    #endregion
    #region Private

    //the dragon menu
    private MenuDragonsBtn[] _dragonBtns;

    //which dragon is selected
    private int _selection;
    #endregion
    #endregion

    #region Interface
    /*
     * awake
     *   populate the buttons
     */
    void Awake()
    {
        _dragonBtns = gameObject.GetComponentsInChildren<MenuDragonsBtn>();
        for (int i = 0; i < _dragonBtns.Length; i++)
        {
            _dragonBtns[i].BtnPress += OnBtnPress;
            _dragonBtns[i].Select(false);
        }
    }

    /*
     * on destroy
     */
    private void OnDestroy()
    {
        for (int i = 0; i < _dragonBtns.Length; i++)
        {
            _dragonBtns[i].BtnPress -= OnBtnPress;
        }
    }
    /*
     * on enable
     *   get the currently selected dragon
     */
    void OnEnable()
    {
        //deselect previous dragon, if one was selected
        if (_selection < _dragonBtns.Length)
            _dragonBtns[_selection].Select(false);
        
        //reselect dragon
        _selection = UserData.StartingDragon;
        // A saved index beyond the buttons leaves nothing selected.
        if (_selection < _dragonBtns.Length)
        {
            _dragonBtns[_selection].Select(true);
            SelectDragon();
        }
    }
    #endregion

    #region Private

    /*
     * if btn pressed, deselect btn and reselect new btn
     */
    void OnBtnPress(int dragonNum)
    {
        // Reselecting the current dragon is ignored; the new button has already started its own
        // highlight.
        if (dragonNum != _selection)
        {
            if (_selection < _dragonBtns.Length)
                _dragonBtns[_selection].Select(false);
            _selection = dragonNum;
            SelectDragon();
        }
    }

    /*
     * sets buttons, text, sprite
     *   either set button for going to main, or not available
     */
    void SelectDragon()
    {
        if (UserData.CheckDragonUnlocked(_selection))
        {
            NGUITools.SetActive(_btnDisable.gameObject, true);
            NGUITools.SetActive(_btnNotAvailable.gameObject, false);
            _name.text = UserData.FamiliarHolder.Familiars[_selection].Display.Name;
            
            //edit starting dragon for user data
            UserData.StartingDragon = _selection;
        }
        else
        {
            NGUITools.SetActive(_btnDisable.gameObject, false);
            NGUITools.SetActive(_btnNotAvailable.gameObject, true);
            _name.text = "Locked";
        }

        //set the color
        Color c = UserData.FamiliarHolder.Familiars[_selection].DisplayLocked.Col;
        MidevikValues.ApplyTextColor(_name, c);
        MidevikValues.ApplyBkgColor(_bkgSprite, c, _bkgSprite.alpha);
    }
    #endregion
}
