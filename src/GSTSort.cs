/*
 * Sort modes for stat rankings: best, total, cumulative best dragons, or averages.
 */
using UnityEngine;

public enum GSTSort
{
    Best                =   0,
    Total               =   1,
    CumulBestDragons    =   2,
    Average             =   3,
    AverageDragons      =   4
}
