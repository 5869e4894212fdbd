/*
 * Keys for integer data items such as dragons, level, experience, controls, audio and rewards.
 */
using UnityEngine;

public enum DataInt
{
    BestDragon,
    StartingDragon,
    SkillPoints,
    Exp,
    Level,
    ControlShootRelative,
    Music,
    SFX,
    Tutorial,
    RewardType,
    Reward,
    RewardEarned
}
