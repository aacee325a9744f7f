/*
 * Shows three save slots read from storage and turns taps into saving the running level or loading
 * a stored one through the Iloader callbacks. LoadContent must run before Update so the slot
 * rectangles exist, and Open before each visit so the slot array matches storage. Screen changes
 * are deferred: Update starts a transition and subscribes a handler to ChangeScreenWasFinished
 * that acts once the transition ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using ButtonListClass;
using SoundSwitcherClass;

namespace Bomberman_vs.Zombies.Screens
{
    /// <summary>
    /// Save slots in isolated storage. In Load state a tap on a full slot loads that game; in Save
    /// state a tap on any slot saves the running game there. Back returns to the screen that
    /// Consts.GameState says the loader was opened from.
    /// </summary>
    public class LoaderScreen
    {
        #region Interfaces
        /// <summary>
        /// Callbacks supplied by the owner: start a fresh game, resume a loaded level, and provide
        /// the level to write when saving.
        /// </summary>
        public interface Iloader
        {
            void NewGame();
            void LoadGame(JSON_Helper.JsonLevelData level);
            JSON_Helper.JsonLevelData getCurLevel();
        }
        private Iloader iLoader;
        public LoaderScreen(Iloader iLoader)
        {
            this.iLoader = iLoader;
        }
        #endregion

        public enum State
        {
            Load,
            Save
        }
        public State state;

        public const int SlotsCount = 3;
        /// <summary>
        /// Filled by Open. A null entry is drawn as empty and ignored by taps in Load state.
        /// </summary>
        private JSON_Helper.JsonLevelData[] slots = new JSON_Helper.JsonLevelData[SlotsCount];

        Texture2D bg, panel;
        Rectangle[] slot_rect = new Rectangle[SlotsCount];

        public void LoadContent()
        {
            bg = Consts.Content.Load<Texture2D>("main/main_bg");
            panel = Consts.Content.Load<Texture2D>("popup/popup_big");
            ButtonList.Add("help/help_back_0", "help/help_back_1", "Loader_Back", new Vector2(10.Tw(), 10.Th()));
            ButtonList.Add("game_over/gameover_new_game_0", "game_over/gameover_new_game_1", "Loader_NewGame", new Vector2(490.Tw(), 380.Th()));

            // Hit areas are 60 scaled pixels high and 70 apart, which leaves 10-pixel gaps. The
            // first starts 60 below the panel's top, under the title drawn at 30.
            for (int i = 0; i < SlotsCount; i++)
                slot_rect[i] = new Rectangle((int)(Consts.tw / 2f - panel.Width / 2f), (int)(Consts.th / 2f - panel.Height / 2f + 60.Th() + i * 70.Th()), panel.Width, (int)60.Th());
        }

        /// <summary>
        /// Every screen opens the loader through this, so the slots are read once per visit.
        /// </summary>
        public void Open(State state)
        {
            this.state = state;
            for (int i = 0; i < SlotsCount; i++)
                slots[i] = JSON_Helper.Load(SlotFile(i));
        }

        public static string SlotFile(int slot)
        {
            // Slot indexes are zero-based but file names are one-based, so slot 0 maps to save_1.
            return "save_" + (slot + 1);
        }

        public void Update()
        {
            // After a save, buttons and slots are ignored. Any released tap returns to the pause
            // state.
            if (Consts.GameState == GameState.Game_Save_Confirm)
            {
                if (Consts.TouchCollection.Count > 0 && Consts.TouchCollection[0].State == TouchLocationState.Released)
                {
                    SoundSwitcher.playEffect("Click");
                    Consts.GameState = GameState.Game_Pause;
                }
                return;
            }

            if (ButtonList.ReleasedButton("Loader_Back", true))
            {
                SoundSwitcher.playEffect("Click");
                Consts.ChangeScreen();
                // The handler runs after the transition while GameState still holds the loader's
                // state, so the switch maps it back to the screen that opened the loader.
                Consts.ChangeScreenWasFinished += () =>
                {
                    switch (Consts.GameState)
                    {
                        case GameState.Menu_Main_Load: Consts.GameState = GameState.Menu_Main; break;
                        case GameState.Game_Over_Load: Consts.GameState = GameState.Game_Over; break;
                        case GameState.Game_Load:
                        case GameState.Game_Save: Consts.GameState = GameState.Game_Pause; break;
                    }
                };
                return;
            }

            // New game is offered only when the loader came from the main menu, matching Draw,
            // which shows the button only then.
            if (Consts.GameState == GameState.Menu_Main_Load && ButtonList.ReleasedButton("Loader_NewGame", true))
            {
                SoundSwitcher.playEffect("Click");
                Consts.ChangeScreen();
                Consts.ChangeScreenWasFinished += () => { iLoader.NewGame(); };
                return;
            }

            // Only the first touch is checked, and only on release, so one tap acts once.
            if (Consts.TouchCollection.Count > 0 && Consts.TouchCollection[0].State == TouchLocationState.Released)
            {
                Point tap = new Point((int)Consts.TouchCollection[0].Position.X, (int)Consts.TouchCollection[0].Position.Y);
                for (int i = 0; i < SlotsCount; i++)
                {
                    if (!slot_rect[i].Contains(tap))
                        continue;

                    // Saving overwrites the slot whether or not it is full.
                    if (state == State.Save)
                    {
                        SoundSwitcher.playEffect("Click");
                        JSON_Helper.Save(iLoader.getCurLevel(), SlotFile(i));
                        Consts.GameState = GameState.Game_Save_Confirm;
                    }
                    else if (slots[i] != null)
                    {
                        SoundSwitcher.playEffect("Click");
                        // The slot's data is held in a local, so the deferred handler loads the
                        // level that was tapped.
                        JSON_Helper.JsonLevelData level = slots[i];
                        Consts.ChangeScreen();
                        Consts.ChangeScreenWasFinished += () => { iLoader.LoadGame(level); };
                    }
                }
            }
        }

        public void Draw()
        {
            Consts.SpriteBatch.Draw(bg, Vector2.Zero, Color.White);
            Vector2 panel_pos = new Vector2(Consts.tw / 2f - panel.Width / 2f, Consts.th / 2f - panel.Height / 2f);
            Consts.SpriteBatch.Draw(panel, panel_pos, Color.White);

            if (Consts.GameState == GameState.Game_Save_Confirm)
            {
                DrawTextInCenter("The game was saved", new Vector2(Consts.tw / 2f, Consts.th / 2f), Consts.BrandyBunchFont26);
                return;
            }

            DrawTextInCenter(state == State.Save ? "Save game" : "Load game", new Vector2(Consts.tw / 2f, panel_pos.Y + 30.Th()), Consts.BrandyBunchFont26);
            for (int i = 0; i < SlotsCount; i++)
            {
                // A full slot shows its level and score on one line and its saved date on a
                // second.
                string text = slots[i] == null ? "Slot " + (i + 1) + ": empty" : "Slot " + (i + 1) + ": level " + slots[i].info.level_number + ", score " + slots[i].info.scores + "\n" + slots[i].info.date;
                DrawTextInCenter(text, new Vector2(slot_rect[i].Center.X, slot_rect[i].Center.Y), Consts.SLArial);
            }

            ButtonList.Draw("Loader_Back");
            if (Consts.GameState == GameState.Menu_Main_Load)
                ButtonList.Draw("Loader_NewGame");
        }

        private void DrawTextInCenter(string text, Vector2 position, SpriteFont font)
        {
            // Subtracting half the measured size centres the text on position. For example, a
            // 200x40 string at (400,240) is drawn from (300,220).
            Vector2 size = font.MeasureString(text);
            Consts.SpriteBatch.DrawString(font, text, position - size / 2f, Color.White);
        }
    }
}
