#region Header
/**
 * MenuPause.cs
 *   Holds the button events for when player is paused
 */
#endregion
#region Namespaces
using UnityEngine;
#endregion

/// <summary>
/// Pause menu shown while paused; after player death it no longer follows pause changes.
/// </summary>
public class MenuPause : MonoBehaviour
{
    #region Variables
    #region Public-Inspector

    //the four buttons
    public Button _continue;
    public Button _quit;
    public Button _restart;
    public Button _settings;

    //sound
    public SoundCommon _sound;
    #endregion
    #region Private

    //has the player died yet?
    //if the player's gone, cannot unpause/etc
    bool _playerDead;
    #endregion
    #endregion

    #region Interface
    /*
     * awake
     *   subscribe to events
     *   set up buttons
     */
    void Awake()
    {
        //event
        if (_continue != null)
            _continue.OnButtonClick = Continue;
        if (_quit != null)
            _quit.OnButtonClick = Quit;
        if (_restart != null)
            _restart.OnButtonClick = Restart;
        if (_settings != null)
            _settings.OnButtonClick = Settings;

        // Matches the current pause state right away, before any pause event arrives.
        OnGamePaused(GameDelta.g_isPaused);
        Messenger.AddListener(Messages.PLAYER_DEATH, OnPlayerDeath);
        GameDelta.OnPaused += OnGamePaused;
    }

    /*
     * on destroy
     *   unsubscribe
     */
    void OnDestroy()
    {
        Messenger.RemoveListener(Messages.PLAYER_DEATH, OnPlayerDeath);
        GameDelta.OnPaused -= OnGamePaused;
    }
    #endregion

    #region Private

    /*
     * call back from player death
     *   player cannot restart/quit game
     */
    void OnPlayerDeath()
    {
        //if is paused, need to unpause, before the flag so the unpause still hides the menu
        if (GameDelta.g_isPaused)
            GameDelta.Pause(false);

        _playerDead = true;
    }
    /*
     * on game paused
     */
    void OnGamePaused(bool pause)
    {
        if (!_playerDead)
            NGUITools.SetActive(gameObject, pause);
    }
    
    /*
     * continue button pressed
     *   inform game that game can continue
     *   hide ui
     */
    void Continue()
    {
        SoundFactory.PlayCommonSound(_sound);
        GameDelta.Pause(false);
    }

    /*
     * quit button pressed
     *   open confirm box with quit/cancel
     *     quit: close ui and go to menu
     *     cancel: reopen ui
     */
    void Quit()
    {
        SoundFactory.PlayCommonSound(_sound);
        // Menu hides behind the confirm box; cancel shows it again, confirm leaves for the main
        // menu.
        NGUITools.SetActive(gameObject, false);
        ConfirmBox.Open(()=>
        {
            Messenger<Levels>.Broadcast(Messages.LEVEL_FADE_START, Levels.Menu);
        },
        "Quit?",
        transform.localPosition + Vector3.up*385,
        ()=>
        {
            NGUITools.SetActive(gameObject, true);
        });
    }

    /*
     * restart button pressed
     */
    void Restart()
    {
        SoundFactory.PlayCommonSound(_sound);
        MenuSkill.OpenMiniMenu(MiniMenu.DragonMenu, true);
    }

    /*
     * settings button pressed
     */
    void Settings()
    {
        SoundFactory.PlayCommonSound(_sound);
        MenuSkill.OpenMiniMenu(MiniMenu.OptionsMenu, true);
    }
    #endregion
}
