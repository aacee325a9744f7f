namespace Bomberman_vs.Zombies.GameEngine
{
    /// <summary>
    /// Виды монстров и бонусов
    /// </summary>
    public enum BoxInsideType
    {
        /// <summary>
        /// Contents of a box; None means an empty box.
        /// </summary>
        None,
        Zombie_Blue,
        Zombie_Green,
        Zombie_Violet,
        Zombie_Blue_Grob,
        Zombie_Green_Grob,
        Zombie_Violet_Grob,
        Skull,
        Skull_Tablet,
        Bat,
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
        Exit,
        Gas
    }

    /// <summary>
    /// Состояния объектов
    /// </summary>
    public enum ObjectState
    {
        Live,       //жив
        Death,      //мёртв
        Born,       //рождается
        Blow,       //взорвали
        /// <summary>
        /// Underground transitions go both ways, paired with GoUpground.
        /// </summary>
        GoUnderground,  //уходит под землю
        GoUpground,     //выходит из под земли
        GodMode       //неуязвимый
    }

    /// <summary>
    /// Направления монстров
    /// </summary>
    public enum Direction
    {
        Left,       //налево
        Right,      //направо
        Up,         //вверх
        Down,       //вниз
        /// <summary>
        /// Stop is a direction value, so an idle monster still carries a Direction.
        /// </summary>
        Stop        //стоять
    }
}
