/*
 * Keeps one Game object and one prefab manager alive across scene loads. Static flags make Awake
 * spawn each of them at most once per run. If the scene already holds an object with the same
 * name, SpawnObj reuses it instead of creating a new copy.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameSpawner : MonoBehaviour
{
    static bool _gameSpawned = false;
    public static bool IsGameLoaded
    {
        get { return _gameSpawned; }
    }

    public Game _game;

    public GameObject _gamePrefabManager;
    static bool _gamePrefabMgrSpawned = false;

    void Awake()
    {
        if (!_gameSpawned)
        {
            SpawnObj(_game.gameObject);
            _gameSpawned = true;
        }

        if (!_gamePrefabMgrSpawned)
        {
            SpawnObj(_gamePrefabManager);
            _gamePrefabMgrSpawned = true;
        }
    }

    void SpawnObj(GameObject obj) {
        GameObject spawnedObj = GameObject.Find(obj.transform.name);
        if (spawnedObj == null)
        {
            DontDestroyOnLoad(Instantiate(obj, transform.position, Quaternion.identity));
        }
        else
        {
            DontDestroyOnLoad(spawnedObj);
        }
    }

    public float _gizmoSize = 1;
}
