/*
 * Leaderboard ordering, either by best result or by total.
 */
using UnityEngine;

public enum LeaderSortOrder
{
    Best    =   0,
    Total   =   1
}
