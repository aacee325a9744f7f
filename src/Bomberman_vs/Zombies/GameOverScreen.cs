/*
 * Runs the game-over screen. LoadContent loads the background and registers three buttons in the
 * shared ButtonList; it must run before Update or Draw use those names. Update polls each button
 * for release, plays a click, starts a screen transition and subscribes a handler to
 * ChangeScreenWasFinished so the chosen action runs after the transition. Draw renders the
 * background, the buttons and the final score.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomberman_vs.Zombies
{
    public class GameOverScreen
    {
        private IgameOver iGameOver;

        public GameOverScreen(IgameOver iGameOver)
        {
            this.iGameOver = iGameOver;
        }
        Texture2D bg;
        public void LoadContent()
        {
            bg = Consts.Content.Load<Texture2D>("game_over/gameover_bg");
            ButtonListClass.ButtonList.Add("game_over/gameover_new_game_0", "game_over/gameover_new_game_1", "GameOver_NewGame",new Vector2(Extenstios.ToOtherResolutionTw(490f), Extenstios.ToOtherResolutionTh(170f)));
            ButtonListClass.ButtonList.Add("game_over/gameover_load_game_0", "game_over/gameover_load_game_1", "GameOver_LoadGame",new Vector2(Extenstios.ToOtherResolutionTw(490f), Extenstios.ToOtherResolutionTh(270f)));
            ButtonListClass.ButtonList.Add("game_over/gameover_main_menu_0", "game_over/gameover_main_menu_1", "GameOver_MainMenu", new Vector2(Extenstios.ToOtherResolutionTw(490f), Extenstios.ToOtherResolutionTh(370f)));


        }

        private static Consts.ChangeScreenFinished bn = null;
        public void Update()
        {
            if (ButtonListClass.ButtonList.ReleasedButton("GameOver_NewGame"))
            {
                SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                Consts.ChangeScreen();
                // The new-game call is deferred until the screen change reports it has finished.
                Consts.ChangeScreenWasFinished += new Consts.ChangeScreenFinished(() =>
                {
                    iGameOver.NewGame();
                });
            }
            if (ButtonListClass.ButtonList.ReleasedButton("GameOver_LoadGame"))
            {
                SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                Consts.ChangeScreen();
                Consts.ChangeScreenWasFinished += new Consts.ChangeScreenFinished(() =>
                {
                    // The loader state is set to Load before the game state switches, so the
                    // loader is prepared when Game_Over_Load takes effect.
                    iGameOver.ChangeLoaderState(Screens.LoaderScreen.State.Load);
                    Consts.GameState = GameState.Game_Over_Load;
                });
            }
            if (ButtonListClass.ButtonList.ReleasedButton("GameOver_MainMenu"))
            {
                SoundSwitcherClass.SoundSwitcher.playEffect("Click");
                Consts.ChangeScreen();
                Consts.ChangeScreenWasFinished += new Consts.ChangeScreenFinished(() =>
                {
                    Consts.GameState = GameState.Menu_Main;
                });
            }
        }

        public void Draw()
        {

            Consts.SpriteBatch.Draw(bg, Vector2.Zero, Color.White);
            ButtonListClass.ButtonList.Draw("GameOver_NewGame");
            ButtonListClass.ButtonList.Draw("GameOver_LoadGame");
            ButtonListClass.ButtonList.Draw("GameOver_MainMenu");
            // Reads the static Scores, so it shows whatever total the game screen left behind.
            DrawTextInCenterOfX(GameEngine.BomberGameScreen.GamePredefinitions.Scores.ToString(), new Vector2(Extenstios.ToOtherResolutionTw(575f), Extenstios.ToOtherResolutionTh(90f)), Color.White, Consts.SpriteBatch, Consts.BrandyBunchFont26);
        }


        /// <summary>
        /// Centres the text on both axes: half the measured width and height are subtracted. Text
        /// measuring 100x30 at (575,90) is drawn with its top-left corner at (525,75).
        /// </summary>
        private void DrawTextInCenterOfX(string text, Vector2 position, Color color, SpriteBatch spriteBatch, SpriteFont font)
        {
            Vector2 size = font.MeasureString(text);
            Vector2 topLeft = new Vector2(position.X - size.X / 2f, position.Y - size.Y / 2f);
            spriteBatch.DrawString(font, text, topLeft, color);
        }
        public interface IgameOver
        {
            void NewGame();
            void ChangeLoaderState(Screens.LoaderScreen.State state);
        }
    }
}
