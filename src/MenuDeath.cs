#region Header
/**
 * MenuDeath.cs
 *   Holds the button events for when player is dead
 */
#endregion
#region Namespaces
using UnityEngine;
#endregion

public class MenuDeath : MonoBehaviour
{
    #region Variables
    #region Public

    //buttons
    public Button _restart;
    public Button _quit;
    public Button _btnSkillMenu;

    //animation for it
    public Animation _anim;

    //sound
    public SoundCommon _sound = SoundCommon.MenuButtonConfirm;
    #endregion
    #endregion

    #region Interface
    /*
     * awake
     */
    void Awake()
    {
        // Show runs on each PLAYER_DEATH broadcast, reactivating the hidden menu and playing its
        // drop animation.
        Messenger.AddListener(Messages.PLAYER_DEATH, Show);

        //mini menu
        MenuSkill.AddMiniMenuListener(MiniMenu.SkillMenu,  OnShowSkillMenu);
        // The skill and dragon mini menus share one handler, so closing either one drops this menu
        // back into view.
        MenuSkill.AddMiniMenuListener(MiniMenu.DragonMenu, OnShowSkillMenu);

        // Plain assignment replaces any handler already on these buttons rather than adding to
        // them.
        _restart.OnButtonClick = GoToDragonMenu;
        _quit.OnButtonClick = Quit;
        _btnSkillMenu.OnButtonClick = GoToSkillMenu;
    }

    /*
     * on destroy
     */
    private void OnDestroy()
    {
        Messenger.RemoveListener(Messages.PLAYER_DEATH, Show);
        MenuSkill.RemoveMiniMenuListener(MiniMenu.SkillMenu, OnShowSkillMenu);
        MenuSkill.RemoveMiniMenuListener(MiniMenu.DragonMenu, OnShowSkillMenu);
    }
    void Start()
    {
        // Start runs after Awake has subscribed, so the menu starts hidden but its listeners stay
        // registered to bring it back on death.
        NGUITools.SetActive(gameObject, false);
    }
    #endregion

    #region Private
    void OnShowSkillMenu(bool open)
    {
        if (!open)
            BackFromSkillMenu();
    }
    void Show()
    {
        NGUITools.SetActive(gameObject, true);
        _anim.Play("MenuDrop");
    }
    void BackFromSkillMenu()
    {
        _anim.Play("MenuDrop");
    }
    void GoToSkillMenu()
    {
        SoundFactory.PlayCommonSound(_sound);
        // The menu climbs out of view before the mini menu opens, and OnShowSkillMenu brings it
        // back when that menu closes.
        _anim.Play("MenuClimbUp");

        MenuSkill.OpenMiniMenu(MiniMenu.SkillMenu, true);
    }
    void GoToDragonMenu()
    {
        SoundFactory.PlayCommonSound(_sound);
        _anim.Play("MenuClimbUp");

        MenuSkill.OpenMiniMenu(MiniMenu.DragonMenu, true);
    }
    void Quit()
    {
        SoundFactory.PlayCommonSound(_sound);
        Messenger<Levels>.Broadcast(Messages.LEVEL_FADE_START, Levels.Menu);
    }
    #endregion
}
