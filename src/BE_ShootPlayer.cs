/*
 * Fires the enemy's gun at the player on a random timer. Init creates the timer that calls Fire,
 * enabling picks a bullet and schedules the first shot, and each Fire schedules the next one while
 * the behaviour stays enabled; freezing pauses the timer.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class BE_ShootPlayer : HitableBehaviour
{
	public float _initDelayFirstShot = -1;

	public CustomMidevik.MinMaxFloatValue _fireFrequency;
	public CustomMidevik.MinMaxFloatValue _timeToHitPlayer;
	public Bullet[] _customBullets;
	public float _offset;
	
	private Gun_Abstract _gun;
	private Transform _gunTransform;
	
	public bool _rotateGunTowardsPlayer;
	private TimeDelayPlayer _td;
	
	private Bullet _bullet;
	private Vector3 _initRotation;

	protected override void Init(HitableBehaviourRoot holder)
	{
		_gun = holder.Enemy.Gun;
		_td = TimerManager.AddTimerCallBack<TimeDelayPlayer>(Fire, gameObject);
		
		_gunTransform = _gun.GetComponent<Transform>();
		_initRotation = _gunTransform.localEulerAngles;
	}
	
	protected override void BehaviourDestroy(HitableBehaviourRoot holder) {}

	protected override void OnEnableBehaviour(bool en)
	{
		if (en)
		{
			if (_customBullets.Length > 0)
			{
				_bullet = _customBullets[Random.Range(0, _customBullets.Length)];
			}
			else
			{
				_bullet = _gun.DefaultBullet;
			}
			
			// A negative value, such as the default -1, makes the first shot wait a random fire
			// interval instead.
			if (_initDelayFirstShot >= 0)
			{
				_td.StartDelay(_initDelayFirstShot);
			}
			else
			{
				_td.StartDelay(_fireFrequency.RandomValue);
			}
		}
	}

	private void Fire ()
	{
        Vector3 playerCenter = PlayerBehaviour.Instance.ObjectCenter;
        // Only x is jittered: with _offset 0.5 the aim point lies up to 0.5 either side of the
        // player's center.
        Vector3 target = new Vector3(playerCenter.x + Random.Range(-_offset, _offset), playerCenter.y, playerCenter.z);
		
		float t = _timeToHitPlayer.RandomValue;
		// A sampled time of zero or less leaves the gun's CustomVelocity unchanged.
		if (t > 0)
		{
			_gun.CustomVelocity = Physics2DExtensions.CalculateSpeed(_gun.SpawnPoint.position, target, t, _bullet.VelocityWorld.y);
		}
		
		if (_rotateGunTowardsPlayer)
		{
			// The Vector2 cast drops z, keeping the aim direction in the 2D plane.
			_gunTransform.rotation = Quaternion.LookRotation((Vector2)(target - _gunTransform.position));
		}
		else
		{
			_gunTransform.localEulerAngles = _initRotation;
		}
		
		_gun.FireBullet(_bullet);
        if (IsEnabled) _td.StartDelay(_fireFrequency.RandomValue);
	}

	protected override void OnObjFrozen(bool frozen)
	{
		base.OnObjFrozen(frozen);
		if (frozen)
		{
			_td.StopDelay();
		}
		else
		{
            _td.ResumeDelay(_fireFrequency.RandomValue);
		}

	}
}
