/*
 * Cross-fades two music sources over four seconds. StartFade starts the incoming source at zero
 * volume along with a timer, and Update raises the incoming volume and lowers the outgoing one by
 * the timer's progress. When the timer ends, the outgoing source stops and both volumes are set to
 * their final values. Stop cancels a running fade early.
 */
using UnityEngine;

public class SoundCrossFade : MonoBehaviour 
{
    public const float _fadeTime = 4f;
    TimeDelayPlayer _tdCrossFade;
    AudioSourceMusic _sourceFadeOut;
    AudioSourceMusic _sourceFadeIn;
    float _targetVolume;
    bool _isRunning = false;

    public bool IsRunning
    {
        get { return _isRunning; }
    }

    public float TargetVolume
    {
        set { _targetVolume = value; }
    }

    void Awake()
    {
        _tdCrossFade = TimerManager.AddTimerCallBack<TimeDelayPlayer>(OnTDFadeComplete, gameObject);
        enabled = false;
    }

    public void StartFade(AudioSourceMusic fadeIn, AudioSourceMusic fadeOut, float musicVolume, bool resetTime)
    {
        // If either source is null, the call does nothing and any running fade continues.
        if (fadeIn != null && fadeOut != null)
        {
            _sourceFadeIn = fadeIn;
            _sourceFadeOut = fadeOut;

            _sourceFadeIn.SetVolume(0);
            _sourceFadeIn.Play(resetTime);
            _targetVolume = musicVolume;
            enabled = true;
            _isRunning = true;
            _tdCrossFade.StartDelay(_fadeTime);
        }
    }

    public void Stop()
    {
        if (_isRunning)
        {
            _isRunning = false;
            enabled = false;
            _tdCrossFade.StopDelay();
            // Stop silences the outgoing source but leaves the incoming one at its partial volume.
            _sourceFadeOut.SetVolume(0);
        }
    }

    void Update()
    {
        _sourceFadeIn.SetVolume(Mathf.Lerp(0, _targetVolume, _tdCrossFade.g_percentComplete));
        _sourceFadeOut.SetVolume(Mathf.Lerp(_targetVolume, 0, _tdCrossFade.g_percentComplete));
    }

    void OnTDFadeComplete()
    {
        _isRunning = false;
        _sourceFadeOut.Stop();
        _sourceFadeIn.SetVolume(_targetVolume);
        _sourceFadeOut.SetVolume(0);
        enabled = false;
    }
}
