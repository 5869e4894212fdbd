/*
 * Reports its configured tutorial step, with no extra delay, when its drop is picked up;
 * Tutorial_Game listens to this static event to advance the tutorial.
 */
using UnityEngine;

public class TutorialDrop : MonoBehaviour 
{
    public Drop _drop;
    public TutorialStep _step;

    public static event System.Action <TutorialStep, float> OnTutorialStep;

	// Use this for initialization
	void Awake () {
        _drop.OnItemPickedUp += OnPickedUp;
	}

    void OnDestroy()
    {
        _drop.OnItemPickedUp -= OnPickedUp;
    }

    void OnPickedUp(PlayerBehaviour player)
    {
        if(OnTutorialStep != null)
        {
            OnTutorialStep(_step, 0f);
        }
    }
	
	
}
