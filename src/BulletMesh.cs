/*
 * On each spawn of the bullet, pulls a pooled mesh object and scales it to the bullet radius. The
 * mesh follows the bullet every LateUpdate and is deactivated on dispose.
 */
using UnityEngine;

public class BulletMesh : MonoBehaviour {
	public GameObject _bulletMesh;

	private Transform _obj;
	private Bullet _bullet;

	private Vector3 _offset;
	
	private void Awake () {
		_bullet = GetComponent<Bullet>();
		_bullet.OnBulletSpawned += OnBulletSpawned;
		_bullet.OnBulletDisposed += OnBulletDisposed;
	}

	void OnDestroy(){
		_bullet.OnBulletSpawned -= OnBulletSpawned;
		_bullet.OnBulletDisposed -= OnBulletDisposed;		
	}

	void OnBulletSpawned ()
	{
		_obj = GameObjectFactory.GetObjectInstance(_bulletMesh).GetComponent<Transform>();
		_obj.localScale = Vector3.one*_bullet.g_bulletRadius;
		// Shifts the mesh forward on z by one radius.
		_offset = Vector3.forward * _bullet.g_bulletRadius;
	}

	void OnBulletDisposed ()
	{
		_obj.gameObject.SetActive(false);
	}

	void LateUpdate () {
		_obj.position = _bullet.Position + _offset;
	}
}
