/*
 * Builds the playfield for the current level from the CurrentLevel description. Stones, boxes,
 * hatches, the player, monsters and bonuses are each created as AnimatedSprite objects at Grid
 * cell positions and sorted into anim_map_objects, anim_monsters or anim_border_grid. Level
 * coordinates are turned into grid indices by subtracting one from x and y, so a level cell (3,5)
 * becomes grid index (2,4). Once every object exists, CameraDefine derives zoom limits and
 * position bounds from the map corner points and makes the camera follow the player's body. This
 * is why BomberSprite has to be set before the camera setup runs.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using FarseerPhysics.Dynamics;


namespace Bomberman_vs.Zombies.GameEngine
{
    public partial class BomberGameScreen : PhysicsGameScreen, AnimatedSprite.IBomber
    {
        /// <summary>
        /// Runs a fixed sequence of steps. First it builds stones, boxes and hatches row by row,
        /// then the player, then monsters, then the remaining items, and finally the camera. Each
        /// step appends to shared lists, so the order of the steps decides the order of entries in
        /// those lists.
        /// </summary>
        private void BuildMapObjects()
        {
            #region Create InGame List AnimationObject

            #region StonePosition
            // Appends to stone_texture rather than replacing it. Every stone and monster below
            // uses index 0, so if the list already held textures, the first one loaded stays in
            // use.
            stone_texture.Add(Consts.Content.Load<Texture2D>("game/brick_stone"));
            #endregion


            #region Draw the stones
            // kvadr is passed as the physics texture for boxes, the player and both hatch kinds.
            // Stones use stone_texture[0] instead.
            kvadr = Consts.Content.Load<Texture2D>("56x56");

            // Walks the rows from options.size_y down to 0, both ends included. Each row rescans
            // the full stone, box and item lists, so objects enter anim_map_objects grouped by
            // descending y. Within a row, stones come before boxes.
            for (int y = CurrentLevel.options.size_y; y >= 0; y--)
            {
                #region Стены
                // Iterates each list from its last element to its first. Objects in the same row
                // are therefore added in reverse of their order in the level data.
                for (int i = CurrentLevel.stone.Count - 1; i >= 0; i--)
                {
                    // Only entries whose y matches the current row are built in this pass. The
                    // other entries are picked up when the loop reaches their row.
                    if (CurrentLevel.stone[i].y == y)
                    {

                        Vector2 gridPosition = new Vector2(CurrentLevel.stone[i].x - 1, CurrentLevel.stone[i].y - 1);
                        // The world position comes from the Grid element at the zero-based index.
                        // The sprite's body is then created at that point rather than at a
                        // computed pixel offset.
                        Vector2 absolutPoint = Grid.GetElementByIndex((int)gridPosition.X, (int)gridPosition.Y).Position;

                        // Stones get a static body and are passed Category.Cat1 with
                        // Category.None. Boxes, the player and monsters are passed Cat2 with Cat2
                        // | Cat3 instead.
                        AnimatedSprite animDoll = GetAnimatedSprite(SpriteType.Stone, stone_texture[0], stone_texture, absolutPoint, BodyType.Static, true, 0, 0, Category.Cat1, Category.None);
                        // Stores the zero-based grid index on the sprite alongside its world
                        // position. This is the same value computed into gridPosition above.
                        animDoll.GridPosition = new Vector2(CurrentLevel.stone[i].x - 1, CurrentLevel.stone[i].y - 1);

                        anim_map_objects.Add(animDoll);
                    }
                }
                #endregion

                #region Box

                for (int i = CurrentLevel.box.Count - 1; i >= 0; i--)
                {
                    if (CurrentLevel.box[i].y == y)
                    {
                        Vector2 gridPosition = new Vector2(CurrentLevel.box[i].x - 1, CurrentLevel.box[i].y - 1);
                        Vector2 absolutPoint = Grid.GetElementByIndex((int)gridPosition.X, (int)gridPosition.Y).Position;

                        // Boxes pass their level type through to GetAnimatedSprite. The sprite
                        // origin is derived from the first box frame: a 310×240 texture gives an
                        // origin of (100, 100), because 310 / 3.1 = 100 and 240 / 2.4 = 100.
                        AnimatedSprite animDoll = GetAnimatedSprite(SpriteType.Box, kvadr, box_texture, absolutPoint, BodyType.Static, CurrentLevel.box[i].type, true, 0, 0, new Vector2(box_texture[0].Width / 3.1f, box_texture[0].Height / 2.4f), Category.Cat2, Category.Cat2 | Category.Cat3);
                        animDoll.GridPosition = new Vector2(CurrentLevel.box[i].x - 1, CurrentLevel.box[i].y - 1);

                        anim_map_objects.Add(animDoll);
                    }
                }
                #endregion

                #region GameItem
                // Any exception thrown while creating hatches in this row is caught and discarded.
                // The outer row loop then carries on with the next row's stones and boxes.
                try
                {
                    for (int i = CurrentLevel.gameItem.Count - 1; i >= 0; i--)
                    {
                        if (CurrentLevel.gameItem[i].y == y)
                        {
                            // Only "exit" and "gas" items are built in this row pass. Every other
                            // item type is handled in the separate item loop after the monsters.
                            if (CurrentLevel.gameItem[i].type == "exit")
                            {
                                Vector2 gridPosition = new Vector2(CurrentLevel.gameItem[i].x - 1, CurrentLevel.gameItem[i].y - 1);
                                CreateExitHatch(gridPosition);
                            }
                            if (CurrentLevel.gameItem[i].type == "gas")
                            {
                                Vector2 gridPosition = new Vector2(CurrentLevel.gameItem[i].x - 1, CurrentLevel.gameItem[i].y - 1);
                                CreateGasHatch(gridPosition);

                                // A gas hatch also triggers the Gas bonus hint. An exit hatch
                                // triggers none.
                                this.DrawBonusHint(BoxInsideType.Gas);
                            }
                        }
                    }
                }
                catch (Exception) { }         
                #endregion


            }

            #endregion


            #region BomberHuman
            // The player's world position comes from the level's bomber cell, shifted to a
            // zero-based index like every other object.
            Vector2 Vector2Doll = Grid.GetElementByIndex(CurrentLevel.bomber.x - 1, CurrentLevel.bomber.y - 1).Position;

            // The player gets a dynamic body. Its origin comes from the first bomber frame: a
            // 1200×300 sheet gives (100, 100), since 1200 / 12 = 100 and 300 / 3 = 100.
            AnimatedSprite animSprite = GetAnimatedSprite(SpriteType.Bomber, kvadr, bomber_texture, Vector2Doll, new Vector2(2, 2), BodyType.Dynamic, "none", true, 0, 0, new Vector2(bomber_texture[0].Width / 12f, bomber_texture[0].Height / 3f), Category.Cat2, Category.Cat2 | Category.Cat3);

            // The player goes into anim_monsters, the same list used for monsters created without
            // inMapObjects. It is added before any monster, so it is the list's first element if
            // the list was empty.
            anim_monsters.Add(animSprite);

            animSprite.GridPosition = new Vector2(CurrentLevel.bomber.x - 1, CurrentLevel.bomber.y - 1);

            // BomberSprite must be set here, because CameraDefine reads BomberSprite.Body as the
            // camera's tracking target.
            BomberSprite = animSprite;

            animSprite.objectState = ObjectState.Live;

            #endregion

            #region DesmonPosition Monsters
            // Maps each monster type string to a SpriteType and a texture list. stone_texture[0]
            // is always passed as the physics texture. A type string that matches none of the
            // cases creates nothing.
            for (int e = 0; e < CurrentLevel.monster.Count; e++)
            {
                if (CurrentLevel.monster[e].type == "violet")
                {
                    // Each plain colour and its "_coffin" variant share the same texture list and
                    // differ only in SpriteType.
                    CreateMonster(new Vector2(CurrentLevel.monster[e].x - 1, CurrentLevel.monster[e].y - 1), CurrentLevel.monster[e].dir, SpriteType.Zombie_Violet, stone_texture[0], violet_zombie_textures);
                }
                if (CurrentLevel.monster[e].type == "violet_coffin")
                {
                    CreateMonster(new Vector2(CurrentLevel.monster[e].x - 1, CurrentLevel.monster[e].y - 1), CurrentLevel.monster[e].dir, SpriteType.Zombie_Violet_Grob, stone_texture[0], violet_zombie_textures);
                }
                if (CurrentLevel.monster[e].type == "green")
                {
                    CreateMonster(new Vector2(CurrentLevel.monster[e].x - 1, CurrentLevel.monster[e].y - 1), CurrentLevel.monster[e].dir, SpriteType.Zombie_Green, stone_texture[0], green_zombie_textures);
                }
                if (CurrentLevel.monster[e].type == "green_coffin")
                {
                    CreateMonster(new Vector2(CurrentLevel.monster[e].x - 1, CurrentLevel.monster[e].y - 1), CurrentLevel.monster[e].dir, SpriteType.Zombie_Green_Grob, stone_texture[0], green_zombie_textures);
                }
                if (CurrentLevel.monster[e].type == "blue")
                {
                    CreateMonster(new Vector2(CurrentLevel.monster[e].x - 1, CurrentLevel.monster[e].y - 1), CurrentLevel.monster[e].dir, SpriteType.Zombie_Blue, stone_texture[0], blue_zombie_textures);
                }
                if (CurrentLevel.monster[e].type == "blue_coffin")
                {
                    CreateMonster(new Vector2(CurrentLevel.monster[e].x - 1, CurrentLevel.monster[e].y - 1), CurrentLevel.monster[e].dir, SpriteType.Zombie_Blue_Grob, stone_texture[0], blue_zombie_textures);
                }
                if (CurrentLevel.monster[e].type == "skull")
                {
                    CreateMonster(new Vector2(CurrentLevel.monster[e].x - 1, CurrentLevel.monster[e].y - 1), CurrentLevel.monster[e].dir, SpriteType.Skull, stone_texture[0], skull_textures);
                }
                // "skull_start" creates a Skull_Tablet. In CreateMonster that type is stored in
                // anim_border_grid and does not raise Monsters_Count.
                if (CurrentLevel.monster[e].type == "skull_start")
                {
                    CreateMonster(new Vector2(CurrentLevel.monster[e].x - 1, CurrentLevel.monster[e].y - 1), CurrentLevel.monster[e].dir, SpriteType.Skull_Tablet, stone_texture[0], skull_tablet_textures);
                }
                if (CurrentLevel.monster[e].type == "bat")
                {
                    CreateMonster(new Vector2(CurrentLevel.monster[e].x - 1, CurrentLevel.monster[e].y - 1), CurrentLevel.monster[e].dir, SpriteType.Bat, stone_texture[0], bat_texture);
                }
            }

            #endregion DesmonPosition Monsters
            #region Create and Hide Items ImageAndCreate BirthListOfItem

            // Second pass over gameItem, covering bonuses, tablets and bombs. "exit" and "gas"
            // match none of these cases, so they are not built twice.
            for (int e = 0; e < CurrentLevel.gameItem.Count; e++)
            {
                if (CurrentLevel.gameItem[e].type == "skull_start")
                {
                    // A tablet listed as a game item goes through CreateNewMonster with direction
                    // "stop" and an empty collision list. A tablet listed as a monster goes
                    // through CreateMonster instead.
                    CreateNewMonster(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), "stop", SpriteType.Skull_Tablet, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Skull_Tablet);
                    
                }
                if (CurrentLevel.gameItem[e].type == "bonus_search")
                {
                    // Each bonus type follows the same pattern. CreateBonus is called with the
                    // zero-based cell and an empty list, and then the matching BoxInsideType hint
                    // is drawn.
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Search_Bonus, new List<int>());

                    this.DrawBonusHint(BoxInsideType.Search_Bonus);
                    
                }
                if (CurrentLevel.gameItem[e].type == "bomb")
                {
                    // PlantTheBomb receives the level's x and y without the minus-one shift that
                    // every other item in this loop applies.
                    PlantTheBomb(new Vector2(CurrentLevel.gameItem[e].x, CurrentLevel.gameItem[e].y));
                }
                if (CurrentLevel.gameItem[e].type == "bonus_key")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Key_Bonus, new List<int>());

                    this.DrawBonusHint(BoxInsideType.Key_Bonus);
                    
                }
                if (CurrentLevel.gameItem[e].type == "antibonus_bomb")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Bomb_AntibonusBonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Bomb_AntibonusBonus);
                }
                if (CurrentLevel.gameItem[e].type == "bonus_bomb")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Bomb_Bonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Bomb_Bonus);
                }
                if (CurrentLevel.gameItem[e].type == "bonus_control")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Control_Bonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Control_Bonus);
                }
                if (CurrentLevel.gameItem[e].type == "antibonus_control")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Control_Antibonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Control_Antibonus);
                }
                if (CurrentLevel.gameItem[e].type == "antibonus_kick")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Kick_AntibonusBonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Kick_AntibonusBonus);
                }
                if (CurrentLevel.gameItem[e].type == "bonus_kick")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Kick_Bonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Kick_Bonus);
                }
                if (CurrentLevel.gameItem[e].type == "antibonus_life")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Life_AntibonusBonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Life_AntibonusBonus);
                }
                if (CurrentLevel.gameItem[e].type == "bonus_life")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Life_Bonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Life_Bonus);
                }
                if (CurrentLevel.gameItem[e].type == "antibonus_power")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Power_AntibonusBonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Power_AntibonusBonus);
                }
                if (CurrentLevel.gameItem[e].type == "bonus_power")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Power_Bonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Power_Bonus);
                }
                if (CurrentLevel.gameItem[e].type == "antibonus_shield")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Shield_AntibonusBonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Shield_AntibonusBonus);
                }
                if (CurrentLevel.gameItem[e].type == "bonus_shield")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Shield_Bonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Shield_Bonus);
                }
                if (CurrentLevel.gameItem[e].type == "antibonus_speed")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Speed_AntibonusBonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Speed_AntibonusBonus);
                }
                if (CurrentLevel.gameItem[e].type == "bonus_speed")
                {
                    CreateBonus(new Vector2(CurrentLevel.gameItem[e].x - 1, CurrentLevel.gameItem[e].y - 1), SpriteType.Speed_Bonus, new List<int>());
                    this.DrawBonusHint(BoxInsideType.Speed_Bonus);
                }
            }
            #endregion Create and Hide Items ImageAndCreate BirthListOfItem
            #endregion

            // Runs last because it needs BomberSprite and the map corner points, both of which are
            // in place by this point.
            CameraDefine();
        }

        /// <summary>
        /// Sets the camera's zoom range and movement bounds. It first compares the map's extent
        /// with Consts.tw and Consts.th. The map width is |StartPointOfMap.X| +
        /// |RightDownPointOfMap.X| and the height is |StartPointOfMap.Y| + |LeftUpPointOfMap.Y|.
        /// One of four cases is then chosen, depending on which dimensions reach tw or th.
        /// </summary>
        private void CameraDefine()
        {
            float aw = 0f;
            float ah = 0f;

            // First case: the map is at least tw wide and at least th tall.
            if (Math.Abs(StartPointOfMap.X) + Math.Abs(RightDownPointOfMap.X) >= Consts.tw && Math.Abs(StartPointOfMap.Y) + Math.Abs(LeftUpPointOfMap.Y) >= Consts.th)
            {
                GamePredefinitions.CameraZoomMin = GamePredefinitions.CameraZoomBase = 1f;
                GamePredefinitions.CameraMinPosition = new Vector2(LeftUpPointOfMap.X + (Consts.tw / 2f) * GamePredefinitions.CameraZoomBase, LeftUpPointOfMap.Y + (Consts.th / 2f) * GamePredefinitions.CameraZoomBase);
                GamePredefinitions.CameraMaxPosition = new Vector2(RightDownPointOfMap.X - (Consts.tw / 2f) * GamePredefinitions.CameraZoomBase, RightDownPointOfMap.Y - (Consts.th / 2f) * GamePredefinitions.CameraZoomBase);

                // aw and ah are how many tw or th fit across the map. For example, with tw 800 and
                // a width of 1600, aw is 2. With th 480 and a height of 1440, ah is 3.
                aw = (Math.Abs(StartPointOfMap.X) + Math.Abs(RightDownPointOfMap.X)) / Consts.tw;
                ah = (Math.Abs(StartPointOfMap.Y) + Math.Abs(LeftUpPointOfMap.Y)) / Consts.th;


                // The smaller ratio sets the zoom. With aw 2 and ah 3, zoom base and min become 1
                // / 2 = 0.5, so the narrower axis exactly fills the view.
                if (aw <= ah)
                {
                    GamePredefinitions.CameraZoomBase = GamePredefinitions.CameraZoomMin = 1 / aw;
                    // A base below 1 means the view is zoomed out. The maximum is then 1.
                    // Otherwise the maximum equals the base, so CameraZoomMin never exceeds
                    // CameraZoomMax.
                    if (GamePredefinitions.CameraZoomBase < 1)
                    {
                        GamePredefinitions.CameraZoomMax = 1f;
                    }
                    else
                    {
                        GamePredefinitions.CameraZoomMax = GamePredefinitions.CameraZoomBase;
                    }
                    // Keeps the camera centre half a scaled view away from each map edge. With tw
                    // 800 and aw 2, the minimum X is LeftUpPointOfMap.X + 800.
                    GamePredefinitions.CameraMinPosition = new Vector2(LeftUpPointOfMap.X + (Consts.tw / 2f) * aw, LeftUpPointOfMap.Y + (Consts.th / 2f) * aw);
                    GamePredefinitions.CameraMaxPosition = new Vector2(RightDownPointOfMap.X - (Consts.tw / 2f) * aw, RightDownPointOfMap.Y - (Consts.th / 2f) * aw);
                }
                else
                {
                    GamePredefinitions.CameraZoomBase = GamePredefinitions.CameraZoomMin = 1 / ah;
                    if (GamePredefinitions.CameraZoomBase < 1)
                    {
                        GamePredefinitions.CameraZoomMax = 1f;
                    }
                    else
                    {
                        GamePredefinitions.CameraZoomMax = GamePredefinitions.CameraZoomBase;
                    }
                    GamePredefinitions.CameraMinPosition = new Vector2(StartPointOfMap.X + (Consts.tw / 2f) * ah, RightDownPointOfMap.Y + (Consts.th / 2f) * ah);
                    GamePredefinitions.CameraMaxPosition = new Vector2(RightDownPointOfMap.X - (Consts.tw / 2f) * ah, RightDownPointOfMap.Y - (Consts.th / 2f) * ah);
                }
            }
            else
            {
                aw = (Consts.tw / (Math.Abs(StartPointOfMap.X) + Math.Abs(RightDownPointOfMap.X)));
                ah = (Consts.th / (Math.Abs(StartPointOfMap.Y) + Math.Abs(LeftUpPointOfMap.Y)));

                // Map smaller than tw and th in both directions. Both ratios are below 1, so the
                // zoom comes out above 1. With a width of 400 against tw 800, aw is 0.5. With a
                // height of 360 against th 480, ah is 0.75. The zoom is therefore 1 / 0.5 = 2, and
                // the maximum equals it.
                if (Math.Abs(StartPointOfMap.X) + Math.Abs(RightDownPointOfMap.X) < Consts.tw && Math.Abs(StartPointOfMap.Y) + Math.Abs(LeftUpPointOfMap.Y) < Consts.th)
                {
                    aw = (Math.Abs(StartPointOfMap.X) + Math.Abs(RightDownPointOfMap.X)) / Consts.tw;
                    ah = (Math.Abs(StartPointOfMap.Y) + Math.Abs(LeftUpPointOfMap.Y)) / Consts.th;


                    if (aw <= ah)
                    {
                        GamePredefinitions.CameraZoomBase = GamePredefinitions.CameraZoomMin = 1 / aw;
                        if (GamePredefinitions.CameraZoomBase < 1)
                        {
                            GamePredefinitions.CameraZoomMax = 1f;
                        }
                        else
                        {
                            GamePredefinitions.CameraZoomMax = GamePredefinitions.CameraZoomBase;
                        }
                        GamePredefinitions.CameraMinPosition = new Vector2(LeftUpPointOfMap.X + (Consts.tw / 2f) * aw, LeftUpPointOfMap.Y + (Consts.th / 2f) * aw);
                        GamePredefinitions.CameraMaxPosition = new Vector2(RightDownPointOfMap.X - (Consts.tw / 2f) * aw, RightDownPointOfMap.Y - (Consts.th / 2f) * aw);
                    }
                    else
                    {
                        GamePredefinitions.CameraZoomBase = GamePredefinitions.CameraZoomMin = 1 / ah;
                        if (GamePredefinitions.CameraZoomBase < 1)
                        {
                            GamePredefinitions.CameraZoomMax = 1f;
                        }
                        else
                        {
                            GamePredefinitions.CameraZoomMax = GamePredefinitions.CameraZoomBase;
                        }
                        GamePredefinitions.CameraMinPosition = new Vector2(StartPointOfMap.X + (Consts.tw / 2f) * ah, RightDownPointOfMap.Y + (Consts.th / 2f) * ah);
                        GamePredefinitions.CameraMaxPosition = new Vector2(RightDownPointOfMap.X - (Consts.tw / 2f) * ah, RightDownPointOfMap.Y - (Consts.th / 2f) * ah);
                    }
                }   
                else if (Math.Abs(StartPointOfMap.X) + Math.Abs(RightDownPointOfMap.X) >= Consts.tw && Math.Abs(StartPointOfMap.Y) + Math.Abs(LeftUpPointOfMap.Y) < Consts.th)
                {
                    ah = (Math.Abs(StartPointOfMap.Y) + Math.Abs(LeftUpPointOfMap.Y)) / Consts.th;
                    GamePredefinitions.CameraZoomBase = GamePredefinitions.CameraZoomMin = 1 / ah;
                    if (GamePredefinitions.CameraZoomBase < 1)
                    {
                        GamePredefinitions.CameraZoomMax = 1f;
                    }
                    else
                    {
                        GamePredefinitions.CameraZoomMax = GamePredefinitions.CameraZoomBase;
                    }
                    GamePredefinitions.CameraMinPosition = new Vector2(LeftUpPointOfMap.X + (Consts.tw / 2f) * ah, LeftUpPointOfMap.Y + (Consts.th / 2f) * ah);
                    GamePredefinitions.CameraMaxPosition = new Vector2(RightDownPointOfMap.X - (Consts.tw / 2f) * ah, RightDownPointOfMap.Y - (Consts.th / 2f) * ah);
                }
                else if (Math.Abs(StartPointOfMap.Y) + Math.Abs(LeftUpPointOfMap.Y) >= Consts.th && Math.Abs(StartPointOfMap.X) + Math.Abs(RightDownPointOfMap.X) < Consts.tw)
                {
                    aw = (Math.Abs(StartPointOfMap.X) + Math.Abs(RightDownPointOfMap.X)) / Consts.tw;
                    GamePredefinitions.CameraZoomBase = GamePredefinitions.CameraZoomMin = 1 / aw;
                    if (GamePredefinitions.CameraZoomBase < 1)
                    {
                        GamePredefinitions.CameraZoomMax = 1f;
                    }
                    else
                    {
                        GamePredefinitions.CameraZoomMax = GamePredefinitions.CameraZoomBase;
                    }
                    GamePredefinitions.CameraMinPosition = new Vector2(StartPointOfMap.X + (Consts.tw / 2f) * aw, LeftUpPointOfMap.Y + (Consts.th / 2f) * aw);
                    GamePredefinitions.CameraMaxPosition = new Vector2(RightDownPointOfMap.X - (Consts.tw / 2f) * aw, RightDownPointOfMap.Y - (Consts.th / 2f) * aw);
                }
            }

            // These bounds are overwritten below once the final zoom is known.
            Camera.MinPosition = GamePredefinitions.CameraMinPosition;
            Camera.MaxPosition = GamePredefinitions.CameraMaxPosition;

            // The zoom starts at CameraZoomMax. Every case above keeps CameraZoomMin at or below
            // CameraZoomMax, so the clamp that follows leaves this value unchanged.
            Camera.Zoom = GamePredefinitions.CameraZoomMax;
            // Tracking attaches the camera to the player's physics body. That is why
            // BuildMapObjects sets BomberSprite before calling this method.
            Camera.TrackingBody = BomberSprite.Body;
            Camera.EnableTracking = true;

            Camera.Zoom = MathHelper.Clamp(Camera.Zoom, GamePredefinitions.CameraZoomMin, GamePredefinitions.CameraZoomMax);

            // Recomputes the bounds from the zoom actually applied, using half a view divided by
            // the zoom. At zoom 2 with tw 800, the minimum X is LeftUpPointOfMap.X + 200.
            Camera.MinPosition = new Vector2(LeftUpPointOfMap.X + (Consts.tw / 2f) * (1 / Camera.Zoom), LeftUpPointOfMap.Y + (Consts.th / 2f) * (1 / Camera.Zoom));
            Camera.MaxPosition = new Vector2(RightDownPointOfMap.X - (Consts.tw / 2f) * (1 / Camera.Zoom), RightDownPointOfMap.Y - (Consts.th / 2f) * (1 / Camera.Zoom));

            // Assigns the current position back through the Position setter after the new zoom and
            // bounds are in place.
            Camera.Position = Camera.Position;
            // Called last, once the tracking body, zoom and bounds are all set.
            Camera.Jump2Target();
        }

        /// <summary>
        /// Convenience overload: adds the monster to the regular monster list with an empty
        /// collision ID list.
        /// </summary>
        public void CreateMonster(Vector2 _GridPosition, string _direction, SpriteType _SpriteType, Texture2D _physicTexture, List<Texture2D> _displayTexture)
        {
            CreateMonster(_GridPosition, _direction, _SpriteType, _physicTexture, _displayTexture, false, new List<int>());
        }
        /// <summary>
        /// Overload that keeps the monster out of anim_map_objects but attaches the given collision
        /// ID list.
        /// </summary>
        public void CreateMonster(Vector2 _GridPosition, string _direction, SpriteType _SpriteType, Texture2D _physicTexture, List<Texture2D> _displayTexture, List<int> collisionBodyID)
        {
            CreateMonster(_GridPosition, _direction, _SpriteType, _physicTexture, _displayTexture, false, collisionBodyID);
        }
        /// <summary>
        /// Places a monster at a zero-based grid cell. It picks the origin by sprite type, applies
        /// the facing direction and starts its movement. The finished sprite goes into one of three
        /// lists: tablets go to anim_border_grid, and others to anim_map_objects or anim_monsters
        /// depending on inMapObjects.
        /// </summary>
        public void CreateMonster(Vector2 _GridPosition, string _direction, SpriteType _SpriteType, Texture2D _physicTexture, List<Texture2D> _displayTexture, bool inMapObjects, List<int> collisionBodyID)
        {
            Vector2 bodyPosition = Grid.GetElementByIndex((int)_GridPosition.X, (int)_GridPosition.Y).Position;
            Vector2 spriteOrigin = new Vector2();

            switch (_SpriteType)
            {
                case SpriteType.Skull_Tablet:

                    // The tablet origin comes from its first frame: a 460×800 texture gives (100,
                    // 100), since 460 / 4.6 = 100 and 800 / 8 = 100. Tablets do not change
                    // Monsters_Count.
                    spriteOrigin = new Vector2(_displayTexture[0].Width / 4.6f, _displayTexture[0].Height / 8f);

                    break;

                default:

                    // All other monster types use width / 12 and height / 5. A 1200×500 sheet
                    // gives (100, 100). Each one adds one to the global Monsters_Count.
                    spriteOrigin = new Vector2(_displayTexture[0].Width / 12f, _displayTexture[0].Height / 5f);
                    GamePredefinitions.Monsters_Count++;

                    break;
            }

            AnimatedSprite animMonster = GetAnimatedSprite(_SpriteType, _physicTexture, _displayTexture, bodyPosition, new Vector2(2, 2), BodyType.Dynamic, "none", true, 0, 0, spriteOrigin, Category.Cat2, Category.Cat2 | Category.Cat3);
            // Only "down", "up", "left" and "right" are recognised. Any other string, such as
            // "stop", leaves the direction as GetAnimatedSprite set it.
            switch (_direction)
            {
                case "down":
                    animMonster.direction = Direction.Down;
                    break;

                case "up":
                    animMonster.direction = Direction.Up;
                    break;

                case "left":
                    animMonster.direction = Direction.Left;
                    break;

                case "right":
                    animMonster.direction = Direction.Right;
                    break;
            }
            animMonster.GridPosition = _GridPosition;
            // Direction and GridPosition are both set before StartZombieMove is called. It runs
            // for every type, tablets included. The collision ID list is attached only after the
            // call.
            animMonster.StartZombieMove();

            animMonster.collisionBodyID = collisionBodyID;

            // Tablets ignore inMapObjects and always go to anim_border_grid.
            if (_SpriteType == SpriteType.Skull_Tablet)
            {
                anim_border_grid.Add(animMonster);
            }
            else
            {
                if (inMapObjects)
                {
                    anim_map_objects.Add(animMonster);
                }
                else
                {
                    anim_monsters.Add(animMonster);
                }
            }
        }

        /// <summary>
        /// A gas hatch gets a dynamic body with a zero origin. It is passed Cat2 with Cat2 and kept
        /// in anim_border_grid rather than the map object list.
        /// </summary>
        public void CreateGasHatch(Vector2 _GridPosition)
        {
            Vector2 bodyPosition = Grid.GetElementByIndex((int)_GridPosition.X, (int)_GridPosition.Y).Position;
            AnimatedSprite animHatch = GetAnimatedSprite(SpriteType.Gas, kvadr, hatch_gas_texture, bodyPosition, new Vector2(2, 2), BodyType.Dynamic, "none", true, 0, 0, new Vector2(0f, 0), Category.Cat2, Category.Cat2);
            animHatch.GridPosition = _GridPosition;
            anim_border_grid.Add(animHatch);
        }
        /// <summary>
        /// An exit hatch matches the gas hatch except for its texture list and a static body. It
        /// also goes into anim_border_grid.
        /// </summary>
        public void CreateExitHatch(Vector2 _GridPosition)
        {
            Vector2 bodyPosition = Grid.GetElementByIndex((int)_GridPosition.X, (int)_GridPosition.Y).Position;
            AnimatedSprite animHatch = GetAnimatedSprite(SpriteType.Hatch, kvadr, hatch_texture, bodyPosition, new Vector2(2, 2), BodyType.Static, "none", true, 0, 0, new Vector2(0f, 0), Category.Cat2, Category.Cat2);
            animHatch.GridPosition = _GridPosition;
            anim_border_grid.Add(animHatch);
        }
    }
}
