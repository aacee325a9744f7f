/*
 * Lists the kinds of sprite the game engine works with, from the border and tiles to zombies,
 * bombs and bonuses.
 */
namespace Bomberman_vs.Zombies.GameEngine
{
    public enum SpriteType
    {
        /// <summary>
        /// As the first member, None has the value zero and is the default of any unset SpriteType.
        /// </summary>
        None,
        Border,
        Bomber,
        Tile,
        Box,
        Stone,
        Zombie_Blue,
        Zombie_Green,
        Zombie_Violet,
        Zombie_Blue_Grob,
        Zombie_Green_Grob,
        Zombie_Violet_Grob,
        Skull,
        Skull_Tablet,
        Bat,
        Bomb,
        Bomb_Blow,
        /// <summary>
        /// Each bonus from here on, except Key and Search, is directly followed by its antibonus
        /// member.
        /// </summary>
        Control_Bonus,
        Control_Antibonus,
        Life_Bonus,
        Life_AntibonusBonus,
        Speed_Bonus,
        Speed_AntibonusBonus,
        Kick_Bonus,
        Kick_AntibonusBonus,
        Power_Bonus,
        Power_AntibonusBonus,
        Shield_Bonus,
        Shield_AntibonusBonus,
        Bomb_Bonus,
        Bomb_AntibonusBonus,
        Key_Bonus,
        Search_Bonus,
        Hatch,
        Gas
    }
}
