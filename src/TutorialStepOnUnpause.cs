/*
 * Asks the tutorial to move to _nextStep when the game is unpaused, provided the saved tutorial
 * progress is at least _reqStep.
 */
using UnityEngine;

[RequireComponent(typeof(Button))]
public class TutorialStepOnUnpause : MonoBehaviour 
{
    public TutorialStep _reqStep;
    public TutorialStep _nextStep;

    public static event System.Action<TutorialStep, float> OnTutorialStep;


    /// <summary>
    /// Set in Start, so pause changes that arrive before Start are ignored.
    /// </summary>
    bool _isStarted;
	void Awake () {
        GameDelta.OnPaused += OnPausedGame;
	}

    void OnDestroy()
    {
        GameDelta.OnPaused -= OnPausedGame;
    }

    void Start()
    {
        _isStarted = true;
    }

    void OnPausedGame(bool press)
    {
        // press false means unpause; pausing itself does nothing here.
        if(_isStarted && !press)
        {
            if(UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Tutorial) >= (int)_reqStep)
            {
                if(OnTutorialStep != null)
                {
                    OnTutorialStep(_nextStep, 0f);
                }
            }
        }
    }

	
}
