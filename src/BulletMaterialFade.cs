/*
 * Fades a bullet's material alpha in and then out over the bullet's life, and can grow its scale
 * from zero. It restarts on each bullet spawn. The first fifth of life fades in and the rest fades
 * out.
 */
using UnityEngine;

public class BulletMaterialFade : MonoBehaviour 
{
	public Renderer _rend;
    public Bullet _bullet;
	float _startAlpha;
	Vector3 _initScale;
    Vector3 _targetScale;
    public bool _scaleSize = true;
    float _fadeInPercent = .2f;
    float _fadeInVal;
    float _fadeOutVal;

    void Awake()
    {
        _startAlpha = _rend.material.GetFloat("_Alpha");
        _rend.material.SetFloat("_Alpha", 0);
        _bullet.OnBulletSpawned += OnBulletSpawned;
        _initScale = transform.localScale;
        // These are the reciprocals for the two phases: 5 for the fade-in and 1.25 for the
        // fade-out.
        _fadeInVal = 1f/_fadeInPercent;
        _fadeOutVal = 1 / (1 - _fadeInPercent);
        enabled = false;
    }

    void OnDestroy()
    {
        _bullet.OnBulletSpawned -= OnBulletSpawned;
    }

    void OnBulletSpawned()
    {
        enabled = true;
        _rend.material.SetFloat("_Alpha", 0);
        transform.localScale = Vector3.zero;
		// The target scale is the prefab scale times the bullet's diameter.
		_targetScale = _initScale * _bullet.g_bulletRadius*2f;
        if (!_scaleSize)
        {
            transform.localScale = _targetScale;
        }
    }

    void Update()
    {
        float percent = _bullet.g_lifePercent;
		float alpha = 0;
        if (percent < _fadeInPercent)
        {
            // At 10% of life alpha is 0.5; at 60% it is 1 minus 0.4 times 1.25, which is also 0.5.
            alpha = percent * _fadeInVal;
        }
        else
        {
            alpha = 1 - (percent-_fadeInPercent) * _fadeOutVal;
		}
        if (_scaleSize)
        {
            transform.localScale = Vector3.Lerp(Vector3.zero, _targetScale, EaseFunctions.EaseQuad(_bullet.g_lifePercent, 1, EaseType.EaseOut));
        }
        _rend.material.SetFloat("_Alpha", alpha * _startAlpha);
    }
}
