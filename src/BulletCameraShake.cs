/*
 * Broadcasts a SHAKE_SCREEN message with this component's duration, speed and magnitude when the
 * sibling Bullet raises the event chosen in _event. Awake subscribes and OnDestroy unsubscribes
 * through the same switch, so _event must not change between them or the handler stays attached.
 */
using UnityEngine;

[RequireComponent(typeof(Bullet))]
public class BulletCameraShake : MonoBehaviour 
{
	public float _duration = 0.3f;
	public float _speed = 5;
	public float _magnitude = 0.1f;

	public OnEvent _event;
	private Bullet _b;
	
	public enum OnEvent
	{
		OnHit,
		OnSpawn,
		OnHitTarget,
		OnDispose
	}

	void Awake() 
	{
		switch(_event)
		{
		case OnEvent.OnHit: GetComponent<Bullet>().OnBulletHit += OnBulletHit; break;
		case OnEvent.OnSpawn: GetComponent<Bullet>().OnBulletSpawned += SendShake; break;
		case OnEvent.OnHitTarget: GetComponent<Bullet>().OnBulletHitTarget += OnHitTarget; break;
		case OnEvent.OnDispose: GetComponent<Bullet>().OnBulletDisposed += OnDispose; break;
		}
	}

	private void OnDestroy ()
	{
		switch(_event)
		{
		case OnEvent.OnHit: GetComponent<Bullet>().OnBulletHit -= OnBulletHit; break;
		case OnEvent.OnSpawn: GetComponent<Bullet>().OnBulletSpawned -= SendShake; break;
		case OnEvent.OnHitTarget: GetComponent<Bullet>().OnBulletHitTarget -= OnHitTarget; break;
		case OnEvent.OnDispose: GetComponent<Bullet>().OnBulletDisposed -= OnDispose; break;
		}
	}

	/// <summary>
	/// The shake on disposal is sent only while the bullet is within the horizontal camera bounds.
	/// </summary>
	private void OnDispose ()
	{
		if(GetComponent<Bullet>().g_isVisible)
			SendShake();
	}

	private void OnBulletHit(Vector3 pos)
	{
		SendShake();
	}

	private void OnHitTarget(Hitable_Obj obj)
	{
		SendShake();
	}

	private void SendShake()
	{
		Messenger<float,float,float>.Broadcast(Messages.SHAKE_SCREEN,_duration,_speed,_magnitude);
	}

	
}
