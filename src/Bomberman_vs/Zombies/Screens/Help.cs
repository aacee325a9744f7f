/*
 * Shows a two-page help screen over a shared background, with one arrow button to flip pages and a
 * back button to the main menu. LoadContent must run first, because it loads the textures and
 * registers the three buttons with ButtonList by name. Update reacts to releases of those names,
 * and Draw shows only the arrow that belongs to the current page.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ButtonListClass;
using SoundSwitcherClass;

namespace Bomberman_vs.Zombies.Screens
{
    public class Help
    {
        private Texture2D help_bg;

        /// <summary>
        /// 0 means the first page, and any other value shows the second page. It starts at 0.
        /// </summary>
        public int page_number;
        private Texture2D page_1;
        private Texture2D page_2;

        public void LoadContent()
        {
            help_bg = Consts.Content.Load<Texture2D>("help/help_bg");
            page_1 = Consts.Content.Load<Texture2D>("help/help_page_1");
            page_2 = Consts.Content.Load<Texture2D>("help/help_page_3");

            // Both arrows share one position. The page check in Update and Draw keeps only one of
            // them active at a time.
            ButtonList.Add("help/help_arrow_l_0", "help/help_arrow_l_1", "Help_Left", new Vector2(Extenstios.ToOtherResolutionTw(700), Extenstios.ToOtherResolutionTh(20)));
            ButtonList.Add("help/help_arrow_r_0", "help/help_arrow_r_1", "Help_Right", new Vector2(Extenstios.ToOtherResolutionTw(700), Extenstios.ToOtherResolutionTh(20)));
            ButtonList.Add("help/help_back_0", "help/help_back_1", "Help_Back", new Vector2(Extenstios.ToOtherResolutionTw(10), Extenstios.ToOtherResolutionTh(10)));
        }

        public void Update()
        {
            if (page_number == 0)
            {
                if (ButtonList.ReleasedButton("Help_Right"))
                {
                    SoundSwitcher.playEffect("Click");
                    // Page 0 becomes -1, which Draw treats as the second page. The left arrow's
                    // increment brings it back to 0.
                    page_number--;
                }
            }
            else
            {
                if (ButtonList.ReleasedButton("Help_Left"))
                {
                    SoundSwitcher.playEffect("Click");
                    page_number++;
                }
            }

            if (ButtonList.ReleasedButton("Help_Back"))
            {
                SoundSwitcher.playEffect("Click");
                // The handler is added after the transition starts. It switches the state to the
                // main menu when ChangeScreenWasFinished fires.
                Consts.ChangeScreen();
                Consts.ChangeScreenWasFinished += () =>
                {
                    Consts.GameState = GameState.Menu_Main;
                };
            }
        }
        public void Draw()
        {
            Consts.SpriteBatch.Draw(help_bg, Vector2.Zero, Color.White);

            if (page_number == 0)
            {
                Consts.SpriteBatch.Draw(page_1, Vector2.Zero, Color.White);
                ButtonList.Draw("Help_Right");
            }
            else
            {
                Consts.SpriteBatch.Draw(page_2, Vector2.Zero, Color.White);
                ButtonList.Draw("Help_Left");
            }

            ButtonList.Draw("Help_Back");
        }
    }
}
