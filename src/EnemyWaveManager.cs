/*
 * Runs a run of random EnemyWave instances for EnemyManager. Each completion starts another random
 * normal wave until _numWaves have finished. Then one final wave starts, if any are configured.
 * After the final wave clears, a UI countdown opens and rewards become available. A skip message
 * (END_BOSS_CONTINUE) either restarts the cycle when endless or reports completion upward. Nothing
 * advances after the player dies.
 */
using UnityEngine;

public class EnemyWaveManager : MonoBehaviour, IWaveListener {
	public event System.Action OnFinalWaveStart;
	public EnemyWave[] _plEnemyWaves;
	public EnemyWave[] _finalWave;
	public bool _endless;

	/// <summary>
	/// With 3 waves and a final wave, completions 1 and 2 start normal waves, completion 3 starts
	/// the final wave, and completion 4 opens the countdown.
	/// </summary>
	public int _numWaves = 1;

	private int _currentWaveNum;
	private static bool _rewardsAvailable = false;
	private IWaveListener _waveManager;
	private WaveState _state;
	private bool _canSkip = true;
	private const int MAX_WAIT_BOSS_CONTINUE = 30;

	private enum WaveState {
		Enemy,
		FinalWave
	}

	public static bool RewardsAvailable { get { return _rewardsAvailable; } }

	void Awake () {
		for(int i = 0; i < _plEnemyWaves.Length; i++) {
			GameObjectFactory.InitPooledObjectsPersist(_plEnemyWaves[i].gameObject);
		}

		for(int i = 0; i < _finalWave.Length; i++) {
			GameObjectFactory.InitPooledObjectsPersist(_finalWave[i].gameObject);
		}
	}

	void OnEnable() {
		_state = WaveState.Enemy;
		_currentWaveNum = 0;
		// Skipping is blocked until the countdown actually starts.
		_canSkip = false;
		if(_finalWave.Length > 0) {
			Messenger.AddListener(Messages.END_BOSS_CONTINUE, SkipCountdown);
		}
	}

	void OnDisable () {
		if(_finalWave.Length > 0) {
			Messenger.RemoveListener(Messages.END_BOSS_CONTINUE, SkipCountdown);
		}
	}

	public void WaveStarted() {
		_waveManager.WaveStarted();
	}

	public void WaveComplete() {
		if(EnemyManager.IsPlayerAlive) {
			_currentWaveNum++;
			if(_currentWaveNum < _numWaves) {
				StartWave(_plEnemyWaves);
			} else if(_finalWave.Length > 0 && _state == WaveState.Enemy) {
				//Start final wave
				if(OnFinalWaveStart != null) {
					OnFinalWaveStart();
				}

				_state = WaveState.FinalWave;
				StartWave(_finalWave);
			} else if(_state == WaveState.FinalWave) {
				//Start final wave countdown to restart waves or continue
				_rewardsAvailable = true;
				_canSkip = true;
				Messenger<float>.Broadcast(Messages.START_UI_COUNTDOWN, MAX_WAIT_BOSS_CONTINUE);
			} else {
				FinalizeComplete();
			}
		}
	}

	void SkipCountdown() {
		// Ignores skip messages that arrive before the countdown or after finalising.
		if(_canSkip) {
			FinalizeComplete();
		}
	}

	void FinalizeComplete() {
		_rewardsAvailable = false;
		_canSkip = false;

		if(_endless) {
			// Endless mode restarts the normal waves and repeats the final wave each cycle.
			_currentWaveNum = 0;
			_state = WaveState.Enemy;
			StartWave(_plEnemyWaves);
		} else {
			gameObject.SetActive(false);
			_waveManager.WaveComplete();
		}
	}

	public void InitWaves(IWaveListener mWave) {
		_currentWaveNum = 0;
		_waveManager = mWave;
	}

	public void StartWave () {
		StartWave(_plEnemyWaves);
	}

	void StartWave(EnemyWave[] enemyWaves) {
		// The integer Random.Range excludes its upper bound, so the index is always a valid array
		// position for a non-empty list.
		int index = UnityEngine.Random.Range(0, enemyWaves.Length);
		
		GameObjectFactory.GetObjectInstance(enemyWaves[index].gameObject).GetComponent<EnemyWave>().StartWave(this);
	}
}
