/*
 * Six values, numbered 0 (DamageStatus) to 5 (FogDistance) in order.
 */
using UnityEngine;

public enum ShaderProperties
{
    DamageStatus,
	DamagePercent,
	Alpha,
	Color,
	Flash,
    FogDistance,
}
