/*
 * Runs the main menu: it fades in a set of buttons, turns each button release into a screen
 * change, and gates the Play button behind the rate-it pop-up. Transitions follow one pattern:
 * Consts.ChangeScreen is called, then a handler on ChangeScreenWasFinished sets the next
 * GameState. LoadContent creates the shared Consts.rateIt that Update and Draw read, so it must
 * run before them. While the pop-up is showing, Update skips every menu button and forwards
 * touches to RateIt instead. Closing the pop-up with any of its buttons ends in
 * rateIt_RateItWasClosed, which starts level loading just as a plain Play press does.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using ButtonListClass;
using Microsoft.Phone.Tasks;
using RateItClass;
using SoundSwitcherClass;

namespace Bomberman_vs.Zombies.Screens
{
    /// <summary>
    /// Implements RateIt.IRate so the pop-up can call back for its click sound.
    /// </summary>
    public class MenuMain : RateIt.IRate
    {
        /// <summary>
        /// Host-supplied callbacks for closing the app and switching the loader screen state. It is
        /// set once in the constructor.
        /// </summary>
        private IMenu iMenu;

        private Texture2D mm_bg;
        private Texture2D rate_bg;
        /// <summary>
        /// A 1x1 white texture, stretched and tinted in Draw to dim the whole screen behind the
        /// pop-up.
        /// </summary>
        private Texture2D bit;

        /// <summary>
        /// Declared by RateIt.IRate. RateIt never calls it, and it does nothing here.
        /// </summary>
        public void LoadLevel()
        {
        }

        public void ButtonClickSound()
        {
            // RateIt calls this when one of its pop-up buttons is released.
            SoundSwitcher.playSound("Click", true);
        }

        /// <summary>
        /// Fade-in counter. Update adds 6.5 per call until it reaches 255, and Draw scales it per
        /// button, so buttons with larger factors turn opaque sooner. Example: starting at -100,
        /// Play (factor 6) reaches 255 once btn_alpha is at least 42.5, which takes 22 updates. The
        /// sound button (factor 1) needs 55 updates.
        /// </summary>
        private float btn_alpha = -100;



        // cons
        public MenuMain(IMenu iMenuInterface)
        {
            iMenu = iMenuInterface;
        }

        public void LoadContent()
        {
            mm_bg = Consts.Content.Load<Texture2D>("main/main_bg");
            rate_bg = Consts.Content.Load<Texture2D>("popup/popup_big");
            // Created in code rather than loaded as content. A single white pixel can be tinted to
            // any colour.
            bit = new Texture2D(Consts.GraphicsDevice, 1, 1);
            bit.SetData(new[] { Color.White });

            ButtonList.Add("main/main_play_0", "main/main_play_1", "Menu_Play", new Vector2(Extenstios.ToOtherResolutionTw(600), Extenstios.ToOtherResolutionTh(10)));
            ButtonList.Add("main/main_score_0", "main/main_score_1", "Menu_Score", new Vector2(Extenstios.ToOtherResolutionTw(600), Extenstios.ToOtherResolutionTh(125)));
            ButtonList.Add("main/main_help_0", "main/main_help_1", "Menu_Help", new Vector2(Extenstios.ToOtherResolutionTw(600), Extenstios.ToOtherResolutionTh(215)));

            // Sound on and sound off share one spot. Update and Draw use only the one that matches
            // SoundSwitcher.Switcher.
            ButtonList.Add("main/main_sound_on_0", "main/main_sound_on_1", "Menu_Sound_On", new Vector2(Extenstios.ToOtherResolutionTw(570), Extenstios.ToOtherResolutionTh(320)));
            ButtonList.Add("main/main_sound_off_0", "main/main_sound_off_1", "Menu_Sound_Off", new Vector2(Extenstios.ToOtherResolutionTw(570), Extenstios.ToOtherResolutionTh(320)));
            ButtonList.Add("main/main_share_0", "main/main_share_1", "Menu_Share", new Vector2(Extenstios.ToOtherResolutionTw(0), Extenstios.ToOtherResolutionTh(135)));
            ButtonList.Add("main/main_about_0", "main/main_about_1", "Menu_About", new Vector2(Extenstios.ToOtherResolutionTw(0), Extenstios.ToOtherResolutionTh(200)));
            ButtonList.Add("main/main_quit_0", "main/main_quit_1", "Menu_Quit", new Vector2(Extenstios.ToOtherResolutionTw(110), Extenstios.ToOtherResolutionTh(20)));

            // Uses the IRate constructor, so MarketPlaceID stays null and the pop-up's Rate button
            // opens the review task instead of a product page.
            Consts.rateIt = new RateIt(this);
            Consts.rateIt.LoadContent();
        }
        public void Update()
        {
            // While the pop-up is up, no menu button is checked, so taps meant for the pop-up
            // cannot trigger menu actions underneath it.
            if (!Consts.rateIt.showRateIt)
            {
                // ----- Play
                if (ButtonList.ReleasedButton("Menu_Play"))
                {
                    SoundSwitcher.playEffect("Click");

                    // Touchs returns true only when this press opens the pop-up. Otherwise it
                    // advances the stored press count and the game starts loading at once.
                    if (!Consts.rateIt.Touchs(Consts.TouchCollection))
                    {
                        Consts.ChangeScreen();
                        Consts.ChangeScreenWasFinished += delegate
                        {
                            iMenu.ChangeLoaderState(LoaderScreen.State.Load);
                            Consts.GameState = GameState.Menu_Main_Load;
                        };
                    }
                    else
                    {
                        // The game load waits until the pop-up closes. Both events go to the same
                        // handler, which removes itself from both.
                        Consts.rateIt.RateItWasClosed += new RateIt.RateItClose(rateIt_RateItWasClosed);
                        Consts.rateIt.RateItWasClosedAndGoToMarketPlace += new RateIt.RateItCloseAndGoToMarket(rateIt_RateItWasClosed);
                    }
                }

                // ----- Score
                if (ButtonList.ReleasedButton("Menu_Score"))
                {
                    SoundSwitcher.playEffect("Click");
                    Consts.ChangeScreen();
                    Consts.ChangeScreenWasFinished += () =>
                        {
                            // The scores are prepared inside the transition handler, before the
                            // state switches to Scores_Loading.
                            ScoreLoopFramework.SLFramework.PrepareScores(9, 0);
                            Consts.GameState = GameState.Scores_Loading;
                        };
                }

                // ----- Help
                if (ButtonList.ReleasedButton("Menu_Help"))
                {
                    SoundSwitcher.playEffect("Click");
                    Consts.ChangeScreen();
                    Consts.ChangeScreenWasFinished += () =>
                    {
                        Consts.GameState = GameState.Help;
                    };
                }

                // ----- Sound_On
                if (SoundSwitcher.Switcher)
                {
                    // Only the button matching the current sound state is checked. The else-if
                    // keeps a single release from turning sound off and back on in the same
                    // update.
                    if (ButtonList.ReleasedButton("Menu_Sound_On"))
                    {
                        SoundSwitcher.playEffect("Click");
                        // The click plays before sound is switched off. The new setting is then
                        // copied into Consts.Settings so it persists with the other settings.
                        SoundSwitcher.ChangeSwitcher(false, false);
                        SoundSwitcher.AllSoundsPause();
                        Consts.Settings.sound_switcher = SoundSwitcher.Switcher;
                    }
                }
                // ----- Sound_Off
                else if (ButtonList.ReleasedButton("Menu_Sound_Off"))
                {
                    SoundSwitcher.playEffect("Click");
                    SoundSwitcher.ChangeSwitcher(true, false);
                    Consts.Settings.sound_switcher = SoundSwitcher.Switcher;
                }

                // ----- Share
                if (ButtonList.ReleasedButton("Menu_Share"))
                {
                    SoundSwitcher.playEffect("Click");
                    Consts.ChangeScreen();
                    Consts.ChangeScreenWasFinished += () =>
                    {
                        Consts.GameState = GameState.Share;
                    };
                }

                // ---- About
                if (ButtonList.ReleasedButton("Menu_About"))
                {
                    SoundSwitcher.playEffect("Click");
                    Consts.ChangeScreen();
                    Consts.ChangeScreenWasFinished += () =>
                    {
                        Consts.GameState = GameState.About;
                    };
                }

                // ---- Quit
                if (ButtonList.ReleasedButton("Menu_Quit"))
                {
                    SoundSwitcher.playEffect("Click");

                    Consts.ChangeScreen();
                    Consts.ChangeScreenWasFinished += delegate
                    {
                        // The app closes only after the transition finishes.
                        iMenu.CloseApp();
                    };
                }
            }
            else
            {
                // The return value is ignored here, because the pop-up's own buttons raise the
                // close events that continue the flow.
                Consts.rateIt.Touchs(Consts.TouchCollection);
            }

            // This keeps counting while the pop-up is open, so the fade continues behind it.
            if (btn_alpha < 255)
                btn_alpha += 6.5f;
        }

        /// <summary>
        /// Shared handler for both close events. doCloseRateItScreen hides the pop-up if it is
        /// still shown, and the handler then unsubscribes from both events. It then starts the same
        /// load transition as a direct Play press, ending in Menu_Main_Load.
        /// </summary>
        void rateIt_RateItWasClosed()
        {
            Consts.rateIt.doCloseRateItScreen();
            Consts.rateIt.RateItWasClosed -= new RateIt.RateItClose(rateIt_RateItWasClosed);
            Consts.rateIt.RateItWasClosedAndGoToMarketPlace -= new RateIt.RateItCloseAndGoToMarket(rateIt_RateItWasClosed);

            Consts.ChangeScreen();
            Consts.ChangeScreenWasFinished += () =>
            {
                iMenu.ChangeLoaderState(LoaderScreen.State.Load);
                Consts.GameState = GameState.Menu_Main_Load;
            };
        }

        public void Draw()
        {
            Consts.SpriteBatch.Draw(mm_bg, Vector2.Zero, Color.White);

            // The second colour is fully opaque. The first carries the fade value scaled by a
            // per-button factor of 6, 3, 2 or 1, or by none for the sound-off button.
            ButtonList.Draw("Menu_Play", Color.FromNonPremultiplied(255, 255, 255, (int)(btn_alpha * 6)), Color.FromNonPremultiplied(255, 255, 255, 255));
            ButtonList.Draw("Menu_Score", Color.FromNonPremultiplied(255, 255, 255, (int)(btn_alpha * 3)), Color.FromNonPremultiplied(255, 255, 255, 255));
            ButtonList.Draw("Menu_Help", Color.FromNonPremultiplied(255, 255, 255, (int)(btn_alpha * 2)), Color.FromNonPremultiplied(255, 255, 255, 255));

            if (SoundSwitcher.Switcher)
            {
                ButtonList.Draw("Menu_Sound_On", Color.FromNonPremultiplied(255, 255, 255, (int)(btn_alpha * 1)), Color.FromNonPremultiplied(255, 255, 255, 255));
            }
            else
            {
                ButtonList.Draw("Menu_Sound_Off", Color.FromNonPremultiplied(255, 255, 255, (int)(btn_alpha)), Color.FromNonPremultiplied(255, 255, 255, 255));
            }

            ButtonList.Draw("Menu_Share", Color.FromNonPremultiplied(255, 255, 255, (int)(btn_alpha * 3)), Color.FromNonPremultiplied(255, 255, 255, 255));
            ButtonList.Draw("Menu_About", Color.FromNonPremultiplied(255, 255, 255, (int)(btn_alpha * 2)), Color.FromNonPremultiplied(255, 255, 255, 255));
            ButtonList.Draw("Menu_Quit", Color.FromNonPremultiplied(255, 255, 255, (int)(btn_alpha * 6)), Color.FromNonPremultiplied(255, 255, 255, 255));

            if (Consts.rateIt.showRateIt)
            {
                // Full-screen dim: the white pixel is stretched to tw by th and tinted black at
                // alpha 200. It is drawn over the menu but under the pop-up.
                Consts.SpriteBatch.Draw(bit, new Rectangle(0, 0, Consts.tw, Consts.th), Color.FromNonPremultiplied(0, 0, 0, 200));
                // Centred on screen. For example, with tw 800 and a background 400 wide, x = 400 -
                // 200 = 200.
                Consts.SpriteBatch.Draw(rate_bg,
                                 new Vector2(Consts.tw / 2f - rate_bg.Width / 2f, Consts.th / 2f - rate_bg.Height / 2f),
                                 Color.White);
                Consts.rateIt.Draw(Consts.SpriteBatch);
            }
        }



        /// <summary>
        /// Implemented by the host. CloseApp runs after the Quit transition, and
        /// ChangeLoaderState(Load) runs just before the state becomes Menu_Main_Load.
        /// </summary>
        public interface IMenu
        {
            void CloseApp();

            void ChangeLoaderState(LoaderScreen.State state);
        }
    }
}
