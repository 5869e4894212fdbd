#region Header
/**
 * EnableOnPause.cs
 *   Enables an object only when game is paused
 */
#endregion
#region Namespaces
using UnityEngine;
#endregion

/// <summary>
/// Shows its objects only while paused, hides them otherwise.
/// </summary>
public class EnableOnPause : MonoBehaviour
{
    #region Variables
    #region Public

    //objects to set
    public GameObject[] _objs;
    #endregion
    #endregion

    #region Interface
    /*
     * awake
     */
    void Awake()
    {
        // Applies the current pause state immediately so objects are correct even if created
        // mid-pause, before waiting for the next change.
        OnGamePaused(GameDelta.g_isPaused);
        GameDelta.OnPaused += OnGamePaused;
    }

    /*
     * on destroy
     */
    private void OnDestroy()
    {
        GameDelta.OnPaused -= OnGamePaused;
    }
    #endregion

    #region Private

    /*
     * on paused / unpaused
     *   disable/enable a set of gameobjects
     */
    void OnGamePaused(bool pause)
    {
        for (int i = 0; i < _objs.Length; i++)
            _objs[i].SetActive(pause);
    }
    #endregion
}
