/*
 * When the bullet spawns, sets this object to twice its initial scale times a factor. The factor
 * is g_bulletRadius when _scaleRelativeToInitScale is set, and otherwise the radius divided by
 * g_bulletInitRadius.
 */
using UnityEngine;

public class ScaleWithBulletParent : MonoBehaviour
{
	public Bullet _bullet;
	public bool _scaleRelativeToInitScale = true;

	Transform _transform;
	Vector3 _initScale;

	void Awake()
	{
		_transform = GetComponent<Transform>();
		_initScale = _transform.localScale;
		if (_scaleRelativeToInitScale)
			_bullet.OnBulletSpawned += OnBulletSpawn;
		else
			_bullet.OnBulletSpawned += OnBSRelativeInitSize;
	}

	void OnDestroy()
	{
		if (_scaleRelativeToInitScale)
			_bullet.OnBulletSpawned -= OnBulletSpawn;
		else
			_bullet.OnBulletSpawned -= OnBSRelativeInitSize;
	}

	void OnBulletSpawn()
	{
		Scale(_bullet.g_bulletRadius);
	}

	void OnBSRelativeInitSize()
	{
		Scale(_bullet.g_bulletRadius / _bullet.g_bulletInitRadius);
	}

	void Scale(float scale)
	{
		// The factor 2 turns a radius into a diameter; for example, a factor of 0.5 leaves the
		// initial scale unchanged.
		_transform.localScale = _initScale * scale * 2;
	}
}
