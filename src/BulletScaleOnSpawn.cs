/*
 * On each bullet spawn, rescales the object to its starting scale times the bullet radius, and
 * doubles that by default.
 */
using UnityEngine;

public class BulletScaleOnSpawn : MonoBehaviour {
	public bool _radiusDouble = true;

	public Bullet _bullet;
	private Vector3 _initScale;
	private float _scale;
	
	// Use this for initialization
	void Awake () {
		_initScale = transform.localScale;
		if(_bullet == null){
			_bullet = GetComponent<Bullet>();
		}
		_bullet.OnBulletSpawned += OnBulletSpawned;

		// Example: a starting scale of 1 with radius 0.5 gives scale 1 when doubled, or 0.5 when
		// not.
		_scale = _radiusDouble ? 2 : 1;
	}

	void OnDestroy(){
		if(_bullet != null){
			_bullet.OnBulletSpawned -= OnBulletSpawned;
		}
	}

	void OnBulletSpawned ()
	{
		transform.localScale = _initScale * _bullet.g_bulletRadius * _scale;
	}
}
