/*
 * On each spawn, launches a pooled trail that follows the bullet's transform, and starts the
 * trail's decay when the bullet is disposed.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletTrailOnSpawn : MonoBehaviour {

	public TrailRendererMidevik _trailRenderer;
	public float _timeTrail = .2f;


	private TrailRendererMidevik _trail;

	private Bullet _bullet;

	/// <summary>
	/// Pre-creates count trail instances in the pool.
	/// </summary>
	public void InitTrails(int count){
		GameObjectFactory.ForceInitPooledObjects(_trailRenderer.gameObject, count);
	}

	void Awake () {
		_bullet = GetComponent<Bullet>();
		_bullet.OnBulletSpawned += OnBulletSpawned;
		_bullet.OnBulletDisposed += OnBulletDestroyed;
		// Disabled on wake; the component has no Update, so it acts only through the bullet's
		// event handlers.
		this.enabled = false;
	}

	void OnDestroy(){
		if(_bullet != null){
			_bullet.OnBulletSpawned -= OnBulletSpawned;
			_bullet.OnBulletDisposed -= OnBulletDestroyed;
		}
	}

	void OnBulletSpawned(){
		_trail = GameObjectFactory.GetObjectInstance(_trailRenderer.gameObject).GetComponent<TrailRendererMidevik>();
		_trail.Launch(_bullet.transform, _bullet.g_bulletRadius, _timeTrail);
	}

	void OnBulletDestroyed(){
		if(_trail != null){
			_trail.StartDecay();
		}
	}

}
