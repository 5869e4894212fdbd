/*
 * Plays one random clip from a per-event list when the linked bullet hits a target, hits anything
 * or spawns.
 */
using UnityEngine;

public class BulletSound : MonoBehaviour {
	public Bullet _b;
	public AudioClipMidevik[] _auHitTarget;
	public AudioClipMidevik[] _auHit;
	public AudioClipMidevik[] _auSpawn;
	// Use this for initialization
	void Awake () {
		// Subscribes only for lists that have clips, so a handler never indexes an empty array.
		// OnDestroy repeats the same checks to unsubscribe.
		if(_auHitTarget.Length > 0){
			_b.OnBulletHitTarget += OnHitTarget;
		}

		if(_auHit.Length > 0){
			_b.OnBulletHit += OnHit;
		}

		if(_auSpawn.Length > 0){
			_b.OnBulletSpawned += OnSpawn;
		}
	}

	void OnDestroy(){
		if(_auHitTarget.Length > 0){
			_b.OnBulletHitTarget -= OnHitTarget;
		}
		if(_auHit.Length > 0){
			_b.OnBulletHit -= OnHit;
		}
		if(_auSpawn.Length > 0){
			_b.OnBulletSpawned -= OnSpawn;
		}
	}

	void OnHitTarget (Hitable_Obj obj)
	{
		SoundManager.PlaySound(_auHitTarget[UnityEngine.Random.Range(0, _auHitTarget.Length)]);
	}

	void OnHit (Vector3 v)
	{
		SoundManager.PlaySound(_auHit[UnityEngine.Random.Range(0, _auHit.Length)]);

	}

	void OnSpawn ()
	{
		SoundManager.PlaySound(_auSpawn[UnityEngine.Random.Range(0, _auSpawn.Length)]);
	}

	
}
