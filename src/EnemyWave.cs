/*
 * A single wave made of several spawners. StartWave sums the spawners' enemy counts, increments
 * the global wave number, and schedules the spawners to start after START_DELAY. Kills are counted
 * against the total until they match. The wave then deactivates itself and reports completion to
 * its listener. The total is static, so every EnemyWave instance shares one count, and
 * ENEMIES_ADDED messages raise it while a wave runs.
 */
using UnityEngine;

public class EnemyWave : MonoBehaviour {
	public const float START_DELAY = 1.25f;

	public EnemySpawner[] _enemyList;

	private static int _totalEnemies = 0;
	public static int TotalEnemies { get { return _totalEnemies; } }
	private int _enemiesKilled;
	private IWaveListener _waveListener;
	private TimeDelayPlayer _tdDelay;
	private bool _stopped = true;

	void Awake() {
		_tdDelay = TimerManager.AddTimerCallBack<TimeDelayPlayer>(DelayComplete, gameObject);
		for(int i = 0; i < _enemyList.Length; i++) {
			_enemyList[i].InitTD(gameObject);
		}
	}

	void OnEnable() {
		// Cancels any delay left over from an earlier use of this pooled object before it
		// subscribes again.
		StopTimeDelays();
		_enemiesKilled = 0;
		Messenger<Abstract_Enemy>.AddListener(Messages.ENEMY_KILLED, EnemyKilled);
		Messenger<int>.AddListener(Messages.ENEMIES_ADDED, OnEnemyAdded);
		Messenger.AddListener(Messages.PLAYER_DEATH, StopTimeDelays);
	}

	void OnDisable() {
		Messenger<Abstract_Enemy>.RemoveListener(Messages.ENEMY_KILLED, EnemyKilled);
		Messenger<int>.RemoveListener(Messages.ENEMIES_ADDED, OnEnemyAdded);
		Messenger.RemoveListener(Messages.PLAYER_DEATH, StopTimeDelays);
	}

	void EnemyKilled(Abstract_Enemy enemy) {
		_enemiesKilled++;
		if(_enemiesKilled >= _totalEnemies) {
			// Deactivating first removes this wave's subscriptions through OnDisable before the
			// listener can start another wave.
			gameObject.SetActive(false);
			_waveListener.WaveComplete();
		}
	}

	void OnEnemyAdded(int amnt) {
		_totalEnemies += amnt;
	}

	void StopTimeDelays() {
		_stopped = true;
		_tdDelay.StopDelay();
		for(int i = 0; i < _enemyList.Length; i++) {
			_enemyList[i].Stop();
		}
	}

	public void StartWave(IWaveListener mWave) {
		_enemiesKilled = 0;
		// Increments through the setter, so EnemyManager's difficulty scaling applies to each
		// wave.
		EnemyManager.WaveNum++;
		_waveListener = mWave;

		int t = 0;
		for(int i = 0; i < _enemyList.Length; i++) {
			t += _enemyList[i].TotalEnemies;
		}
		// Overwrites the shared total, which drops any additions from a previous wave.
		_totalEnemies = t;

		_stopped = false;
		_tdDelay.StartDelay(START_DELAY);
	}

	void DelayComplete() {
		// _stopped is set when the player dies during the delay, so no spawning happens after
		// death.
		if(!_stopped) {
			_waveListener.WaveStarted();
			for(int i = 0; i < _enemyList.Length; i++) {
				_enemyList[i].StartWave();
			}
		}
	}
}
