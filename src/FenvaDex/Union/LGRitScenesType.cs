/*
 * Scene identifiers with fixed values from 0 to 11; CUSTOMIZE_SCENES is 0, followed by HOME_
 * scenes and then GAME_ scenes.
 */
namespace FenvaDex.Union
{
    public enum LGRitScenesType
    {
        CUSTOMIZE_SCENES = 0,
        HOME_OPEN_BONUS = 1,
        HOME_SVIP_BONUS = 2,
        HOME_GET_PROPS = 3,
        HOME_TRY_PROPS = 4,
        HOME_GET_BONUS = 5,
        HOME_GIFT_BONUS = 6,
        GAME_START_BONUS = 7,
        GAME_REDUCE_WAITING = 8,
        GAME_MORE_KLLKRTUNITIES = 9,
        GAME_FINISH_REWARDS = 10,
        GAME_GIFT_BONUS = 11,
    }
}
