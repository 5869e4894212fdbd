/*
 * Plays sounds for the sibling player shields. The break sound is always wired, while the spawn
 * and close sounds are wired only when their clips are set.
 */
using UnityEngine;

public class PlayerShieldAudio : MonoBehaviour {

    public AudioClipMidevik _auBreak;
    public AudioClipMidevik _auSpawn;
    public AudioClipMidevik _auDown;

    void Awake()
    {
        GetComponent<PlayerShields>().OnShieldBreak += OnShieldBreak;
        // OnDestroy repeats the same clip checks, so each removal matches an earlier subscription.
        if (_auSpawn._clip != null)
        {
            GetComponent<PlayerShields>().OnShieldActivate += OnShieldActivate;
        }
        if (_auDown._clip != null)
        {
            GetComponent<PlayerShields>().OnShieldClose += OnShieldClose;
        }
    }

    void OnDestroy()
    {
        GetComponent<PlayerShields>().OnShieldBreak -= OnShieldBreak;
        if (_auSpawn._clip != null)
        {
            GetComponent<PlayerShields>().OnShieldActivate -= OnShieldActivate;
        }
        if (_auDown._clip != null)
        {
            GetComponent<PlayerShields>().OnShieldClose -= OnShieldClose;
        }
    }

    void OnShieldBreak()
    {
        SoundManager.PlaySound(_auBreak);
    }

    void OnShieldActivate()
    {
        SoundManager.PlaySound(_auSpawn);
    }

    void OnShieldClose()
    {
        SoundManager.PlaySound(_auDown);
    }
}
