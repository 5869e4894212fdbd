/*
 * Three static fields holding one bool, float and int shared by all callers.
 */
using UnityEngine;

public static class EnemyAnimatorValues
{
    public static bool _boolValue;
    public static float _floatValue;
    public static int _intValue;
}
