/*
 * Sets up the game's graphics, touch gestures, shared content and saved settings, then builds
 * every screen once. Each frame it runs and draws only the screen that matches Consts.GameState.
 * Shared objects live in static fields on Consts, ButtonList, SoundSwitcher and
 * InfoPanel.DrawElements, so LoadContent fills them before any screen is created or loaded. Update
 * stores this frame's time and touches in Consts before UpdateScreen dispatches. Draw opens the
 * sprite batch for every screen except the game screen, which opens its own, and both paths end
 * with the fade rectangle and a single End. The interface methods let screens exit the app, open
 * the loader, and start, load or advance levels.
 */
using System;
using ButtonListClass;
using Bomberman_vs.Zombies.GameEngine;
using Bomberman_vs.Zombies.Screens;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.Touch;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Scoreloop.CoreSocial.API;
using ScoreLoopFramework;
using SoundSwitcherClass;

namespace Bomberman_vs.Zombies
{
    /// <summary>
    /// The game itself: it creates every screen, feeds them this frame's time and touches, and
    /// runs and draws the screen that Consts.GameState names, with the screen fade on top.
    /// </summary>
    public class Game1 : Game, MenuMain.IMenu, GameOverScreen.IgameOver, BomberGameScreen.Ibomberscreen, ControlSwitcher.Icontrol, LoaderScreen.Iloader
    {
        GraphicsDeviceManager graphics;
        /// <summary>
        /// A single white pixel, stretched over the whole back buffer in Draw and tinted black by
        /// Consts.ChangeScreenAlpha to make the screen fade.
        /// </summary>
        Texture2D blank;

        #region Screens
        /// <summary>
        /// Each screen is created once in LoadContent and kept for the life of the game. Changing
        /// state only picks which screen Update and Draw call; it never rebuilds one.
        /// </summary>
        public Comics comics;
        public MenuMain menuMain;
        public Help help;
        public About about;
        public Scores scores;
        public ControlSwitcher controlSwitcher;
        public GameOverScreen gameOverScreen;
        public LoaderScreen loaderScreen;
        public BomberGameScreen bomberGameScreen;
        #endregion

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // The back buffer is fixed at Consts.tw by Consts.th, the same size Draw uses for the
            // fade rectangle, so the fade covers exactly the visible area.
            graphics.PreferredBackBufferWidth = Consts.tw;
            graphics.PreferredBackBufferHeight = Consts.th;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;

            // TouchPanel reports only these gesture types. A gesture left out of this set never
            // reaches any screen.
            TouchPanel.EnabledGestures = GestureType.FreeDrag | GestureType.Pinch | GestureType.Tap | GestureType.HorizontalDrag | GestureType.VerticalDrag;
        }

