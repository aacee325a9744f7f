/*
 * Draws the bottom HUD strip each frame: a dark background, a centred row of bonus icons that
 * eases toward its new centre as bonuses change, life and score counters built from digit
 * textures, a level number that slides down the screen, and a queue of fading hint messages.
 * DrawPanel reads game state from GamePredefinitions and BomberSprite, and takes textures from the
 * static DrawElements holder, which must be filled before the first draw. addHint appends a
 * message to Hints the first time a box content type is reported, and DrawPanel then shows the
 * queued messages one at a time. Positions, timers and fade level are kept in fields between
 * frames.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using FarseerPhysics;

namespace Bomberman_vs.Zombies.GameEngine
{
    //Класс реализует элемент инфо-панели
    public class InfoPanel : BomberGameScreen
    {
        /// <summary>
        /// Keeps the screen size for all later layout maths. It starts the level caption at the top
        /// centre (Y = 0) and aims it at the screen centre, so the caption slides in on the first
        /// frames.
        /// </summary>
        public InfoPanel(BomberGameScreen.Ibomberscreen ibomberscreen, float _displayWidth, float _displayHeight)
            : base(ibomberscreen)
        {
            displayWidth = _displayWidth;
            displayHeight = _displayHeight;

            level_pos = new Vector2(_displayWidth / 2, 0);
            level_pos_tmp = new Vector2(_displayWidth / 2,displayHeight/2);
           
        }
        /// <summary>
        /// Must be called once per frame inside an open SpriteBatch Begin/End pair. Layout depends
        /// on the fields carried over from earlier calls, so skipping frames slows the easing and
        /// the fades.
        /// </summary>
        public void DrawPanel(SpriteBatch spriteBatch, GameTime gameTime)
        {
            /*Рисуем фон*/
            spriteBatch.Draw(DrawElements.dark_plane, new Vector2(0, displayHeight - DrawElements.dark_plane.Height), Color.White);
            /*Рисуем элементы слева от элеиента жизни*/

            //Вычислим начальную точку для бонусов
            float left_to_right_center = displayWidth / 2;
            // Icons are lifted by half their own height above the top of the dark plane, so the
            // row straddles the plane's upper edge.
            float top_of_info_panel = displayHeight - DrawElements.dark_plane.Height - DrawElements.bonus_bomb.Height / 2f;
            //Вычтем половину длин всех текстур, которые содержатся в инфо-панели
            left_to_right_center -= DrawElements.bonus_power.Width / 2f;
            left_to_right_center -= DrawElements.bonus_bomb.Width / 2f;
            left_to_right_center -= GamePredefinitions.Bomb_Push ? DrawElements.bonus_kick.Width / 2f : 0;
            left_to_right_center -= GamePredefinitions.Bomb_With_Button ? DrawElements.bonus_control.Width / 2f : 0;
            // Any exception while reading BomberSprite.objectState is swallowed. The shield's
            // width is then not reserved, just as the shield is not drawn further down.
            try
            {
                left_to_right_center -= BomberSprite.objectState == ObjectState.GodMode ? DrawElements.bonus_shield.Width / 2f : 0;
            }
            catch (Exception e)
            {
            }
            left_to_right_center -= GamePredefinitions.TransparentBoxes ? DrawElements.bonus_search.Width / 2f : 0;

            //Определяем только при первом прохожденеии координат отрисовки содержимого панели
            if (first_start)    { draw_pos = draw_pos_tmp = new Vector2(left_to_right_center, top_of_info_panel); first_start = false; }
            else                { draw_pos_tmp = new Vector2(left_to_right_center, top_of_info_panel); }
            
            // Running x offset from draw_pos. It grows by each drawn icon's width, so every icon
            // starts where the previous one ended.
            float width_factor = 0;// текущий смещ. для отрисовки

            /*Выполняем плавную интерпретацию для информационной панели*/
            Vector2.SmoothStep(ref draw_pos, ref draw_pos_tmp, 0.1f, out draw_pos);

            /*Рисуем огненых iconок*/
            spriteBatch.Draw(DrawElements.bonus_power, draw_pos, Color.White);
            //Рисуем цифровое значение радиуса взрыва
            DrawTextInCenterOfX(GamePredefinitions.Bomb_Blow_Radius.ToString(),new Vector2(draw_pos.X + DrawElements.bonus_power.Width / 2.2f, draw_pos.Y + DrawElements.bonus_power.Height / 1.7f),Color.Black,spriteBatch,DrawElements.font);
            width_factor += DrawElements.bonus_power.Width;
            /*Рисуем iconка бомбы*/
            spriteBatch.Draw(DrawElements.bonus_bomb, new Vector2(draw_pos.X + width_factor, draw_pos.Y), Color.White);
            // The bomb count uses the same offsets as the power value but in white, shifted right
            // by the power icon's width already in width_factor.
            DrawTextInCenterOfX(GamePredefinitions.Bomb_Max_Count.ToString(), new Vector2(draw_pos.X + DrawElements.bonus_bomb.Width / 2.2f + width_factor, draw_pos.Y + DrawElements.bonus_bomb.Height / 1.7f), Color.White, spriteBatch, DrawElements.font);
            width_factor += DrawElements.bonus_bomb.Width;
            /*Рисуем iconку пинка*/

            if (GamePredefinitions.Bomb_Push) { spriteBatch.Draw(DrawElements.bonus_kick, new Vector2(draw_pos.X + width_factor, draw_pos.Y), Color.White); width_factor += DrawElements.bonus_kick.Width; }
            //Если можно управлять, то рисуем и ее iconку
            if (GamePredefinitions.Bomb_With_Button) { spriteBatch.Draw(DrawElements.bonus_control, new Vector2(draw_pos.X + width_factor, draw_pos.Y), Color.White); width_factor += DrawElements.bonus_control.Width; }
            //Если поисковый бонус, то рисуем и его iconку
            if (GamePredefinitions.TransparentBoxes) { spriteBatch.Draw(DrawElements.bonus_search, new Vector2(draw_pos.X + width_factor, draw_pos.Y), Color.White); width_factor += DrawElements.bonus_search.Width; }
            //Если бомбермен бессмертен, то рисуем значек шильдика и начитываем таймер - периодичсность помаргивания
            try { if (BomberSprite.objectState == ObjectState.GodMode) { timer += gameTime.ElapsedGameTime.Milliseconds; if (timer < 300) { spriteBatch.Draw(DrawElements.bonus_shield, new Vector2(draw_pos.X + width_factor, draw_pos.Y), Color.White); } if (timer > 600) { timer = 0; } } }
            catch (Exception e)
            {
            }
            /*Рисуем правее элемента жизни*/
            //Вычислим точку для отображения жизней
            Vector2 lifes_pos = new Vector2(displayWidth / 4, displayHeight - DrawElements.dark_plane.Height + DrawElements.dark_plane.Height / 3f);
            //Рисуем значек "х 
            spriteBatch.Draw(DrawElements.game_life_x, lifes_pos, Color.White);
            //Рисуем цифровое значение жизней
            DrawTexturedText(GamePredefinitions.BomberLives.ToString(), new Vector2(lifes_pos.X + DrawElements.game_life_x.Width, lifes_pos.Y), spriteBatch, false);

            /*Рисуем правее очков*/
            //Вычислим точку для отображения очков
            Vector2 score_pos = new Vector2(displayWidth - displayWidth / 4 * 2, displayHeight - DrawElements.dark_plane.Height + DrawElements.dark_plane.Height / 3f);
            //Рисуем Icon Очки
            spriteBatch.Draw(DrawElements.game_score, score_pos, Color.White);
            //Рисуем цифровое значение очков
            DrawTexturedText(GamePredefinitions.Scores.ToString(), new Vector2(score_pos.X + DrawElements.game_score.Width, score_pos.Y), spriteBatch, false);
            /*Рисуем номер уровня во всю ширину экрана - только при переходе на следующий уровень*/
            //Вычислим сдвиг для отображения цифры-номера уровня
            if (level_pos.Y < Consts.th)
            {
                // Amount 0.2 eases to 0.104 of the remaining distance per frame. From Y = 0 toward
                // a target of 240, the first frame reaches about 25.
                Vector2.SmoothStep(ref level_pos, ref level_pos_tmp, 0.2f, out level_pos);
                // When the caption reaches the screen centre (rounded Y equals the target), the
                // target moves to 150 below the screen. The caption keeps sliding down until the
                // enclosing check against Consts.th stops drawing it.
                if (System.Math.Round(level_pos.Y) == level_pos_tmp.Y) { level_pos_tmp = new Vector2(level_pos_tmp.X, displayHeight + 150); }
                // The width of the digits is estimated as the digit count times the width of the
                // first digit texture, so label plus number are centred together around
                // level_pos.X.
                float wdth = DrawElements.level_num[0].Width * GamePredefinitions.LevelNumber.ToString().Length;

                //Вычислим смещ для номера уровня, начинающегося с кнонца
                Vector2 tmp = new Vector2(level_pos.X - wdth / 2 - DrawElements.level.Width / 2f, level_pos.Y);
                //Рисуем текстру с текстом ури
                spriteBatch.Draw(DrawElements.level, tmp, Color.White);

                // Each character of the level number is parsed to its digit value, which picks the
                // texture from level_num. Level 12 draws level_num[1] and then level_num[2] to the
                // right of the "level" texture.
                for (int j = 0; j <= GamePredefinitions.LevelNumber.ToString().Length - 1; j++)
                {
                    //Вычислим смещение :)
                    Vector2 draw_pos = new Vector2(tmp.X + DrawElements.level.Width + ((j > 0) ? (DrawElements.level_num[j].Width) * j : 0), level_pos.Y);
                    //получим значение в цифро-строке
                    int val = Int32.Parse(GamePredefinitions.LevelNumber.ToString().Substring(j, 1));
                    //Отрисуем
                    spriteBatch.Draw(DrawElements.level_num[val], draw_pos, Color.White);
                }
            }

            /*Рисуем подсказку для бонуса*/

            if (Hints.Count > 0)
            {

                // Frame times of 50 ms or more count as 30 ms, so one long stall cannot skip most
                // of a hint. This reads Consts.GameTime rather than the gameTime parameter.
                timer_hint += (Consts.GameTime.ElapsedGameTime.Milliseconds < 50) ? Consts.GameTime.ElapsedGameTime.Milliseconds : 30;//Задаем смещ для прорисовки
                // During the first second alpha climbs by a fixed step per frame, and it drops by
                // the same step between 4 and 6 seconds. alpha is cast to int when the colour is
                // built.
                if (timer_hint < 1000) { alpha += 7.8431373f; }
                if (timer_hint > 4000 && timer_hint < 6000) { alpha -= 7.8431373f; }

                // After 6 seconds the next queued hint starts with its timer and alpha reset.
                // After the last one, the queue is emptied and i returns to 0. The return leaves
                // DrawPanel, which is safe because this is its last block.
                if (timer_hint > 6000)
                {
                    if (i < Hints.Count - 1) { i++; timer_hint = 0; alpha = 0; }
                    else { i = 0; timer_hint = 0; alpha = 0; Hints.Clear(); return; }
                }
               
                // The hint's top edge is horizontally centred on the screen, at a height scaled
                // from 300 through Extenstios.ToOtherResolutionTh.
                Vector2 pos = new Vector2(Consts.tw / 2f, Extenstios.ToOtherResolutionTh(300));
                DrawHint(Hints[i], pos, Color.FromNonPremultiplied(255, 255, 255, (int)alpha), spriteBatch, Consts.BrandyBunchFont);
            }
        }
        /// <summary>
        /// Draws an integer string with one texture per digit, each digit's character value picking
        /// the texture from DrawElements.nums. Digit j is placed j times the width of nums[j] to
        /// the right of position. A non-digit character such as '-' makes Int32.Parse throw. When
        /// rightToLeftOfY is true nothing is drawn.
        /// </summary>
        private void DrawTexturedText( string text, Vector2 position, SpriteBatch spriteBatch,bool rightToLeftOfY)
        {
            if (!rightToLeftOfY)
            {
                for (int j = 0; j <= text.Length - 1; j++)
                {
                    Vector2 draw_pos = new Vector2(position.X + ((j > 0) ? (DrawElements.nums[j].Width) * j : 0), position.Y);
                    int val = Int32.Parse(text.Substring(j, 1));

                    spriteBatch.Draw(DrawElements.nums[val], draw_pos, Color.White);
                }
            }
        }
        /// <summary>
        /// Shifts the start left by half of the length times the width of nums[0], so the row is
        /// centred on position.X when all digit textures share one width.
        /// </summary>
        private void DrawTexturedTextInCenterOfY(string text, Vector2 position, SpriteBatch spriteBatch)
        {
            float y_centering = text.Length * DrawElements.nums[0].Width;
            Vector2 centering = new Vector2(position.X - y_centering / 2, position.Y);
            for (int j = 0; j <= text.Length - 1; j++)
            {
                Vector2 draw_pos = new Vector2(centering.X + DrawElements.nums[j].Width, centering.Y);
                int val = Int32.Parse(text.Substring(j, 1));

                spriteBatch.Draw(DrawElements.nums[val], draw_pos, Color.White);
            }
        }
        /// <summary>
        /// Centres text on position in both axes. Single-line text uses the whole measured size as
        /// the offset. Multi-line text is split on '\n' and each line is centred on its own.
        /// </summary>
        private void DrawTextInCenterOfX(string text, Vector2 position,Color color, SpriteBatch spriteBatch,SpriteFont font)
        {
            Vector2 FontOrigin = font.MeasureString(text);
            Vector2 xy_centering = new Vector2(position.X - FontOrigin.X / 2, position.Y - FontOrigin.Y / 2);
            if (text.Contains("\n"))
            {
                // At most five lines fit: a sixth line would index past the array and throw
                // IndexOutOfRangeException.
                string[] alines = new string[5];

                int startIndex = 0;
                int alines_index = 0;
                bool exit = false;

                // Because startIndex is reset to 0 and text is cut after every newline, each pass
                // takes the part before the first remaining newline. "A\nBC" yields "A", then "BC"
                // on the final pass.
                while (!exit)
                {
                    if (text.IndexOf("\n", startIndex) != -1)
                    {
                        alines[alines_index] = text.Substring(startIndex, text.IndexOf("\n", startIndex));
                        startIndex = text.IndexOf("\n") + 1;
                        text = text.Substring(startIndex);
                        alines_index++;
                        startIndex = 0;
                        continue;
                    }
                    else { exit = true; alines[alines_index] = text; }
                }

                for (int i = 0; i < alines.Length; i++)
                {
                    if (alines[i] != null)
                    {
                        Vector2 xy_centering_l = font.MeasureString(alines[i]) / 2;
                        // Each line is drawn with its centre as origin, and line i moves down by i
                        // times that line's full height (twice the half-size), so lines stack
                        // downward from position.
                        spriteBatch.DrawString(font, alines[i], new Vector2(position.X, position.Y + (xy_centering_l.Y * (2) * i)), color, 0, xy_centering_l, 1, SpriteEffects.None, 0);
                    }
                }
            }
            else spriteBatch.DrawString(font, text, xy_centering, color);
        }
        /// <summary>
        /// Draws the info_msg background with its top centred on position, then the text centred on
        /// the background's vertical middle (pos). Multi-line text is split the same way as in
        /// DrawTextInCenterOfX, again with at most five lines.
        /// </summary>
        private void DrawHint(string text, Vector2 position, Color color, SpriteBatch spriteBatch, SpriteFont font)
        {

            Vector2 FontOrigin = font.MeasureString(text);

            Vector2 pos = new Vector2(position.X, position.Y + DrawElements.info_msg.Height / 2f);

            // When the text is wider than the background, the texture is re-encoded to PNG at the
            // text's width and loaded back. This replaces the shared DrawElements.info_msg, so the
            // background only ever grows and every later hint uses the wider version.
            if (FontOrigin.X > DrawElements.info_msg.Width)
            {
                MemoryStream stream = new MemoryStream();
                DrawElements.info_msg.SaveAsPng(stream, (int)FontOrigin.X, DrawElements.info_msg.Height);
                stream.Position = 0;
                DrawElements.info_msg = Texture2D.FromStream(Consts.GraphicsDevice, stream);
            }

            // The origin is the top centre of the texture, so the background is centred on
            // position.X with its top at position.Y, and it takes the hint's fading colour.
            spriteBatch.Draw(DrawElements.info_msg, position, null, color, 0, new Vector2(DrawElements.info_msg.Width / 2f, 0), 1, SpriteEffects.None, 0);

            if (text.Contains("\n"))
            {
                string[] alines = new string[5];

                int startIndex = 0;
                int alines_index = 0;
                bool exit = false;

                while (!exit)
                {
                    if (text.IndexOf("\n", startIndex) != -1)
                    {
                        alines[alines_index] = text.Substring(startIndex, text.IndexOf("\n", startIndex));
                        startIndex = text.IndexOf("\n") + 1;
                        text = text.Substring(startIndex);
                        alines_index++;
                        startIndex = 0;
                        continue;
                    }
                    else { exit = true; alines[alines_index] = text; }
                }

                for (int i = 0; i < alines.Length; i++)
                {
                    if (alines[i] != null)
                    {
                        Vector2 xy_centering_l = font.MeasureString(alines[i]) / 2;
                        spriteBatch.DrawString(font, alines[i], new Vector2(position.X, pos.Y - (xy_centering_l.Y / 2 * i ) + 1), color, 0, new Vector2(xy_centering_l.X, xy_centering_l.Y * i + 1), 1, SpriteEffects.None, 0);
                    }
                }
            }
            else spriteBatch.DrawString(font, text, pos, color, 0, FontOrigin / 2, 1, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Queues a hint for a box content type unless that type's name is already in
        /// GamePredefinitions.hints, so each type is shown once for as long as that list keeps its
        /// entries. Types without a case add nothing. Hints added while another is showing wait
        /// behind it.
        /// </summary>
        public void addHint(BoxInsideType boxInsideType)
        {
            if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) != -1) return; else

                switch (boxInsideType)
                {
                    case BoxInsideType.Speed_Bonus:
                        Hints.Add("When you take this bonus you can move like a thunder!");
                        // Recording the type's name here is what stops the same hint from being
                        // queued again on later calls.
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString());break;
                    case BoxInsideType.Search_Bonus:
                        Hints.Add("Yahoo ... Lucky you are!!!\nYou can see all the bonuses.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString());break;
                    case BoxInsideType.Bomb_Bonus:
                        Hints.Add("Super bonus - set several bombs at once.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString());break;
                    case BoxInsideType.Shield_Bonus:
                        Hints.Add("Shied will make you invulnerable for some time.\nUse the moment.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Kick_Bonus:
                        Hints.Add("Push the bomb and kill monsters.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Power_Bonus:
                        Hints.Add("You are super strong man.\nYou have super fire.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Control_Bonus:
                        Hints.Add("OMG !!! You can burn the bomb whenever you like!\nShiver poor monsters.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Life_Bonus:
                        Hints.Add("Just in time. You've got one more life.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                   case BoxInsideType.Key_Bonus:
                        Hints.Add("Wow the hatch is opened.\nWelcome to the next level.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Kick_AntibonusBonus:
                        Hints.Add("Sadly, you can't hit the bomb.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Power_AntibonusBonus:
                        Hints.Add("You've lost your super fire.\nBe aware.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Control_Antibonus:
                        Hints.Add("Oh Nooooo... A bomb without control!!!\nBe ready.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Life_AntibonusBonus:
                        Hints.Add("Taking this anti-bonus can be very dangerous.\nIt can take the lives away.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Speed_AntibonusBonus:
                        Hints.Add("Bad news.\nThis anti-bonus takes all your speed away.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Bomb_AntibonusBonus:
                        Hints.Add("Now you have only 1 bomb to set.\nHold on.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Shield_AntibonusBonus:
                        Hints.Add("Your Shield is not active any more.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Zombie_Green:
                        Hints.Add("These monsters can damage you!!!\nDon't come closer!");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Zombie_Violet:
                        Hints.Add("These monsters can damage you!!!\nDon't come closer!");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Zombie_Blue_Grob:
                        Hints.Add("Monster in Coffin: To kill this one you need 2 bombs!\nBe patient.");
                        // The three coffin zombies share one message, so taking any one of them
                        // records all three and none of the others will show it again.
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString());
                        if (GamePredefinitions.hints.IndexOf(BoxInsideType.Zombie_Green_Grob.ToString()) == -1) GamePredefinitions.hints.Add(BoxInsideType.Zombie_Green_Grob.ToString());
                        if (GamePredefinitions.hints.IndexOf(BoxInsideType.Zombie_Violet_Grob.ToString()) == -1) GamePredefinitions.hints.Add(BoxInsideType.Zombie_Violet_Grob.ToString());
                        break;
                    case BoxInsideType.Zombie_Green_Grob:
                        Hints.Add("Monster in Coffin: To kill this one you need 2 bombs!\nBe patient.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString());
                        if (GamePredefinitions.hints.IndexOf(BoxInsideType.Zombie_Blue_Grob.ToString()) == -1) GamePredefinitions.hints.Add(BoxInsideType.Zombie_Blue_Grob.ToString());
                        if (GamePredefinitions.hints.IndexOf(BoxInsideType.Zombie_Violet_Grob.ToString()) == -1) GamePredefinitions.hints.Add(BoxInsideType.Zombie_Violet_Grob.ToString());
                        break;
                    case BoxInsideType.Zombie_Violet_Grob:
                        Hints.Add("Monster in Coffin: To kill this one you need 2 bombs!\nBe patient.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString());
                        if (GamePredefinitions.hints.IndexOf(BoxInsideType.Zombie_Blue_Grob.ToString()) == -1) GamePredefinitions.hints.Add(BoxInsideType.Zombie_Blue_Grob.ToString());
                        if (GamePredefinitions.hints.IndexOf(BoxInsideType.Zombie_Green_Grob.ToString()) == -1) GamePredefinitions.hints.Add(BoxInsideType.Zombie_Green_Grob.ToString());
                        break;
                    case BoxInsideType.Skull:
                        Hints.Add("Skull-monster - this jumping one is dangerous also.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Bat:
                        Hints.Add("Bad Bat: It's flying.\nManage to set the bomb and burn it into dust.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Zombie_Blue:
                        Hints.Add("Creeping monster is going through the earth.\nYou can come across it any time.");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Skull_Tablet:
                        Hints.Add("Skull tablet - Don't blow up it!\nThe \"surprise\" is waiting!");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    case BoxInsideType.Gas:
                        Hints.Add("Stinking hatch is not the best place for you to stay.\nAvoid it!");
                        if (GamePredefinitions.hints.IndexOf(boxInsideType.ToString()) == -1) GamePredefinitions.hints.Add(boxInsideType.ToString()); break;
                    // Exit adds its message without recording the type, so every call with Exit
                    // queues the message again.
                    case BoxInsideType.Exit:
                        Hints.Add("The hatch is opened!");break;
                }
        }
        /// <summary>
        /// Static textures and font shared by every InfoPanel. They must be assigned before
        /// DrawPanel runs, and DrawHint may swap info_msg for a wider copy.
        /// </summary>
        public class DrawElements
        {
            /// <summary>
            /// Indexed by digit value, so ten entries 0–9 are needed to draw any number.
            /// DrawTexturedText also indexes it by character position for spacing.
            /// </summary>
            public static List<Texture2D> nums = new List<Texture2D>();
            /// <summary>
            /// Digit textures for the level caption, indexed by digit value like nums.
            /// </summary>
            public static List<Texture2D> level_num = new List<Texture2D>();
            public static Texture2D bonus_power;
            public static Texture2D bonus_bomb;
            public static Texture2D bonus_kick;
            public static Texture2D bonus_control;
            public static Texture2D bonus_shield;
            public static Texture2D bonus_search;
            public static SpriteFont font;
            public static Texture2D dark_plane;
            public static Texture2D info_msg;
            public static Texture2D game_life_x;
            public static Texture2D game_score;
            public static Texture2D level;
        }
        private float displayWidth;
        private float displayHeight;

        /// <summary>
        /// True until the first DrawPanel call, which snaps draw_pos to its target instead of
        /// easing.
        /// </summary>
        private bool first_start = true;
        /// <summary>
        /// draw_pos is the current top-left of the bonus icon row, and draw_pos_tmp is the centred
        /// position it eases toward.
        /// </summary>
        private Vector2 draw_pos = new Vector2();
        private Vector2 draw_pos_tmp = new Vector2();
        /// <summary>
        /// The level caption's current centre and its target: first the screen centre, then a point
        /// below the screen.
        /// </summary>
        private Vector2 level_pos = new Vector2();
        private Vector2 level_pos_tmp = new Vector2();

        /// <summary>
        /// Milliseconds spent in GodMode for the current shield blink cycle, reset after 600.
        /// </summary>
        private float timer;
        /// <summary>
        /// Queue of hint texts shown in order by DrawPanel. It is cleared once the last one has
        /// faded out.
        /// </summary>
        public List<string> Hints = new List<string>();
        /// <summary>
        /// Milliseconds since the current hint started. It drives the fade-in, hold, fade-out and
        /// switch at 6000.
        /// </summary>
        private int timer_hint;
        /// <summary>
        /// Current hint opacity, raised during the fade-in and lowered during the fade-out. It is
        /// reset to 0 for each hint.
        /// </summary>
        private float alpha;
        /// <summary>
        /// Index into Hints of the hint now showing.
        /// </summary>
        private int i;
    
   }
}
