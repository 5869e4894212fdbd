/*
 * Pools and hands out enemy instances by EnemyType. The Inspector list is turned into an array
 * indexed by the enum value. GetEnemy then picks the prefab by type and takes an instance from
 * GameObjectFactory. Placement is passed on to the warp manager. Pre-pooling happens once per run,
 * on the first Game level preload, and a static flag marks it done.
 */
using UnityEngine;
using System;

public class EnemyFactory : MonoBehaviour {
	[Serializable]
	public class EType {
		public Abstract_Enemy _enemy;
		public EnemyType _eType;
		public int _initInstances = 5;

		public Abstract_Enemy Enemy { get { return _enemy; } }
		public EnemyType EnemyType { get { return _eType; } }
		public int InitInstances { get { return _initInstances; } }
	}

	public EType[] _enemies;
	public EnemyWarpManager _warpManager;

	/// <summary>
	/// Array size for per-type lookups; casting an EnemyType to int for indexing requires its value
	/// to be below this count.
	/// </summary>
	public static readonly int NUM_ENEMIES = Enum.GetNames(typeof(EnemyType)).Length;

	private static bool _enemiesSpawned = false;
	private static EnemyFactory _instance;
	private Abstract_Enemy[] _enemiesOrdered;

	public static EnemyFactory Instance {
		get { return _instance; }
	}
	
	// Use this for initialization
	void Awake () {
		_instance = this;

		// The static flag lasts across scene loads, so factories created after pooling has
		// happened do not subscribe again.
		if(!_enemiesSpawned) {
			Messenger<Levels>.AddListener(Messages.LEVEL_PRELOAD, OnLevelLoad);
		}

		_warpManager.Init();

		_enemiesOrdered = new Abstract_Enemy[NUM_ENEMIES];
		for(int i = 0; i < _enemies.Length; i++) {
			// When two entries share a type, the later one wins; types with no entry stay null.
			_enemiesOrdered[(int)_enemies[i].EnemyType] = _enemies[i].Enemy;
		}
	}

	void OnLevelLoad(Levels level) {
		// Unsubscribes on the first preload whatever the level is, so a non-Game first preload
		// leaves the flag false and pools nothing.
		Messenger<Levels>.RemoveListener(Messages.LEVEL_PRELOAD, OnLevelLoad);

		if(level == Levels.Game) {
			for(int i = 0; i < _enemies.Length; i++) {
				if(_enemies[i].Enemy != null) {
					GameObjectFactory.ForceInitPooledObjectsPersist(_enemies[i].Enemy.gameObject, _enemies[i].InitInstances);
				}
			}
			_enemiesSpawned = true;
		}
	}

	public Abstract_Enemy GetEnemy(EnemyType et) {
		return GameObjectFactory.GetObjectInstance(_enemiesOrdered[(int)et].gameObject).GetComponent<Abstract_Enemy>();
	}

	public void WarpEnemy(Abstract_Enemy enemy, EnemyType et) {
		_warpManager.WarpEnemy(enemy, et);
	}
}