        protected override void LoadContent()
        {
            // Screens and helper classes read content, the device and the sprite batch from these
            // static fields. They are assigned here, first in LoadContent, so every later load and
            // screen constructor finds them set.
            Consts.Content = Content;
            Consts.GraphicsDevice = GraphicsDevice;
            Consts.SpriteBatch = new SpriteBatch(GraphicsDevice);
            ButtonList.Content = Content;
            ButtonList.spriteBatch = Consts.SpriteBatch;
            SoundSwitcher.Content = Content;

            blank = new Texture2D(GraphicsDevice, 1, 1);
            blank.SetData(new[] { Color.White });

            #region Settings
            // If no saved settings load, the defaults turn sound on, leave the control type as
            // None and put -1 in scores_failed.
            Consts.Settings = JSON_Helper.Settings.LoadSettings();
            if (Consts.Settings == null)
                Consts.Settings = new JSON_Helper.SettingsClass() { sound_switcher = true, control_type = JSON_Helper.StickType.None, scores_failed = -1 };
            // The stored sound flag goes to SoundSwitcher before any sound is registered below.
            SoundSwitcher.ChangeSwitcher(Consts.Settings.sound_switcher, false);
            #endregion

            #region Sounds and fonts
            // Each name is both the sound key and the asset name under Sounds, so "Click" is
            // registered from "Sounds/Click".
            foreach (string sound in new[] { "Back_1", "Back_2", "Back_3", "Back_4", "Back_5", "Bomb_Blow", "Bomb_Plant", "Bomber_bonus", "Bomber_death_bomb", "Bomber_death_monster", "Click", "HatchOpened", "LevelComplete", "LotMonsters", "Step", "Zombie_coffin_1", "Zombie_coffin_2", "Zombie_death_1", "Zombie_death_2", "Zombie_death_3" })
                SoundSwitcher.AddSound(sound, "Sounds/" + sound, false);

            Consts.BrandyBunchFont26 = Content.Load<SpriteFont>("Fonts/BrandyBunchFont26");
            Consts.BrandyBunchFont = Content.Load<SpriteFont>("Fonts/BrandyBunchFont");
            Consts.SLArial = Content.Load<SpriteFont>("Fonts/SLArial");
            #endregion

            #region Info panel
            // Digits are added in order from 0 to 9, so the texture for digit d sits at index d in
            // both nums and level_num. For example, level 7 uses level_num[7].
            for (int i = 0; i < 10; i++)
            {
                InfoPanel.DrawElements.nums.Add(Content.Load<Texture2D>("game/info/num_" + i));
                InfoPanel.DrawElements.level_num.Add(Content.Load<Texture2D>("game/info/level_num_" + i));
            }
            InfoPanel.DrawElements.bonus_power = Content.Load<Texture2D>("game/bonus_power");
            InfoPanel.DrawElements.bonus_bomb = Content.Load<Texture2D>("game/bonus_bomb");
            InfoPanel.DrawElements.bonus_kick = Content.Load<Texture2D>("game/bonus_hit");
            InfoPanel.DrawElements.bonus_control = Content.Load<Texture2D>("game/bonus_control");
            InfoPanel.DrawElements.bonus_shield = Content.Load<Texture2D>("game/bonus_armor");
            InfoPanel.DrawElements.bonus_search = Content.Load<Texture2D>("game/bonus_search");
            InfoPanel.DrawElements.font = Content.Load<SpriteFont>("Fonts/font");
            InfoPanel.DrawElements.dark_plane = Content.Load<Texture2D>("game/info/dark_plane");
            InfoPanel.DrawElements.info_msg = Content.Load<Texture2D>("game/info/info_msg");
            InfoPanel.DrawElements.game_life_x = Content.Load<Texture2D>("game/info/game_life_x");
            InfoPanel.DrawElements.game_score = Content.Load<Texture2D>("game/info/game_score");
            InfoPanel.DrawElements.level = Content.Load<Texture2D>("game/info/level");
            #endregion

            // Scoreloop is initialised before the screens are built and before the first Update,
            // which calls SLFramework.Update every frame.
            SLFramework.Initialize(new ConfigurationBuilder());
            Consts.pm = new PM.PromoManager();

            #region Screens
            comics = new Comics();
            // Screens that take this hold the game through the interfaces Game1 implements, and
            // they call back into it through methods such as NewGame, LoadGame and CloseApp.
            menuMain = new MenuMain(this);
            help = new Help();
            about = new About();
            scores = new Scores();
            controlSwitcher = new ControlSwitcher(this);
            gameOverScreen = new GameOverScreen(this);
            loaderScreen = new LoaderScreen(this);
            bomberGameScreen = new BomberGameScreen(this);

            // Content loading starts only after all nine screens exist, so a screen's LoadContent
            // can rely on the other screen objects being constructed.
            comics.LoadContent();
            // About's back button is the main menu's "Menu_Quit", so the menu loads first.
            menuMain.LoadContent();
            help.LoadContent();
            about.LoadContent();
            scores.LoadContent();
            controlSwitcher.LoadContent();
            gameOverScreen.LoadContent();
            loaderScreen.LoadContent();
            bomberGameScreen.LoadContent();
            #endregion
        }

        protected override void Update(GameTime gameTime)
        {
            // Time and touches are stored in Consts before UpdateScreen, which reads them only
            // from there.
            Consts.GameTime = gameTime;
            MouseTouch.Update();
            Consts.TouchCollection = TouchPanel.GetState();
            UpdateScreen();
            base.Update(gameTime);
        }

