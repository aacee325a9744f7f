/*
 * Holds the state of the game screen and builds its playfield. BuildTileGrid lays random checker
 * floor tiles, fills the static Grid with one cell per map position, and marks each cell Box or
 * Stone from the static CurrentLevel. It then surrounds the field with wall and ground sprites.
 * Every floor, wall and ground sprite goes into anim_border_grid, and the map corner vectors are
 * set as a side effect of placing the walls. Cell types come from CurrentLevel as it stands when
 * BuildTileGrid runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Bomberman_vs.Zombies.GameEngine
{
    public partial class BomberGameScreen : PhysicsGameScreen, AnimatedSprite.IBomber
    {
        #region Members
        private Ibomberscreen ibomberscreen;
        /// <summary>
        /// Глобальные переменные
        /// </summary>
        #region IGlobalMembers
        private float _scale;

        /// <summary>
        /// Пауза
        /// </summary>
        private PauseMenuTextures pause_menu;
        /// <summary>
        /// Панель инфы
        /// </summary>

        private SpriteFont spriteFont;
        private InfoPanel infoPanel;

        /// <summary>
        /// Картинка Стика
        /// </summary>
        /// 

        private static JSON_Helper.JsonLevelData CurrentLevel;
       private Texture2D stick_dir;

        /// <summary>
        /// Положение геймпада
        /// </summary>
        private Direction _stick_direction = Direction.Stop;

        /// <summary>
        /// Анимированный Бомбермэн
        /// </summary>
        public static AnimatedSprite BomberSprite;

        /// <summary>
        /// Текстура для вывода экрана
        /// </summary>
        public Texture2D kvadr;

        private Texture2D win;
        #endregion

        #region All lists
        /// <summary>
        /// Костыль для отрисовки
        /// </summary>
        private List<AnimatedSprite> anim_border_grid = new List<AnimatedSprite>();

        /// <summary>
        /// Анимиционнниые объекты карты
        /// </summary>
        private List<AnimatedSprite> anim_map_objects = new List<AnimatedSprite>();

        /// <summary>
        /// Анимированные монстры
        /// </summary>
        private List<AnimatedSprite> anim_monsters = new List<AnimatedSprite>();

        /// <summary>
        /// Значения координат крайних ячеек
        /// </summary>
        private Vector2 LeftUpPointOfMap = new Vector2();
        private Vector2 RightDownPointOfMap = new Vector2();
        /// <summary>
        /// Written in BuildTileGrid: it takes its X from the left wall's inset corner and its Y
        /// from the ground line, like the other two map points.
        /// </summary>
        private Vector2 StartPointOfMap = new Vector2();
        

        //Анимации бомбера
        public List<Texture2D> bomber_texture = new List<Texture2D>();

        //Анимации черепа
        public List<Texture2D> skull_textures = new List<Texture2D>();

        //Анимации таблетки
        public List<Texture2D> skull_tablet_textures = new List<Texture2D>();

        //Анимации ящика
        public List<Texture2D> box_texture = new List<Texture2D>();

        //Анимации стены

        public List<Texture2D> stone_texture = new List<Texture2D>();

        //Анимация бат

        public List<Texture2D> bat_texture = new List<Texture2D>();

        //Анимация зомби
        private List<Texture2D> violet_zombie_textures = new List<Texture2D>();

        private List<Texture2D> green_zombie_textures = new List<Texture2D>();

        private List<Texture2D> blue_zombie_textures = new List<Texture2D>();


        //Анимации бомбы
        public List<Texture2D> bomb_texture = new List<Texture2D>();


        //Анимации бомбы взрыва
        public List<Texture2D> boom_center_texture = new List<Texture2D>();
        public List<Texture2D> boom_horiz_texture = new List<Texture2D>();
        public List<Texture2D> boom_vert_texture = new List<Texture2D>();

        public List<Texture2D> boom_l_end_texture = new List<Texture2D>();
        public List<Texture2D> boom_r_end_texture = new List<Texture2D>();
        public List<Texture2D> boom_t_end_texture = new List<Texture2D>();
        public List<Texture2D> boom_b_end_texture = new List<Texture2D>();

        //Анимации люка
        public List<Texture2D> hatch_gas_texture = new List<Texture2D>();
        public List<Texture2D> hatch_texture = new List<Texture2D>();

        private float win_scale = 0.3f;

        //Анимации бонусов
        public List<Texture2D> bonus = new List<Texture2D>();

        private int cameraMoveTimerElapsed = 1500;
        private int cameraMoveTimer = 700;

        //Левая границы стика (левого угла квадрата , по которому он перемещается)
        private float leftX, leftY;

        //Музыкальный таймер
        private int music_timer = 15 * 1000;

        //Для таймера проигрывания какой-либо музыки
        private int music_timer_elapsed;

        //Рандом
        private Random rand = new Random();
        #endregion
        #endregion

        /// <summary>
        /// Only stores the interface; the playfield is built by BuildTileGrid, not here.
        /// </summary>
        public BomberGameScreen(Ibomberscreen ibomberscreen)
        {
            this.ibomberscreen = ibomberscreen;
        }

        /// <summary>
        /// Построение поля с помощью костыля
        /// </summary>
        /// <param name="_i">Количество элементов по горизонтали</param>
        /// <param name="_j">Количество элементов по вертикали</param>
        private void BuildTileGrid(int _i, int _j)
        {
            // Picks which of the three checker textures each floor tile uses.
            Random random = new Random();
            // Each single-texture list serves as a one-frame animation for GetAnimatedSprite,
            // which takes both the first texture and the whole list.
            List<Texture2D> textures = new List<Texture2D>();
            List<Texture2D> textures2 = new List<Texture2D>();
            List<Texture2D> textures3 = new List<Texture2D>();
            textures.Add(Consts.Content.Load<Texture2D>("game/tile_checker_1"));
            textures2.Add(Consts.Content.Load<Texture2D>("game/tile_checker_2"));
            textures3.Add(Consts.Content.Load<Texture2D>("game/tile_checker_3"));

            // Floor tiles are full texture size while grid cells are half that (see the cell loop
            // below), so one tile spans 2x2 cells and only _i/2 by _j/2 tiles are laid. With
            // integer division an 11-wide grid gets 5 tile columns.
            for (int i = 0; i < _i / 2; i++)
            {
                for (int j = 0; j < _j / 2; j++)
                {
                    // Next(0, 3) returns 0, 1 or 2, one value for each case below.
                    var _random = random.Next(0, 3);
                    float x = i * textures[0].Width;
                    // Rows advance toward negative Y, the same direction as the grid cells and
                    // walls below.
                    float y = j * -textures[0].Height;

                    switch (_random)
                    {
                        case 0:
                            {
                                AnimatedSprite anim = GetAnimatedSprite(SpriteType.Tile, textures[0], textures, new Vector2(x, y));
                                anim.GridPosition = new Vector2(i, j);
                                anim_border_grid.Add(anim);
                                break;
                            }

                        case 1:
                            {
                                AnimatedSprite anim = GetAnimatedSprite(SpriteType.Tile, textures2[0], textures2, new Vector2(x, y));
                                anim.GridPosition = new Vector2(i, j);
                                anim_border_grid.Add(anim);
                                break;
                            }
                        case 2:
                            {
                                AnimatedSprite anim = GetAnimatedSprite(SpriteType.Tile, textures3[0], textures3, new Vector2(x, y));
                                anim.GridPosition = new Vector2(i, j);
                                anim_border_grid.Add(anim);
                                break;
                            }
                    }
                }
            }


            // Replaces any cells from a previous build. The list is filled column by column, so
            // cell (i, j) ends up at index i*_j + j.
            Grid.Elements = new List<Grid.GridStruct>();
            for (int i = 0; i < _i; i++)
            {
                for (int j = 0; j < _j; j++)
                {
                    // Cell spacing is half a checker tile: with a 112-wide tile, cell i=3 starts
                    // at X=168.
                    float x = i * textures[0].Width / 2f;
                    float y = j * -textures[0].Height / 2f;
                    Grid.GridStruct cell = new Grid.GridStruct();
                    cell.i = i;
                    cell.j = j;
                    cell.Position = new Vector2(x, y);

                    // Level coordinates are 1-based, so a box at x=1, y=1 marks cell (0, 0).
                    // Stones are checked after boxes, so a cell listed as both ends up Stone. If
                    // this lookup throws, the cell keeps its default CellType and is still added.
                    try
                    {
                        foreach (var box in CurrentLevel.box)
                        {
                            if (box.x - 1 == i && box.y - 1 == j)
                            {
                                cell.CellType = Grid.CellType.Box;
                            }
                        }
                        foreach (var stone in CurrentLevel.stone)
                        {
                            if (stone.x - 1 == i && stone.y - 1 == j)
                            {
                                cell.CellType = Grid.CellType.Stone;
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                    Grid.Elements.Add(cell);
                }
            }
            // Records the cell counts that Elements was built from.
            Grid.i_j = new Vector2(_i, _j);

            // Integer division happens first: _i=13 gives 6*112=672. Height is negative because
            // rows grow toward negative Y.
            int width = _i / 2 * 112;
            int height = _j / 2 * -112;
            // Running positions along the left wall (r), the right wall (s), and the bottom wall
            // and ground row (n).
            int r = 0;
            int s = 0;
            int n = 0;

            //Стена вертикальная левая верхняя
            #region Стена вертикальная левая верхняя
            List<Texture2D> textures_end_l = new List<Texture2D>();
            {
                textures_end_l.Add(Consts.Content.Load<Texture2D>("game/tile_wall_vert_end_l"));
                // The playable corner sits to the right of the wall's X by a twelfth of the end
                // piece's width, and StartPointOfMap shares this X.
                LeftUpPointOfMap.X = -40 + textures_end_l[0].Width / 12f;
                StartPointOfMap.X = -40 + textures_end_l[0].Width / 12f;
                AnimatedSprite anim = GetAnimatedSprite(SpriteType.Border, textures_end_l[0], textures_end_l, new Vector2(-40, 0));
                anim_border_grid.Add(anim);
            }

            #endregion

            //Стена вертикальная левая средниние
            #region Стена вертикальная левая средниние

            {
                List<Texture2D> textures_0 = new List<Texture2D>();
                textures_0.Add(Consts.Content.Load<Texture2D>("game/tile_wall_vert"));
                // Middle pieces start directly below the end piece.
                r -= textures_end_l[0].Height;
                // Pieces are added until the running Y reaches the field height. For example,
                // 100-high pieces with height -672 go at -100 through -600, and the loop stops at
                // r=-700.
                while (Math.Abs(r) < Math.Abs(height))
                {
                    AnimatedSprite anim = GetAnimatedSprite(SpriteType.Border, textures_0[0], textures_0, new Vector2(-40, r));
                    r -= textures_0[0].Height;
                    anim_border_grid.Add(anim);
                }
                // r is one step past the last piece, so the top-left Y is the far edge of the wall
                // (-700 in the example above).
                LeftUpPointOfMap.Y = r;
            }
            #endregion

            //Правая стена
            #region Стена вертикальная правая верхняя
            {
                // The right wall starts again from Y=0, independent of r.
                s = 0;
                {
                    List<Texture2D> textures_0 = new List<Texture2D>();
                    textures_0.Add(Consts.Content.Load<Texture2D>("game/tile_wall_vert_end_l_r"));
                    // The right wall sits Consts.tw/80f to the left of the computed field width.
                    AnimatedSprite anim = GetAnimatedSprite(SpriteType.Border, textures_0[0], textures_0, new Vector2(width - Consts.tw / 80f, s));
                    anim_border_grid.Add(anim);

                    // Right edge: the end piece X plus its width, minus the same twelfth of the
                    // left end piece's width used for the left corner, so both corners are inset
                    // alike.
                    RightDownPointOfMap.X = width - Consts.tw / 80f + textures_0[0].Width - textures_end_l[0].Width / 12f;

                    s -= textures_0[0].Height;
                }
            }
            #endregion Правая стена
            #region Стена вертикальная правая средниние
            {
                List<Texture2D> textures_0 = new List<Texture2D>();
                textures_0.Add(Consts.Content.Load<Texture2D>("game/tile_wall_vert_r"));
                // Same stopping rule as the left wall, so both sides reach the same depth when
                // their pieces share a height.
                while (Math.Abs(s) < Math.Abs(height))
                {
                    AnimatedSprite anim = GetAnimatedSprite(SpriteType.Border, textures_0[0], textures_0, new Vector2(width - Consts.tw / 80f, s));
                    s -= textures_0[0].Height;
                    anim_border_grid.Add(anim);
                }
            }
            #endregion

            //Левая горизонтальная стена
            #region Левана горизонтальная стена

            {
                // The bottom wall runs from X=0 rather than from the left wall's X of -40.
                n = 0;
                List<Texture2D> textures_0 = new List<Texture2D>();
                textures_0.Add(Consts.Content.Load<Texture2D>("game/tile_wall_horiz_end_l"));

                // Placed Consts.tw/60f away from the field height along Y.
                AnimatedSprite anim = GetAnimatedSprite(SpriteType.Border, textures_0[0], textures_0, new Vector2(n, height + Consts.tw / 60f));
                anim_border_grid.Add(anim);
                n += textures_0[0].Width;
            }

            #endregion

            //Сама горизонтальная стена
            #region Сама горизонтальная стена

            {
                List<Texture2D> textures_0 = new List<Texture2D>();
                textures_0.Add(Consts.Content.Load<Texture2D>("game/tile_wall_horiz"));
                {
                    // Stops once n reaches width, so the last piece may extend past it.
                    while (Math.Abs(n) < Math.Abs(width))
                    {
                        AnimatedSprite anim = GetAnimatedSprite(SpriteType.Border, textures_0[0], textures_0, new Vector2(n, height + Consts.tw / 60f));
                        n += textures_0[0].Width;
                        anim_border_grid.Add(anim);
                    }
                }
            }

            #endregion

            //Земля
            #region Земля

            {
                // The ground row starts at -40, the same X as the left wall.
                n = -40;
                List<Texture2D> textures_0 = new List<Texture2D>();
                textures_0.Add(Consts.Content.Load<Texture2D>("game/tile_ground"));
                {
                    while (Math.Abs(n) < Math.Abs(width))
                    {
                        // Unlike the other sprites here, ground pieces pass an explicit static
                        // body type and a false flag to GetAnimatedSprite.
                        AnimatedSprite anim = GetAnimatedSprite(SpriteType.Border, textures_0[0], textures_0, new Vector2(n, 70), FarseerPhysics.Dynamics.BodyType.Static, false);
                        anim_border_grid.Add(anim);
                        // The step is one less than the texture width, so neighbouring ground
                        // pieces overlap by one column.
                        n += textures_0[0].Width - 1;
                    }
                    // Both map points take the Y of 70 at which the ground row is placed.
                    RightDownPointOfMap.Y = 70;
                    StartPointOfMap.Y = 70;
                }
            }

            #endregion
        }
    }
}
