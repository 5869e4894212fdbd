/*
 * Spawns pooled particle effects for each bullet event that has an effect assigned. Each effect is
 * placed one width back along negative z and aimed along the bullet's velocity. Awake subscribes
 * only the events with an effect and binds Spawn once to either the plain or the shape-setting
 * routine, so changing _setShape after wake has no effect. OnDestroy repeats the null checks to
 * unsubscribe the same handlers.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletVFX : MonoBehaviour {
	public VFX _spawnVFX, _hitVFX, _hitObjectVFX, _disposeVFX;
	public bool _scaleWithWidth = true;
	public bool _setShape;
	public ParticleSystemShapeType _shapeType;

	private Bullet _b;

	private readonly Vector3 V_BACK = new Vector3(0,0,-1);
	private Vector3 _depthOffset;

	private delegate void SpawnEvent(VFX vfx,Vector3 pos);
	private SpawnEvent Spawn;

	void Awake () {
		_b = GetComponent<Bullet>();
		if(_spawnVFX != null){
			_b.OnBulletSpawned += OnBulletSpawned;
		}
		if( _hitVFX != null){
			_b.OnBulletHit += OnBulletHit;
		}
		if(_hitObjectVFX != null){
			_b.OnBulletHitTarget += OnHitTarget;
		}
		if(_disposeVFX != null){
			_b.OnBulletDisposed += OnBulletDisposed;
		}

		if(_setShape){
			Spawn = SpawnShape;
		}else{
			Spawn = SpawnNormal;
		}
	}

	void OnDestroy(){
		if(_spawnVFX != null){
			_b.OnBulletSpawned -= OnBulletSpawned;
		}
		if( _hitVFX != null){
			_b.OnBulletHit -= OnBulletHit;
		}
		if(_hitObjectVFX != null){
			_b.OnBulletHitTarget -= OnHitTarget;
		}
		if(_disposeVFX != null){
			_b.OnBulletDisposed -= OnBulletDisposed;
		}
	}

	/// <summary>
	/// Pre-creates count instances of each assigned effect in the pool.
	/// </summary>
	public void Init(int count){
		if(_spawnVFX != null){
			GameObjectFactory.ForceInitPooledObjects(_spawnVFX.gameObject, count);
		}
		if(_hitVFX != null){
			GameObjectFactory.ForceInitPooledObjects(_hitVFX.gameObject, count);
		}
		if(_hitObjectVFX != null){
			GameObjectFactory.ForceInitPooledObjects(_hitObjectVFX.gameObject, count);
		}
		if(_disposeVFX != null){
			GameObjectFactory.ForceInitPooledObjects(_disposeVFX.gameObject, count);
		}
	}

	void OnHitTarget (Hitable_Obj t)
	{
		// Hit-target effects appear at the target's center rather than at the bullet's position.
		Spawn(_hitObjectVFX, t.ObjectCenter);
	}

	void OnBulletDisposed ()
	{
		Spawn(_disposeVFX, _b.Position);
	}

	void OnBulletSpawned(){
		Spawn(_spawnVFX, _b.Position);
	}

	void OnBulletHit (Vector3 pos)
	{
		Spawn(_hitVFX, pos);
	}

	void SpawnNormal(VFX v, Vector3 pos){
		if(v != null){
			// Width defaults to 1, and with scaling it is the bullet diameter. For example, radius
			// 0.25 gives width 0.5 and a z offset of -0.5.
			float width = 1;
			if(_scaleWithWidth){
				width = _b.g_bulletRadius*2;
			}
			// LookRotation needs a nonzero direction, so a still bullet falls back to the call
			// without a rotation.
			if(_b.g_velocity.sqrMagnitude > 0f){
				ParticleFactory.CreateParticle(v, pos + V_BACK*width,width, Quaternion.LookRotation(_b.g_velocity.normalized));
			}else{
				ParticleFactory.CreateParticle(v, pos + V_BACK*width,width);
			}
		}
	}

	void SpawnShape (VFX v, Vector3 pos)
	{
		if(v != null){
			float width = 1;
			if(_scaleWithWidth){
				width = _b.g_bulletRadius*2;
			}
			if(_b.g_velocity.sqrMagnitude > 0f){
				ParticleFactory.CreateParticleShape(v, pos + V_BACK*width,width, Quaternion.LookRotation(_b.g_velocity.normalized), _shapeType);
			}else{
				// A still bullet gets the identity rotation here.
				ParticleFactory.CreateParticleShape(v, pos + V_BACK*width,width, Quaternion.identity ,_shapeType);
			}
		}
	}
}
