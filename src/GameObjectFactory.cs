using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static pool keyed by the instance ID of the source prefab; each key maps to one list of live
/// instances and one list of parked instances.
/// </summary>
public abstract class GameObjectFactory     {
    private static bool _factoryInitialized = false;
    private static bool _isInitializing = false;
    private static bool _isQuitting = false;
    private delegate Transform ObjectPoolHandler();
    /// <summary>
    /// Lazily creates the persistent pool root on first call, then swaps itself for a plain getter
    /// so later calls return the same transform.
    /// </summary>
    private static ObjectPoolHandler GetObjectPool = ( ) => {
        _objectPool = new GameObject("GO Pool").GetComponent<Transform>();
        MonoBehaviour.DontDestroyOnLoad(_objectPool);

        GetObjectPool = ( ) => { return _objectPool; };

        return _objectPool;
    };
    private static Transform _objectPool;
//=================================================================================================================================================================================
#region Public Fields & Properties
    public static bool FactoryInitialized { get { return _factoryInitialized; } }
#endregion
//=================================================================================================================================================================================
#region Private Fields
    static Dictionary<int, BetterList<PoolableObject>> _activeGameObjects = new Dictionary<int, BetterList<PoolableObject>>(); //Holds active game objects
    static Dictionary<int, BetterList<PoolableObject>> _inactiveGameObjects = new Dictionary<int, BetterList<PoolableObject>>(); //Holds inactive game objects
#endregion
//=================================================================================================================================================================================
#region Public Monobehavior Methods
    private static void OnNewLevelLoaded() {
        _factoryInitialized = false;
        _isInitializing = false;
    }
    private static void InitializeComplete() {
        _factoryInitialized = true;
    }
    private static void GameQuit() {
        _isQuitting = true;
    }
#endregion
//=========================================================================================================================================================
#region Public Static Methods
    /// <summary>
    /// Initializes the pooled objects.
    /// </summary>
    /// <param name="obj">Object.</param>
    public static void InitPooledObjects(GameObject obj) {
        InitPooledObjects(obj, 1);
    }
    public static void InitPooledObjects(GameObject obj, int amount) {
        InitPooledObjects(obj, amount, null);
    }
    /// <summary>
    /// Does nothing once the factory has initialized; only the first call in a scene spawns the
    /// helper object, whose Start flips the flag.
    /// </summary>
    public static void InitPooledObjects(GameObject obj, int amount, Transform parentOnLevelLoad) {
        if (!_factoryInitialized) {
            if (!_isInitializing) {
                _isInitializing = true;
                new GameObject("Initialize Obj").AddComponent<GameObjectFactoryInitObj>();
            } 

            // Runs for every call made before the helper's Start, so all warm-up requests in the
            // opening frame are honoured.
            ForceInitPooledObjects(obj, amount, parentOnLevelLoad);
        }
    }
    public static void InitPooledObjectsPersist(GameObject obj) {
        InitPooledObjectsPersist(obj, 1);
    }
    public static void InitPooledObjectsPersist(GameObject obj, int amount) {
        InitPooledObjects(obj, amount, GetObjectPool());
    }
    /// <summary>
    /// Forces the initialization on pooled objects.
    /// </summary>
    /// <param name="obj">Object.</param>
    public static void ForceInitPooledObjects(GameObject obj, int amount, Transform parentOnLevelLoad) {
        // Counts inactive first and active only if still short, topping up to amount; e.g. 2
        // inactive, 1 active, amount 5 creates 2.
        int id = obj.GetInstanceID();
        //roll over any new objects created till amount is reached
        int totalSize = 0;
        if (_inactiveGameObjects.ContainsKey(id)) {
            totalSize += _inactiveGameObjects[id].size;
        }

        if (totalSize < amount) {
            if (_activeGameObjects.ContainsKey(id)) {
                totalSize += _activeGameObjects[id].size;
            }

            if (totalSize < amount) {
                int roll = amount - totalSize;
                totalSize += roll;
                for (int i = 0; i < roll; i++) {
                    PoolableObject po = CreatePoolableObject(obj, parentOnLevelLoad);
                    // New instances are listed as active and disable themselves on start, which is
                    // expected to move them to the inactive list via PoolObject.
                    ChangePoolableList(_activeGameObjects, po, true);
                    po.DisableOnStart = true;
                }
            }
        }
    }
    public static void ForceInitPooledObjects(GameObject obj, int amount) {
        ForceInitPooledObjects(obj, amount, null);
    }
    public static void ForceInitPooledObjectsPersist(GameObject obj, int amount) {
        ForceInitPooledObjects(obj, amount, GetObjectPool());
    }
    /// <summary>
    /// Gets the object instance.
    /// </summary>
    /// <returns>The object instance.</returns>
    /// <param name="obj">Object.</param>
    public static GameObject GetObjectInstance(GameObject obj) {
        return GetObjectInstance(obj, null);
    }
    /// <summary>
    /// This will get an instance of the given game object. For use with instances
    /// you want to create a pool for.
    /// </summary>
    /// <returns>Instaniated or Pooled Object.</returns>
    /// <param name="obj">GameObject you want an instance of.</param>
    public static GameObject GetObjectInstance(GameObject obj, Transform parentOnLvlLoad) {
        // Reuses a parked instance when one exists, otherwise instantiates; either way the result
        // is recorded as active under the prefab's ID.
        PoolableObject pObj = null;
        int id = obj.GetInstanceID();

        //get inactive instance, or create new instance
        if (_inactiveGameObjects.ContainsKey(id) && _inactiveGameObjects[id].size > 0) {
            pObj = _inactiveGameObjects[id].Pop();
            pObj.gameObject.SetActive(true);
        }
        else {
            pObj = CreatePoolableObject(obj, parentOnLvlLoad);
        }
        ChangePoolableList(_activeGameObjects, pObj, true);

        return pObj.gameObject;
    }
    public static GameObject GetObjectInstancePersist(GameObject obj) {
        return GetObjectInstance(obj, GetObjectPool());
    }
    /// <summary>
    /// This gets an active instance of the game object. If you need a target to follow.
    /// </summary>
    /// <returns>Active Game Object.</returns>
    /// <param name="obj">Object.</param>
    public static GameObject GetActiveObjectInstance(GameObject obj) {
        // Returns null when no instance of this prefab is active; otherwise the first one in the
        // active list.
        GameObject targ = null;
        int id = obj.GetInstanceID();
        //get first active instance
        if (_activeGameObjects.ContainsKey(id) && _activeGameObjects[id].size > 0) {
            targ = _activeGameObjects[id][0].gameObject;
        }

        return targ;
    }
    /// <summary>
    /// Removes the inactive instances.
    /// This will get rid of extra objects that are instantiated at different times.
    /// </summary>
    /// <param name="obj">GameObject you want to remove inactive pooled objects from.</param>
    public static void RemoveInactiveInstances(GameObject obj) {
        BetterList<PoolableObject> list = null;
        if (_inactiveGameObjects.TryGetValue(obj.GetInstanceID(), out list)) {
            DestroyAndClearList(list);
        }
    }

