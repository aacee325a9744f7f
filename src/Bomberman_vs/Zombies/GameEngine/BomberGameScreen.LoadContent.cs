/*
 * Loads everything the maze game screen needs once at startup. It zeroes the physics world's
 * gravity, creates the pause menu textures, and fills the sprite frame lists for crates, bonuses,
 * the player, three zombie kinds, skulls, bombs, blasts, hatches and the exit. It then places the
 * on-screen bomb and pause buttons and builds the font and the info panel. Every list is filled
 * only by Add in a fixed order, so other code reaches a frame by its position, and moving,
 * inserting or deleting a load shifts every later index in that list. Many asset names repeat
 * across lists, and ContentManager hands back the one cached texture for each repeat.
 */
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using FarseerPhysics.SamplesFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using System.IO.IsolatedStorage;
namespace Bomberman_vs.Zombies.GameEngine
{
    public partial class BomberGameScreen : PhysicsGameScreen, AnimatedSprite.IBomber
    {
        public override void LoadContent()
        {
            // The base screen runs first so World and the rest of the physics screen exist before
            // anything below touches them.
            base.LoadContent();


            // Gravity is zeroed because the maze is seen from above, so bodies must not drift
            // toward any screen edge; this has to come after base.LoadContent, which creates
            // World.
            this.World.Gravity = new Vector2(0f, 0f);




            // The pause menu textures are created before the loads below, so the pause button
            // added at the end already has its menu objects in place.
            pause_menu = new PauseMenuTextures();

            #region Content''s
            // загрузка текстур объектов

            box_texture.Add(Consts.Content.Load<Texture2D>("game/boom_woodbox_0001"));
            // box_texture is a flat list filled strictly in Add order, so each entry's index comes
            // from its position. Here indices 0–7 are the eight crate frames, 8–23 are the sixteen
            // bonus overlays, 24–29 are the six zombie overlays, and 30–34 are the flying skull,
            // skull, skull start, gas hatch and exit. Inserting or removing a line shifts every
            // index after it.
            box_texture.Add(Consts.Content.Load<Texture2D>("game/boom_woodbox_0002"));
            // The eight crate frames load in file order, so file number n sits at index n-1. For
            // example, woodbox_0003 is index 2 and woodbox_0008 is index 7.
            box_texture.Add(Consts.Content.Load<Texture2D>("game/boom_woodbox_0003"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/boom_woodbox_0004"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/boom_woodbox_0005"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/boom_woodbox_0006"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/boom_woodbox_0007"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/boom_woodbox_0008"));

            // Bonus overlays alternate bonus and anti-bonus for each kind (armor, bomb, control,
            // hit, life, power, speed), giving indices 8–21. Search and key follow at 22 and 23
            // and have no anti pair. This is the same order used in the bonus list further down,
            // so the box_texture index minus 8 equals the bonus index.
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/bonus_t_armor"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/anti_bonus_t_armor"));  // -броня
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/bonus_t_bomb"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/anti_bonus_t_bomb"));    // - бомбы
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/bonus_t_control"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/anti_bonus_t_control"));// - контроллер
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/bonus_t_hit"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/anti_bonus_t_hit"));    // - импульс
            // Life and its anti pair land at 16 and 17. Subtracting 8 gives 8 and 9, which are
            // bonus_life and anti_bonus_life in the bonus list further down.
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/bonus_t_life"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/anti_bonus_t_life"));   // - жизнь(радиус действия бомб)
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/bonus_t_power"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/anti_bonus_t_power"));  // - сила(длинна линий движения бомбы)
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/bonus_t_speed"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/anti_bonus_t_speed"));  // - скорость
            // Search lands at 22 and key at 23, which map to bonus indices 14 and 15, the last two
            // entries of the bonus list.
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/bonus_t_search"));       // - прозрачность
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bonus_transp/bonus_t_key"));          // - дистанционное управление

            // Зомби
            box_texture.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_transp"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_transp"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_transp"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_transp"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_transp"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_transp"));

            // Entries 30–34 close the list. Any new box_texture entry should be appended after the
            // exit, not inserted, so existing indices keep their meaning.
            box_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_bot_transp"));     // - летающий череп
            box_texture.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_transp"));   // - череп
            box_texture.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_start_transp"));
            box_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_lyuk_transp"));
            // After the exit, box_texture holds 35 entries, so the exit overlay is the last one,
            // at index 34.
            box_texture.Add(Consts.Content.Load<Texture2D>("game/exit_off_transp"));   // выход           

            // Игрок
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_bot_0001"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_bot_0002"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_bot_0003"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_bot_0004"));

            // Top frames at 4–7; file n of a direction sits at the group start plus n-1, so
            // top_0002 is index 5.
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_top_0001"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_top_0002"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_top_0003"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_top_0004"));

            // Left frames at 8–11.
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_left_0001"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_left_0002"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_left_0003"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_left_0004"));

            // Right frames at 12–15. These are the last walk frames before the death sets.
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_right_0001"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_right_0002"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_right_0003"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_right_0004"));

            // Death by blast takes sixteen frames at indices 16–31.
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0001"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0002"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0003"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0004"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0005"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0006"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0007"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0008"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0009"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0010"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0011"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0012"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0013"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0014"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0015"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_b_0016"));

            // Death by zombie has only nine frames, at indices 32–40. Its length differs from the
            // blast death, so each death animation needs its own frame count.
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_z_0001"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_z_0002"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_z_0003"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_z_0004"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_z_0005"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_z_0006"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_z_0007"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_z_0008"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_dead_from_z_0009"));

            // Shield frames are last, at indices 41–44.
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_shield_0001"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_shield_0002"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_shield_0003"));
            bomber_texture.Add(Consts.Content.Load<Texture2D>("game/soldier/soldier_shield_0004"));

            // фиолетовый Зомби
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_bot_0001"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_bot_0002"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_bot_0003"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_bot_0004"));

            // Left frames at 4–7.
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_left_0001"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_left_0002"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_left_0003"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_left_0004"));

            // Right frames at 8–11.
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_right_0001"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_right_0002"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_right_0003"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_right_0004"));

            // Top frames at 12–15.
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_top_0001"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_top_0002"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_top_0003"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_top_0004"));

            // The g walk set repeats the four directions in the same order at 16–31, so a g
            // frame's index is the matching plain frame's index plus 16. For example, right_0002
            // is 9, and g_right_0002 is 9 + 16 = 25.
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_bot_0001"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_bot_0002"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_bot_0003"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_bot_0004"));

            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_left_0001"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_left_0002"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_left_0003"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_left_0004"));

            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_right_0001"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_right_0002"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_right_0003"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_right_0004"));

            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_top_0001"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_top_0002"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_top_0003"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_violet/zombie_violet_g_top_0004"));


            // Violet and green share the zombie_dead and boom_coffin assets. ContentManager
            // returns the cached instance for a repeated asset name, so the repeats add list
            // entries but do not load a second copy.
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0001"));
            // Death frames sit at 32–47 in every zombie list, with file n at index 31+n. For
            // example, zombie_dead_0016 is index 47.
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0002"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0003"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0004"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0005"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0006"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0007"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0008"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0009"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0010"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0011"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0012"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0013"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0014"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0015"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0016"));

            // The seven coffin frames sit at 48–54. Index 54 is the last entry that violet, green
            // and blue all share.
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0001"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0002"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0003"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0004"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0005"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0006"));
            violet_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0007"));


            // зелёный Зомби
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_bot_0001"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_bot_0002"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_bot_0003"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_bot_0004"));

            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_left_0001"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_left_0002"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_left_0003"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_left_0004"));

            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_right_0001"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_right_0002"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_right_0003"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_right_0004"));

            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_top_0001"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_top_0002"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_top_0003"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_top_0004"));


            // The green g walk set again takes 16–31, in the same order as the plain set above it.
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_bot_0001"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_bot_0002"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_bot_0003"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_bot_0004"));

            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_left_0001"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_left_0002"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_left_0003"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_left_0004"));

            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_right_0001"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_right_0002"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_right_0003"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_right_0004"));

            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_top_0001"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_top_0002"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_top_0003"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_green/zombie_green_g_top_0004"));


            // Green reuses the common zombie_dead frames, while the blue zombie below has its own
            // zombie1_dead set with the same count of 16.
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0001"));
            // These names match violet's entries 32–47, so both lists hold the same death texture
            // objects at the same indices.
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0002"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0003"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0004"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0005"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0006"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0007"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0008"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0009"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0010"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0011"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0012"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0013"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0014"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0015"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie_dead_0016"));

            // The coffin frames take 48–54 again and are the same textures as violet's, since the
            // asset names repeat.
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0001"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0002"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0003"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0004"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0005"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0006"));
            green_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0007"));

            // синий Зомби
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_bot_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_bot_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_bot_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_bot_0004"));

            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_left_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_left_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_left_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_left_0004"));

            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_right_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_right_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_right_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_right_0004"));

            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_top_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_top_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_top_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_top_0004"));

            // The blue g walk set takes 16–31, with the same plus-16 offset from the plain frames.
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_bot_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_bot_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_bot_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_bot_0004"));

            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_left_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_left_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_left_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_left_0004"));

            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_right_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_right_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_right_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_right_0004"));

            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_top_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_top_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_top_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_g_top_0004"));


            // Blue death frames take 32–47 like the other kinds, but come from zombie1_dead files
            // rather than the shared zombie_dead ones.
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0004"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0005"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0006"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0007"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0008"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0009"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0010"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0011"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0012"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0013"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0014"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0015"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_dead_0016"));

            // Blue coffin frames take 48–54 and reuse the shared boom_coffin textures.
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0004"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0005"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0006"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/boom/boom_coffin_0007"));

            // The vylez frames take indices 55–63 and exist only in the blue list, so no offset
            // past 54 applies to violet or green.
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_vylez_0001"));
            // vylez_0002 lands at 56, so vylez file n is index 54+n.
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_vylez_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_vylez_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_vylez_0004"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_vylez_0005"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_vylez_0006"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_vylez_0007"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_vylez_0008"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_vylez_0009"));

            // The zalez frames take indices 64–72.
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_zalez_0001"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_zalez_0002"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_zalez_0003"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_zalez_0004"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_zalez_0005"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_zalez_0006"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_zalez_0007"));
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_zalez_0008"));
            // After zalez_0009 the blue list holds 73 entries, 0 to 72, and zalez file n is index
            // 63+n.
            blue_zombie_textures.Add(Consts.Content.Load<Texture2D>("game/zombie1/zombie1_zalez_0009"));


            // Череп
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_bot_0001"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_bot_0002"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_bot_0003"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_bot_0004"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_bot_0005"));

            // Left frames at 5–9.
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_left_0001"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_left_0002"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_left_0003"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_left_0004"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_left_0005"));

            // Right frames at 10–14.
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_right_0001"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_right_0002"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_right_0003"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_right_0004"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_right_0005"));

            // Top frames at 15–19, which brings skull_textures to 20 entries before the start
            // frames are loaded.
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_top_0001"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_top_0002"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_top_0003"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_top_0004"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_top_0005"));


            // The start frames go into the separate skull_tablet_textures list (nine frames, 0–8).
            // Loading them here does not shift skull_textures, whose next entry is still index 20.
            skull_tablet_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_start_0001"));
            skull_tablet_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_start_0002"));
            skull_tablet_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_start_0003"));
            skull_tablet_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_start_0004"));
            skull_tablet_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_start_0005"));
            skull_tablet_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_start_0006"));
            skull_tablet_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_start_0007"));
            skull_tablet_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_start_0008"));
            // cherep_start_0009 is index 8, the last entry in skull_tablet_textures.
            skull_tablet_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_start_0009"));


            // Skull death frames take indices 20–26, right after the twenty walk frames.
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0001"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0002"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0003"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0004"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0005"));
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0006"));
            // skull_textures ends here with 27 entries, 0–26, and its death frames are index 19+n
            // for file n.
            skull_textures.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0007"));


            //летабщий Череп
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_bot_0001"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_bot_0002"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_bot_0003"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_bot_0004"));

            // Left frames at 4–7.
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_left_0001"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_left_0002"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_left_0003"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_left_0004"));

            // Right frames at 8–11.
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_right_0001"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_right_0002"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_right_0003"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_right_0004"));

            // Top frames at 12–15.
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_top_0001"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_top_0002"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_top_0003"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/bat/bat_top_0004"));

            // The flying skull reuses the ground skull's death frames at indices 16–22.
            // ContentManager hands back the already cached textures for these names.
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0001"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0002"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0003"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0004"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0005"));
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0006"));
            // bat_texture ends with 23 entries, 0–22. Its death frames are the same texture
            // objects as skull_textures 20–26, since the asset names are identical.
            bat_texture.Add(Consts.Content.Load<Texture2D>("game/cherep/cherep_dead_0007"));


            // загрузка текстур бомб и взрывов  
            bomb_texture.Add(Consts.Content.Load<Texture2D>("game/bomb_0001"));
            bomb_texture.Add(Consts.Content.Load<Texture2D>("game/bomb_0002"));
            bomb_texture.Add(Consts.Content.Load<Texture2D>("game/bomb_0003"));
            bomb_texture.Add(Consts.Content.Load<Texture2D>("game/bomb_0004"));
            bomb_texture.Add(Consts.Content.Load<Texture2D>("game/bomb_0005"));
            bomb_texture.Add(Consts.Content.Load<Texture2D>("game/bomb_0006"));
            bomb_texture.Add(Consts.Content.Load<Texture2D>("game/bomb_0007"));



            // All blast pieces (center, horizontal, vertical and the four ends) have twelve frames
            // each. Keeping the lengths equal lets one frame counter index every piece of the same
            // blast.
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0001"));
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0002"));
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0003"));
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0004"));
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0005"));
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0006"));
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0007"));
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0008"));
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0009"));
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0010"));
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0011"));
            // boom_center_0012 is index 11, the last frame, and every other blast list below also
            // stops at index 11.
            boom_center_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_center_0012"));

            // The horizontal and vertical middles fill the cells between the center and the ends
            // of a blast line.
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0001"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0002"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0003"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0004"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0005"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0006"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0007"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0008"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0009"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0010"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0011"));
            boom_horiz_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_h_0012"));


            // The vertical middle piece uses the same twelve-frame count and file numbering as the
            // horizontal one, so a blast line can swap between them on a single frame index.
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0001"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0002"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0003"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0004"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0005"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0006"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0007"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0008"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0009"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0010"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0011"));
            boom_vert_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_midle_v_0012"));



            // The end pieces are split by side: l, r, t and b.
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0001"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0002"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0003"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0004"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0005"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0006"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0007"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0008"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0009"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0010"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0011"));
            boom_l_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_l_0012"));

            // The r end holds twelve frames at 0–11, matching the l end.
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0001"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0002"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0003"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0004"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0005"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0006"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0007"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0008"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0009"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0010"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0011"));
            boom_r_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_r_0012"));

            // The t end list still holds twelve entries, the same count as the other end lists.
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0001"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0002"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0003"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0004"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0005"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0006"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0007"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0008"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0009"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0010"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0011"));
            boom_t_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_t_0012"));

            // The b end closes the blast set with the same twelve frames, so all seven blast lists
            // share the index range 0–11.
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0001"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0002"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0003"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0004"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0005"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0006"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0007"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0008"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0009"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0010"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0011"));
            boom_b_end_texture.Add(Consts.Content.Load<Texture2D>("game/boom/boom_end_b_0012"));


            // загрузка текстур БОНУСОВ       
            bonus.Add(Consts.Content.Load<Texture2D>("game/bonus_armor"));
            bonus.Add(Consts.Content.Load<Texture2D>("game/anti_bonus_armor"));    // - броня
            bonus.Add(Consts.Content.Load<Texture2D>("game/bonus_bomb"));
            bonus.Add(Consts.Content.Load<Texture2D>("game/anti_bonus_bomb"));    // - бомбы
            bonus.Add(Consts.Content.Load<Texture2D>("game/bonus_control"));
            bonus.Add(Consts.Content.Load<Texture2D>("game/anti_bonus_control"));// - контроллер
            bonus.Add(Consts.Content.Load<Texture2D>("game/bonus_hit"));
            bonus.Add(Consts.Content.Load<Texture2D>("game/anti_bonus_hit"));    // - импульс
            bonus.Add(Consts.Content.Load<Texture2D>("game/bonus_life"));
            bonus.Add(Consts.Content.Load<Texture2D>("game/anti_bonus_life"));   // - жизнь(радиус действия бомб)
            bonus.Add(Consts.Content.Load<Texture2D>("game/bonus_power"));
            bonus.Add(Consts.Content.Load<Texture2D>("game/anti_bonus_power"));  // - сила(длинна линий движения бомбы)
            bonus.Add(Consts.Content.Load<Texture2D>("game/bonus_speed"));
            bonus.Add(Consts.Content.Load<Texture2D>("game/anti_bonus_speed"));  // - скорость
            bonus.Add(Consts.Content.Load<Texture2D>("game/bonus_search"));       // - прозрачность
            bonus.Add(Consts.Content.Load<Texture2D>("game/bonus_key"));          // - дистанционное управление
             
            #region

            // Entry 0 is the closed hatch image. The gas frames start at entry 1 with file 0002
            // and run to 0017, 17 entries in all, so a frame number matches its list index plus
            // one.
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_lyuk"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0002"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0003"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0004"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0005"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0006"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0007"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0008"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0009"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0010"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0011"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0012"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0013"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0014"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0015"));
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0016"));
            // gas_0017 is the last entry, at index 16, so hatch_gas_texture holds 17 entries in
            // all.
            hatch_gas_texture.Add(Consts.Content.Load<Texture2D>("game/gas/gas_0017"));
            #endregion
            //загрузка текстур выхода
            hatch_texture.Add(Consts.Content.Load<Texture2D>("game/exit_off"));
            hatch_texture.Add(Consts.Content.Load<Texture2D>("game/exit_on"));

            // win is a single texture and is not part of any frame list.
            win = Consts.Content.Load<Texture2D>("game/congratulation");

            // загрузка элементов Меню

            ButtonListClass.ButtonList.Add("game/boom_control_but_0", "game/boom_control_but_1", "Bomb_Put_Right", new Vector2(Extenstios.ToOtherResolutionTw(685), Extenstios.ToOtherResolutionTh(360)));
            // The radio button sits above the put button on the same side, at 285 against 360 on
            // the Th axis.
            ButtonListClass.ButtonList.Add("game/radio_0", "game/radio_1", "Bomb_Blow_Right", new Vector2(Extenstios.ToOtherResolutionTw(730), Extenstios.ToOtherResolutionTh(285)));
            // The left put button is at 1 on the Tw axis while the left radio button is at 0.
            ButtonListClass.ButtonList.Add("game/boom_control_but_0", "game/boom_control_but_1", "Bomb_Put_Left", new Vector2(Extenstios.ToOtherResolutionTw(1), Extenstios.ToOtherResolutionTh(360)));
            // The left pair mirrors the right pair's heights, 360 for the put button and 285 for
            // the radio button, so both sides line up vertically.
            ButtonListClass.ButtonList.Add("game/radio_0", "game/radio_1", "Bomb_Blow_Left", new Vector2(Extenstios.ToOtherResolutionTw(0), Extenstios.ToOtherResolutionTh(285)));

            // The pause button is placed near the top on the right, at 725 and 10.
            ButtonListClass.ButtonList.Add("game/pause_0", "game/pause_1", "Game_Pause", new Vector2(Extenstios.ToOtherResolutionTw(725), Extenstios.ToOtherResolutionTh(10)));

            #endregion
            // загрузка шрифта
            spriteFont = GetSpriteFont(FontType.font);
            // загрузка информационного окна 
            infoPanel = new InfoPanel(this.ibomberscreen, Consts.tw, Consts.th);
        }
    }
}
