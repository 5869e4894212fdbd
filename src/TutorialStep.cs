/*
 * Name suffixes match implicit values: Start_1 is 1, Tut_Spell_5 is 5, Complete is 6.
 */
using UnityEngine;

public enum TutorialStep
{
	None,
	Start_1,
	FirstDragon_2,
    Tut_Pause_3,
	Tut_Shoot_4,
	Tut_Spell_5,
	Complete,
}
