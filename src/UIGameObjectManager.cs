/*
 * Singleton that pre-pools health bar objects under its own transform (initAmnt copies, 30 by
 * default) and hands out pooled instances of a given prefab with scale reset to one.
 */
using UnityEngine;

public class UIGameObjectManager : MonoBehaviour {
	public UIHealthBar _healthbar;
	public int initAmnt = 30;

	private static UIGameObjectManager _instance;
	public static UIGameObjectManager Instance { get { return _instance; } }

	private Transform transform;

	void Awake () {
		_instance = this;
		transform = GetComponent<Transform>();
		GameObjectFactory.InitPooledObjects(_healthbar.gameObject, initAmnt, transform);
	}

	public GameObject GetObject (GameObject obj) {
		GameObject o = GameObjectFactory.GetObjectInstance(obj, transform);

		o.transform.localScale = Vector3.one;

		return o;
	}
}