        /// <summary>
        /// Runs one frame of the current screen with the time and touches already in Consts.
        /// </summary>
        public void UpdateScreen()
        {
            // ButtonList gets the same touch collection the screens see, so buttons and screens
            // react to the same touches in a frame.
            ButtonList.touchCollection = Consts.TouchCollection;
            SLFramework.Update(Consts.GameTime);
            // Consts.UpdateChangeScreen runs before the switch, and the switch reads GameState
            // after it.
            Consts.UpdateChangeScreen();

            switch (Consts.GameState)
            {
                case GameState.Comics: comics.Update(); break;
                case GameState.Menu_Main: menuMain.Update(); break;
                case GameState.Help: help.Update(); break;
                case GameState.About: about.Update(); break;
                // Share has no screen of its own. It shows the share task once and returns to
                // Menu_Main in the same frame, and Draw renders the main menu while the state is
                // Share.
                case GameState.Share:
                    new ShareLinkTask() { Title = "Bomberman vs. Zombies", LinkUri = new Uri("http://www.gamestudio.example/r.php?s=share&n=28&p=11"), Message = "Bomb the zombies in the maze!" }.Show();
                    Consts.GameState = GameState.Menu_Main;
                    break;
                case GameState.Scores_Loading:
                case GameState.Scores_Profile:
                case GameState.Scores_List:
                case GameState.Scores_Error: scores.Update(); break;
                case GameState.Control_Game:
                case GameState.Control_Pause: controlSwitcher.Update(); break;
                case GameState.Game_Over: gameOverScreen.Update(); break;
                // Every loading and saving state goes to the single loader screen, which
                // LoaderScreen.Open switches between these modes.
                case GameState.Menu_Main_Load:
                case GameState.Game_Load:
                case GameState.Game_Over_Load:
                case GameState.Game_Save:
                case GameState.Game_Save_Confirm: loaderScreen.Update(); break;
                case GameState.Game:
                case GameState.Game_Pause:
                case GameState.Game_Win:
                case GameState.Game_LoadingNextLevel: bomberGameScreen.Update(); break;
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // The four game states skip the Begin below, so the camera view the game screen uses
            // is never inside a plain Begin.
            switch (Consts.GameState)
            {
                case GameState.Game:
                case GameState.Game_Pause:
                case GameState.Game_Win:
                case GameState.Game_LoadingNextLevel:
                    // The game screen opens the sprite batch itself with the camera's view.
                    bomberGameScreen.Draw();
                    break;
                default:
                    Consts.SpriteBatch.Begin();
                    switch (Consts.GameState)
                    {
                        case GameState.Comics: comics.Draw(); break;
                        case GameState.Menu_Main:
                        case GameState.Share: menuMain.Draw(); break;
                        case GameState.Help: help.Draw(); break;
                        case GameState.About: about.Draw(); break;
                        case GameState.Scores_Loading:
                        case GameState.Scores_Profile:
                        case GameState.Scores_List:
                        case GameState.Scores_Error: scores.Draw(); break;
                        case GameState.Control_Game:
                        case GameState.Control_Pause: controlSwitcher.Draw(); break;
                        case GameState.Game_Over: gameOverScreen.Draw(); break;
                        // Any state not listed above falls to the loader screen. This covers the
                        // load and save states and any GameState value added later without a case
                        // here.
                        default: loaderScreen.Draw(); break;
                    }
                    break;
            }

            // The screen fade covers everything.
            Consts.SpriteBatch.Draw(blank, new Rectangle(0, 0, Consts.tw, Consts.th), Color.Black * Consts.ChangeScreenAlpha);
            // End closes whichever Begin ran this frame, the one above or the game screen's own,
            // so both paths must reach this point with the batch open for the fade to draw.
            Consts.SpriteBatch.End();

            base.Draw(gameTime);
        }

        protected override void OnExiting(object sender, EventArgs args)
        {
            // Settings changed during play, such as the sound flag, are written out here when the
            // game exits.
            JSON_Helper.Settings.Save(Consts.Settings);
            base.OnExiting(sender, args);
        }

        #region Interfaces
        public void CloseApp()
        {
            Exit();
        }

        public void ChangeLoaderState(LoaderScreen.State state)
        {
            loaderScreen.Open(state);
        }

        public void LoadStick()
        {
            bomberGameScreen.LoadStick();
        }

        public void NewGame()
        {
            // A new game always starts from level_1.json, with the scores, lives and bonuses
            // stored in that file.
            LoadGame(JSON_Helper.LoadEmptyLevel("Content/levels/level_1.json"));
        }

        public void LoadGame(JSON_Helper.JsonLevelData level)
        {
            bomberGameScreen.CreateLevel(level);
            // The state is switched only after CreateLevel, so the next frame's dispatch reaches
            // bomberGameScreen with the level already built.
            Consts.GameState = GameState.Game;
        }

        public JSON_Helper.JsonLevelData getCurLevel()
        {
            return bomberGameScreen.getCurLevel();
        }

        /// <summary>
        /// Starts the level after curLevel with its scores, lives and bonuses; after the last level
        /// the player goes back to the main menu.
        /// </summary>
        public bool GetNextLevel(JSON_Helper.JsonLevelData curLevel)
        {
            // The next file name is built from the current number. A level_number of 3 loads
            // level_4.json, and a null result is treated as having passed the last level.
            JSON_Helper.JsonLevelData next = JSON_Helper.LoadEmptyLevel("Content/levels/level_" + (curLevel.info.level_number + 1) + ".json");
            if (next == null)
            {
                Consts.GameState = GameState.Menu_Main;
                return false;
            }

            // Only scores, lives, bomb radius, bomb count, speed, push, the bomb button flag and
            // hints carry over. Everything else, maze included, comes from the next level's file.
            next.info.scores = curLevel.info.scores;
            next.game_params.bomber_lives = curLevel.game_params.bomber_lives;
            next.game_params.bomb_blow_radius = curLevel.game_params.bomb_blow_radius;
            next.game_params.bomb_max_count = curLevel.game_params.bomb_max_count;
            next.game_params.bomber_cur_speed = curLevel.game_params.bomber_cur_speed;
            next.game_params.bomb_push = curLevel.game_params.bomb_push;
            next.game_params.bomb_with_button = curLevel.game_params.bomb_with_button;
            next.hints = curLevel.hints;
            LoadGame(next);
            return true;
        }
        #endregion
    }
}
