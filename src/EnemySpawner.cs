using UnityEngine;
using System;
using CustomMidevik;

/// <summary>
/// One entry of a wave: after _startDelay it warps in TotalEnemies enemies of _enemyType through
/// the EnemyFactory, one at a time, _spawnDelay apart, on player time.
/// </summary>
[Serializable]
public class EnemySpawner {
	public EnemyType _enemyType;
	public int _numEnemies = 1;
	public float _startDelay;
	public MinMaxFloatValue _spawnDelay;

	private TimeDelayPlayer _td;
	private int _spawned;
	private int _toSpawn;

	/// <summary>
	/// Later waves bring more of each enemy: the count is scaled by the spawn multiplier and
	/// truncated, so 10 at 1.15 gives 11.
	/// </summary>
	public int TotalEnemies {
		get { return (int)(_numEnemies * EnemyManager.EnemySpawnMultiplier); }
	}

	/// <summary>
	/// The timer lives on the owner's object, so it stops and pauses with it.
	/// </summary>
	public void InitTD(GameObject holder) {
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Spawn, holder);
	}

	/// <summary>
	/// The count is fixed here, matching the TotalEnemies the owner summed for its kill target.
	/// </summary>
	public void StartWave() {
		_spawned = 0;
		_toSpawn = TotalEnemies;
		if(_toSpawn > 0) {
			_td.StartDelay(_startDelay);
		}
	}

	public void Stop() {
		_td.StopDelay();
	}

	void Spawn() {
		Abstract_Enemy enemy = EnemyFactory.Instance.GetEnemy(_enemyType);
		EnemyFactory.Instance.WarpEnemy(enemy, _enemyType);
		enemy.ResetHitable();

		_spawned++;
		if(_spawned < _toSpawn) {
			_td.StartDelay(_spawnDelay.RandomValue);
		}
	}
}
