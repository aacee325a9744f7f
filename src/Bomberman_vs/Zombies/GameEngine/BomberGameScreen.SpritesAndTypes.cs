/*
 * Builds physics-backed animated sprites for the game screen. A rectangle sized from the physics
 * texture's width and height is shifted, reduced, split into convex pieces and scaled to
 * simulation units. Those pieces become a compound Farseer body in the screen's World, and an
 * AnimatedSprite wraps that body with its display frames and an enum mapped from the level's
 * box-content string. Monster creation picks a texture set by sprite type and hands off to
 * CreateMonster. Static nested classes hold game-wide mutable state (score values, bomber and bomb
 * stats, monster count, hatch flag) and a cell grid looked up by i/j, shared by every screen
 * instance.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.SamplesFramework;
using Bomberman_vs.Zombies.Screens;

namespace Bomberman_vs.Zombies.GameEngine
{
    public partial class BomberGameScreen : PhysicsGameScreen,AnimatedSprite.IBomber
    {
        /// <summary>
        /// Passes a size multiplier of (1,1), so the body uses the physics texture's full width and
        /// height.
        /// </summary>
        private AnimatedSprite GetAnimatedSprite(SpriteType spriteType, Texture2D physicTexture, List<Texture2D> displayTexture,Vector2 bodyPosition, BodyType bodyType, string boxInsideType, bool isSensor, float density, float restitution, Vector2 spriteOrigin, FarseerPhysics.Dynamics.Category CollisionCategory, FarseerPhysics.Dynamics.Category CollideWith)
        {
            return GetAnimatedSprite(spriteType, physicTexture, displayTexture, bodyPosition, new Vector2(1, 1), bodyType, boxInsideType, isSensor, density, restitution, spriteOrigin, CollisionCategory, CollideWith);
        }

        /// <summary>
        /// The body outline comes only from the physics texture's Width and Height, not its pixels.
        /// displayTexture must hold at least one frame, because index 0 is read.
        /// </summary>
        private AnimatedSprite GetAnimatedSprite(SpriteType spriteType,
            Texture2D physicTexture, 
            List<Texture2D> displayTexture,
            Vector2 bodyPosition, 
            Vector2 BodySizeMultiplier,
            BodyType bodyType,
            string boxInsideType, 
            bool isSensor, float density, float restitution, Vector2 spriteOrigin
            , FarseerPhysics.Dynamics.Category CollisionCategory, FarseerPhysics.Dynamics.Category CollideWith )
        {

            // Copies the pixels of the first display frame into an array sized width * height;
            // nothing reads this array afterwards.
            uint[] data = new uint[displayTexture[0].Width * displayTexture[0].Height];
            displayTexture[0].GetData(data);
            

           

            // The physics texture's pixels are also copied out here, but the shape below uses only
            // its dimensions.
            uint[] data2 = new uint[physicTexture.Width* physicTexture.Height];
            physicTexture.GetData(data2);

           
            // Half-extents are width/2 and height/2, each divided by the multiplier only when it
            // exceeds 1. A 64x64 texture with multiplier (2,1) gives half-extents 16 and 32, a
            // 32x64 box. Multipliers at or below 1 leave that axis at full size, so the box can
            // shrink but never grow.
            Vertices rectangle = FarseerPhysics.Common.PolygonTools.CreateRectangle(physicTexture.Width / 2f / (BodySizeMultiplier.X > 1 ? BodySizeMultiplier.X : 1), physicTexture.Height / 2f / (BodySizeMultiplier.Y > 1 ? BodySizeMultiplier.Y : 1));

            // CreateRectangle centres the box on the origin, so its centroid is (0,0) and this
            // offset is (w/2, -h/2). For a 64x64 texture that is (32,-32).
            Vector2 centroid = -rectangle.GetCentroid() -
                               new Vector2(-physicTexture.Width / 2f,
                               physicTexture.Height / 2f);

            // Moves every vertex by that pixel offset before scaling, so the shape sits off the
            // body origin rather than around it.
            rectangle.Translate(ref centroid);

            // For 64x64 this is (-32,32) + (32,32) = (0,64). It is added to spriteOrigin so the
            // drawn frames line up with the shifted body shape.
            Vector2 verticesCentroid = ((-centroid) + (new Vector2(physicTexture.Width / 2f, physicTexture.Height / 2f)));
           

            // Drops vertices closer than 4 pixel units to their neighbour. A rectangle whose sides
            // are all longer than that keeps its four corners.
            rectangle = FarseerPhysics.Common.PolygonManipulation.SimplifyTools.ReduceByDistance(rectangle, 4);
           
            // Returns a list of convex polygons; the scaling loop and CreateCompoundPolygon work
            // on however many pieces come back.
            var vertices = FarseerPhysics.Common.Decomposition.BayazitDecomposer.ConvexPartition(rectangle);

            // _scale is reset to 1 on every call, so vertScale is just the pixel-to-simulation
            // factor.
            _scale = 1.0f;
            // The vertices are still in pixels and must be converted to simulation units before
            // the body is created.
            Vector2 vertScale = new Vector2(FarseerPhysics.SamplesFramework.ConvertUnits.ToSimUnits(1)) *
                             _scale;

            //Scale the vertices.
            foreach (Vertices vertice in vertices)
            {
                vertice.Scale(ref vertScale);
            }

            // The same density is applied to every fixture of the compound body.
            Body body = FarseerPhysics.Factories.BodyFactory.CreateCompoundPolygon(World, vertices, density, null);

            body.BodyType = bodyType;
            body.Restitution = restitution;
            body.IsSensor = isSensor;
            // bodyPosition is in pixels, so it gets the same conversion as the vertices.
            body.Position = FarseerPhysics.SamplesFramework.ConvertUnits.ToSimUnits(bodyPosition);
            // Category and CollidesWith are bit masks; two bodies touch only when each one's
            // category is in the other's mask.
            body.CollisionCategories = CollisionCategory;
            body.CollidesWith = CollideWith;
            // With sleeping disabled the body keeps being stepped even when it is at rest.
            body.SleepingAllowed = false;
            // Bullet mode turns on continuous collision against other bodies, so fast-moving bombs
            // and the bomber do not tunnel through thin fixtures between steps.
            if (spriteType == SpriteType.Bomb || spriteType == SpriteType.Bomber)
                body.IsBullet = true;

            // The screen passes itself as the IBomber callback, and the display origin combines
            // the shape offset with the caller's origin.
            AnimatedSprite animatedSprite = new AnimatedSprite(spriteType,displayTexture, verticesCentroid + spriteOrigin,body,this);

            // Matching is exact and case-sensitive. Any other string, including empty or null,
            // falls to the default branch and becomes None.
            switch (boxInsideType)
            {
                case "bonus_shield":
                    animatedSprite.boxInsideType = BoxInsideType.Shield_Bonus;
                    break;
                case "antibonus_shield":
                    animatedSprite.boxInsideType = BoxInsideType.Shield_AntibonusBonus;
                    break;
                case "bonus_bomb":
                    animatedSprite.boxInsideType = BoxInsideType.Bomb_Bonus;
                    break;
                case "antibonus_bomb":
                    animatedSprite.boxInsideType = BoxInsideType.Bomb_AntibonusBonus;
                    break;
                case "bonus_control":
                    animatedSprite.boxInsideType = BoxInsideType.Control_Bonus;
                    break;
                case "antibonus_control":
                    animatedSprite.boxInsideType = BoxInsideType.Control_Antibonus;
                    break;

                case "bonus_kick":
                    animatedSprite.boxInsideType = BoxInsideType.Kick_Bonus;
                    break;
                case "antibonus_kick":
                    animatedSprite.boxInsideType = BoxInsideType.Kick_AntibonusBonus;
                    break;

                case "bonus_life":
                    animatedSprite.boxInsideType = BoxInsideType.Life_Bonus;
                    break;
                case "antibonus_life":
                    animatedSprite.boxInsideType = BoxInsideType.Life_AntibonusBonus;
                    break;

                case "bonus_power":
                    animatedSprite.boxInsideType = BoxInsideType.Power_Bonus;
                    break;
                case "antibonus_power":
                    animatedSprite.boxInsideType = BoxInsideType.Power_AntibonusBonus;
                    break;

                case "bonus_speed":
                    animatedSprite.boxInsideType = BoxInsideType.Speed_Bonus;
                    break;
                case "antibonus_speed":
                    animatedSprite.boxInsideType = BoxInsideType.Speed_AntibonusBonus;
                    break;

                case "bonus_search":
                    animatedSprite.boxInsideType = BoxInsideType.Search_Bonus;
                    break;
                case "bonus_key":
                    animatedSprite.boxInsideType = BoxInsideType.Key_Bonus;
                    break;


                // Each zombie colour has a "_coffin" form that maps to the matching _Grob value.
                case "green":
                    animatedSprite.boxInsideType = BoxInsideType.Zombie_Green;
                    break;
                case "green_coffin":
                    animatedSprite.boxInsideType = BoxInsideType.Zombie_Green_Grob;
                    break;
                case "blue":
                    animatedSprite.boxInsideType = BoxInsideType.Zombie_Blue;
                    break;
                case "blue_coffin":
                    animatedSprite.boxInsideType = BoxInsideType.Zombie_Blue_Grob;
                    break;
                case "violet":
                    animatedSprite.boxInsideType = BoxInsideType.Zombie_Violet;
                    break;
                case "violet_coffin":
                    animatedSprite.boxInsideType = BoxInsideType.Zombie_Violet_Grob;
                    break;


                case "bat":
                    animatedSprite.boxInsideType = BoxInsideType.Bat;
                    break;
                case "skull":
                    animatedSprite.boxInsideType = BoxInsideType.Skull;
                    break;
                // "skull_start" maps to Skull_Tablet, not to a separately named value.
                case "skull_start":
                    animatedSprite.boxInsideType = BoxInsideType.Skull_Tablet;
                    break;
                case "gas":
                    animatedSprite.boxInsideType = BoxInsideType.Gas;
                    break;
                case "exit":
                    animatedSprite.boxInsideType = BoxInsideType.Exit;
                    break;


                default:
                    animatedSprite.boxInsideType = BoxInsideType.None;
                    break;
            }
            // Records the physics texture's own pixel size; BodySizeMultiplier does not affect it.
            animatedSprite.physicTextureSize=new Vector2( physicTexture.Width,physicTexture.Height);

           
            return animatedSprite;
        }
        
        /// <summary>
        /// Returns the static BomberSprite, so every BomberGameScreen instance sees the same
        /// bomber.
        /// </summary>
        public AnimatedSprite getBomberSprite()
        {
            return BomberGameScreen.BomberSprite;
        }

        /// <summary>
        /// Every monster uses stone_texture[0] as its physics texture; only the display frames
        /// differ. _Grob types reuse their plain zombie's frames. A sprite type not listed in the
        /// switch creates nothing.
        /// </summary>
        public void CreateNewMonster(Vector2 GridPosition, string direction, SpriteType _spriteType, System.Collections.Generic.List<int> collisionBodyID)
        {
            switch (_spriteType)
            {
                case SpriteType.Skull:
                    CreateMonster(GridPosition, direction, _spriteType, stone_texture[0], skull_textures, collisionBodyID);
                    break;
                case SpriteType.Skull_Tablet:
                    // Skull_Tablet is the only case that passes the extra true argument to
                    // CreateMonster.
                    CreateMonster(GridPosition, direction, _spriteType, stone_texture[0], skull_tablet_textures,true, collisionBodyID);
                    break;

                case SpriteType.Zombie_Green:
                    CreateMonster(GridPosition, direction, _spriteType, stone_texture[0], green_zombie_textures, collisionBodyID);
                    break;
                case SpriteType.Zombie_Green_Grob:
                    CreateMonster(GridPosition, direction, _spriteType, stone_texture[0],green_zombie_textures, collisionBodyID);
                    break;

                case SpriteType.Zombie_Blue:
                    CreateMonster(GridPosition, direction, _spriteType, stone_texture[0], blue_zombie_textures, collisionBodyID);
                    break;
                case SpriteType.Zombie_Blue_Grob:
                    CreateMonster(GridPosition, direction, _spriteType, stone_texture[0], blue_zombie_textures, collisionBodyID);
                    break;

                case SpriteType.Zombie_Violet:
                    CreateMonster(GridPosition, direction, _spriteType, stone_texture[0], violet_zombie_textures, collisionBodyID);
                    break;
                case SpriteType.Zombie_Violet_Grob:
                    CreateMonster(GridPosition, direction, _spriteType, stone_texture[0], violet_zombie_textures, collisionBodyID);
                    break;

                case SpriteType.Bat:
                    CreateMonster(GridPosition, direction, _spriteType, stone_texture[0], bat_texture, collisionBodyID);
                    break;

            }
        }


        #region PauseMenuTextures
        /// <summary>
        /// Constructing this loads the background and registers seven buttons in the shared
        /// ButtonList. The two sound buttons share the same position at y 300.
        /// </summary>
        private class PauseMenuTextures
        {
            public PauseMenuTextures()
            {
                this.bg = Consts.Content.Load<Texture2D>("pause/pause_bg");
                ButtonListClass.ButtonList.Add("pause/pause_resume_0", "pause/pause_resume_1", "Pause_Resume", new Vector2(Extenstios.ToOtherResolutionTw(510f), Extenstios.ToOtherResolutionTh(20f)));
                ButtonListClass.ButtonList.Add("pause/pause_save_game_0", "pause/pause_save_game_1", "Pause_Save", new Vector2(Extenstios.ToOtherResolutionTw(510f), Extenstios.ToOtherResolutionTh(90f)));
                ButtonListClass.ButtonList.Add("pause/pause_load_game_0", "pause/pause_load_game_1", "Pause_Load", new Vector2(Extenstios.ToOtherResolutionTw(510f), Extenstios.ToOtherResolutionTh(160f)));
                ButtonListClass.ButtonList.Add("pause/pause_control_0", "pause/pause_control_1", "Pause_Control", new Vector2(Extenstios.ToOtherResolutionTw(510f), Extenstios.ToOtherResolutionTh(230f)));
                ButtonListClass.ButtonList.Add("pause/pause_sound_on_0", "pause/pause_sound_on_1", "Pause_Sound_On", new Vector2(Extenstios.ToOtherResolutionTw(510f), Extenstios.ToOtherResolutionTh(300f)));
                ButtonListClass.ButtonList.Add("pause/pause_sound_off_0", "pause/pause_sound_off_1", "Pause_Sound_Off", new Vector2(Extenstios.ToOtherResolutionTw(510f), Extenstios.ToOtherResolutionTh(300f)));
                ButtonListClass.ButtonList.Add("pause/pause_main_menu_0", "pause/pause_main_menu_1", "Pause_Main", new Vector2(Extenstios.ToOtherResolutionTw(510f), Extenstios.ToOtherResolutionTh(370f)));
            }
            public Texture2D bg;

        }
        #endregion

        #region GamePredefinitions
        /// <summary>
        /// Points added to Scores for each event. These are static, mutable and shared across the
        /// game.
        /// </summary>
        public class ScoresChanges
        {
            public static int Bonus = 20;
            public static int Zombie_Violet = 80;
            public static int Zombie_Green = 100;
            public static int Zombie_Blue = 120;
            public static int Skull = 120;
            public static int Bat = 140;
            public static int Box = 5;
            public static int Saving = 500;
        }

        public static string DrawText = "";
        /// <summary>
        /// Static game state shared by all screens. Values persist between levels until code resets
        /// them; LevelNumber starts at 22.
        /// </summary>
        public class GamePredefinitions
        {
            public static Vector2 CameraMinPosition;
            public static Vector2 CameraMaxPosition;
            public static float CameraZoomMax = 1.0f;
            public static float CameraZoomMin = 1f;
            public static float CameraZoomBase = 0;


            public static float BomberSpeedBase = 2.5f;
            public static float BomberSpeedCurrent = 2.5f;
            public static int BomberLives = 5;
            /// <summary>
            /// Switches to Game_Over only when BomberLives is 1 or less; the count is compared here
            /// but not changed. Every call marks the bomber dead and resets bomb push, button
            /// detonation, blast radius, bomb limit and speed to their base values.
            /// </summary>
            public static void KillBomber()
            {
                if (BomberLives <= 1)
                {
                    Consts.GameState = GameState.Game_Over;
                }
                // BomberSprite must already exist, or this line throws.
                BomberSprite.objectState = ObjectState.Death;
                 Bomb_Push = false;
                 Bomb_With_Button = false;
                 Bomb_Blow_Radius = 1;
                 Bomb_Max_Count = 1;
                BomberSpeedCurrent = BomberSpeedBase;
            }


            /// <summary>
            /// Per-monster speed multipliers; a lower koef means a slower monster.
            /// </summary>
            public static float MonsterSpeed_VioletKoef = 0.5f;
            public static float MonsterSpeed_GreenKoef = 0.7f;
            public static float MonsterSpeed_BlueKoef = 0.9f;
            public static float MonsterSpeed_BatKoef = 1;
            public static float MonsterSpeed_SkeletonKoef = 1.1f;

            private static int monster_count = 0;
            /// <summary>
            /// Setting the count to zero or below opens the hatch. Raising it again does not close
            /// the hatch.
            /// </summary>
            public static int Monsters_Count
            {
                get
                {
                    return monster_count;
                }
                set
                {
                    monster_count = value;
                    if (monster_count <= 0)
                    {
                        Hatch_Opened = true;
                    }
                }
            }


            public static bool Bomb_Push = false;
            public static bool Bomb_With_Button = false;
            public static int Bomb_Blow_Radius = 1;
            public static int Bomb_Max_Count = 1;
            public static int Bomb_Cur_Count = 0;

            public static System.Collections.Generic.List<int> Bomb_Collisions_ID = new System.Collections.Generic.List<int>();


            public static bool TransparentBoxes = false;
            public static int TransparentElapsed = 0;
            /// <summary>
            /// Length of the transparent-boxes window, in milliseconds per the comment, measured
            /// against TransparentElapsed.
            /// </summary>
            public static int TransparentElapsedMax = 5000;//ms


            public static bool Hatch_Opened = false;
            public static int Scores;
            public static int LevelNumber = 22;
            public static System.Collections.Generic.List<string> hints = new System.Collections.Generic.List<string>();
        }
        #endregion


        /// <summary>
        /// Cells live in a flat list, so each lookup is a linear scan.
        /// </summary>
        public static class Grid
        {
            public class GridStruct
            {
                public int i;
                public int j;
                public Vector2 Position;
                public CellType CellType;
            }

            public static List<GridStruct> Elements=new List<GridStruct>();

            /// <summary>
            /// Returns the first cell whose i and j match. If none matches, it returns a fresh cell
            /// marked Error, with i=0, j=0 and a zero Position, that is not added to Elements.
            /// </summary>
            public static GridStruct GetElementByIndex(int _i, int _j)
            {
                foreach (var element in Elements)
                {
                    if (element.i == _i && element.j == _j)
                        return element;
                }
                return new GridStruct() { CellType = Grid.CellType.Error };
            }
            /// <summary>
            /// Updates every matching cell, so duplicate i/j entries all change. With no match it
            /// does nothing.
            /// </summary>
            public static void SetElementProperty(int _i, int _j, CellType _cellType)
            {
                for (int i = 0; i < Elements.Count; i++)
                {
                    if (Elements[i].i == _i && Elements[i].j == _j)
                        Elements[i].CellType = _cellType;
                }
            
            }
            public static Vector2 i_j;

            public enum CellType
            {
                /// <summary>
                /// None is 0, so a newly created GridStruct starts as None.
                /// </summary>
                None=0,//no info
                Box=1,
                Stone=2,
                Error=3,
                Bomb=4,
            }
        }

        private enum FontType
        {
            details,
            font,
            frameRateCounter,
            menu
        }

        public interface Ibomberscreen
        {
            void ChangeLoaderState(LoaderScreen.State state);
            bool GetNextLevel(JSON_Helper.JsonLevelData curLevel);
        }
    }
}
