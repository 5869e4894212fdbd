/*
 * Runs game audio from one persistent object: a pool of effect sources that a callback returns to
 * the inactive list, plus a main and a boss music track. Volume settings arrive as 0-100 values
 * scaled to 0-1, and music is further scaled by 0.8. Load-screen events switch Update on so music
 * follows the fade, and Complete switches it off. Playing and fading calls depend on statics that
 * Init sets.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public enum FadeToSong {
        Game,
        Boss,
    }

    private const float MUSIC_VOL_ADJUST = 0.8F;
    private const int INIT_FX_SOURCES = 100;
    private static BetterList<AudioSourceMidevik> _inactiveAudioSources;
    /// <summary>
    /// Returned instead of a pooled source when nothing should play, so PlaySound does not hand
    /// back null once Init has run.
    /// </summary>
    private static AudioSourceMidevik _emptySource;
    private static AudioSourceMusic _audioMusic;
    private static AudioSourceMusic _audioMusicBoss;
    private static SoundCrossFade _crossFadeAudio;
    private static FadeToSong _currentSong;
    private static float _volumeMusic = 1.0F;
    private static float _volumeFX = 1.0F;
    private static SoundManager _instance;

    public static void Init() {
        if (_instance == null) {
            GameObject listObj = new GameObject("_Sound Manager");
            DontDestroyOnLoad(listObj);
            _emptySource = new AudioSourceMidevik(listObj, OnAudioClipEnd);
            _audioMusic = new AudioSourceMusic(listObj);
            _audioMusicBoss = new AudioSourceMusic(listObj);
            _inactiveAudioSources = new BetterList<AudioSourceMidevik>();
            // Sources are built up front; more are made on demand only when the pool runs dry.
            for (int i = 0; i < INIT_FX_SOURCES; ++i) {
                _inactiveAudioSources.Add(InitAudioSource(listObj));
            }

            listObj.AddComponent<AudioListener>();
            _crossFadeAudio = listObj.AddComponent<SoundCrossFade>();
            // Added last so that its Start, which runs later, finds every static already set.
            _instance = listObj.AddComponent<SoundManager>();
        }
    }

    private void Start() {
        LoadScreen.OnLoad += OnLoadScreen;
        UserData.AddDataIntListener(DataInt.Music, OnMusicVolChanged);
        UserData.AddDataIntListener(DataInt.SFX, OnSFXVolChanged);
        OnMusicVolChanged(UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.Music));
        OnSFXVolChanged(UserData.GetPlayerDataInt(UserData.PlayerSelected, DataInt.SFX));
        OnLoadScreen(LoadStatus.StartFadeIn);
        // OnLoadScreen has just set enabled to true; this turns Update off until the next load
        // event.
        enabled = false;
    }

    private void OnDestroy() {
        // Undoes Start's subscriptions so static events no longer point at a destroyed component.
        LoadScreen.OnLoad -= OnLoadScreen;
        UserData.RemoveDataIntListener(DataInt.Music, OnMusicVolChanged);
        UserData.RemoveDataIntListener(DataInt.SFX, OnSFXVolChanged);
        _inactiveAudioSources.Release();
    }

    private void Update() {
        // Music volume tracks the fade: FadePercent 0.5 at full music volume gives 0.5 × 1 × 0.8 =
        // 0.4.
        if (_currentSong == FadeToSong.Boss) {
            _audioMusicBoss.SetVolume(LoadScreen.FadePercent * _volumeMusic * MUSIC_VOL_ADJUST);
        } else {
            _audioMusic.SetVolume(LoadScreen.FadePercent * _volumeMusic * MUSIC_VOL_ADJUST);
        }
    }

    /// <summary>
    /// Passed to every source built here, it puts the source back on the inactive list for
    /// PlaySound to reuse.
    /// </summary>
    private static void OnAudioClipEnd(AudioSourceMidevik auMidevik) {
        _inactiveAudioSources.Add(auMidevik);
    }

    private static void OnLoadScreen(LoadStatus status) {
        // Every status except Complete leaves Update on; StartFadeIn and LevelPreload mute music
        // so the fade raises it from zero.
        bool toEnable = true;
        switch (status) {
            case LoadStatus.Complete:
                toEnable = false;
                _audioMusic.SetVolume(_volumeMusic * MUSIC_VOL_ADJUST);
                break;
            case LoadStatus.StartFadeIn:
                _currentSong = FadeToSong.Game;
                _audioMusic.SetVolume(0F);
                break;
            case LoadStatus.LevelPreload:
                _currentSong = FadeToSong.Game;
                _audioMusic.SetVolume(0F);
                _audioMusicBoss.SetVolume(0F);
                break;
            case LoadStatus.FadeOut:
                _crossFadeAudio.Stop();
                break;
        }
        _instance.enabled = toEnable;
    }

    private static void OnSFXVolChanged(int vol) {
        _volumeFX = GetPossibleVol(vol);
    }

    private static void OnMusicVolChanged(int vol) {
        _volumeMusic = GetPossibleVol(vol);
        if (_crossFadeAudio.IsRunning) {
            _crossFadeAudio.TargetVolume = _volumeMusic * MUSIC_VOL_ADJUST;
        }
        if (_currentSong == FadeToSong.Game) {
            _audioMusic.SetVolume(_volumeMusic * MUSIC_VOL_ADJUST);
        } else {
            _audioMusicBoss.SetVolume(_volumeMusic * MUSIC_VOL_ADJUST);
        }
    }

    public static void PlayMusic(AudioClip song, bool resetTime = true) {
        _audioMusicBoss.Stop();
        // Starts silent; the volume rises through Update during a fade, the Complete event or a
        // volume change.
        _audioMusic.SetVolume(0F);
        if (song != null) {
            _audioMusic.SetMusic(song);
            _audioMusic.Play(resetTime);
        } else {
            _audioMusic.Stop();
        }
    }

    public static void SetAudioBoss(AudioClip song) {
        _audioMusicBoss.SetMusic(song);
    }

    /// <summary>
    /// Does nothing when the requested song is already current; the incoming track is passed first.
    /// </summary>
    public static void CrossFadeToSong(FadeToSong fade) {
        if (_currentSong != fade) {
            _currentSong = fade;
            if (_currentSong == FadeToSong.Game) {
                _crossFadeAudio.StartFade(_audioMusic, _audioMusicBoss, _volumeMusic * MUSIC_VOL_ADJUST, false);
            } else {
                _crossFadeAudio.StartFade(_audioMusicBoss, _audioMusic, _volumeMusic * MUSIC_VOL_ADJUST, true);
            }
        }
    }

    public static AudioSourceMidevik PlaySound(AudioClipMidevik clipMidevik) {
        if (clipMidevik != null) {
            return PlaySound(clipMidevik._clip, clipMidevik._pitchOffset, clipMidevik._initPitch, clipMidevik._volume);
        }
        // A null clip record falls through to the null-sound path and returns the empty source.
        return PlaySound(null, 0F, 0F, 0F);
    }

    /// <summary>
    /// The shorter overloads fill in pitch offset 0, initial pitch 1 and volume 1.
    /// </summary>
    public static AudioSourceMidevik PlaySound(AudioClip sound) {
        return PlaySound(sound, 0f);
    }

    public static AudioSourceMidevik PlaySound(AudioClip sound, float pitchOffset) {
        return PlaySound(sound, pitchOffset, 1f);
    }

    public static AudioSourceMidevik PlaySound(AudioClip sound, float pitchOffset, float initPitch) {
        return PlaySound(sound, pitchOffset, initPitch, 1f);
    }

    public static AudioSourceMidevik PlaySound(AudioClip sound, float pitchOffset, float initPitch, float volume) {
        AudioSourceMidevik auMidevik = _emptySource;
        // Muted effects or a missing clip skip the pool and return the empty source untouched.
        if (_volumeFX > 0 && sound != null) {
            if (_inactiveAudioSources.size > 0) {
                auMidevik = _inactiveAudioSources.Pop();
            } else {
                auMidevik = InitAudioSource(_instance.gameObject);
            }
            // Clip volume is scaled by the effects setting: 0.5 at 60% plays at 0.3.
            auMidevik.PlaySound(sound, pitchOffset, initPitch, volume*_volumeFX);
        }
        return auMidevik;
    }

    private static AudioSourceMidevik InitAudioSource(GameObject parent) {
        AudioSourceMidevik listAU = new AudioSourceMidevik(parent, OnAudioClipEnd);
        return listAU;
    }

    /// <summary>
    /// Clamps to 0-100 and scales to 0-1: 150 gives 1, 40 gives 0.4, -5 gives 0.
    /// </summary>
    private static float GetPossibleVol(float vol) {
        if (vol > 100) {
            vol = 100;
        } else if (vol < 0) {
            vol = 0;
        }
        return vol/100;
    }
}
