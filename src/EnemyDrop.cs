/*
 * Serializable data pairing a Drop with a float chance value for it.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyDrop
{
    public Drop _drop;
    public float _dropChance;
}
