/*
 * Each frame copies the x and y Euler angles of _targetFollowRotation onto this object; the
 * Vector2 cast sets z to zero. Pausing disables the component, and resuming restores its earlier
 * enabled state.
 */
using UnityEngine;

public class ParentFollowRotation : MonoBehaviour
{
    public Transform _targetFollowRotation;

    private Transform transform;
    private bool _savePause = true;

    void Awake()
    {
        transform = base.transform;
        GameDelta.OnPaused += OnGamePaused;
    }

    void OnDestroy()
    {
        GameDelta.OnPaused -= OnGamePaused;
    }

    void Update ()
	{
        transform.rotation = Quaternion.Euler((Vector2)_targetFollowRotation.eulerAngles);
	}

    void OnGamePaused(bool pause)
    {
        if (pause)
        {
            _savePause = enabled;
            enabled = false;
        }
        else
            enabled = _savePause;
    }
}
