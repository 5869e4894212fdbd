/*
 * Stages of a scene load in numeric order: fade out, preload, load, load complete, fade in start,
 * fade in, done.
 */
using UnityEngine;

public enum LoadStatus
{
    FadeOut                 = 0,
    LevelPreload            = 1,
    LevelLoad               = 2,
    LevelLoadComplete       = 3,
    StartFadeIn             = 4,
    FadeIn                  = 5,
    Complete                = 6
}
