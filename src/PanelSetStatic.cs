/*
 * Sets the UIPanel widgets static _setStaticDelay after Start, but only once the selected player's
 * tutorial is complete. The PLAYER_PRE_DEATH message clears that flag again.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class PanelSetStatic : MonoBehaviour
{
	public float _setStaticDelay = 5f;

	TimeDelay _td;

	void Awake()
	{
		_td = TimerManager.AddTimerCallBack<TimeDelay>(OnDelayComplete, gameObject);
        Messenger.AddListener(Messages.PLAYER_PRE_DEATH, OnPlayerDeath);
	}

	void Start()
	{
        // The static delay only starts when the Tutorial value equals Complete.
        if (UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Tutorial) == (int)TutorialStep.Complete)
			_td.StartDelay(_setStaticDelay);
	}

	void OnDestroy()
	{
        Messenger.RemoveListener(Messages.PLAYER_PRE_DEATH, OnPlayerDeath);
	}

	void OnDelayComplete()
	{
		GetComponent<UIPanel>().widgetsAreStatic = true;
	}

    void OnPlayerDeath()
    {
        // Runs on every PLAYER_PRE_DEATH message, whether or not the delay has already fired.
        GetComponent<UIPanel>().widgetsAreStatic = false;
    }
}
