/*
 * Opens a mini menu on click. When _offerTutorial is set and a created player has not finished the
 * tutorial, it offers the tutorial first. On the first playthrough, read from the FirstPT
 * preference, the tutorial starts without asking and the preference is set to 1. Otherwise a
 * confirm box either starts the tutorial, or marks it complete and opens the menu.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class MiniMenuOpenButton : MonoBehaviour
{
	public MiniMenu _miniMenu = MiniMenu.DragonMenu;
    public bool _offerTutorial;

    bool _firstPlaythrough;

	void Awake ()
	{
		GetComponent<Button>().OnButtonClick += OnBtnClick;

        // FirstPT is read once here; later clicks rely on the cached flag.
        if (_offerTutorial)
        {
            _firstPlaythrough = PlayerPrefs.GetInt("FirstPT", 0) == 0;
        }
	}
	
	void OnDestroy()
	{
		GetComponent<Button>().OnButtonClick -= OnBtnClick;
	}
	
	private void OnBtnClick()
	{
        if (_offerTutorial && 
            UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Tutorial) != (int)TutorialStep.Complete && 
            UserData.IsPlayerCreated)
        {
            if (_firstPlaythrough)
            {
                PlayerPrefs.SetInt("FirstPT", 1);
                _firstPlaythrough = false;
                ConfirmTutorial();
            }
            else
            {
                ConfirmBox.Open(ConfirmTutorial, "Play tutorial?", CancelTutorial);
            }
        }
        else
        {
		    MenuSkill.OpenMiniMenu(_miniMenu, true);
        }
	}

	void OnBtnPress(bool press)
	{
		if (press)
			OnBtnClick();
	}

    private static void ConfirmTutorial()
    {
        Levels level;

        // Players stopped at the pause, shoot or spell steps resume in Tutorial_2; any other step
        // starts Tutorial_1.
        switch ((TutorialStep)UserData.GetPlayerDataInt(
            UserData.PlayerSelected, DataInt.Tutorial))
        {
            case TutorialStep.Tut_Pause_3:
                level = Levels.Tutorial_2;
                break;

            case TutorialStep.Tut_Shoot_4:
                level = Levels.Tutorial_2;
                break;

            case TutorialStep.Tut_Spell_5:
                level = Levels.Tutorial_2;
                break;

            default:
                level = Levels.Tutorial_1;
                break;
        }

        Messenger<Levels>.Broadcast(Messages.LEVEL_FADE_START, level);
    }

    private void CancelTutorial()
    {
        UserData.SetPlayerDataInt(DataInt.Tutorial, (int)TutorialStep.Complete, true);
        MenuSkill.OpenMiniMenu(_miniMenu, true);
    } 	
}
