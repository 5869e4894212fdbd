/*
 * Chains a bullet into bounce bullets. On the first hit of any kind while bounces remain, it
 * spawns a factory bounce bullet at the hit point with the velocity reflected and the bounce count
 * raised. _hasHit allows only one bounce per bullet until SetBounceAmount resets it.
 */
using UnityEngine;

public class Bullet_Bounce : MonoBehaviour 
{
	private Bullet _b;
	private int _bounceTimes = 10;
	private int _bouncesAllowed;
	private bool _hasHit;

	public void Init(BulletFast b)
	{
		_b = b;
		_b.OnBulletHit += OnBulletHit;
		_b.OnBulletHitTarget += OnBulletHitTarget;
	}

	private void OnDestroy ()
	{
		if(_b != null)
		{
			_b.OnBulletHit -= OnBulletHit;
			_b.OnBulletHitTarget -= OnBulletHitTarget;
		}
	}

	public void SetBounceAmount(int bouncesMade, int bouncesAllowed)
	{
		_hasHit = false;
		_bounceTimes = bouncesMade;
		_bouncesAllowed = bouncesAllowed;
	}

	private void OnBulletHitTarget(Hitable_Obj obj)
	{
		if(_bounceTimes < _bouncesAllowed && !_hasHit)
		{
			// The normal points from the target's centre toward the bullet's previous position.
			Vector2 normal = ((Vector2)(_b.PrevPositon - obj.ObjectCenter)).normalized;
			Bounce(_b.Position,Vector2.Reflect(_b.g_velocity,normal));
		}
	}

	private void OnBulletHit(Vector3 hitPos)
	{
		if(_bounceTimes < _bouncesAllowed && !_hasHit)
		{
			// Other hits reflect off horizontal ground, so a velocity of (3,-4) becomes (3,4).
			Vector2 normal = Vector3.up;
			Bounce(hitPos,Vector3.Reflect(_b.g_velocity,normal));
		}
	}

	private void Bounce(Vector3 spawnPos, Vector2 velocity)
	{
		_hasHit = true;
		_bounceTimes ++;
		
		Bullet newB = BulletFactory.GetBulletBounce(_b.BonusStats,_bounceTimes);
		// The new bullet ignores targets already hit for 0.1 s, so it does not strike them again
		// at the bounce point.
		newB.AddToDamagedObjects(_b.DamagedObjects,0.1f,true);
		newB.Spawn(spawnPos,velocity,_b.BulletShooter);
	}
}
