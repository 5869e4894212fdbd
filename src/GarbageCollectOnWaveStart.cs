/*
 * Forces a full garbage collection whenever an enemy wave starts and whenever the game is paused.
 * Subscriptions run from Awake to OnDestroy, so collection still happens while the component is
 * disabled.
 */
using UnityEngine;

public class GarbageCollectOnWaveStart : MonoBehaviour {
    
    private void Awake()
    {
        Messenger<int>.AddListener(Messages.ENEMY_WAVE_STARTED, OnWaveStart);
        GameDelta.OnPaused += OnGamePause;
    }

    private void OnDestroy()
    {
        Messenger<int>.RemoveListener(Messages.ENEMY_WAVE_STARTED, OnWaveStart);
        GameDelta.OnPaused -= OnGamePause;
    }

    private void OnGamePause(bool pause)
    {
        if (pause)
            System.GC.Collect();
    }

    void OnWaveStart(int wave)
    {
        System.GC.Collect();
    }
}
