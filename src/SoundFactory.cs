/*
 * Holds the game's music and sound-effect clips and exposes them through static calls. Init loads
 * one instance from Resources, keeps it across scene loads and starts the menu music; every static
 * player reads its clips through that instance, so Init must run before any of them. The instance
 * listens for level-load, boss-spawn, boss-kill and player-death messages to switch or cross-fade
 * the music.
 */
using UnityEngine;

public class SoundFactory : MonoBehaviour {
//================================================================================
#region MusicTracks
    public AudioClip _songMenus;
    public AudioClip _songGame;
    public AudioClip _songBoss;
#endregion
//================================================================================
#region enemyAIs
    /// <summary>
    /// Sounds for a light enemy spawning
    /// </summary>
    public AudioClipMidevik[] _enemyPopLight;
    /// <summary>
    /// Sounds for when a light enemy jumps away.
    /// </summary>
    public AudioClipMidevik[] _enemyLandLight;
    /// <summary>
    /// Sounds for when heavy dead/green enemies land.
    /// </summary>
    public AudioClipMidevik[] _enemyLandHeavy;
#endregion
//================================================================================
#region player
#endregion
//================================================================================
#region Items
    /// <summary>
    /// Sounds for when items drop on game floor
    /// </summary>
    public AudioClipMidevik[] _itemLand;
#endregion
//================================================================================
#region UI
    public AudioClipMidevik _menuButtonConfirm;
    public AudioClipMidevik _menuButtonCancel;
#endregion
//================================================================================
#region Misc
    public AudioClipMidevik _heavyBoop;
    public AudioClipMidevik _lightBoop;
#endregion

    /// <summary>
    /// The single shared instance stays null until Init, and after that the static play methods
    /// dereference it.
    /// </summary>
    private static SoundFactory _instance;

    public static void Init() {
        // Repeat calls do nothing once an instance exists, so the boss song and the menu music are
        // set only once.
        if (_instance == null) {
            _instance = Instantiate(Resources.Load("Factories/SoundFactory") as GameObject).GetComponent<SoundFactory>();

            // Without this, the instance and its message listeners would be destroyed on the next
            // scene load.
            DontDestroyOnLoad(_instance.gameObject);

            SoundManager.SetAudioBoss(_instance._songBoss);
            SoundManager.PlayMusic(_instance._songMenus, true);
        }
    }

    private void Awake() {
        Messenger<Levels>.AddListener(Messages.LEVEL_LOADED, OnLvlLoad);
        Messenger<string, Color>.AddListener(Messages.BOSS_SPAWNED, OnBossSpawn);
        // A boss kill and a player death both cross-fade back to the game song.
        Messenger.AddListener(Messages.BOSS_KILLED, StopBossSong);
        Messenger.AddListener(Messages.PLAYER_DEATH, StopBossSong);
    }
    private void OnDestroy() {
        Messenger<Levels>.RemoveListener(Messages.LEVEL_LOADED, OnLvlLoad);
        Messenger<string, Color>.RemoveListener(Messages.BOSS_SPAWNED, OnBossSpawn);
        Messenger.RemoveListener(Messages.BOSS_KILLED, StopBossSong);
        Messenger.RemoveListener(Messages.PLAYER_DEATH, StopBossSong);
    }

    /// <summary>
    /// Only the Menu level gets the menu song; every other level value falls to the default and
    /// plays the game song.
    /// </summary>
    private void OnLvlLoad(Levels lvl) {
        switch (lvl) {
        case Levels.Menu:
            SoundManager.PlayMusic(_songMenus, true);
            break;
        default:
            SoundManager.PlayMusic(_songGame, true);
            break;
        }
    }

    /// <summary>
    /// Maps a common sound to its clips: some pick one random clip, heavy enemy landing plays every
    /// clip, and single-clip sounds play directly. Values not listed play nothing.
    /// </summary>
    public static void PlayCommonSound(SoundCommon sound) {
        switch (sound) {
        case SoundCommon.EnemyPopLight:
            PlayAudioRandClip(_instance._enemyPopLight);
            break;
        case SoundCommon.EnemyLandLight:
            PlayAudioRandClip(_instance._enemyLandLight);
            break;
        case SoundCommon.MenuButtonConfirm:
            PlayAudioClip(_instance._menuButtonConfirm);
            break;
        case SoundCommon.MenuButtonCancel:
            PlayAudioClip(_instance._menuButtonCancel);
            break;
        case SoundCommon.EnemyLandHeavy:
            PlayAllClips(_instance._enemyLandHeavy);
            break;
        case SoundCommon.HeavyBoop:
            PlayAudioClip(_instance._heavyBoop);
            break;
        case SoundCommon.LightBoop:
            PlayAudioClip(_instance._lightBoop);
            break;
        case SoundCommon.ItemLand:
            PlayAudioRandClip(_instance._itemLand);
            break;
        default:
            break;
        }
    }

    private void OnBossSpawn(string name, Color color) {
        SoundManager.CrossFadeToSong(SoundManager.FadeToSong.Boss);
    }
    private void StopBossSong() {
        SoundManager.CrossFadeToSong(SoundManager.FadeToSong.Game);
    }

    private static void PlayAudioRandClip(AudioClipMidevik[] clips) {
        // Random.Range with int arguments excludes the upper bound, so 3 clips give an index of 0,
        // 1 or 2; an empty array gives index 0, which is out of range and throws.
        SoundManager.PlaySound(clips[Random.Range(0, clips.Length)]);
    }
    public static void PlayItemLand(float volumeMultiplier) {
        AudioClipMidevik clip = _instance._itemLand[Random.Range(0, _instance._itemLand.Length)];
        // Volume is the clip's own volume times the multiplier, capped at 1; for example, 0.8
        // times 1.5 gives 1.2, which plays at 1.
        float volume = clip._volume * volumeMultiplier;
        if (volume > 1f) {
            volume = 1f;
        }

        SoundManager.PlaySound(clip._clip, clip._pitchOffset, clip._initPitch, volume);
    }
    public static void PlayEnemyLandDead(float volumeMultiplier) {
        // Uses the light enemy landing clips, with the same volume scaling and cap as
        // PlayItemLand.
        AudioClipMidevik clip = _instance._enemyLandLight[Random.Range(0, _instance._enemyLandLight.Length)];
        float volume = clip._volume * volumeMultiplier;
        if (volume > 1f) {
            volume = 1f;
        }

        SoundManager.PlaySound(clip._clip, clip._pitchOffset, clip._initPitch, volume);
    }
    private static void PlayAllClips(AudioClipMidevik[] clips) {
        for (int i = 0; i < clips.Length; i++) {
            // Each clip is started in turn within the same call.
            SoundManager.PlaySound(clips[i]);
        }
    }
    private static void PlayAudioClip(AudioClipMidevik clip) {
        SoundManager.PlaySound(clip);
    }
}
