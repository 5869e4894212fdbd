/*
 * Eight menu identifiers, numbered 0 (SkillMenu) to 7 (CreditsMenu) by order.
 */
using UnityEngine;

public enum MiniMenu
{
    SkillMenu,
    DragonMenu,
    OptionsMenu,
    PlayerNameMenu,
    LeaderboardMenu,
    LeaderboardSelectMenu,
    StatsMenu,
    CreditsMenu,
}
