/*
 * Kinds of level environment, with None as the last value, 4.
 */
using UnityEngine;

public enum EnvironmentType
{
    Rocky   =   0,
    Farm    =   1,
    City    =   2,
    Forest  =   3,
    None    =   4
}
