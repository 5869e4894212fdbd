/*
 * Wraps one AudioSource on a parent object and reports to a callback when playback ends. PlaySound
 * arms a timer for the clip length plus AUDIO_LEN_BUFFER. When the timer calls AudioFinished, it
 * re-arms while the source still plays; otherwise it disables the source and passes this wrapper
 * to the callback.
 */
using System;
using UnityEngine;

public class AudioSourceMidevik
{
    #region Constants
    /// <summary>
    /// Seconds added to the clip length, and also the recheck interval while the source keeps
    /// playing.
    /// </summary>
    private const float AUDIO_LEN_BUFFER = 1f;
    #endregion

    #region Privates
    private Action<AudioSourceMidevik> OnAudioEnd;
    private AudioSource _source;
    private TimeDelay _tDelay;
    #endregion
    //************PUBLICS***************\\

    #region Constructors
    public AudioSourceMidevik(GameObject parent, Action<AudioSourceMidevik> audioFinishCallback)
    {
        OnAudioEnd = audioFinishCallback;
        _source = parent.AddComponent<AudioSource>();
        _tDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(AudioFinished, parent);
    }
    #endregion
    #region Public Methods
    public void Stop()
    {
        if (_source.isPlaying)
        {
            _source.Stop();
            _tDelay.StopDelay();
            // Stop reports the end at once; if nothing is playing it does nothing.
            AudioFinished();
        }
    }
    #endregion
    #region Setups
    public void PlaySound(AudioClip audio, float pitchOffset, float initPitch, float volume)
    {
        float pitch = initPitch;

        if (pitchOffset != 0)
        {
            // Random spread around the base pitch: initPitch 1 and offset 0.1 give a pitch between
            // 0.9 and 1.1.
            pitch += UnityEngine.Random.Range(-pitchOffset, pitchOffset);
        }
        _tDelay.StartDelay(audio.length + AUDIO_LEN_BUFFER);
        

        _source.enabled = true;
        _source.volume = volume;
        _source.pitch = pitch;
        _source.clip = audio;
        _source.Play();
        
    }
    #endregion

    private void AudioFinished()
    {
        if (_source.isPlaying)
        {
            _tDelay.StartDelay(AUDIO_LEN_BUFFER);
        }
        else
        {
            _source.enabled = false;
            OnAudioEnd(this);
        }
    }
}
