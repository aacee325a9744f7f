using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using RateItClass;

namespace Bomberman_vs.Zombies
{
    /// <summary>
    /// Shared state of the running game: the content and drawing objects, this frame's time and
    /// touches, the current screen, the settings, the fonts and the fade between screens.
    /// </summary>
    public static class Consts
    {
        #region Game objects
        public static ContentManager Content;
        public static GraphicsDevice GraphicsDevice;
        public static SpriteBatch SpriteBatch;
        public static GameTime GameTime = new GameTime();
        public static TouchCollection TouchCollection;
        public static GameState GameState = GameState.Comics;
        public static JSON_Helper.SettingsClass Settings;
        public static int tw = 800;
        public static int th = 480;
        public static RateIt rateIt;
        public static PM.PromoManager pm;
        #endregion

        #region Fonts
        public static SpriteFont BrandyBunchFont26;
        public static SpriteFont BrandyBunchFont;
        public static SpriteFont SLArial;
        #endregion

        /// <summary>
        /// The date written into a saved game.
        /// </summary>
        public static string DateForSave()
        {
            return DateTime.Now.ToString("dd.MM.yyyy HH:mm");
        }

        #region Change screen
        public delegate void ChangeScreenFinished();

        /// <summary>
        /// Raised once when the fade reaches black; the handlers are removed after they run.
        /// </summary>
        public static event ChangeScreenFinished ChangeScreenWasFinished;

        /// <summary>
        /// Milliseconds the fade takes to black, and again back.
        /// </summary>
        public const int ChangeScreenTime = 250;

        /// <summary>
        /// Fade progress: 0 is no fade, 1 is black.
        /// </summary>
        public static float ChangeScreenAlpha;
        private static int changeScreenDirection;

        /// <summary>
        /// Starts a fade to black and back. A call while the screen fades back in turns it toward
        /// black again from the alpha it has; a call while it fades to black changes nothing.
        /// </summary>
        public static void ChangeScreen()
        {
            changeScreenDirection = 1;
        }

        public static void UpdateChangeScreen()
        {
            if (changeScreenDirection == 0)
                return;

            ChangeScreenAlpha += changeScreenDirection * (float)GameTime.ElapsedGameTime.TotalMilliseconds / ChangeScreenTime;
            if (ChangeScreenAlpha >= 1)
            {
                ChangeScreenAlpha = 1;
                changeScreenDirection = -1;
                ChangeScreenFinished finished = ChangeScreenWasFinished;
                ChangeScreenWasFinished = null;
                if (finished != null)
                    finished();
            }
            else if (ChangeScreenAlpha <= 0)
            {
                ChangeScreenAlpha = 0;
                changeScreenDirection = 0;
            }
        }
        #endregion
    }
}
