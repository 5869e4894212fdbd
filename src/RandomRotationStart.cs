/*
 * On Start, resets the rotation, then turns about x, y and z in order, each by a random angle
 * between _min and _max.
 */
using UnityEngine;

public class RandomRotationStart : MonoBehaviour
{
	public Vector3 _min, _max;

	void Start()
	{
		transform.rotation = Quaternion.identity;
		transform.Rotate(new Vector3(Random.Range(_min.x, _max.x), 0, 0));
		transform.Rotate(new Vector3(0, Random.Range(_min.y, _max.y), 0));
		transform.Rotate(new Vector3(0, 0, Random.Range(_min.z, _max.z)));
	}
}
