/*
 * Spawns child bullets from a main bullet when it hits, hits a target, or is disposed, as chosen
 * by _createOn. Init hooks exactly one event and first calls Remove, so it can be called again to
 * rebind to another bullet. CreateObject fires each listed BulletObject once, plus _newCustomCount
 * copies of _customBullet fanned around the main bullet's heading. CreateBullet takes an instance,
 * shares or copies the main bullet's stats, applies custom overrides, optionally exempts targets
 * the main bullet already damaged, and spawns it.
 */
using UnityEngine;

public class BulletCreateBullet : MonoBehaviour 
{
	public BulletObject _customBullet;
	public int _customCount;
	public float _customSeperation;
	
	public BulletObject[] _bullets;
	public bool _createIfNotVisible;
	public CreateOn _createOn;

	private int _newCustomCount;
	private float _newDistanceOffset;

	private Bullet _mainBullet;
	private bool _hasMainBullet;

	public enum CreateOn
	{
		Dispose,
		BulletHit,
		BulletHitObject
	}

	void Awake() 
	{
		Init(GetComponent<Bullet>());
	}

	private void OnDestroy ()
	{
		Remove();
	}

	public void Init(Bullet mainBullet)
	{
		Remove();
		
		_mainBullet = mainBullet;
		
		if(_mainBullet != null)
		{
			// Resets the count to the inspector value on every Init, so CustomCount must be set
			// afterwards.
			_newCustomCount = _customCount;

			_hasMainBullet = true;
			
			switch(_createOn)
			{
			case CreateOn.BulletHit: _mainBullet.OnBulletHit += OnHit; break;
			case CreateOn.Dispose: _mainBullet.OnBulletDisposed += OnDisposed; break;
			case CreateOn.BulletHitObject: _mainBullet.OnBulletHitTarget += OnHitObject; break;
			}
		}
	}

	private void Remove ()
	{
		if(_hasMainBullet)
		{
			_hasMainBullet = false;

			switch(_createOn)
			{
			case CreateOn.BulletHit: _mainBullet.OnBulletHit -= OnHit; break;
			case CreateOn.Dispose: _mainBullet.OnBulletDisposed -= OnDisposed; break;
			case CreateOn.BulletHitObject: _mainBullet.OnBulletHitTarget -= OnHitObject; break;
			}
		}
	}

	private void OnDisposed()
	{
		CreateObject(_mainBullet.Position);
	}
	
	private void OnHit(Vector3 pos)
	{
		CreateObject(pos);
	}

	private void OnHitObject(Hitable_Obj obj)
	{
		CreateObject(_mainBullet.Position);
	}

	private void CreateObject (Vector3 pos)
	{
		if(_mainBullet.g_isVisible || _createIfNotVisible)
		{
			if(_newCustomCount > 0 || _bullets.Length > 0)
			{
				float baseAngle = 0;
				
				// The heading in radians; a stationary main bullet gives 0.
				if(_mainBullet.g_velocity.sqrMagnitude > 0)
					baseAngle = Mathf.Atan2(_mainBullet.g_velocity.y,_mainBullet.g_velocity.x);

				for(int i = 0; i < _bullets.Length; i ++)
					CreateBullet(_bullets[i],_bullets[i]._bulletAngle._localSpace? baseAngle : 0,pos);

				// Centres the fan: with a count of 3 and a separation of 15, extraSep is 15 and
				// the offsets are -15, 0 and 15 degrees.
				float extraSep = _customSeperation*(_newCustomCount-1)/2f;
				
				if(!_customBullet._bulletAngle._localSpace)
					baseAngle = 0;
				
				for(int i = 0; i < _newCustomCount; i ++)
					CreateBullet(_customBullet, (_customSeperation*i-extraSep)*Mathf.Deg2Rad + baseAngle, pos);
			}
		}
	}

	private void ShootCustomBullets(Bullet bullet, float seperation, Vector3 pos)
	{
		
	}

	private void CreateBullet(BulletObject bulletObj, float angleOffset, Vector3 pos)
	{
		Bullet spawnBullet;

		// Without a prefab, the factory bullet gets the shared bonus stats at a third of the
		// radius. A prefab instance instead shares the main bullet's StatBonus.
		if(bulletObj._bullet == null)
		{
			spawnBullet = BulletFactory.GetBullet(null,0,0);
			spawnBullet.SetBonusBulletStats(_mainBullet.BonusStats,false);
		}
		else
		{
			spawnBullet = GameObjectFactory.GetObjectInstance(bulletObj._bullet.gameObject).GetComponent<Bullet>();
			spawnBullet.BonusStats = _mainBullet.BonusStats;
		}

		float angle = Random.Range(bulletObj._bulletAngle._bulletAngleMin,bulletObj._bulletAngle._bulletAngleMax)*Mathf.Deg2Rad;
		Vector3 direction = new Vector2(Mathf.Cos(angle+angleOffset), Mathf.Sin(angle+angleOffset));

		// For example, SpawnSpeed 20 with a rolled percent of 50 adds 10 to the random base speed.
		float vel = Random.Range((float)bulletObj._velocity.Min,(float)bulletObj._velocity.Max);
		
		vel += _mainBullet.SpawnSpeed*bulletObj._addMainVelocityPercent.RandomValue*0.01f;

		// Negative custom values keep the prefab defaults. This call must come before Spawn, which
		// freezes the radius.
		spawnBullet.SetCustomBullet(bulletObj._customRadius,bulletObj._customDamage,bulletObj._customStoppingPower, _mainBullet.GetStatType());

		if(bulletObj._ignoreMainContact)
			spawnBullet.AddToDamagedObjects(_mainBullet.DamagedObjects, bulletObj._ignoreContactDuration);
		
		// The child starts offset along its own direction, by the per-object offset plus
		// DistanceOffsetAdd.
		spawnBullet.Spawn(pos+direction*(bulletObj._distanceOffset+_newDistanceOffset),direction.normalized*vel, _mainBullet.BulletShooter);
	}

	[System.Serializable]
	public class BulletObject
	{
		public Bullet _bullet;
		public bool _ignoreMainContact;
		public float _ignoreContactDuration = 0.25f;
		public CustomMidevik.BulletAngle _bulletAngle;
		public CustomMidevik.MinMaxIntValue _addMainVelocityPercent;
		public CustomMidevik.MinMaxIntValue _velocity;
		public float _customRadius = -1;
		public int _customDamage = -1;
		public int _customStoppingPower = -1;
		public float _distanceOffset = 0.5f;
	}

	public int CustomCount
	{
		set
		{
			_newCustomCount = value;
		}
	}

	public float DistanceOffsetAdd
	{
		set
		{
			_newDistanceOffset = value;
		}
	}
}
