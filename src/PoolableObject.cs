/*
 * Hands its game object to GameObjectFactory.PoolObject whenever it is disabled, and can move it
 * under a stored parent and disable it when a level-preload message arrives. It raises
 * ObjectDestroyed when destroyed.
 */
using UnityEngine;
using System;

public class PoolableObject : MonoBehaviour {

    public event Action<PoolableObject> ObjectDestroyed;

    private bool _disableOnStart;
    private Transform _parentOnLoadLevel;
    /// <summary>
    /// Stays -1 until a ReferenceID is assigned.
    /// </summary>
    private int _id = -1;

	void OnDestroy () {
        // Unsubscribes only when a parent was set, the same condition under which
        // SetParentOnLevelLoad subscribed.
        if (_parentOnLoadLevel != null)
            Messenger<Levels>.RemoveListener(Messages.LEVEL_PRELOAD, OnLvlLoad);

        if (ObjectDestroyed != null)
            ObjectDestroyed(this);
	}

    private void Start()
    {
        if(_disableOnStart)
            gameObject.SetActive(false);
    }

    public void SetParentOnLevelLoad(Transform parent)
    {
        _parentOnLoadLevel = parent;
        transform.parent = _parentOnLoadLevel;

        if (_parentOnLoadLevel != null)
            Messenger<Levels>.AddListener(Messages.LEVEL_PRELOAD, OnLvlLoad);
    }

    void OnDisable()
    {
        GameObjectFactory.PoolObject(this);
    }

    private void OnLvlLoad(Levels level)
    {
        transform.parent = _parentOnLoadLevel;
        // Disabling triggers OnDisable, so the object is pooled after being reparented.
        gameObject.SetActive(false);
    }

    #region Properties

    public bool DisableOnStart
    {
        set { _disableOnStart = value; }
    }

    public int ReferenceID
    {
        get { return _id; }
        set { _id = value; }
    }

    #endregion
}
