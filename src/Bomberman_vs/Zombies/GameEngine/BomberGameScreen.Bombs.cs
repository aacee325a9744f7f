/*
 * Plants bombs, spreads their explosions across the grid, spawns bonus sprites and looks up fonts
 * for the game screen. PlantTheBomb chooses a grid cell, marks it as a Bomb, raises
 * GamePredefinitions.Bomb_Cur_Count and adds the bomb sprite to anim_map_objects. BlowUpTheBomb
 * clears that cell, lowers the same counter and records the blast ID. It then adds a center piece
 * plus arms in four directions to anim_monsters, each tagged with the blast ID. Both methods read
 * and write the shared Grid cell types, so planting depends on blasts having reset cells to None.
 */
using System.Collections.Generic;
using FarseerPhysics.Dynamics;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace Bomberman_vs.Zombies.GameEngine
{
    public partial class BomberGameScreen : PhysicsGameScreen, AnimatedSprite.IBomber 
    {
        /// <summary>
        /// Picks the cell under the bomber from its movement direction, then plants a bomb there if
        /// the cell and bomb limit allow it and the bomber is in Live or GodMode state.
        /// </summary>
        public void PlantTheBomb(Vector2 _GridPosition)
        {
            // Starts as null and is filled only by a matching case of the switch below, which then
            // feeds the cell test after it.
            Grid.GridStruct tmp_grid_struct = null;
            Vector2 tmp_grid_vector = new Vector2();
            //проверка для бомбермана. стоит ли он еще на неустановленных ячейках

            switch (BomberGameScreen.BomberSprite.direction)
            {
                // The bomber counts as standing on the cell it is heading into only after it has
                // moved more than two thirds of a tile past old_position. For example, a tile 48
                // pixels wide gives 32 pixels, converted to simulation units. Short of that, the
                // bomb goes on old_grid_position.
                case Direction.Right:
                    {
                        if (BomberGameScreen.BomberSprite.Body.Position.X > BomberGameScreen.BomberSprite.old_position.X + ConvertUnits.ToSimUnits(kvadr.Width / 1.5f))
                        {
                            tmp_grid_struct = Grid.GetElementByIndex((int)BomberGameScreen.BomberSprite.new_grid_position.X, (int)BomberGameScreen.BomberSprite.new_grid_position.Y);
                            tmp_grid_vector = BomberGameScreen.BomberSprite.new_grid_position;
                        }
                        else
                        {
                            tmp_grid_struct = Grid.GetElementByIndex((int)BomberGameScreen.BomberSprite.old_grid_position.X, (int)BomberGameScreen.BomberSprite.old_grid_position.Y);
                            tmp_grid_vector = BomberGameScreen.BomberSprite.old_grid_position;
                        }
                        break;
                    }
                // This mirrors the Right case: the body must be more than two thirds of a tile
                // width left of old_position, measured as a smaller X, before new_grid_position is
                // used.
                case Direction.Left:
                    {
                        if (BomberGameScreen.BomberSprite.Body.Position.X < BomberGameScreen.BomberSprite.old_position.X - ConvertUnits.ToSimUnits(kvadr.Width / 1.5f))
                        {
                            tmp_grid_struct = Grid.GetElementByIndex((int)BomberGameScreen.BomberSprite.new_grid_position.X, (int)BomberGameScreen.BomberSprite.new_grid_position.Y);
                            tmp_grid_vector = BomberGameScreen.BomberSprite.new_grid_position;
                        }
                        else
                        {
                            tmp_grid_struct = Grid.GetElementByIndex((int)BomberGameScreen.BomberSprite.old_grid_position.X, (int)BomberGameScreen.BomberSprite.old_grid_position.Y);
                            tmp_grid_vector = BomberGameScreen.BomberSprite.old_grid_position;
                        }
                        break;
                    }
                // This is the vertical form of the test, using tile height and a smaller Y. Moving
                // far enough up selects new_grid_position; otherwise the old cell is kept.
                case Direction.Up:
                    {
                        if (BomberGameScreen.BomberSprite.Body.Position.Y < BomberGameScreen.BomberSprite.old_position.Y - ConvertUnits.ToSimUnits(kvadr.Height / 1.5f))
                        {
                            tmp_grid_struct = Grid.GetElementByIndex((int)BomberGameScreen.BomberSprite.new_grid_position.X, (int)BomberGameScreen.BomberSprite.new_grid_position.Y);
                            tmp_grid_vector = BomberGameScreen.BomberSprite.new_grid_position;
                        }
                        else
                        {
                            tmp_grid_struct = Grid.GetElementByIndex((int)BomberGameScreen.BomberSprite.old_grid_position.X, (int)BomberGameScreen.BomberSprite.old_grid_position.Y);
                            tmp_grid_vector = BomberGameScreen.BomberSprite.old_grid_position;
                        }
                        break;
                    }
                // This is the same threshold toward a larger Y, using two thirds of kvadr.Height.
                case Direction.Down:
                    {
                        if (BomberGameScreen.BomberSprite.Body.Position.Y > BomberGameScreen.BomberSprite.old_position.Y + ConvertUnits.ToSimUnits(kvadr.Height / 1.5f))
                        {
                            tmp_grid_struct = Grid.GetElementByIndex((int)BomberGameScreen.BomberSprite.new_grid_position.X, (int)BomberGameScreen.BomberSprite.new_grid_position.Y);
                            tmp_grid_vector = BomberGameScreen.BomberSprite.new_grid_position;
                        }
                        else
                        {
                            tmp_grid_struct = Grid.GetElementByIndex((int)BomberGameScreen.BomberSprite.old_grid_position.X, (int)BomberGameScreen.BomberSprite.old_grid_position.Y);
                            tmp_grid_vector = BomberGameScreen.BomberSprite.old_grid_position;
                        }
                        break;
                    }
                // A standing bomber is the only case that uses the _GridPosition argument; every
                // moving direction ignores it.
                case Direction.Stop:
                    {
                        tmp_grid_struct = Grid.GetElementByIndex((int)_GridPosition.X, (int)_GridPosition.Y);
                        tmp_grid_vector = _GridPosition;
                        break;
                    }
            }

            // Both conditions must hold: the target cell is empty, and fewer bombs are out than
            // allowed. With Bomb_Max_Count 1 and one bomb already planted, nothing happens. A cell
            // already marked Bomb also fails here, so two bombs cannot share a cell.
            if (tmp_grid_struct.CellType == Grid.CellType.None
                && GamePredefinitions.Bomb_Cur_Count < GamePredefinitions.Bomb_Max_Count)
                //проверка для бомбермана. выполнил условия для нового состояния
            {
                // A bomber in any other state, even with a valid cell and spare bomb count, plants
                // nothing and hears no sound.
                if (BomberGameScreen.BomberSprite.objectState == ObjectState.Live
                    || BomberGameScreen.BomberSprite.objectState == ObjectState.GodMode)
                {

                    SoundSwitcherClass.SoundSwitcher.playSound("Bomb_Plant", true);
                    
                    Vector2 pos = tmp_grid_struct.Position;

                    // The bomb is placed at the cell's stored position, with collision category
                    // Cat2 and colliding with Cat2 and Cat3. Cat3 is the category the blast pieces
                    // use.
                    AnimatedSprite tmp_bomb_sprite = GetAnimatedSprite(SpriteType.Bomb, kvadr,
                                 bomb_texture, pos, new Vector2(1.1f, 1.1f), BodyType.Dynamic, "none",
                                  false, 0f, 0f, new Vector2(0, bomb_texture[0].Height / 6.5f), Category.Cat2, Category.Cat2 | Category.Cat3);

                    // The sprite records the grid cell chosen by the switch, which can differ from
                    // the _GridPosition argument while the bomber is moving.
                    tmp_bomb_sprite.GridPosition = tmp_grid_vector;
                    tmp_bomb_sprite.direction = Direction.Stop;
                    // Marking the cell is what blocks a second plant there through the check
                    // above. BlowUpTheBomb resets it to None.
                    tmp_grid_struct.CellType = Grid.CellType.Bomb;

                    // The body is put to sleep so the physics step does not move the bomb.
                    tmp_bomb_sprite.Body.Awake = false; //noMoveObject

                    anim_map_objects.Add(tmp_bomb_sprite);

                    // This pairs with the decrement in BlowUpTheBomb. Together they keep the count
                    // of bombs out within Bomb_Max_Count.
                    GamePredefinitions.Bomb_Cur_Count++;
                }
            }
        }

        /// <summary>
        /// Each call plays the blast sound, resets bomb markers on the four adjacent cells and on
        /// the center, and releases one slot in the bomb count. It then spawns flame sprites that
        /// share blowID in their collisionBodyID lists.
        /// </summary>
        public void BlowUpTheBomb(Vector2 _GridPosition, int blowID)
        {
            SoundSwitcherClass.SoundSwitcher.playSound("Bomb_Blow", true);

            // The four orthogonal neighbours are checked in turn. Any of them still marked Bomb is
            // set back to None, but only the center's bomb is subtracted from Bomb_Cur_Count.
            Grid.GridStruct tmp_if_bomb_grid = Grid.GetElementByIndex((int)_GridPosition.X + 1, (int)_GridPosition.Y);

            if (tmp_if_bomb_grid.CellType == Grid.CellType.Bomb)
            {
                tmp_if_bomb_grid.CellType = Grid.CellType.None;
            }

            tmp_if_bomb_grid = Grid.GetElementByIndex((int)_GridPosition.X - 1, (int)_GridPosition.Y);

            if (tmp_if_bomb_grid.CellType == Grid.CellType.Bomb)
            {
                tmp_if_bomb_grid.CellType = Grid.CellType.None;
            }

            tmp_if_bomb_grid = Grid.GetElementByIndex((int)_GridPosition.X, (int)_GridPosition.Y + 1);

            if (tmp_if_bomb_grid.CellType == Grid.CellType.Bomb)
            {
                tmp_if_bomb_grid.CellType = Grid.CellType.None;
            }

            tmp_if_bomb_grid = Grid.GetElementByIndex((int)_GridPosition.X, (int)_GridPosition.Y - 1);

            if (tmp_if_bomb_grid.CellType == Grid.CellType.Bomb)
            {
                tmp_if_bomb_grid.CellType = Grid.CellType.None;
            }

            // The center cell is set to None whatever its previous type, which frees it for a new
            // bomb.
            Grid.GridStruct _this_grid = Grid.GetElementByIndex((int)_GridPosition.X, (int)_GridPosition.Y);
            _this_grid.CellType = Grid.CellType.None;

            GamePredefinitions.Bomb_Cur_Count--;

            // The blast ID goes into the shared Bomb_Collisions_ID list, and every flame piece
            // created below also carries it.
            GamePredefinitions.Bomb_Collisions_ID.Add(blowID);

            // Flame pieces are Cat3 and collide only with Cat2, the category used for bombs and
            // bonuses. They are added to anim_monsters rather than anim_map_objects.
            AnimatedSprite tmp_sprite_blow_center = GetAnimatedSprite(SpriteType.Bomb_Blow, kvadr,
                                 boom_center_texture, _this_grid.Position, new Vector2(1.1f, 1.1f), BodyType.Dynamic, "none", true, 0f, 0f,
                                 new Vector2(0, boom_center_texture[0].Height / 6.5f), Category.Cat3, Category.Cat2);

            // Every piece of this blast, arms included, stores the bomb's center cell as
            // GridPosition rather than the cell it is drawn on.
            tmp_sprite_blow_center.GridPosition = _GridPosition;
            anim_monsters.Add(tmp_sprite_blow_center);
            tmp_sprite_blow_center.collisionBodyID.Add(blowID);

            // The left arm walks up to Bomb_Blow_Radius cells toward smaller X. Stone or Error
            // stops the arm before a piece is drawn, while a Box gets a piece and then stops it.
            // With radius 3 and open ground, steps 0 and 1 use the horizontal texture and step 2
            // uses the left end texture. An arm cut short by a Box therefore ends without the end
            // texture unless the Box is on the last step. A radius of 0 leaves only the center
            // piece.
            for (int i = 0; i < GamePredefinitions.Bomb_Blow_Radius; i++)
            {
                Grid.GridStruct _tmp_grid = Grid.GetElementByIndex((int)_GridPosition.X - (i + 1), (int)_GridPosition.Y);
                Vector2 tmp_vector = _tmp_grid.Position;

                if (_tmp_grid.CellType == Grid.CellType.Stone
                    || _tmp_grid.CellType == Grid.CellType.Error)
                    break;

                AnimatedSprite tmp_sprite_blow_left = GetAnimatedSprite(SpriteType.Bomb_Blow, kvadr,
                                 i < GamePredefinitions.Bomb_Blow_Radius - 1 ? boom_horiz_texture : boom_l_end_texture, tmp_vector, new Vector2(1.1f, 1.1f), BodyType.Dynamic, "none", true, 0f, 0f,
                                 new Vector2(0, boom_horiz_texture[0].Height / 6.5f), Category.Cat3, Category.Cat2);

                tmp_sprite_blow_left.GridPosition = _GridPosition;
                anim_monsters.Add(tmp_sprite_blow_left);
                tmp_sprite_blow_left.collisionBodyID.Add(blowID);

                if (_tmp_grid.CellType == Grid.CellType.Box)
                    break;
            }

            // The right arm follows the same stop rules toward larger X, using boom_r_end_texture
            // on the final step.
            for (int i = 0; i < GamePredefinitions.Bomb_Blow_Radius; i++)
            {
                Grid.GridStruct _tmp_grid = Grid.GetElementByIndex((int)_GridPosition.X + (i + 1), (int)_GridPosition.Y);
                Vector2 tmp_vector = _tmp_grid.Position;

                if (_tmp_grid.CellType == Grid.CellType.Stone
                    || _tmp_grid.CellType == Grid.CellType.Error)
                    break;

                AnimatedSprite tmp_sprite_blow_right = GetAnimatedSprite(SpriteType.Bomb_Blow, kvadr,
                                 i < GamePredefinitions.Bomb_Blow_Radius - 1 ? boom_horiz_texture : boom_r_end_texture, tmp_vector, new Vector2(1.1f, 1.1f), BodyType.Dynamic, "none", true, 0f, 0f,
                                 new Vector2(0, boom_horiz_texture[0].Height / 6.5f), Category.Cat3, Category.Cat2);

                tmp_sprite_blow_right.GridPosition = _GridPosition;
                anim_monsters.Add(tmp_sprite_blow_right);
                tmp_sprite_blow_right.collisionBodyID.Add(blowID);

                if (_tmp_grid.CellType == Grid.CellType.Box)
                    break;
            }

            // This arm steps toward smaller Y, with boom_b_end_texture on its last piece, and uses
            // the same Stone, Error and Box rules.
            for (int i = 0; i < GamePredefinitions.Bomb_Blow_Radius; i++)
            {
                Grid.GridStruct _tmp_grid = Grid.GetElementByIndex((int)_GridPosition.X, (int)_GridPosition.Y - (i + 1));
                Vector2 tmp_vector = _tmp_grid.Position;

                if (_tmp_grid.CellType == Grid.CellType.Stone
                    || _tmp_grid.CellType == Grid.CellType.Error)
                    break;
                
                AnimatedSprite tmp_sprite_blow_bottom = GetAnimatedSprite(SpriteType.Bomb_Blow, kvadr,
                                 i < GamePredefinitions.Bomb_Blow_Radius - 1 ? boom_vert_texture : boom_b_end_texture, tmp_vector, new Vector2(1.1f, 1.1f), BodyType.Dynamic, "none", true, 0f, 0f,
                                 new Vector2(0, boom_vert_texture[0].Height / 6.5f), Category.Cat3, Category.Cat2);
                tmp_sprite_blow_bottom.GridPosition = _GridPosition;
                anim_monsters.Add(tmp_sprite_blow_bottom);
                tmp_sprite_blow_bottom.collisionBodyID.Add(blowID);

                if (_tmp_grid.CellType == Grid.CellType.Box)
                    break;
            }

            // The last arm steps toward larger Y, finishing with boom_t_end_texture.
            for (int i = 0; i < GamePredefinitions.Bomb_Blow_Radius; i++)
            {
                Grid.GridStruct _tmp_grid = Grid.GetElementByIndex((int)_GridPosition.X, (int)_GridPosition.Y + (i + 1));
                Vector2 tmp_vector = _tmp_grid.Position;

                if (_tmp_grid.CellType == Grid.CellType.Stone
                    || _tmp_grid.CellType == Grid.CellType.Error)
                    break;

                AnimatedSprite tmp_sprite_blow_top = GetAnimatedSprite(SpriteType.Bomb_Blow, kvadr,
                                 i < GamePredefinitions.Bomb_Blow_Radius - 1 ? boom_vert_texture : boom_t_end_texture, tmp_vector, new Vector2(1.1f, 1.1f), BodyType.Dynamic, "none", true, 0f, 0f,
                                 new Vector2(0, boom_vert_texture[0].Height / 6.5f), Category.Cat3, Category.Cat2);

                tmp_sprite_blow_top.GridPosition = _GridPosition;
                anim_monsters.Add(tmp_sprite_blow_top);
                tmp_sprite_blow_top.collisionBodyID.Add(blowID);

                if (_tmp_grid.CellType == Grid.CellType.Box)
                    break;
            }
        }

        /// <summary>
        /// The bonus sprite is placed at the given cell, drawn at 1.5 scale, and collides with Cat2
        /// and Cat3, so blast pieces can reach it.
        /// </summary>
        public void CreateBonus(Vector2 _GridPosition, SpriteType _SpriteType, List<int> collisionBodyID)
        {
            Vector2 tmp_pos = Grid.GetElementByIndex((int)_GridPosition.X, (int)_GridPosition.Y).Position;

            AnimatedSprite newSprite = GetAnimatedSprite(_SpriteType, kvadr,
            bonus, tmp_pos, new Vector2(1.5f, 1.5f), BodyType.Dynamic, "none", true, 0f, 0f,
            new Vector2(bonus[0].Width / 7.7f, bonus[0].Height / 4.2f), Category.Cat2, Category.Cat2 | Category.Cat3);



            // The caller's list object itself is stored, not a copy, so later changes to that list
            // through either reference are visible to both.
            newSprite.collisionBodyID = collisionBodyID;
            newSprite.GridPosition = _GridPosition;
            // One update runs with Consts.GameTime before the sprite joins anim_monsters.
            newSprite.Update(Consts.GameTime);
            anim_monsters.Add(newSprite);
        }

        /// <summary>
        /// Shortcut to get sprite font.
        /// </summary>
        private SpriteFont GetSpriteFont(FontType _fontType)
        {
            // Only FontType.font is mapped, to the "Fonts/font" asset. Any other value falls
            // through and returns null.
            switch (_fontType)
            {
                case FontType.font:
                    {
                        return Consts.Content.Load<SpriteFont>("Fonts/font");
                    }
            }

            return null;
        }
    }
}
