#region Header
/**
 * LoadLevelButton.cs
 *   requires a button script
 *   when button is pressed, loads a level
 */
#endregion
#region Namespaces
using UnityEngine;
#endregion

/// <summary>
/// Without a player name, any level other than the menu first opens the name menu instead of
/// loading.
/// </summary>
[RequireComponent(typeof(Button))]
public class LoadLevelButton : MonoBehaviour 
{
    #region Variables
    #region Public-Inspector

    //level to go to
    public Levels _levels = Levels.Game;
    #endregion
    #endregion

    #region Interface
    /*
     * awake
     *   hook onto the button
     */
    void Awake()
    {
        GetComponent<Button>().OnButtonClick += Continue;
    }

    /*
     * on destroy
     */
    void OnDestroy()
    {
        GetComponent<Button>().OnButtonClick -= Continue;
    }

    /*
     * if press on button
     */
    void OnClickBtn(bool press) { if (press) Continue(); }
    #endregion

    #region Private
    /*
     * go to level
     *   load fade out
     */
    void Continue()
    {
        if (!UserData.IsPlayerCreated && _levels != Levels.Menu)
            MenuSkill.OpenMiniMenu(MiniMenu.PlayerNameMenu, true);
        else
            Messenger<Levels>.Broadcast(Messages.LEVEL_FADE_START, _levels);
    }
    #endregion
}
