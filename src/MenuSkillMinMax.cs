/*
 * Reports the transform's x position as first read; later reads return that cached value even if
 * the object moves.
 */
using UnityEngine;

public class MenuSkillMinMax : MonoBehaviour
{
    private float _pos;
    private bool _hasPos;

    public float StartPos
    {
        get
        {
            if (!_hasPos)
            {
                _pos = transform.position.x;
                _hasPos = true;
            }
            return _pos;
        }
    }
}
