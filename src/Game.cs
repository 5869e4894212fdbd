/*
 * Bootstraps the game's shared systems, then on each level load places the player, starts enemy
 * waves and tracks the currently enabled enemies. Awake initialises the static managers and
 * subscribes to messenger events, which OnDestroy unsubscribes in matching pairs. Enemies report
 * themselves through ENEMY_ENABLED, and the damage, kill, player-death and pause handlers fan each
 * event out over that list. Application focus and pause both route into PauseGame, which stops
 * time and saves user data.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class Game : MonoBehaviour
{
    static int _objSpawnID = 0;
    /// <summary>
    /// Returns the current counter and then increments it, so after InitObjects resets it the calls
    /// yield 0, 1, 2 and so on; the counter is static and shared by every caller.
    /// </summary>
    public static int GetSpawnID() {
        return _objSpawnID++;
    }

    /// <summary>
    /// True only when the current level had a spawn point and a player was created there.
    /// </summary>
    static bool _playerSpawned = false;
    public static bool PlayerSpawned
    {
        get { return _playerSpawned; }
    }

    public Camera _camGame;
    public LoadScreen _loadScreen;
    public PlayerBehaviour _playerObject;

    public Texture2D _cursor;
    public UIPlayer _playerUI;

    static bool _paused = false;
    /// <summary>
    /// Static, so it outlives any single Game instance; InitObjects empties it before the new
    /// level's enemies register.
    /// </summary>
    static BetterList<Abstract_Enemy> _activeEnemies = new BetterList<Abstract_Enemy>();

    void Awake()
    {
        MenuSkill.Init ();
        SoundManager.Init();
        SoundFactory.Init();

        PopTextMgr.Init();
        BulletFactory.Init();

        Vectrosity.VectorLine.SetupVectorCanvas();

        // The cursor is confined to the window only in fullscreen; in windowed play it stays free.
        if (Screen.fullScreen)
        {
            Cursor.lockState = CursorLockMode.Confined;
        }

        Messenger<Levels>.AddListener(Messages.LEVEL_FADE_START, OnLvlFadeStart);
        Messenger.AddListener(Messages.LEVEL_FADE_COMPLETE, OnLvlFadeComplete);
        Messenger<Levels>.AddListener(Messages.LEVEL_LOADED, OnLvlLoad);

        Messenger<Abstract_Enemy, bool>.AddListener(Messages.ENEMY_ENABLED, OnEnemyEnabled);
        Messenger<int>.AddListener (Messages.DAMAGE_ENEMIES, ReceiveDamage);
        Messenger.AddListener(Messages.KILL_ALL_ENEMIES, KillAllEnemies);

        Messenger.AddListener(Messages.PLAYER_DEATH, OnPlayerDeath);

        GameDelta.OnPaused += GamePaused;
    }

    void Start() {
        InitObjects();
    }

    void OnDestroy()
    {
        Messenger<Levels>.RemoveListener(Messages.LEVEL_FADE_START, OnLvlFadeStart);
        Messenger.RemoveListener(Messages.LEVEL_FADE_COMPLETE, OnLvlFadeComplete);
        Messenger<Levels>.RemoveListener(Messages.LEVEL_LOADED, OnLvlLoad);

        Messenger<Abstract_Enemy, bool>.RemoveListener(Messages.ENEMY_ENABLED, OnEnemyEnabled);
        Messenger<int>.RemoveListener (Messages.DAMAGE_ENEMIES, ReceiveDamage);
        Messenger.RemoveListener(Messages.KILL_ALL_ENEMIES, KillAllEnemies);

        Messenger.RemoveListener(Messages.PLAYER_DEATH, OnPlayerDeath);

        GameDelta.OnPaused -= GamePaused;
    }

    /// <summary>
    /// The game camera is shown only while a level fade runs and is hidden again when the fade
    /// completes.
    /// </summary>
    void OnLvlFadeStart(Levels l) {
        _camGame.enabled = true;
        _camGame.gameObject.SetActive(true);
    }

    void OnLvlFadeComplete() {
        _camGame.enabled = false;
        _camGame.gameObject.SetActive(false);
    }

    void OnLvlLoad(Levels lvl) {
        // Skipped during shutdown, so no player or waves are spawned while the application exits.
        if (!UserData.IsQuitting) {
            InitObjects();

            GameDelta.ForcePause(false);
            GameDelta.InitAllSpeeds();
        }
    }

    #region OnFocus
    void OnApplicationFocus(bool focus)
    {
        PauseGame(!focus);
    }
    #endregion

    #region OnPause
    void OnApplicationPause(bool pause)
    {
        PauseGame(pause);
    }
    #endregion

    void PauseGame(bool pause) {
        // Focus loss and application pause can both fire for the same event; this guard turns the
        // repeat into a no-op, so data is saved once per pause.
        if (_paused != pause) {
            _paused = pause;
            if (pause)
            {
                Cursor.lockState = CursorLockMode.None;
                GameDelta.Pause(true);

                Time.timeScale = 0;

                UserData.SaveData();
            }
            else
            {
                if (Screen.fullScreen)
                {
                    Cursor.lockState = CursorLockMode.Confined;
                }

                Time.timeScale = 1;
            }
        }
    }

    #region Init Objects
    void InitObjects()
    {
        _objSpawnID = 0;
        _activeEnemies.Clear();

        // The player is spawned only when the level has an object named _SpawnPoint; levels
        // without one leave PlayerSpawned false.
        GameObject spawnPoint = GameObject.Find("_SpawnPoint");

        if (spawnPoint != null)
        {
            _playerSpawned = true;
            SpawnPlayer(spawnPoint.transform);
        }
        else {
            _playerSpawned = false;
        }

        GameObject enemyMgr = GameObject.Find("_EnemyManager");
        if (enemyMgr)
        {
            enemyMgr.GetComponent<EnemyManager>().StartWaves();
        }
    }

    void SpawnPlayer(Transform pos)
    {
        PlayerBehaviour player = Instantiate(_playerObject, pos.position, pos.rotation);
		Lightning.Init();

        // Renamed because Instantiate adds a clone suffix to the name; the UI instance is bound to
        // this player after PlayerStart.
        player.transform.name = "Player";
        player.PlayerStart(this.transform);
        Instantiate(_playerUI).Init(player);
    }

    void OnEnemyEnabled (Abstract_Enemy e, bool en) {
        if (en) {
            _activeEnemies.Add(e);
        }
        else {
            _activeEnemies.Remove(e);
        }
    }

    void ReceiveDamage(int dmg) {
        // Every enabled enemy takes the same damage amount and shows it as damage pop text.
        for (int i = 0; i < _activeEnemies.size; i++)
        {
            _activeEnemies[i].Damage (dmg, PopTextType.Damage);
        }
    }

    void KillAllEnemies() {
        for (int i = 0; i < _activeEnemies.size; i++)
        {
            _activeEnemies[i].Kill(true);
        }
    }

    void OnPlayerDeath() {
        for (int i = 0; i < _activeEnemies.size; i++)
        {
            _activeEnemies[i].PlayerDeath();
        }
    }
    #endregion

    void GamePaused(bool gamePaused) {
        for (int i = 0; i < _activeEnemies.size; i++)
        {
            _activeEnemies[i].PauseRigidbody(gamePaused);
        }
    }
}
