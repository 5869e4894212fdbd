/*
 * Sets the camera's orthographic size to _size when the height-to-width ratio is at least
 * _scaleAtMinResolution.
 */
using UnityEngine;

public class ScreenWidthScaler : MonoBehaviour
{
    public Camera _camera;
    public float _size = 1;
    public float _scaleAtMinResolution = 0.8f;

    void Awake()
    {
        if (((float)Screen.height / (float)Screen.width) >= _scaleAtMinResolution)
            _camera.orthographicSize = _size;
    }
}
