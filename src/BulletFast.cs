/*
 * Moves a pooled bullet by sweeping its path with casts each frame instead of using physics
 * contacts. On wake it hands itself to the required bounce and create components, and disabling
 * the object returns it to the bullet pool.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet_Create))]
[RequireComponent(typeof(Bullet_Bounce))]

public class BulletFast : Bullet 
{
	private Bullet_Bounce _bBounce;
	private Bullet_Create _bCreate;

	public Bullet_Bounce BulletBounce{
		get{return _bBounce;}
	}

	public Bullet_Create BulletCreate{
		get{return _bCreate;}
	}

	protected override void Awake () {
		base.Awake();
		_bBounce = GetComponent<Bullet_Bounce>();
		_bCreate = GetComponent<Bullet_Create>();
		_bBounce.Init(this);
		_bCreate.Init(this);
	}

	protected override void OnDisable () {
		base.OnDisable();
		BulletFactory.PoolBullet(this);
	}

	protected override void Move(){

		//Raycast Move
		Vector2 startPos = transform.position;
		Vector2 endPos = startPos + _velocity * GameDelta.g_playerDTime;

		float len = Vector2.Distance(endPos, startPos);
		// Clamps very short steps, such as one from a zero velocity, to a minimum cast length so
		// that a nearly still bullet still sweeps some distance.
		if(len < MIN_DISTANCE_RAY) {
			len = MIN_DISTANCE_RAY;
		}

		int hits = Physics2D.CircleCastNonAlloc(startPos, g_bulletRadius,endPos - startPos, _rayHits, len, _collisionLayer);

		if(hits > 0){
			// Projects the contact point onto the travel line so that the reported hit position
			// lies on the bullet's path.
			HitObject(_rayHits[0].collider, ((Vector2)Vector3.Project(_rayHits[0].point - endPos, startPos - endPos) + endPos), false);
			
		}else if(_velocity.y < 0){
			hits = Physics2D.RaycastNonAlloc(startPos,endPos - startPos, _rayHits, len, LayerManager._bulletLMFloor);
			if(hits > 0){
				HitObject (_rayHits[0].collider, _rayHits[0].point);
			}
		}

		if(UpdateVelocty){
			_velocity += VelocityWorld*GameDelta.g_playerDTime;
		}
		transform.position = new Vector3(endPos.x,endPos.y,-8f);//set the z-axis so the bullets are always infront or behind some objects
	}

	protected override void CheckCollisionsOnSpawn (float radius)
	{
		base.CheckCollisionsOnSpawn(0f);
	}
}
