/*
 * Runs a sequence of wave managers one after another and holds static difficulty state shared
 * across the game. StartWaves resets that state and starts a zero-length delay. The delay takes a
 * persistent pooled instance of the current wave manager, initialises it with this object as
 * listener, and starts it. Each completed manager moves the index to the next one. Waves increase
 * WaveNum through its setter, which raises both difficulty multipliers once the wave number passes
 * ENEMY_SCALE_START.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour, IWaveListener {
	public EnemyWaveManager[] _pEnemyWaves;

	private static int _currentWaveNum;
	private static int _indexWaveMgr;
	private static TimeDelay _td;

	private const int ENEMY_SCALE_START = 33;
	private const float WAVE_DIFFICULTY_ADD = 0.075f;
	private const float ENEMY_SPAWN_ADD = 0.05f;

	private static float _waveDifficultyMultiplier = 1f;
	private static float _enemySpawnMultiplier = 1f;
	private static bool _playerAlive = true;

	public static bool IsPlayerAlive { get { return _playerAlive; } }

	void Awake() {
		_td = TimerManager.AddTimerCallBack<TimeDelay>(delegate() {
			// Reads _indexWaveMgr when the delay fires, not when the callback is created.
			StartWave(GameObjectFactory.GetObjectInstancePersist(_pEnemyWaves[_indexWaveMgr].gameObject).GetComponent<EnemyWaveManager>());
		}, gameObject);

		for(int i = 0; i < _pEnemyWaves.Length; i++) {
			GameObjectFactory.InitPooledObjectsPersist(_pEnemyWaves[i].gameObject);
		}

		Messenger.AddListener(Messages.PLAYER_PRE_DEATH, OnPlayerDeath);
	}

	void OnDestroy() {
		Messenger.RemoveListener(Messages.PLAYER_PRE_DEATH, OnPlayerDeath);
	}

	public void WaveStarted() {
		// Called by the active wave manager; broadcasts the running wave count kept in WaveNum.
		Messenger<int>.Broadcast(Messages.ENEMY_WAVE_STARTED, _currentWaveNum);
	}

	public void WaveComplete() {
		// Once the last manager has finished, nothing further starts.
		if(_indexWaveMgr < _pEnemyWaves.Length - 1) {
			_indexWaveMgr++;
			StartWave(GameObjectFactory.GetObjectInstancePersist(_pEnemyWaves[_indexWaveMgr].gameObject).GetComponent<EnemyWaveManager>());
		} else {
			Debug.Log("Finished");
		}
	}

	public void StartWaves() {
		_playerAlive = true;
		_currentWaveNum = 0;
		_indexWaveMgr = 0;
		// The fields are reset directly, bypassing the WaveNum setter and its scaling.
		_waveDifficultyMultiplier = 1f;
		_enemySpawnMultiplier = 1f;
		_td.StartDelay(0);
	}

	private void StartWave(EnemyWaveManager wave) {
		wave.InitWaves(this);
		wave.StartWave();
	}

	public static int WaveNum {
		get { return _currentWaveNum; }
		// Each assignment above 33 adds one step, whatever the size of the jump; with ++ from wave
		// 33, reaching wave 40 takes 7 sets, giving difficulty 1 + 7 × 0.075 = 1.525 and spawn 1 +
		// 7 × 0.05 = 1.35.
		set { 
			_currentWaveNum = value;

			if(_currentWaveNum > ENEMY_SCALE_START) {
				_waveDifficultyMultiplier += WAVE_DIFFICULTY_ADD;
				_enemySpawnMultiplier += ENEMY_SPAWN_ADD;
			}
		}
	}

	void OnPlayerDeath() {
		// Wave managers read this through IsPlayerAlive and stop advancing once it is false.
		_playerAlive = false;
	}

	public static float WaveDifficultyMultiplier { get { return _waveDifficultyMultiplier; } }

	public static float EnemySpawnMultiplier { get { return _enemySpawnMultiplier; } }
}
