/*
 * Scene identifiers for the menu, game, two tutorials, items menu and work scene, numbered 0 to 5.
 */
using UnityEngine;

public enum Levels
{
    Menu = 0,
    Game = 1,
    Tutorial_1 = 2,
    Tutorial_2 = 3,
    ItemsMenu = 4,
    Game_Workscene = 5
}
