/*
 * Scrolls a bullet's texture offset, rolling a fresh random scroll speed each time the bullet
 * spawns.
 */
using UnityEngine;
using CustomMidevik;

[RequireComponent( typeof( Renderer ) )]
public class BulletMaterialAnimateOffset : MonoBehaviour
{
	public MinMaxFloatValue _speedX;
	public MinMaxFloatValue _speedY;
	public Bullet _bullet;

	Vector2 _offsetSpeed;
	Material _mat;

	private void Awake()
	{
		_mat = GetComponent<Renderer>().material;
		_bullet.OnBulletSpawned += OnSpawned;
	}

	private void OnDestroy()
	{
		_bullet.OnBulletSpawned -= OnSpawned;
	}

	private void OnSpawned()
	{
        _mat.mainTextureOffset = new Vector2(0f, 0f);
		_offsetSpeed = new Vector2( _speedX.RandomValue, _speedY.RandomValue );

		// A moving bullet heading left gets both axes reversed, so the scroll mirrors its
		// direction; a still bullet keeps the rolled speeds.
		if( _bullet.g_velocity.sqrMagnitude > 0 )
		{
			if( _bullet.g_velocity.x < 0 )
			{
				_offsetSpeed.x *= -1;
				_offsetSpeed.y *= -1;
			}
		}
	}
	
	void Update()
	{
		// Scaled by the player delta time, so the scroll follows that game clock.
		_mat.mainTextureOffset += _offsetSpeed * GameDelta.g_playerDTime;
	}
}
