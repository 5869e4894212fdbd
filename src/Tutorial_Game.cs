/*
 * Holds the current tutorial step and advances it. Step requests from drops, shooting targets and
 * unpause buttons all arrive at OnTutorialStep(step, delay). That method stores and saves the
 * step, then starts a fixed 2.33-second player timer. When the timer fires, the step is announced
 * to listeners, and two of the steps also start a level fade.
 */
using UnityEngine;

public class Tutorial_Game : MonoBehaviour 
{
    public TutorialStep _step = TutorialStep.Start_1;

    TimeDelayPlayer _td;

    public const float STEP_DELAY = 2.33f;

    

    public static event System.Action<TutorialStep> TutorialStepChanged;
	
	void Awake () {
        _td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(OnTutorialStep, gameObject);
        TutorialDrop.OnTutorialStep += OnTutorialStep;
        Tutorial_Shoot.OnTutorialStep += OnTutorialStep;
        TutorialStepOnUnpause.OnTutorialStep += OnTutorialStep;
	}

    void OnDestroy()
    {
        TutorialDrop.OnTutorialStep -= OnTutorialStep;
        Tutorial_Shoot.OnTutorialStep -= OnTutorialStep;
        TutorialStepOnUnpause.OnTutorialStep -= OnTutorialStep;
    }

    void Start()
    {
        // The starting step is saved and announced through the same path as any other request.
        OnTutorialStep(_step, 0f);
    }

    void OnTutorialStep(TutorialStep step, float extraDelay)
    {
        _step = step;
        // extraDelay is not used; every step waits STEP_DELAY before it is announced.
        _td.StartDelay(STEP_DELAY);
        UserData.SetPlayerDataInt(DataInt.Tutorial, (int)_step, true);
    }

    void OnTutorialStep()
    {
        switch(_step)
        {
            // Reaching this step loads the second tutorial level, and Complete loads the main
            // game; other steps are only announced.
            case TutorialStep.Tut_Pause_3:
                Messenger<Levels>.Broadcast(Messages.LEVEL_FADE_START, Levels.Tutorial_2);
                break;
            case TutorialStep.Complete:
                Messenger<Levels>.Broadcast(Messages.LEVEL_FADE_START, Levels.Game);
                break;
        }

        if(TutorialStepChanged != null)
        {
            TutorialStepChanged(_step);
        }
    }
}
