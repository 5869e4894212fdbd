/*
 * Scrolls a renderer's material texture at a constant speed scaled by the player delta time,
 * starting from a random horizontal offset.
 */
using UnityEngine;

public class Skyscroll : MonoBehaviour {

    public Renderer             _renderer;
    public Vector2              _speed;

    private Material            _mat;

    void Awake()
    {
        _mat = _renderer.material;
        _mat.mainTextureOffset = new Vector2(Random.Range(0f, 1f), 0);
    }

    void Update()
    {
        _mat.mainTextureOffset += (_speed * GameDelta.g_playerDTime);
    }
}
