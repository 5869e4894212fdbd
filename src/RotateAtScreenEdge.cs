/*
 * Each late update tilts the object toward _targetRotation in proportion to x divided by the
 * camera width, mirrored for negative x; at half the width it reaches half the angles.
 */
using UnityEngine;

public class RotateAtScreenEdge : MonoBehaviour
{
	public Vector3 _targetRotation;

	Transform transform;
	static readonly Vector3 ZERO = Vector3.zero;

	void Awake()
	{
		transform = base.transform;
	}

	void LateUpdate()
	{
		float xValue = transform.position.x;

		if (xValue > 0)
			transform.eulerAngles = Vector3.Lerp(ZERO, _targetRotation, xValue / GameCamera.Instance.Width);
		else
			transform.eulerAngles = Vector3.Lerp(ZERO, -_targetRotation, -xValue / GameCamera.Instance.Width);
	}
}
