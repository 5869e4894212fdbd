/*
 * Contract for objects given the position where an enemy was spotted.
 */
using UnityEngine;

public interface IEDetectListener
{
    void EnemySpotted(Vector3 position);
}
