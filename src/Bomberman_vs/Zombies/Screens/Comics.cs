/*
 * Shows three comic pages in a row, each for just over four seconds, then goes back to the main
 * menu. Update adds each frame's elapsed milliseconds to timer. When a page has been up for more
 * than 4000 ms, Update calls Consts.ChangeScreen and subscribes a handler to
 * Consts.ChangeScreenWasFinished. The page only advances and the timer only resets when that
 * handler runs. Draw paints the texture chosen by cur_com. LoadContent must run before Draw, or
 * the textures are still null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomberman_vs.Zombies.Screens
{
    public class Comics
    {
        Texture2D com_1;
        Texture2D com_2;
        Texture2D com_3;

        /// <summary>
        /// Milliseconds spent on the current page; the ChangeScreenWasFinished handlers set it back
        /// to 0.
        /// </summary>
        int timer;

        /// <summary>
        /// Page index 0 to 2 read by both Update and Draw; any other value makes both do nothing.
        /// </summary>
        public int cur_com;

        public Comics() { }

        public void LoadContent()
        {
            com_1 = Consts.Content.Load<Texture2D>("comics/comics_1");
            com_2 = Consts.Content.Load<Texture2D>("comics/comics_2");
            com_3 = Consts.Content.Load<Texture2D>("comics/comics_3");
        }

        public void Update()
        {
            switch (cur_com)
            {
                case 0://Комикс 1
                    // At 16 ms per frame the total is 4000 after 250 frames, which is not yet over
                    // the limit, so the change starts on frame 251 at 4016 ms.
                    timer += Consts.GameTime.ElapsedGameTime.Milliseconds;
                    if (timer > 4000)
                    {
                        Consts.ChangeScreen();
                        // Page and timer change inside the handler, so the old page stays on
                        // screen until the transition reports it has finished.
                        Consts.ChangeScreenWasFinished += delegate()
                        {
                            cur_com = 1;
                            timer = 0;
                        };
                    }

                break;

                case 1://Комикс 2
                    timer += Consts.GameTime.ElapsedGameTime.Milliseconds;
                    if (timer > 4000)
                    {
                        Consts.ChangeScreen();
                        Consts.ChangeScreenWasFinished += delegate()
                        {
                            cur_com = 2;
                            timer = 0;
                        };
                    }

                break;

                case 2://Комикс 3
                    timer += Consts.GameTime.ElapsedGameTime.Milliseconds;
                    if (timer > 4000)
                    {
                        Consts.ChangeScreen();
                        Consts.ChangeScreenWasFinished += delegate()
                        {
                            // The last page resets the index to 0 before leaving for the main
                            // menu, so the next showing starts again from page one.
                            timer = 0;
                            cur_com = 0;
                            Consts.GameState = GameState.Menu_Main;
                        };
                    }
                break;
            }
        }

        /// <summary>
        /// Moves one page forward through the same transition; from the last page it returns to the
        /// menu at once, without calling ChangeScreen.
        /// </summary>
        private void NextCom()
        {
            if (cur_com < 2)
            {
                Consts.ChangeScreen();
                Consts.ChangeScreenWasFinished += delegate()
                {
                    cur_com++;
                    timer = 0;
                };
            }
            else
            {
                timer = 0;
                cur_com = 0;
                Consts.GameState = GameState.Menu_Main;
            }
        }

        /// <summary>
        /// Draws the page at the top-left corner with a white tint, which leaves the texture's
        /// colours unchanged; XNA requires Consts.SpriteBatch to be inside Begin/End here.
        /// </summary>
        public void Draw()
        {
            switch (cur_com)
            { 
                case 0://Комикс 1
                    Consts.SpriteBatch.Draw(com_1, Vector2.Zero, Color.White);
                    break;

                case 1://Комикс 2
                    Consts.SpriteBatch.Draw(com_2, Vector2.Zero, Color.White);
                    break;

                case 2://Комикс 3
                    Consts.SpriteBatch.Draw(com_3, Vector2.Zero, Color.White);
                    break;

            }
        }
    }
}
