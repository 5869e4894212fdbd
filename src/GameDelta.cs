// Controls game deltaTime

using UnityEngine;

public class GameDelta
{
    #region Events

    /// <summary>
    /// Raised by ForcePause with the new paused state.
    /// </summary>
    public static event System.Action<bool> OnPaused;

    #endregion

    #region Public Properties

    public static bool g_isPaused
    {
        get { return _isPaused; }
    }

    /// <summary>
    /// Delta time to use for player-driven motion: Time.deltaTime normally, 0 while paused.
    /// </summary>
    public static float g_playerDTime
    {
        get { return PlayerDeltaTime(); }
    }

    #endregion	
    	
    #region Class API
		
    /// <summary>
    /// Restores the normal delta-time function without touching _isPaused or raising OnPaused.
    /// </summary>
    public static void InitAllSpeeds()
    {
        PlayerDeltaTime = NormalDeltaTime;
    }

	/// <summary>
	/// Sets the state and fires OnPaused even if the state is already the same; use Pause to act
	/// only on real changes.
	/// </summary>
	public static void ForcePause(bool pause)
	{		
		if (pause) {
            _isPaused = true;
            PlayerDeltaTime = ZeroDeltaTime;
		}
		else {
            _isPaused = false;
            PlayerDeltaTime = NormalDeltaTime;
		}

        if (OnPaused != null)
            OnPaused(_isPaused);
	}
	
	public static void Pause(bool pause)
	{
        // Pause requests are ignored while a level is loading; the same holds for TogglePause,
        // which goes through here.
        if (!LoadScreen.IsLoadingLevel)
        {
            if (pause && !_isPaused)
                ForcePause(true);
            else if (!pause && _isPaused)
                ForcePause(false);
        } 
	}
	
	public static void TogglePause()
	{
        if (_isPaused)
            Pause(false);
        else
            Pause(true);
	}	
    #endregion
	
    #region Private
    static float NormalDeltaTime() { return Time.deltaTime; }
    static float ZeroDeltaTime() { return 0f; }

	#endregion
	
	#region Variables

    delegate float TimeDelayTimer();

    private static bool _isPaused = false;

    /// <summary>
    /// Swapping the function that gets called means g_playerDTime needs no check of the pause flag
    /// on each read.
    /// </summary>
    static TimeDelayTimer PlayerDeltaTime = NormalDeltaTime;
    	
	#endregion
}
