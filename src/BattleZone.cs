/*
 * Marks a trigger area that starts a fight when something enters it. The area switches itself off,
 * locks the player view, and starts every assigned spawner. It then counts kills until they match
 * the spawners' combined totals. When that happens it reveals the next zone and unlocks the view
 * to the right. Only the first zone stays active at Start.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public class BattleZone : MonoBehaviour {
	public BattleZone _nextBattleZone;
	public EnemySpawner[] _spawners;
	public bool _isFirstZone;

	private int _enemiesKilled;
	private int _totalEnemies;
	
	void Awake () {
		for(int i = 0; i < _spawners.Length; i++) {
			// Spawners get this zone's GameObject for their timers.
			_spawners[i].InitTD(gameObject);
		}
	}

	void Start() {
		if(!_isFirstZone) {
			gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		Messenger<Abstract_Enemy>.AddListener(Messages.ENEMY_KILLED, OnEnemyKilled);
		_enemiesKilled = 0;
		_totalEnemies = 0;

		// Deactivating the zone stops it from triggering again while its fight runs.
		gameObject.SetActive(false);
		PlayerView.LockPlayerView();

		for(int i = 0; i < _spawners.Length; i++) {
			_totalEnemies += _spawners[i].TotalEnemies;
			_spawners[i].StartWave();
		}
	}

	void OnEnemyKilled(Abstract_Enemy enemy) {
		_enemiesKilled++;

		// Every ENEMY_KILLED broadcast counts, whichever spawner produced the enemy.
		if(_enemiesKilled >= _totalEnemies) {
			Messenger<Abstract_Enemy>.RemoveListener(Messages.ENEMY_KILLED, OnEnemyKilled);

			if(_nextBattleZone != null) {
				_nextBattleZone.gameObject.SetActive(true);
				PlayerView.UnlockPlayerView(LockDirection.Right, 0.2f);
			} else {
				Debug.Log("End Game");
			}
		}
	}
}
