/*
 * When the bullet is disposed, places a pooled copy of the configured object at the bullet's
 * position.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletObjCreateOnDispose : MonoBehaviour {
	public GameObject _object;

	public bool _createIfNotVisible;

	private Bullet _mainBullet;

	private void Awake () {
		_mainBullet = GetComponent<Bullet>();
		_mainBullet.OnBulletDisposed += CreateObject;
	}

	void OnDestroy(){
		_mainBullet.OnBulletDisposed -= CreateObject;
	}

	private void CreateObject(){
		// A bullet disposed while not visible creates nothing unless the flag is set.
		if(_mainBullet.g_isVisible || _createIfNotVisible){
			GameObject createdObj = GameObjectFactory.GetObjectInstance(_object.gameObject);
			createdObj.transform.position = transform.position;
		}
	}
}
