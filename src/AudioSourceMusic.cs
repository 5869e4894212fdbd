/*
 * Drives one looping music AudioSource whose volume is the set volume times a pause factor. A
 * level preload message resets the pause factor and sets the volume to 0, which stops the music
 * until SetVolume is called again. Game pause outside the menu level drops the factor to
 * PAUSE_VOLUME.
 */
using UnityEngine;

public class AudioSourceMusic
{
    #region Publics
    public const float PAUSE_VOLUME = 0.225f;
    #endregion
    #region Privates
    private AudioSource _audioSource;
    private Levels _lvl;
    private float _volumeSet, _volumePause = 1;
    #endregion
    //************PUBLICS***************\\

    #region Constructors
    public AudioSourceMusic(GameObject parent)
    {
        _audioSource = parent.AddComponent<AudioSource>();
        _audioSource.loop = true;
        Messenger<Levels>.AddListener (Messages.LEVEL_PRELOAD, OnLvlLoad);
        GameDelta.OnPaused += OnPauseGm;
    }
    ~AudioSourceMusic()
    {
        Messenger<Levels>.RemoveListener (Messages.LEVEL_PRELOAD, OnLvlLoad);
        GameDelta.OnPaused -= OnPauseGm;
    }
    #endregion
    #region On Events
    private void OnLvlLoad(Levels lvl)
    {
        _lvl = lvl;
        _volumePause = 1;
        SetVolume(0);
    }

    private void OnPauseGm(bool pause)
    {
        if (_lvl != Levels.Menu)
        {
            if (pause)
            {
                _volumePause = PAUSE_VOLUME;
            }
            else
            {
                _volumePause = 1;
            }
            UpdateVolume();
        }
    }
    #endregion
    #region Private Methods
    private void UpdateVolume()
    {
        // Example: a set volume of 0.8 while paused gives 0.8 × 0.225 = 0.18. A zero result stops
        // the source, and any other value restarts it if it was stopped.
        _audioSource.volume = _volumeSet * _volumePause;
        if (_audioSource.volume == 0)
        {
            _audioSource.Stop();
        } else if (! _audioSource.isPlaying)
        {
            _audioSource.Play();
        }
    }
    #endregion
    #region Public Methods
    public void SetVolume(float volume)
    {
        _volumeSet = volume;
        UpdateVolume();
    }

    public void Stop()
    {
        _audioSource.Stop();
    }

    public void SetMusic(AudioClip clip)
    {
        _audioSource.clip = clip;
    }

    public void Play(bool resetTime)
    {
        if (resetTime)
        {
            // Rewinds to the clip start; without it, Play continues from the current time.
            _audioSource.time = 0;
        }

        _audioSource.Play();
    }
    #endregion
}
