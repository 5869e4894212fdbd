/*
 * Twelve values, 0 (Damage) to 11 (KeySkeletonItems); blank lines change no numbering.
 */
using UnityEngine;

public enum PopTextType
{
	Damage,
	Critical,
	Cash,
	Poison,
	Lethal,
	Amplified,
	Evade,
	Revive,

	Key,
	KeySkeletonGold,
	KeySkeletonRed,
	KeySkeletonItems,
}
