/*
 * Draws an editor gizmo at this object: a cube of side _size in _color, and blue, green and red
 * lines twice _size long along forward, up and right.
 */
using UnityEngine;

public class TransformHighlight : MonoBehaviour
{
    public Color _color;
    public float _size = 1f;

    void OnDrawGizmos()
    {
        Gizmos.color = _color;
        Gizmos.DrawCube(transform.position, Vector3.one * _size);

        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * (_size * 2));
        Gizmos.color = Color.green;
		Gizmos.DrawLine(transform.position, transform.position + transform.up * (_size * 2));
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, transform.position + transform.right * (_size * 2));
	}
}
