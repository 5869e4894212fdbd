/*
 * Runs one projectile from spawn to disposal. Spawn places the bullet, rolls its damage type,
 * picks a collision mask, starts the lifetime timer and tests overlaps at the start point. Each
 * frame, Update runs the OnUpdate chain, and Move casts a circle along the step and hands
 * colliders to HitObject. HitObject uses the list of already damaged SpawnIDs to decide contact,
 * applies damage through DamageReceiver, raises the bullet's events and disposes on contact.
 * Dispose only deactivates the object, and OnDisable resets the custom size and damage and clears
 * the damaged list before the next Spawn. All bonus stats come from BonusStats, which falls back
 * to one static StatBonus shared by every bullet that has none assigned.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{
	/// <summary>
	/// Hides MonoBehaviour.transform with a reference cached in Awake, so every later use reads
	/// this field.
	/// </summary>
	new protected Transform transform;

	/// <summary>
	/// Static, so one listener counts shots and hits across all bullets, but only for bullets
	/// spawned with saveAccuracy set.
	/// </summary>
	public static event System.Action OnBulletAccuracyHit;
	public static event System.Action OnBulletAccuracyShot;
	public event System.Action OnBulletSpawned, OnBulletDisposed;
	public event System.Action<Vector3> OnBulletHit;
	public event System.Action<Hitable_Obj> OnBulletHitTarget;

	/// <summary>
	/// Both delegates are bound once in Awake and invoked with no null check, so Awake must have
	/// run before Update or Move.
	/// </summary>
	event System.Action<Vector2, float> CheckCol;
	event System.Action OnUpdate;

	public float _bulletLife = 1;	
	public int _bDamage = 1;
	public int _stoppingPower = 1;
	public bool _destroyOnContact = true;
	public bool _contactImmobile = true;

	public BulletType _bType;

	/// <summary>
	/// _radius holds the current radius, either this one or a custom one, and _newRadius holds the
	/// bonus-scaled radius that is fixed at Spawn and used by every cast.
	/// </summary>
	public float _bulletRadius; //Without StatBonus
	public bool _passiveBullet;
	public bool _pushFromCenter;

	/// <summary>
	/// Treated as a constant acceleration, but it is only hooked into OnUpdate if it is nonzero
	/// when Awake runs.
	/// </summary>
	public Vector2 _velocityWorld = new Vector2(0,0);
	bool _updateVelocity;

	bool _saveAccuracy; //For Bullet Accuracy

	BulletShooter _shooter;
	StatBonus _statBonus;

	BulletDamageType _dType;

	float _radius;
	float _newRadius;
	int _newDamage, _newStoppingPower;

	StatType _statType, _newStatType;

	protected Vector2 _velocity;
	float _spawnSpeed;
	bool _spawned;
	Vector2 _prevPos;

	TimeDelayPlayer _delayLife;
	TimeDelayPlayer _tdClearDmgObjs;

	protected int _collisionLayer;

	/// <summary>
	/// Shared by every bullet, so results are valid only until the next cast by any bullet, and
	/// each cast returns at most MAX_HITS_BULLET colliders.
	/// </summary>
	protected static Collider2D[] _collisions = new Collider2D[MAX_HITS_BULLET];
	protected static RaycastHit2D[] _rayHits = new RaycastHit2D[MAX_HITS_BULLET];

	/// <summary>
	/// SpawnIDs already hit. This stops a bullet that passes through targets from damaging the same
	/// one every frame. It can be seeded from a parent bullet and is cleared by a timer or on
	/// disable.
	/// </summary>
	BetterList<int> _damagedObjects;

	/// <summary>
	/// SetBonusBulletStats writes into this shared instance, so the change reaches every bullet
	/// that uses the fallback.
	/// </summary>
	private static StatBonus _statBonusBonusBullets = new StatBonus();

	protected const float MIN_DISTANCE_RAY = 0.33f; //The Minimum Distance of Normal Raycast Check
	
	private const int LETHAL_MULTIPLIER = 5;
	private const int MAX_HITS_BULLET = 80; //The Maximum Amount a Bullet can hit

	public const int BULLET_DEPTH = -8;

	virtual protected void Awake () 
	{
		transform = base.transform;

		// The first timer ends the bullet's life with Dispose, and the second empties the damaged
		// list after the delay given to AddToDamagedObjects.
		_delayLife = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Dispose,gameObject);
		_tdClearDmgObjs = TimerManager.AddTimerCallBack<TimeDelayPlayer>(ClearDamagedObjects,gameObject);
		_damagedObjects = new BetterList<int>();

		InitSize();
		_statType = GetStatType();
		_newStatType = _statType;

		if(_destroyOnContact)
			CheckCol += CheckCollisionWhenDestroyable;
		else
			CheckCol += CheckCollisionInAll;

		OnUpdate += Move;

		if(_velocityWorld.sqrMagnitude != 0)
			OnUpdate += UpdateVelocityWorld;
	}

	private void OnDestroy ()
	{
		if(_destroyOnContact)
			CheckCol -= CheckCollisionWhenDestroyable;
		else
			CheckCol -= CheckCollisionInAll;

		OnUpdate -= Move;
		
		if(_velocityWorld.sqrMagnitude != 0)
			OnUpdate -= UpdateVelocityWorld;
	}

	/// <summary>
	/// Resetting here stops values set by SetCustomBullet on one use from carrying into the next
	/// Spawn.
	/// </summary>
	virtual protected void OnDisable ()
	{
		InitSize ();
		ClearDamagedObjects ();
	}

	private void Update () 
	{
		OnUpdate();
	}

	private void UpdateVelocityWorld ()
	{
		// For example, with _velocityWorld (0,-10) and a delta of 0.02, the y velocity drops by
		// 0.2 each frame.
		_velocity += _velocityWorld*GameDelta.g_playerDTime;
	}

	#region PUBLIC_METHODS
	/// <summary>
	/// A negative argument keeps the inspector default, so radius -1 and damage 3 give
	/// _bulletRadius and 3. Call this before Spawn, because Spawn freezes the radius into
	/// _newRadius.
	/// </summary>
	public void SetCustomBullet(float radius, int damage, int stoppingPower, StatType statType)
	{
		_newStatType = statType;
		_newStoppingPower = stoppingPower >= 0 ? stoppingPower : _stoppingPower;
		_radius = radius >= 0 ? radius : _bulletRadius;
		_newDamage = damage >= 0 ? damage : _bDamage;
	}

	public void SetCustomBullet(float radius, int damage, int stoppingPower)
	{
		SetCustomBullet(radius, damage, stoppingPower, _statType);
	}

	public void InitSize()
	{
		_newStatType = _statType;
		_newStoppingPower = _stoppingPower;
		_radius = _bulletRadius;
		_newDamage = _bDamage;
	}

	/// <summary>
	/// Spawn the specified spawnPos, vel, shooter and saveAccuracy.
	/// </summary>
	/// <param name="spawnPos">Spawn position.</param>
	/// <param name="vel">Velocity.</param>
	/// <param name="shooter">Shooter.</param>
	/// <param name="saveAccuracy">If set to <c>true</c> save accuracy.</param>
	public void Spawn(Vector2 spawnPos, Vector2 vel, BulletShooter shooter, bool saveAccuracy = false)
	{
		_saveAccuracy = saveAccuracy;

		if(_saveAccuracy && OnBulletAccuracyShot != null)
			OnBulletAccuracyShot();

		_spawned = true;
		// A zero velocity makes a stationary bullet: the rotation is left alone, Move never casts,
		// and the stopping power is zeroed at the end of Spawn.
		_updateVelocity = (vel.sqrMagnitude > 0);

		if(_updateVelocity)
		{
			transform.rotation = Quaternion.LookRotation (vel.normalized);
		}
		
		transform.position = new Vector3 (spawnPos.x,spawnPos.y,BULLET_DEPTH);
		// The start point of the first cast, and the centre of the overlap test at spawn.
		_prevPos = transform.position;
		_spawnSpeed = vel.magnitude;
		_velocity = vel;

		// The radius, scaled by the bonus stat, is computed once here and stays fixed for the
		// bullet's whole life.
		_newRadius = g_bulletRadius;
		_dType = BulletDamageType.Normal;

		// Random.Range(0,999) with ints yields 0 to 998, so a stat value of 50 triggers on 50 of
		// 999 rolls. Lethal is tested first, and crit is rolled only when lethal fails.
		if(BonusStats.GetStat(StatType.LethalShot).Value > UnityEngine.Random.Range(0,999))
			_dType = BulletDamageType.Lethal;
		else if(BonusStats.GetStat(StatType.CritChance).Value > UnityEngine.Random.Range(0,999))
			_dType = BulletDamageType.Crit;
		
		_shooter = shooter;

		// Player bullets test against the hitable mask, and every other shooter uses the mask
		// aimed at the player.
		if(_shooter == BulletShooter.Player)
			_collisionLayer = LayerManager._bulletLMHitable;
		else
			_collisionLayer = LayerManager._bulletLMFPlayer;

		_delayLife.StartDelay(_bulletLife);

		if(OnBulletSpawned != null)
			OnBulletSpawned();

		// Runs after OnBulletSpawned, so listeners are already set up when hits at the spawn point
		// fire events.
		CheckCollisionsOnSpawn(_newRadius);

		// This comes after the spawn check, so a stationary bullet's spawn hits still carry full
		// stopping power.
		if(!_updateVelocity)
			_newStoppingPower = 0;
	}

	virtual protected void CheckCollisionsOnSpawn (float radius)
	{
		int objHit = Physics2D.OverlapCircleNonAlloc(_prevPos,radius,_collisions,_collisionLayer);

		for(int i = 0; i < objHit; i ++)
			HitObject(_collisions[i], transform.position, true);
	}

	public void HitObject(Collider2D obj, Vector2 hitPos, bool onSpawn = false)
	{
		DamageReceiver dmg = obj.GetComponent<DamageReceiver>();
		bool noReceiver = dmg == null;
		bool canContact = true;

		// Without a DamageReceiver, canContact stays true, so receiverless colliders such as the
		// floor always reach the block below.
		if(!noReceiver)
		{
			canContact = CanContactObject(dmg.Host, onSpawn);

			if(canContact)
			{
				// The ID is recorded before the events and damage, so any re-entry during them
				// sees the target as already hit.
				AddToDamagedObjects(dmg.Host.SpawnID);

				if(OnBulletHitTarget != null)
				{
					// A moving bullet that dies on contact is moved to the hit point first, so
					// listeners read the impact position.
					if(_updateVelocity && _destroyOnContact)
						transform.position = new Vector3(hitPos.x, hitPos.y, BULLET_DEPTH);

					OnBulletHitTarget(dmg.Host);
				}
				
				dmg.BulletDamageReceived(this, new Vector3(hitPos.x,hitPos.y,BULLET_DEPTH));
				
				if(_saveAccuracy && OnBulletAccuracyHit != null)
					OnBulletAccuracyHit();
			}
		}

		if((noReceiver && !CheckOffScreen()) || canContact)
		{
			// Suppresses OnBulletHit for receiverless hits off screen, yet a bullet that dies on
			// contact is still disposed below.
			if(OnBulletHit != null && !(noReceiver && CheckOffScreen()))
				OnBulletHit(new Vector3(hitPos.x,hitPos.y,BULLET_DEPTH));
			
			if(_destroyOnContact && canContact)
			{
				if(_updateVelocity)
				{
					transform.position = new Vector3(hitPos.x,hitPos.y,BULLET_DEPTH);
					_prevPos = transform.position;
				}

				Dispose();
			}
		}
	}

	public void Dispose()
	{
		// Guarded by _spawned, so the lifetime timer, a hit and the ground check together raise
		// OnBulletDisposed only once per spawn.
		if(_spawned)
		{
			if(OnBulletDisposed != null)
				OnBulletDisposed();
			
			_tdClearDmgObjs.StopDelay();
			gameObject.SetActive(false);
			_spawned = false;
		}
	}
	#endregion

	virtual protected void Move()
	{
		if(_updateVelocity)
		{
			_prevPos = transform.position;
			// For example, velocity (10,0) with a delta of 0.02 moves the bullet 0.2. The cast
			// then reaches 0.33 while the position advances only 0.2.
			Vector2 newPos = _prevPos + _velocity*GameDelta.g_playerDTime;
			// The step length is the cast distance, raised to a minimum of 0.33.
			float dist = (newPos-_prevPos).magnitude;
			
			if(dist < MIN_DISTANCE_RAY)
				dist = MIN_DISTANCE_RAY;
			
			// Collisions are tested before the move. A hit may dispose the bullet, but the
			// position below is still updated.
			CheckCol(newPos,dist);

			transform.position = new Vector3 (newPos.x,newPos.y,BULLET_DEPTH);

			// Any y below 0 counts as the ground: the bullet is clamped to y=0, reports a hit if
			// on screen, and is disposed.
			if(newPos.y < 0)
			{
				transform.position = new Vector3 (newPos.x,0,BULLET_DEPTH);
				
				if(OnBulletHit != null && !CheckOffScreen())
					OnBulletHit(transform.position);

				Dispose();
			}
		}
		else if(_contactImmobile)
		{
			CheckCollisionsOnSpawn(_newRadius);
		}
	}

	void CheckCollisionInAll (Vector2 newPos, float dist)
	{
		// Handles every hit along the cast. This method is bound only when _destroyOnContact is
		// false, so the raw hit point is passed.
		int allHits = Physics2D.CircleCastNonAlloc(_prevPos,_newRadius,(newPos-_prevPos).normalized,_rayHits,dist,_collisionLayer | LayerManager._bulletLMFloor);

		for(int i = 0; i < allHits; i ++)
			HitObject(_rayHits[i].collider, _destroyOnContact ? (Vector2)Vector3.Project(_rayHits[i].point - newPos, _prevPos - newPos) + newPos : _rayHits[i].point, false);
	}

	void CheckCollisionWhenDestroyable (Vector2 newPos, float dist)
	{
		// Only the nearest hit is used. The point is projected onto the path: from prev (0,0) to
		// new (1,0), a hit at (0.5,0.2) becomes (0.5,0).
		int allHits = Physics2D.CircleCastNonAlloc(_prevPos,_newRadius,(newPos-_prevPos).normalized,_rayHits,dist,_collisionLayer | LayerManager._bulletLMFloor);

		if(allHits > 0)
			HitObject(_rayHits[0].collider, _destroyOnContact ? (Vector2)Vector3.Project(_rayHits[0].point - newPos, _prevPos - newPos) + newPos : _rayHits[0].point, false);
	}

	bool CanContactObject(Hitable_Obj obj, bool onSpawn)
	{
		// A target that has never appeared, or whose SpawnID is already listed, cannot be
		// contacted.
		if(!obj.HasAppearedOnce)
			return false;

		int id = obj.SpawnID;

		for(int i = 0; i < _damagedObjects.size; i ++)
			if(_damagedObjects[i] == id)
				return false;

		// A dead target found at spawn by a bullet that dies on contact is recorded and skipped,
		// so it is not tested again.
		if(!obj.g_isAlive && onSpawn && _destroyOnContact)
		{
			AddToDamagedObjects(id);
			return false;
		}

		return true;
	}

	bool CheckOffScreen ()
	{
		// Tests only the horizontal camera bounds, and the bullet counts as off screen only once
		// its whole radius is past an edge.
		if(transform.position.x-_newRadius > GameCamera.Instance.MaxX || transform.position.x+_newRadius < GameCamera.Instance.MinX)
			return true;
		else
			return false;
	}

	/// <summary>
	/// A dmgDelay of zero or less does nothing. Otherwise, the timer later clears the whole list,
	/// including IDs this bullet added itself.
	/// </summary>
	public void AddToDamagedObjects(BetterList<int> dmgObjs, float dmgDelay, bool clearPrevious = false)
	{
		if(dmgDelay > 0)
		{
			if(clearPrevious)
				ClearDamagedObjects();

			for(int i = 0; i < dmgObjs.size; i ++)
				AddToDamagedObjects(dmgObjs[i]);
			
			_tdClearDmgObjs.StartDelay(dmgDelay);
		}
	}

	public void SetBonusBulletStats(StatBonus stats, bool keepRadius)
	{
		// For example, a radius stat of 30 becomes 10 unless keepRadius is set. The result is
		// written to the shared fallback.
		_statBonusBonusBullets.GetStat(StatType.BulletRadius).Value = stats.GetStat(StatType.BulletRadius).Value/(keepRadius? 1 : 3);
	}

	private void AddToDamagedObjects(int id)
	{
		_damagedObjects.Add(id);
	}

	private void ClearDamagedObjects()
	{
		_damagedObjects.Clear();
	}

	/// <summary>
	/// Selects the stat that scales the radius in g_bulletRadius: BulletRadius for normal bullets
	/// and SpellPower for spells.
	/// </summary>
	public StatType GetStatType()
	{
		switch(_bType)
		{
		case BulletType.Normal:
			return StatType.BulletRadius;
			
		case BulletType.Spell:
			return StatType.SpellPower;

		default:
			return StatType.None;
		}
	}
		
	public bool g_isVisible
	{
		get
		{
			return !CheckOffScreen();
		}
	}

	public BulletShooter BulletShooter
	{
		get
		{
			return _shooter;
		}
	}
	
	public BulletDamageType BulletDmgType
	{
		get
		{
			return _dType;
		}
	}
	
	public BulletType g_bulletType
	{
		get
		{
			return _bType;
		}
	}
	
	public float g_stoppingPower
	{
		get
		{
			return _newStoppingPower*BonusStats.GetStat(StatType.StoppingPower).ValuePercent;
		}
	}

	public Vector2 g_velocity
	{
		get
		{
			return _velocity;
		}
	}

	public float g_bulletRadius
	{
		get
		{
			// For example, _radius 0.5 with a stat value of 20 gives 0.5 × 1.2 = 0.6.
			return _radius*(1+BonusStats.GetStat(_newStatType).Value/100f);
		}
	}

	public float g_bulletInitRadius
	{
		get
		{
			return _radius;
		}
	}

	public bool UpdateVelocty
	{
		get
		{
			return _updateVelocity;
		}
	}

	public bool g_pushFromCenter
	{
		get
		{
			return _pushFromCenter;
		}
	}

	public Vector2 VelocityWorld 
	{
		get 
		{
			return _velocityWorld;
		}
	}

	public BetterList<int> DamagedObjects 
	{
		get 
		{
			return _damagedObjects;
		}
	}

	public float SpawnSpeed 
	{
		get 
		{
			return _spawnSpeed;
		}
	}

	public bool IsPassive 
	{
		get 
		{
			return _passiveBullet;
		}
	}

	public Vector3 Position 
	{
		get
		{
			return transform.position;
		}
	}

	public Vector3 PrevPositon 
	{
		get 
		{
			return _prevPos;
		}
	}

	public float g_lifePercent 
	{
		get 
		{
			return _delayLife.g_percentComplete;
		}
	}

	public float LifetTime 
	{
		get 
		{
			return _bulletLife;
		}
	}

	public StatBonus BonusStats 
	{
		get 
		{
			// Falls back to the shared static StatBonus when none has been assigned.
			if(_statBonus == null)
				return _statBonusBonusBullets;
			else
				return _statBonus;
		}

		set 
		{
			_statBonus = value;
		}
	}

	public int g_bulletDamage
	{
		get
		{
			// For example, with NewDamage 10: lethal gives 50, and crit with CritMultiplier 50
			// gives (int)(10 × 1.5) = 15, truncated.
			switch(_dType)
			{
			default: return NewDamage;
			case BulletDamageType.Lethal: return NewDamage*LETHAL_MULTIPLIER;
			case BulletDamageType.Crit: return (int)(NewDamage*(1+BonusStats.GetStat(StatType.CritMultiplier).Value/100f));				
			}
		}
	}

	int NewDamage
	{
		get
		{
			// Adds the Damage bonus stat to the base or custom damage.
			return _newDamage+BonusStats.GetStat(StatType.Damage).Value;
		}
	}
}
