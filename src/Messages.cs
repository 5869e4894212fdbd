/*
 * Twenty-nine identifiers numbered implicitly from 0 (LEVEL_FADE_START) to 28 (KILL_ALL_ENEMIES);
 * the blank lines do not affect numbering, but inserting or reordering members renumbers every
 * later one.
 */
using UnityEngine;

public enum Messages
{
	LEVEL_FADE_START,
	LEVEL_PRELOAD,
	LEVEL_LOADED,
	LEVEL_FADE_COMPLETE,
	PLAYER_DEATH,
    PLAYER_PRE_DEATH,
    ENEMY_WAVE_STARTED,

    MAGNET_ITEM_PICKED_UP,

    SHAKE_SCREEN,
	SHAKE_SCREEN_SECONDARY,
    
	GAME_MESSAGE,
    
    SPELL_DESCRIPTION,
    SPELL_DESCRIPTION_PANEL,

    ITEMBAR_CREATED,
    ITEMBAR_TIMED,
    END_BOSS_CONTINUE,

    START_UI_COUNTDOWN,

    REROLL,

    UPDATE_ITEMBARS,
    ITEM_TIMED,

    CHEST_BOUGHT,
    CHEST_EMPTY,

    ENEMY_KILLED,
    ENEMIES_ADDED,

    BOSS_SPAWNED,
    BOSS_KILLED,

    ENEMY_ENABLED,

    DAMAGE_ENEMIES,
    KILL_ALL_ENEMIES,
}
