using UnityEngine;
using System;

/// <summary>
/// An effect with the offset from the object's centre it plays at and the scale it plays with,
/// before the object's own size is applied.
/// </summary>
[Serializable]
public class VFX_Scaled {
	public VFX _vfx;
	public Vector3 _centerOffset;
	public float _scaleAdjust = 1f;
}
