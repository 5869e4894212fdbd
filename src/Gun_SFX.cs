/*
 * Plays sounds each time the sibling gun raises OnShotFired: either one random clip from the list
 * or every clip, once per volley whatever the bullet count.
 */
using UnityEngine;

public class Gun_SFX : MonoBehaviour {

    public enum PlayMode
    {
        Random,
        All
    }

    public AudioClipMidevik[]     _audio;
    public PlayMode             _playMode;

    void Awake()
    {
        switch (_playMode)
        {
            case PlayMode.Random:
                GetComponent<Gun_Abstract>().OnShotFired += PlayRandom;
                break;
            case PlayMode.All:
                GetComponent<Gun_Abstract>().OnShotFired += PlayAll;
                break;
        }
    }

    void OnDestroy()
    {
        // The handler removed here is chosen by the current _playMode, so it matches the one added
        // in Awake only if the mode has not changed since then.
        switch (_playMode)
        {
            case PlayMode.Random:
                GetComponent<Gun_Abstract>().OnShotFired -= PlayRandom;
                break;
            case PlayMode.All:
                GetComponent<Gun_Abstract>().OnShotFired -= PlayAll;
                break;
        }
    }

    private void PlayRandom(int shots)
    {
        // The integer Random.Range excludes its upper bound, so any index in the array can be
        // picked.
        SoundManager.PlaySound(_audio[Random.Range(0, _audio.Length)]);
    }

    private void PlayAll(int shots)
    {
        for(int n = 0; n < _audio.Length; n++)
        {
            SoundManager.PlaySound(_audio[n]);
        }
    }
}
