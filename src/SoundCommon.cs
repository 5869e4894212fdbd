/*
 * None is 0 and the default; nine values end with ItemLand at 8.
 */
using UnityEngine;

public enum SoundCommon
{
    None,
    EnemyPopLight,
    EnemyLandLight,
    MenuButtonConfirm,
	MenuButtonCancel,
	EnemyLandHeavy,
	HeavyBoop,
	LightBoop,
	ItemLand,
}
