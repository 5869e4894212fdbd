/*
 * Freezes the object's default clip while the game is paused by setting its speed to 0, and
 * restores the saved speed when the game resumes. OnEnable also reapplies the saved speed.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class AnimationPause : MonoBehaviour
{
    AnimationState _state;
    float _pauseSpeed;
    float _initSpeed;


    void Awake()
    {
        _state						= GetComponent<Animation>()[GetComponent<Animation>().clip.name];
        // _pauseSpeed is the speed to restore. It starts as the clip's speed in Awake and is
        // overwritten at each pause.
        _pauseSpeed					= _state.speed;
        GameDelta.OnPaused			+= OnGamePaused;
    }

    void OnDestroy()
    {
        GameDelta.OnPaused			-= OnGamePaused;
    }

    void OnEnable()
    {
        _state.speed				= _pauseSpeed;
    }

    void OnGamePaused(bool pause)
    {
        // Objects that are inactive when the pause event fires are skipped, so their saved speed
        // keeps its previous value.
        if (gameObject.activeSelf)
        {
            if (pause)
            {
                _pauseSpeed			= _state.speed;
                _state.speed		= 0f;
            }
            else
                _state.speed		= _pauseSpeed;
        }
    }
}
