/*
 * Pre-fills object pools when the component wakes: each entry in _objs goes to one of four
 * GameObjectFactory calls, chosen by the component-wide _forceInit flag and the entry's own
 * persist flag.
 */
using System;
using UnityEngine;

public class PoolObjInitializer : MonoBehaviour {
    [Serializable]
    public class InitializeObj {
        public GameObject obj;
        public int count;
        /// <summary>
        /// Defaults to true, so an entry added in the Inspector takes the persist path unless this
        /// is unchecked.
        /// </summary>
        public bool persist = true;
    }

    public bool _forceInit;
    public InitializeObj[] _objs;

    private void Awake() {
        if (_forceInit) {
            for (int i = 0; i < _objs.Length; ++i) {
                if (_objs[i].persist) {
                    GameObjectFactory.ForceInitPooledObjectsPersist(_objs[i].obj, _objs[i].count);
                } else {
                    GameObjectFactory.ForceInitPooledObjects(_objs[i].obj, _objs[i].count, null);
                }
            }
        } else {
            for (int i = 0; i < _objs.Length; ++i) {
                if (_objs[i].persist) {
                    GameObjectFactory.InitPooledObjectsPersist(_objs[i].obj, _objs[i].count);
                } else {
                    GameObjectFactory.InitPooledObjects(_objs[i].obj, _objs[i].count);
                }
            }
        }
    }
}
