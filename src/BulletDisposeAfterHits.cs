/*
 * Disposes its bullet after a number of target hits that is drawn again at every spawn.
 */
using UnityEngine;

public class BulletDisposeAfterHits : MonoBehaviour 
{
	public int _maxHits = 12;
	public int _minHits = 10;

	private int _numHits;
	private int _hitTarget;

	private void Awake()
	{
		Bullet b = GetComponent<Bullet>();

		b.OnBulletHitTarget += OnBHitTarget;
		b.OnBulletSpawned += OnBSpawned;
	}

	private void OnDestroy ()
	{
		Bullet b = GetComponent<Bullet>();
		
		b.OnBulletHitTarget -= OnBHitTarget;
		b.OnBulletSpawned -= OnBSpawned;
	}

	private void OnBHitTarget(Hitable_Obj obj)
	{
		_numHits ++;

		if(_numHits >= _hitTarget)
			GetComponent<Bullet>().Dispose();
	}

	private void OnBSpawned()
	{
		_numHits = 0;
		// Random.Range with ints excludes the maximum, so the defaults give 10 or 11 hits.
		_hitTarget = Random.Range(_minHits,_maxHits);
	}
}
