/*
 * Builds a playable level from JSON level data, handles bomb pushing when the bomber touches a
 * bomb, turns the live game state back into level data, and maps the thumbstick to bomber
 * movement. CreateLevel copies the level's parameters into the static GamePredefinitions, resets
 * the three sprite lists, clears the physics world, rebuilds the grid and map objects, and then
 * hooks Body_OnBeginContact. getCurLevel works the other way: it reads GamePredefinitions and
 * passes the three sprite lists through analizeAnimLists, which names each sprite with
 * boxInsideToJSON or spriteTypeToJSON. LoadNextLevel hands that snapshot to
 * ibomberscreen.GetNextLevel.
 */
using System;
using System.Collections.Generic;
using FarseerPhysics.Common.Decomposition;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;

namespace Bomberman_vs.Zombies.GameEngine
{
    public partial class BomberGameScreen : PhysicsGameScreen, AnimatedSprite.IBomber
    {
        /// <summary>
        /// Picks the direction-arrow texture for the configured stick size, then lets the base
        /// class finish loading. Any other control type leaves stick_dir as it was. Any exception
        /// is caught and ignored, so a failed texture load also skips base.LoadStick.
        /// </summary>
        public override void LoadStick()
        {
            try
            {
                switch (Consts.Settings.control_type)
                {
                    case JSON_Helper.StickType.Large:
                        stick_dir = Consts.Content.Load<Texture2D>("game/arrow_large_1");
                        break;
                    case JSON_Helper.StickType.Small:
                        stick_dir = Consts.Content.Load<Texture2D>("game/arrow_small_1");
                        break;
                }
                base.LoadStick();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Resets the screen for a new level. BomberSprite is set to null here and dereferenced in
        /// the state switch below, so the build steps in between must assign it, or CreateLevel
        /// throws.
        /// </summary>
        public void CreateLevel(JSON_Helper.JsonLevelData level)
        {            
            CurrentLevel = level;
            
            // Level settings go into static GamePredefinitions, which getCurLevel later reads back
            // to write a save, so the game plays from these values rather than from the JSON
            // object.
            GamePredefinitions.LevelNumber = level.info.level_number;
            GamePredefinitions.Scores = level.info.scores;
            GamePredefinitions.Bomb_Blow_Radius = level.game_params.bomb_blow_radius;
            GamePredefinitions.Bomb_Max_Count = level.game_params.bomb_max_count;
            GamePredefinitions.BomberSpeedCurrent = level.game_params.bomber_cur_speed;
            GamePredefinitions.BomberLives = level.game_params.bomber_lives;
            GamePredefinitions.Bomb_With_Button = level.game_params.bomb_with_button;
            GamePredefinitions.Bomb_Push = level.game_params.bomb_push;
            // The live bomb and monster counters always start at zero and are not read from the
            // level data.
            GamePredefinitions.Bomb_Cur_Count = 0;
            GamePredefinitions.Monsters_Count = 0;
            GamePredefinitions.hints = level.hints;
                
            infoPanel = new InfoPanel(ibomberscreen, Consts.tw, Consts.th);

            // Fresh lists drop every sprite from the previous level; getCurLevel serializes
            // whatever these three lists hold.
            anim_border_grid = new List<AnimatedSprite>();
            anim_map_objects = new List<AnimatedSprite>();
            anim_monsters = new List<AnimatedSprite>();
            BomberSprite = null;
            
            music_timer_elapsed = 30000;
            
            // Bodies from the previous level are removed before the new grid and objects are built
            // into the same world.
            World.Clear();
            BuildTileGrid(CurrentLevel.options.size_x, CurrentLevel.options.size_y);
            BuildMapObjects();

            // Attached after the world is rebuilt. The handler casts both bodies' UserData to
            // AnimatedSprite, so every body in the world needs an AnimatedSprite there.
            World.ContactManager.BeginContact += Body_OnBeginContact;
            // Any string other than the three listed, including a missing one, falls back to Live.
            // getCurLevel writes the enum name with ToString, so "Live", "Death" and "GodMode"
            // round-trip.
            switch (level.game_params.bomber_objectState)
            {
                case "Live":
                    BomberSprite.objectState = ObjectState.Live; break;
                case "Death":
                    BomberSprite.objectState = ObjectState.Death; break;
                case "GodMode":
                    BomberSprite.objectState = ObjectState.GodMode; break;
                default:
                    BomberSprite.objectState = ObjectState.Live; break;
            }
            GamePredefinitions.Hatch_Opened = level.game_params.hatch_opened;
            LoadStick();
            win_scale = 0.3f;
        }

        public void DrawBonusHint(BoxInsideType boxInsideType)
        {
            infoPanel.addHint(boxInsideType);
        }

        /// <summary>
        /// Passes a snapshot built from the current play state, not the data the level was loaded
        /// from.
        /// </summary>
        public void LoadNextLevel()
        {
            ibomberscreen.GetNextLevel(getCurLevel());
        }

        /// <summary>
        /// Decides whether a bomber touching a bomb pushes it. The fixture order is not fixed, so
        /// the second branch repeats the same math with the roles swapped. Pushing needs Bomb_Push
        /// on and a bomber that is not stopped. It always returns true, so Farseer never disables
        /// the contact because of this handler.
        /// </summary>
        bool Body_OnBeginContact(Contact contact)
        {
            AnimatedSprite s1 = (AnimatedSprite)contact.FixtureA.Body.UserData;
            if (s1.spriteType == SpriteType.Bomber)
            {
                AnimatedSprite s2 = (AnimatedSprite)contact.FixtureB.Body.UserData;
                if (s2.spriteType == SpriteType.Bomb && GamePredefinitions.Bomb_Push != false && s1.direction != Direction.Stop)
                {
                    // Centers in display units: half the texture width is added to X, and half the
                    // height is subtracted from Y.
                    var Bombercenterx = ConvertUnits.ToDisplayUnits(s1.Body.Position.X) + s1.physicTextureSize.X / 2;
                    var Bombercentery = ConvertUnits.ToDisplayUnits(s1.Body.Position.Y) - s1.physicTextureSize.Y / 2;
                    var Bombcenterx = ConvertUnits.ToDisplayUnits(s2.Body.Position.X) + s2.physicTextureSize.X / 2;
                    var Bombcentery = ConvertUnits.ToDisplayUnits(s2.Body.Position.Y) - s2.physicTextureSize.Y / 2;

                    // The bomb radius uses size/1.1 per axis and the bomber radius uses size/2.
                    // Example: a 44×44 bomb gives about 56.6, and a 40×40 bomber gives about 28.3,
                    // so ssh is about 42.4.
                    var BombRadius = Math.Sqrt(Math.Pow((s2.physicTextureSize.X / 1.1), 2) + Math.Pow((s2.physicTextureSize.Y / 1.1), 2));
                    var BomberRadius = Math.Sqrt(Math.Pow(s1.physicTextureSize.X / 2, 2) + Math.Pow(s1.physicTextureSize.Y / 2, 2));
                    var dist = Math.Sqrt(Math.Pow((Bombercenterx - Bombcenterx), 2) + Math.Pow((Bombercentery - Bombcentery), 2));
                    var ssh = (BombRadius + BomberRadius) / 2;
                    var dist2 = (-s2.physicTextureSize.Y / 1.1);
                    // dist2 is minus the bomb height over 1.1. With the sizes above, dist2 is -40
                    // and the test is dist > about 2.4, so it only fails when the two centers
                    // nearly coincide.
                    if (dist - ssh > dist2)
                    {
                        float h1;
                        float h2;
                        // Each case compares a point ahead of the bomber's center (a quarter of
                        // its height) with the near side of the bomb (bomb height/2.2 from its
                        // center). It pushes only while the bomber is still behind that side plus
                        // twice BomberSpeedCurrent.
                        switch (s1.direction)
                        {
                            case Direction.Right:
                                h1 = ConvertUnits.ToDisplayUnits(s1.Body.Position.X) + s1.physicTextureSize.X / 2 + (s1.physicTextureSize.Y / 2) / 2;
                                h2 = ConvertUnits.ToDisplayUnits(s2.Body.Position.X) + s2.physicTextureSize.X / 2 - (s2.physicTextureSize.Y / 1.1f) / 2;
                                // The bomb receives the bomber's own direction through BombNewPos.
                                if (h1 < h2 + GamePredefinitions.BomberSpeedCurrent * 2)
                                    s2.BombNewPos(s1.direction);
                                break;
                            // Moving left, the bomber comes from larger X, so the offsets change
                            // sign and the comparison flips to greater-than.
                            case Direction.Left:
                                h1 = ConvertUnits.ToDisplayUnits(s1.Body.Position.X) + s1.physicTextureSize.X / 2 - (s1.physicTextureSize.Y / 2) / 2;
                                h2 = ConvertUnits.ToDisplayUnits(s2.Body.Position.X) + s2.physicTextureSize.X / 2 + (s2.physicTextureSize.Y / 1.1f) / 2;
                                if (h1 > h2 - GamePredefinitions.BomberSpeedCurrent * 2)
                                    s2.BombNewPos(s1.direction);
                                break;
                            // Vertical cases use Body.Position.Y. Up approaches from larger Y, so
                            // it uses greater-than like Left, and Down uses less-than like Right.
                            case Direction.Up:
                                h1 = ConvertUnits.ToDisplayUnits(s1.Body.Position.Y) - s1.physicTextureSize.X / 2 - (s1.physicTextureSize.Y / 2) / 2;
                                h2 = ConvertUnits.ToDisplayUnits(s2.Body.Position.Y) - s2.physicTextureSize.X / 2 + (s2.physicTextureSize.Y / 1.1f) / 2;
                                if (h1 > h2 - GamePredefinitions.BomberSpeedCurrent * 2)
                                    s2.BombNewPos(s1.direction);
                                break;
                            case Direction.Down:
                                h1 = ConvertUnits.ToDisplayUnits(s1.Body.Position.Y) - s1.physicTextureSize.X / 2 + (s1.physicTextureSize.Y / 2) / 2;
                                h2 = ConvertUnits.ToDisplayUnits(s2.Body.Position.Y) - s2.physicTextureSize.X / 2 - (s2.physicTextureSize.Y / 1.1f) / 2;
                                if (h1 < h2 + GamePredefinitions.BomberSpeedCurrent * 2)
                                    s2.BombNewPos(s1.direction);
                                break;
                        }
                    }
                }
            }
            // Mirror of the branch above for contacts where the bomb is FixtureA. s1 is now the
            // bomb and s2 the bomber.
            if (s1.spriteType == SpriteType.Bomb)
            {
                AnimatedSprite s2 = (AnimatedSprite)contact.FixtureB.Body.UserData;
                if (s2.spriteType == SpriteType.Bomber && GamePredefinitions.Bomb_Push != false && s2.direction != Direction.Stop)
                {
                    var Bombercenterx = ConvertUnits.ToDisplayUnits(s2.Body.Position.X) + s2.physicTextureSize.X / 2;
                    var Bombercentery = ConvertUnits.ToDisplayUnits(s2.Body.Position.Y) - s2.physicTextureSize.Y / 2;
                    var Bombcenterx = ConvertUnits.ToDisplayUnits(s1.Body.Position.X) + s1.physicTextureSize.X / 2;
                    var Bombcentery = ConvertUnits.ToDisplayUnits(s1.Body.Position.Y) - s1.physicTextureSize.Y / 2;

                    var BombRadius = Math.Sqrt(Math.Pow((s1.physicTextureSize.X / 1.1), 2) + Math.Pow((s1.physicTextureSize.Y / 1.1), 2));
                    var BomberRadius = Math.Sqrt(Math.Pow(s2.physicTextureSize.X / 2, 2) + Math.Pow(s2.physicTextureSize.Y / 2, 2));
                    var dist = Math.Sqrt(Math.Pow((Bombercenterx - Bombcenterx), 2) + Math.Pow((Bombercentery - Bombcentery), 2));
                    var ssh = (BombRadius + BomberRadius) / 2;
                    var dist2 = (-s1.physicTextureSize.Y / 1.1);
                    // Same gate as the first branch, using the bomb's height (s1) for dist2.
                    if (dist - ssh > dist2)
                    {
                        
                        float h1;
                        float h2;
                        switch (s2.direction)
                        {
                            case Direction.Right:
                                h1 = ConvertUnits.ToDisplayUnits(s2.Body.Position.X) + s2.physicTextureSize.X / 2 + (s2.physicTextureSize.Y / 2) / 2;
                                h2 = ConvertUnits.ToDisplayUnits(s1.Body.Position.X) + s1.physicTextureSize.X / 2 - (s1.physicTextureSize.Y / 1.1f) / 2;
                                // Same right-hand test as the first branch, with s2 as the bomber.
                                if(h1<h2+GamePredefinitions.BomberSpeedCurrent*2)
                                    s1.BombNewPos(s2.direction);
                                break;
                            case Direction.Left:
                                h1 = ConvertUnits.ToDisplayUnits(s2.Body.Position.X) + s2.physicTextureSize.X / 2 - (s2.physicTextureSize.Y / 2) / 2;
                                h2 = ConvertUnits.ToDisplayUnits(s1.Body.Position.X) + s1.physicTextureSize.X / 2 + (s1.physicTextureSize.Y / 1.1f) / 2;
                                if (h1 > h2 - GamePredefinitions.BomberSpeedCurrent*2)
                                    s1.BombNewPos(s2.direction);
                                break;
                            case Direction.Up:
                                h1 = ConvertUnits.ToDisplayUnits(s2.Body.Position.Y) - s2.physicTextureSize.X / 2 - (s2.physicTextureSize.Y / 2) / 2;
                                h2 = ConvertUnits.ToDisplayUnits(s1.Body.Position.Y) - s1.physicTextureSize.X / 2 + (s1.physicTextureSize.Y / 1.1f) / 2;
                                if (h1 > h2 - GamePredefinitions.BomberSpeedCurrent * 2)
                                    s1.BombNewPos(s2.direction);
                                break;
                            case Direction.Down:
                                h1 = ConvertUnits.ToDisplayUnits(s2.Body.Position.Y) - s2.physicTextureSize.X / 2 + (s2.physicTextureSize.Y / 2) / 2;
                                h2 = ConvertUnits.ToDisplayUnits(s1.Body.Position.Y) - s1.physicTextureSize.X / 2 - (s1.physicTextureSize.Y / 1.1f) / 2;
                                if (h1 < h2 + GamePredefinitions.BomberSpeedCurrent * 2)
                                    s1.BombNewPos(s2.direction);
                                break;
                        }
                    }
                }    
            }
            return true;
        }

        /// <summary>
        /// Appends an entry to the given level's lists for each recognised sprite and returns the
        /// same object. The lists must already exist. Sprites of any type not listed here, such as
        /// plain grid tiles, are not written.
        /// </summary>
        private JSON_Helper.JsonLevelData analizeAnimLists(List<AnimatedSprite> animatedSprites, JSON_Helper.JsonLevelData level)
        {
            foreach (var anim in animatedSprites)
            {
                if (anim.spriteType == SpriteType.Box)
                {
                    JSON_Helper.box box = new JSON_Helper.box();
                    box.type = boxInsideToJSON(anim.boxInsideType);
                    // Boxes, the bomber, items and monsters are written as grid position plus one.
                    // Example: a box at grid (0,3) is saved as x=1, y=4.
                    box.x = (int)anim.GridPosition.X + 1;
                    box.y = (int)anim.GridPosition.Y + 1;
                    level.box.Add(box);
                }
                if (anim.spriteType == SpriteType.Bomber)
                {
                    // Each Bomber sprite replaces level.bomber, so if several lists hold one, the
                    // last one processed wins.
                    level.bomber = new JSON_Helper.bomber();
                    level.bomber.x = (int)anim.GridPosition.X + 1;
                    level.bomber.y = (int)anim.GridPosition.Y + 1;
                }
                if (anim.spriteType == SpriteType.Bomb)
                {
                    JSON_Helper.gameItem item = new JSON_Helper.gameItem();
                    item.type = spriteTypeToJSON(anim.spriteType);
                    // Bombs are written with the raw grid position, without the +1 the other types
                    // get.
                    item.x = (int)anim.GridPosition.X;
                    item.y = (int)anim.GridPosition.Y;
                    level.gameItem.Add(item);
                }
                // Bonuses, antibonuses, gas, the hatch and the skull tablet all go into gameItem.
                // Their names come from spriteTypeToJSON, so the hatch is saved as "exit".
                if (anim.spriteType == SpriteType.Bomb_AntibonusBonus ||
                    anim.spriteType == SpriteType.Bomb_Bonus ||
                    anim.spriteType == SpriteType.Control_Antibonus ||
                    anim.spriteType == SpriteType.Control_Bonus ||
                    anim.spriteType == SpriteType.Gas ||
                    anim.spriteType == SpriteType.Hatch ||
                    anim.spriteType == SpriteType.Key_Bonus ||
                    anim.spriteType == SpriteType.Search_Bonus ||
                    anim.spriteType == SpriteType.Kick_AntibonusBonus ||
                    anim.spriteType == SpriteType.Kick_Bonus ||
                    anim.spriteType == SpriteType.Life_AntibonusBonus ||
                    anim.spriteType == SpriteType.Life_Bonus ||
                    anim.spriteType == SpriteType.Power_AntibonusBonus ||
                    anim.spriteType == SpriteType.Power_Bonus ||
                    anim.spriteType == SpriteType.Shield_AntibonusBonus ||
                    anim.spriteType == SpriteType.Shield_Bonus ||
                    anim.spriteType == SpriteType.Speed_AntibonusBonus ||
                    anim.spriteType == SpriteType.Speed_Bonus ||
                    anim.spriteType == SpriteType.Skull_Tablet)
                {
                    JSON_Helper.gameItem item = new JSON_Helper.gameItem();
                    item.type = spriteTypeToJSON(anim.spriteType);
                    item.x = (int)anim.GridPosition.X + 1;
                    item.y = (int)anim.GridPosition.Y + 1;
                    level.gameItem.Add(item);
                }
                if(anim.spriteType == SpriteType.Zombie_Blue ||
                    anim.spriteType == SpriteType.Zombie_Blue_Grob ||
                    anim.spriteType == SpriteType.Zombie_Green ||
                    anim.spriteType == SpriteType.Zombie_Green_Grob ||
                    anim.spriteType == SpriteType.Zombie_Violet ||
                    anim.spriteType == SpriteType.Zombie_Violet_Grob ||
                    anim.spriteType == SpriteType.Skull ||
                    anim.spriteType == SpriteType.Bat)
                {
                    JSON_Helper.monster monster = new JSON_Helper.monster();
                    monster.type = spriteTypeToJSON(anim.spriteType);
                    monster.x = (int)anim.GridPosition.X + 1;
                    monster.y = (int)anim.GridPosition.Y + 1;
                    // A direction other than the four listed, such as Stop, leaves dir as an empty
                    // string.
                    var dir = "";
                    switch (anim.direction)
                    {
                        case Direction.Down: dir = "down"; break;
                        case Direction.Up: dir = "up"; break;
                        case Direction.Left: dir = "left"; break;
                        case Direction.Right: dir = "right"; break;
                    }
                    monster.dir = dir;
                    level.monster.Add(monster);
                }
            }
            return level;
        }

        /// <summary>
        /// Builds a new level object from the live game state. options and stone are taken from
        /// CurrentLevel as they are, because the grid layout is not rebuilt from the sprites. The
        /// date comes from Consts.DateForSave.
        /// </summary>
        public JSON_Helper.JsonLevelData getCurLevel()
        {
            JSON_Helper.JsonLevelData lvl = new JSON_Helper.JsonLevelData();
            lvl.options = CurrentLevel.options;
            lvl.stone = CurrentLevel.stone;
            lvl.info = new JSON_Helper.info();
            lvl.info.scores = GamePredefinitions.Scores;
            lvl.info.date = Consts.DateForSave();
            lvl.info.level_number = GamePredefinitions.LevelNumber;
            // The lists are created here because analizeAnimLists only calls Add on them.
            lvl.box = new List<JSON_Helper.box>();
            lvl.game_params = new JSON_Helper.game_params();
            lvl.gameItem = new List<JSON_Helper.gameItem>();
            lvl.monster = new List<JSON_Helper.monster>();
            lvl.game_params.bomb_with_button = GamePredefinitions.Bomb_With_Button;
            lvl.game_params.bomb_push = GamePredefinitions.Bomb_Push;
            lvl.game_params.hatch_opened = GamePredefinitions.Hatch_Opened;
            lvl.game_params.bomb_blow_radius = GamePredefinitions.Bomb_Blow_Radius;
            lvl.game_params.bomb_max_count = GamePredefinitions.Bomb_Max_Count;
            lvl.game_params.bomber_cur_speed = GamePredefinitions.BomberSpeedCurrent;
            lvl.game_params.bomber_lives = GamePredefinitions.BomberLives;
            // BomberSprite must be non-null, so this is only valid after CreateLevel has built the
            // map.
            lvl.game_params.bomber_objectState = BomberSprite.objectState.ToString();
            lvl.hints = GamePredefinitions.hints;

            // The lists are processed in this order: border grid, map objects, monsters. Entries
            // appear in the saved lists in that order, and it also decides which Bomber entry
            // wins.
            lvl = analizeAnimLists(anim_border_grid, lvl);
            lvl = analizeAnimLists(anim_map_objects, lvl);
            lvl = analizeAnimLists(anim_monsters, lvl);

            return lvl;
        }

        /// <summary>
        /// Returns the shared list itself, so changes made by the caller change
        /// GamePredefinitions.hints.
        /// </summary>
        public List<String> getHints()
        {
            return GamePredefinitions.hints;
        }
        /// <summary>
        /// Maps what a box holds to the JSON name stored in a box's type. Exit maps to "exit" and
        /// Skull_Tablet to "skull_start". Any value not listed maps to "empty".
        /// </summary>
        private string boxInsideToJSON(BoxInsideType boxInsideType)
        {
            switch (boxInsideType)
            {
                case BoxInsideType.Bat: return "bat"; break;
                case BoxInsideType.Bomb_AntibonusBonus: return "antibonus_bomb"; break;
                case BoxInsideType.Bomb_Bonus: return "bonus_bomb"; break;
                case BoxInsideType.Control_Antibonus: return "antibonus_control"; break;
                case BoxInsideType.Control_Bonus: return "bonus_control"; break;
                case BoxInsideType.Exit: return "exit"; break;
                case BoxInsideType.Gas: return "gas"; break;
                case BoxInsideType.Key_Bonus: return "bonus_key"; break;
                case BoxInsideType.Kick_AntibonusBonus: return "antibonus_kick"; break;
                case BoxInsideType.Kick_Bonus: return "bonus_kick"; break;
                case BoxInsideType.Life_AntibonusBonus: return "antibonus_life"; break;
                case BoxInsideType.Life_Bonus: return "bonus_life"; break;
                case BoxInsideType.Power_AntibonusBonus: return "antibonus_power"; break;
                case BoxInsideType.Power_Bonus: return "bonus_power"; break;
                case BoxInsideType.Search_Bonus: return "bonus_search"; break;
                case BoxInsideType.Shield_AntibonusBonus: return "antibonus_shield"; break;
                case BoxInsideType.Shield_Bonus: return "bonus_shield"; break;
                case BoxInsideType.Skull: return "skull"; break;
                case BoxInsideType.Skull_Tablet: return "skull_start"; break;
                case BoxInsideType.Speed_AntibonusBonus: return "antibonus_speed"; break;
                case BoxInsideType.Speed_Bonus: return "bonus_speed"; break;
                case BoxInsideType.Zombie_Blue: return "blue"; break;
                case BoxInsideType.Zombie_Blue_Grob: return "blue_coffin"; break;
                case BoxInsideType.Zombie_Green: return "green"; break;
                case BoxInsideType.Zombie_Green_Grob: return "green_coffin"; break;
                case BoxInsideType.Zombie_Violet: return "violet"; break;
                case BoxInsideType.Zombie_Violet_Grob: return "violet_coffin"; break;
                default: return "empty";
            }
        }
        /// <summary>
        /// Same names as boxInsideToJSON, plus Hatch as "exit" and Bomb as "bomb". Types with no
        /// case, such as Bomber or Box, map to "empty".
        /// </summary>
        private string spriteTypeToJSON(SpriteType spriteType)
        {
            switch (spriteType)
            {
                case SpriteType.Bat: return "bat"; break;
                case SpriteType.Bomb_AntibonusBonus: return "antibonus_bomb"; break;
                case SpriteType.Bomb_Bonus: return "bonus_bomb"; break;
                case SpriteType.Control_Antibonus: return "antibonus_control"; break;
                case SpriteType.Control_Bonus: return "bonus_control"; break;
                case SpriteType.Hatch: return "exit"; break;
                case SpriteType.Gas: return "gas"; break;
                case SpriteType.Key_Bonus: return "bonus_key"; break;
                case SpriteType.Kick_AntibonusBonus: return "antibonus_kick"; break;
                case SpriteType.Kick_Bonus: return "bonus_kick"; break;
                case SpriteType.Life_AntibonusBonus: return "antibonus_life"; break;
                case SpriteType.Life_Bonus: return "bonus_life"; break;
                case SpriteType.Power_AntibonusBonus: return "antibonus_power"; break;
                case SpriteType.Power_Bonus: return "bonus_power"; break;
                case SpriteType.Search_Bonus: return "bonus_search"; break;
                case SpriteType.Shield_AntibonusBonus: return "antibonus_shield"; break;
                case SpriteType.Shield_Bonus: return "bonus_shield"; break;
                case SpriteType.Skull: return "skull"; break;
                case SpriteType.Skull_Tablet: return "skull_start"; break;
                case SpriteType.Speed_AntibonusBonus: return "antibonus_speed"; break;
                case SpriteType.Speed_Bonus: return "bonus_speed"; break;
                case SpriteType.Zombie_Blue: return "blue"; break;
                case SpriteType.Zombie_Blue_Grob: return "blue_coffin"; break;
                case SpriteType.Zombie_Green: return "green"; break;
                case SpriteType.Zombie_Green_Grob: return "green_coffin"; break;
                case SpriteType.Zombie_Violet: return "violet"; break;
                case SpriteType.Zombie_Violet_Grob: return "violet_coffin"; break;
                case SpriteType.Bomb: return "bomb"; break;
                default: return "empty";
            }
        }
        /// <summary>
        /// For the large and small stick layouts, turns the stick vector into one of four
        /// directions and starts the bomber moving that way. Input for all control types then goes
        /// on to the base class.
        /// </summary>
        public override void HandleInput(InputHelper input, GameTime gameTime)
        {
            if (Consts.Settings.control_type == JSON_Helper.StickType.Large || Consts.Settings.control_type == JSON_Helper.StickType.Small)
            {
                leftX = input.VirtualState.ThumbSticks.Left.X;
                leftY = input.VirtualState.ThumbSticks.Left.Y;
				// A centered stick (both axes zero) moves nobody and only clears
				// passingBomberPosition.
				if(leftX!=0||leftY!=0){
                	// Atan2 is called with X first, so 0° points along +Y, and adding 90 puts the
                	// angle in (-90, 270]. Examples: (0,1) gives 90 → Up; (1,0) gives 180 → Right;
                	// (0,-1) gives 270 → Down; (-1,0) gives 0 → Left.
                	float angle = (float)Math.Atan2(leftX, leftY);
                	angle = MathHelper.ToDegrees(angle) + 90;
                	if (angle >= 45 && angle < 135)
					{
						_stick_direction = Direction.Up;
						BomberSprite.StartMove(Direction.Up);
					}
					else if (angle >= 135 && angle < 225)
					{
						_stick_direction = Direction.Right;
						BomberSprite.StartMove(Direction.Right);
					}
					else if ((angle >= 225 && angle <= 270) || (angle < -45 && angle >= -90))
					{
						_stick_direction = Direction.Down;
						BomberSprite.StartMove(Direction.Down);
					}
					else if (angle >= 0 || angle < 45 || (angle >= -45 && angle < 0))
					{
						_stick_direction = Direction.Left;
						BomberSprite.StartMove(Direction.Left);
					}
					// The flag stays true while the stick is off center and becomes false once it
					// returns to rest.
					BomberSprite.passingBomberPosition = true;
                }
                else
                {
                    BomberSprite.passingBomberPosition = false;
                }
            }
            base.HandleInput(input, gameTime);
        }

    }
}