    /// <summary>
    /// Must be called with an instance created by this factory, since its ReferenceID selects the
    /// lists to move it between.
    /// </summary>
    public static void PoolObject(PoolableObject obj) {
        ChangePoolableList(_activeGameObjects, obj, false);
        ChangePoolableList(_inactiveGameObjects, obj, true);
    }
    /// <summary>
    /// Destruction callback: only the inactive list is cleaned, so a destroyed instance still
    /// listed as active stays there.
    /// </summary>
    private static void RemoveInstance(PoolableObject obj) {
        obj.ObjectDestroyed -= RemoveInstance;
        //remove destroyed object
        BetterList<PoolableObject> l = null;
        if (_inactiveGameObjects.TryGetValue(obj.ReferenceID, out l)) {
            l.Remove(obj);

            if (l.size == 0) {
                l.Release();
            }
        }
    }
#endregion
//=========================================================================================================================================================
#region Private Static Methods
    /// <summary>
    /// Creates the poolable object.
    /// </summary>
    /// <returns>PoolableObject.</returns>
    /// <param name="obj">Object.</param>
    private static PoolableObject CreatePoolableObject(GameObject obj, Transform parentOnLvlLoad) {
        //create new instance
        PoolableObject pObj = null;
        // Instances without a PoolableObject get one added, so any prefab can be pooled.
        GameObject go = GameObject.Instantiate(obj);
        pObj = go.GetComponent<PoolableObject>();
        if (pObj == null) {
            pObj = go.AddComponent<PoolableObject>();
        }

        pObj.ReferenceID = obj.GetInstanceID();
        pObj.ObjectDestroyed += RemoveInstance;
        pObj.SetParentOnLevelLoad(parentOnLvlLoad);

        return pObj;
    }

    private static void ChangePoolableList(Dictionary<int, BetterList<PoolableObject>> dic, PoolableObject obj, bool add) {
        BetterList<PoolableObject> list = null;
        // Lists are created on demand per prefab ID; removing from a missing list creates an empty
        // one.
        if (!dic.TryGetValue(obj.ReferenceID, out list)) {
            //doesn't exist yet, add it
            list = new BetterList<PoolableObject>();
            dic.Add(obj.ReferenceID, list);
        }

        if (add) {
            list.Add(obj);
        }
        else {
            list.Remove(obj);
        }
    }
    /// <summary>
    /// Destroys the and clears list.
    /// </summary>
    /// <param name="list">List.</param>
    private static void DestroyAndClearList(BetterList<PoolableObject> list) {
        // Skipped during application quit, when Unity is already tearing objects down.
        if (!_isQuitting) {
            for (int i = 0; i < list.size; i++) {
                GameObject.Destroy(list[i].gameObject);
            }
            list.Release();
        }
    }
#endregion
//=================================================================================================================================================================================
#region Private Classes
    /// <summary>
    /// Used to help start initialization if not done so already
    /// </summary>
    private class GameObjectFactoryInitObj : MonoBehaviour {
        private void Start() {
            InitializeComplete();
        }

        private void OnDestroy() {
            OnNewLevelLoaded();
        }

        private void OnApplicationQuit() {
            GameQuit();
        }
    }
#endregion
}
