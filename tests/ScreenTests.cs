/*
 * Exercises the screens and services around play: the main menu, help, the rate prompt, control
 * setup, game over, the scores list and profile served through SLFramework, touch-button hit
 * testing, JSON storage and the sound switcher. Taps go through the shared fixture. The
 * constructor sends Console.Out into output, and platform tasks show up there as text; profile
 * typing feeds the screen through a replaced Console.In. Score lists arrive asynchronously through
 * Scores_LoadSuccess: Loaded stores each answer and bumps loads, and WaitLoad runs frames until
 * that counter passes the value read before the tap. Dispose unhooks the event and restores both
 * console streams.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Threading;
using Bomberman_vs.Zombies;
using Bomberman_vs.Zombies.GameEngine;
using Bomberman_vs.Zombies.Screens;
using ButtonListClass;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input.Touch;
using RateItClass;
using ScoreLoopFramework;
using SoundSwitcherClass;
using Xunit;

namespace BombermanVsZombies.Tests
{
    /// <summary>
    /// Shares the "Game" collection, so it never runs alongside the game tests that use the same
    /// static state.
    /// </summary>
    [Collection("Game")]
    public class ScreenTests : IDisposable
    {
        readonly GameFixture f;
        /// <summary>
        /// The streams in place before the test, put back in Dispose.
        /// </summary>
        readonly TextWriter oldOut = Console.Out;
        readonly TextReader oldIn = Console.In;
        readonly StringWriter output = new StringWriter();
        /// <summary>
        /// The last list the score service sent; they stay null until the first answer arrives.
        /// </summary>
        List<string> ranks, names, results;
        /// <summary>
        /// How many lists have arrived. It is bumped with Interlocked in the handler and read with
        /// Volatile.Read, since answers can come from another thread.
        /// </summary>
        int loads;
        /// <summary>
        /// Static, so each score sent during the run is higher than every earlier one and lands on
        /// rank 1.
        /// </summary>
        static int top = 1000000000;

        public ScreenTests(GameFixture fixture)
        {
            f = fixture;
            Console.SetOut(output);
            // Hooked per test instance and unhooked in Dispose, so handlers from finished tests
            // never pile up on the static event.
            SLFramework.Scores_LoadSuccess += Loaded;
        }

        public void Dispose()
        {
            SLFramework.Scores_LoadSuccess -= Loaded;
            Console.SetOut(oldOut);
            Console.SetIn(oldIn);
        }

        [Fact]
        public void MainMenuButtonsReachTheirScreensAndQuitCloses()
        {
            // A fresh rate prompt plus its nevershow file keeps the prompt from covering the menu
            // taps below.
            FreshRateIt();
            IsolatedStorageFile.GetUserStoreForApplication().CreateDirectory("RateIt");
            IsolatedStorageFile.GetUserStoreForApplication().CreateFile("RateIt\\nevershow.txt").Dispose();
            Menu(); f.TapAndWait(695, 255);
            Assert.Equal(GameState.Help, Consts.GameState);
            Menu(); f.TapAndWait(90, 230);
            Assert.Equal(GameState.About, Consts.GameState);
            // Back to the menu, and a tap while it still fades in opens its screen.
            f.Tap(170, 50);
            for (int i = 0; i < 100 && Consts.GameState != GameState.Menu_Main; i++)
                f.Frame();
            f.Frame(); f.TapAndWait(695, 255);
            Assert.Equal(GameState.Help, Consts.GameState);
            // The share button writes its task to the console and leaves the menu current.
            Menu(); f.TapAndWait(90, 165);
            Assert.Equal(GameState.Menu_Main, Consts.GameState);
            Assert.Contains("ShareLinkTask", Output());
            Menu(); int n = loads; f.TapAndWait(695, 165);
            Assert.Equal(GameState.Scores_Loading, Consts.GameState);
            WaitLoad(n);
            // The loader is left in Save on purpose; the load button must switch it to Load.
            Menu(); f.Game.loaderScreen.state = LoaderScreen.State.Save; f.TapAndWait(695, 50);
            Assert.Equal(GameState.Menu_Main_Load, Consts.GameState);
            Assert.Equal(LoaderScreen.State.Load, f.Game.loaderScreen.state);

            // The game's private exit flag is read by reflection, then reset so later tests keep a
            // running game.
            FieldInfo shouldExit = typeof(Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance);
            Menu(); f.TapAndWait(170, 50);
            Assert.True((bool)shouldExit.GetValue(f.Game));
            shouldExit.SetValue(f.Game, false);

            SoundSwitcher.ChangeSwitcher(true, false);
            Consts.Settings.sound_switcher = true;
            // On the main menu each tap on the sound button flips the switcher and the saved
            // setting together.
            Menu(); f.Tap(680, 360);
            Assert.False(SoundSwitcher.Switcher);
            Assert.False(Consts.Settings.sound_switcher);
            f.Tap(680, 360);
            Assert.True(SoundSwitcher.Switcher);
            Assert.True(Consts.Settings.sound_switcher);
        }

        [Fact]
        public void HelpArrowTurnsOnePageAndBackReturnsToMenu()
        {
            Consts.GameState = GameState.Help;
            f.Game.help.page_number = 0;
            // The arrow moves page_number from 0 to -1, and a second tap brings it back to 0.
            f.Tap(740, 60);
            Assert.Equal(-1, f.Game.help.page_number);
            f.Tap(740, 60);
            Assert.Equal(0, f.Game.help.page_number);
            f.TapAndWait(60, 50);
            Assert.Equal(GameState.Menu_Main, Consts.GameState);
        }

        [Fact]
        public void RateItShowsAtTheLaunchCountAndSkipNeverRateCloseIt()
        {
            FreshRateIt();
            // Right after a fresh start the first load tap passes through; the second shows the
            // prompt and holds the fade at 0.
            Menu(); f.TapAndWait(695, 50);
            Assert.Equal(GameState.Menu_Main_Load, Consts.GameState);
            Assert.False(Consts.rateIt.showRateIt);
            Menu(); f.Tap(695, 50);
            Assert.True(Consts.rateIt.showRateIt);
            Assert.Equal(0, Consts.ChangeScreenAlpha);
            // Skip closes the prompt, goes on to the loader and writes no nevershow file, so the
            // prompt comes back two taps later.
            f.TapAndWait(330, 315);
            Assert.False(Consts.rateIt.showRateIt);
            Assert.Equal(GameState.Menu_Main_Load, Consts.GameState);
            Assert.False(Stored("RateIt\\nevershow.txt"));

            Menu(); f.TapAndWait(695, 50);
            Assert.False(Consts.rateIt.showRateIt);
            Assert.Equal(GameState.Menu_Main_Load, Consts.GameState);
            Menu(); f.Tap(695, 50);
            Assert.True(Consts.rateIt.showRateIt);
            // Rate writes the review task and the nevershow file.
            f.TapAndWait(490, 312);
            Assert.False(Consts.rateIt.showRateIt);
            Assert.Equal(GameState.Menu_Main_Load, Consts.GameState);
            Assert.Contains("MarketplaceReviewTask", Output());
            Assert.True(Stored("RateIt\\nevershow.txt"));

            FreshRateIt();
            Menu(); f.TapAndWait(695, 50);
            Menu(); f.Tap(695, 50);
            Assert.True(Consts.rateIt.showRateIt);
            // Never writes the nevershow file, so the load tap after it shows no prompt.
            f.TapAndWait(405, 372);
            Assert.False(Consts.rateIt.showRateIt);
            Assert.Equal(GameState.Menu_Main_Load, Consts.GameState);
            Assert.True(Stored("RateIt\\nevershow.txt"));
            Menu(); f.TapAndWait(695, 50);
            Assert.False(Consts.rateIt.showRateIt);
            Assert.Equal(GameState.Menu_Main_Load, Consts.GameState);

            // Given a marketplace id, rate opens the detail task for that id instead.
            FreshRateIt("12345");
            Menu(); f.TapAndWait(695, 50);
            Menu(); f.Tap(695, 50);
            f.TapAndWait(490, 312);
            Assert.Equal(GameState.Menu_Main_Load, Consts.GameState);
            Assert.Contains("MarketplaceDetailTask: 12345", Output());
        }

        [Fact]
        public void ControlZonesStoreTheStickAndAcceptReturnsToTheGame()
        {
            f.Game.NewGame();
            // With no stick chosen, accept at 710,425 does nothing.
            Consts.Settings.control_type = JSON_Helper.StickType.None;
            Consts.Settings.control_righttoLeft = false;
            Consts.GameState = GameState.Control_Game;
            f.Tap(710, 425);
            Assert.Equal(GameState.Control_Game, Consts.GameState);
            // Each zone sets its stick type in memory and in the stored settings file.
            foreach (var (x, y, type) in new[] { (500f, 100f, JSON_Helper.StickType.Slide), (500f, 300f, JSON_Helper.StickType.Small), (200f, 400f, JSON_Helper.StickType.Large) })
            {
                f.Tap(x, y);
                Assert.Equal(type, Consts.Settings.control_type);
                Assert.Equal(type, JSON_Helper.Settings.LoadSettings().control_type);
            }
            f.Tap(100, 100);
            Assert.True(Consts.Settings.control_righttoLeft);
            Assert.True(JSON_Helper.Settings.LoadSettings().control_righttoLeft);
            // Accept returns to the screen control setup came from: the game, or the pause menu
            // after Control_Pause.
            f.Tap(710, 425);
            Assert.Equal(GameState.Game, Consts.GameState);
            Consts.GameState = GameState.Control_Pause;
            f.Tap(710, 425);
            Assert.Equal(GameState.Game_Pause, Consts.GameState);
        }

        [Fact]
        public void GameOverButtonsStartLoadOrLeave()
        {
            // Starts from level 2 with a score, so a new game must go back to level 1 and zero.
            f.Game.LoadGame(JSON_Helper.LoadEmptyLevel("Content/levels/level_2.json"));
            BomberGameScreen.GamePredefinitions.Scores = 500;
            Consts.GameState = GameState.Game_Over;
            f.TapAndWait(630, 215);
            Assert.Equal(GameState.Game, Consts.GameState);
            Assert.Equal(1, BomberGameScreen.GamePredefinitions.LevelNumber);
            Assert.Equal(0, BomberGameScreen.GamePredefinitions.Scores);
            Consts.GameState = GameState.Game_Over;
            // Left in Save on purpose; the load button must switch the loader to Load.
            f.Game.loaderScreen.state = LoaderScreen.State.Save;
            f.TapAndWait(630, 315);
            Assert.Equal(GameState.Game_Over_Load, Consts.GameState);
            Assert.Equal(LoaderScreen.State.Load, f.Game.loaderScreen.state);
            Consts.GameState = GameState.Game_Over;
            f.TapAndWait(630, 415);
            Assert.Equal(GameState.Menu_Main, Consts.GameState);
        }

        [Fact]
        public void SubmittedScoresAreListedWithRanksAndPaged()
        {
            for (int i = 0; i < 10; i++)
                SLFramework.SendScore(++top, 0, 0);
            OpenList();
            // A page holds nine rows, so the tenth score goes to the next page.
            Assert.Equal(9, ranks.Count);
            // The best row is this run's top score under the player's login, cut as the list shows
            // it.
            Assert.Equal(new[] { "1", top.ToString(), Shown(SLFramework.slClient.Session.User.Login) }, new[] { ranks[0], results[0], names[0] });
            Assert.Equal("9", ranks[8]);
            // The up arrow on the first page starts no load and keeps the list.
            f.Tap(763, 130);
            Assert.Equal(GameState.Scores_List, Consts.GameState);

            int n = loads; f.Tap(763, 350);
            Assert.Equal(GameState.Scores_Loading, Consts.GameState);
            WaitLoad(n);
            // The second page starts at rank 10 with the tenth-highest score, top minus 9.
            Assert.Equal(new[] { "10", (top - 9).ToString() }, new[] { ranks[0], results[0] });
            n = loads; f.Tap(763, 130); WaitLoad(n);
            Assert.Equal("1", ranks[0]);
            n = loads; f.Tap(763, 350); WaitLoad(n);
            // After moving back to page two, this control returns the list to rank 1.
            n = loads; f.Tap(762, 273); WaitLoad(n);
            Assert.Equal(new[] { "1", top.ToString() }, new[] { ranks[0], results[0] });
        }

        [Fact]
        public void ProfileSavesTypedNameAndEmailButRefusesAnEmptyEmail()
        {
            OpenList();
            // The profile button on the scores list.
            f.TapAndWait(710, 40);
            Assert.Equal(GameState.Scores_Profile, Consts.GameState);
            // An empty email makes save refuse and show its message.
            Type(400, 290, "");
            f.Tap(535, 403);
            Assert.Equal(GameState.Scores_Profile, Consts.GameState);
            Assert.Contains("Please enter your email first", Output());

            Type(400, 180, "Tester");
            Type(400, 290, "tester@example.com");
            // With both fields filled, save stores them in the session and reloads the list.
            int n = loads; f.Tap(535, 403);
            Assert.Equal(GameState.Scores_Loading, Consts.GameState);
            WaitLoad(n);
            Assert.Equal("Tester", SLFramework.slClient.Session.User.Login);
            Assert.Equal("tester@example.com", SLFramework.slClient.Session.User.Email);
        }

        [Fact]
        public void FailedScoreIsResentAfterAMinuteAndCleared()
        {
            // An earlier test's answer could clear scores_failed before this test can observe it.
            Thread.Sleep(400); // answers to earlier submits also clear scores_failed
            Menu();
            // The failed score is set to a new top value so the list can show it first.
            Consts.Settings.scores_failed = ++top;
            // 121 frames of 500 ms cover just over a minute.
            for (int i = 0; i < 121; i++)
                f.Frame(500);
            WaitFor(() => Consts.Settings.scores_failed == -1);
            int n = loads;
            // Nine rows from offset 0: the resent score should head the list.
            SLFramework.PrepareScores(9, 0);
            WaitLoad(n);
            Assert.Equal(top.ToString(), results[0]);
        }

        [Fact]
        public void ButtonHitAreaHasStrictEdgesWidenedByExtras()
        {
            // The button at 100,50 with extras 10, 10, 5 and 5; the cases below probe each edge
            // half a pixel inside and exactly on it.
            ButtonList.Add("main/main_play_0", "main/main_play_1", "Test_Extras", new Vector2(100, 50), 10, 10, 5, 5);
            // Hits fall strictly between 90 and 300 across and 45 and 140 down; 90 is the position
            // minus 10 and 45 the position minus 5, and points on an edge miss.
            foreach (var (x, y, hit) in new[] { (90.5f, 100f, true), (90f, 100f, false), (299.5f, 100f, true), (300f, 100f, false), (200f, 45.5f, true), (200f, 45f, false), (200f, 139.5f, true), (200f, 140f, false) })
            {
                TouchAt(3, TouchLocationState.Released, x, y);
                Assert.Equal(hit, ButtonList.ReleasedButton("Test_Extras"));
            }
            // Two released touches at once: 4 outside, 5 inside. Without the flag the inside one
            // counts; with it the same collection gives false.
            ButtonList.touchCollection = new TouchCollection(new[] { new TouchLocation(4, TouchLocationState.Released, new Vector2(500, 400)), new TouchLocation(5, TouchLocationState.Released, new Vector2(200, 100)) });
            Assert.True(ButtonList.ReleasedButton("Test_Extras"));
            Assert.False(ButtonList.ReleasedButton("Test_Extras", true));
        }

        [Fact]
        public void ButtonFiresOnReleaseInsideOrForTheTouchItSawMoving()
        {
            ButtonList.Add("main/main_play_0", "main/main_play_1", "Test_Move", new Vector2(100, 50));
            // A press inside counts as no move.
            TouchAt(42, TouchLocationState.Pressed, 150, 100);
            Assert.False(ButtonList.MovedButton("Test_Move"));
            TouchAt(42, TouchLocationState.Moved, 500, 400);
            Assert.False(ButtonList.MovedButton("Test_Move"));
            // A release by another touch outside the button does not fire it.
            TouchAt(43, TouchLocationState.Released, 500, 400);
            Assert.False(ButtonList.ReleasedButton("Test_Move"));
            // Touch 42 moving inside is reported as a move, not yet a release.
            TouchAt(42, TouchLocationState.Moved, 150, 100);
            Assert.False(ButtonList.ReleasedButton("Test_Move"));
            Assert.True(ButtonList.MovedButton("Test_Move"));
            TouchAt(43, TouchLocationState.Released, 500, 400);
            Assert.False(ButtonList.ReleasedButton("Test_Move"));
            // Touch 42 fires on release even outside, since the button saw it moving over it;
            // touch 43 earlier did not.
            TouchAt(42, TouchLocationState.Released, 500, 400);
            Assert.True(ButtonList.ReleasedButton("Test_Move"));
            Assert.True(ButtonList.ReleasedButton("Test_Move", true));
            // A fresh touch released inside fires with the flag set as well.
            TouchAt(44, TouchLocationState.Released, 150, 100);
            Assert.True(ButtonList.ReleasedButton("Test_Move", true));
        }

        [Fact]
        public void JsonRoundTripsThroughStorageAndMissingFilesGiveNull()
        {
            JSON_Helper.Settings.Save(new JSON_Helper.SettingsClass { sound_switcher = false, control_type = JSON_Helper.StickType.Slide, control_righttoLeft = true, scores_failed = 77 });
            JSON_Helper.SettingsClass settings = JSON_Helper.Settings.LoadSettings();
            Assert.Equal((false, JSON_Helper.StickType.Slide, true, 77), (settings.sound_switcher, settings.control_type, settings.control_righttoLeft, settings.scores_failed));

            // A shipped level is saved and reloaded under a new name; counts, a box type, a
            // monster heading, the bomber and the speed must all survive.
            JSON_Helper.JsonLevelData level = JSON_Helper.LoadEmptyLevel("Content/levels/level_2.json");
            level.info.scores = 4321;
            level.info.date = "01.02.2030 10:20";
            JSON_Helper.Save(level, "test_level");
            JSON_Helper.JsonLevelData back = JSON_Helper.Load("test_level");
            Assert.Equal((2, 4321, "01.02.2030 10:20"), (back.info.level_number, back.info.scores, back.info.date));
            Assert.Equal((level.stone.Count, level.box.Count, level.monster.Count, level.box[0].type, level.monster[0].dir), (back.stone.Count, back.box.Count, back.monster.Count, back.box[0].type, back.monster[0].dir));
            Assert.Equal((level.bomber.x, level.bomber.y, level.game_params.bomber_cur_speed), (back.bomber.x, back.bomber.y, back.game_params.bomber_cur_speed));

            // After the files are deleted, both loads give null, as does a content level that does
            // not exist.
            GameFixture.DeleteStored("settings");
            GameFixture.DeleteStored("test_level");
            Assert.Null(JSON_Helper.Settings.LoadSettings());
            Assert.Null(JSON_Helper.Load("test_level"));
            Assert.Null(JSON_Helper.LoadEmptyLevel("Content/levels/level_99.json"));
        }

        [Fact]
        public void SoundSwitcherPausesResumesAndStaysSilentWhileOff()
        {
            // Back_1's loop flag is kept so the test can put it back at the end.
            bool looped = SoundSwitcher.ViewLoopedState("Back_1");
            SoundSwitcher.ChangeSwitcher(true, false);
            SoundSwitcher.ChangeLoopedState("Back_1", true);
            SoundSwitcher.playSound("Back_1", true);
            Assert.Equal(SoundState.Playing, Sound("Back_1"));
            // Turning the switcher off with the second argument true pauses the playing loop, and
            // turning it on resumes it.
            SoundSwitcher.ChangeSwitcher(false, true);
            Assert.Equal(SoundState.Paused, Sound("Back_1"));
            SoundSwitcher.ChangeSwitcher(true, true);
            Assert.Equal(SoundState.Playing, Sound("Back_1"));

            // With the second argument false the loop keeps playing; the next playSound call stops
            // it.
            SoundSwitcher.ChangeSwitcher(false, false);
            Assert.Equal(SoundState.Playing, Sound("Back_1"));
            SoundSwitcher.playSound("Back_1", true);
            Assert.Equal(SoundState.Stopped, Sound("Back_1"));
            // While the switcher is off an effect adds no playing instance; once it is on, it adds
            // one.
            int effects = EffectsPlaying();
            SoundSwitcher.playEffect("Click");
            Assert.Equal(effects, EffectsPlaying());
            SoundSwitcher.ChangeSwitcher(true, false);
            SoundSwitcher.playEffect("Click");
            Assert.Equal(effects + 1, EffectsPlaying());

            SoundSwitcher.ChangeLoopedState("Back_1", looped);
            // A name already in the list makes AddSound throw.
            Assert.Throws<Exception>(() => SoundSwitcher.AddSound("Click", "Sounds/Click", false));

            // A sound deleted while it loops, by name or with all the others, stops.
            SoundSwitcher.ChangeLoopedState("Back_2", true);
            SoundSwitcher.playSound("Back_2", true);
            SoundEffectInstance playing = Instance("Back_2");
            SoundSwitcher.DeleteSound("Back_2");
            Assert.Equal(SoundState.Stopped, playing.State);
            SoundSwitcher.AddSound("Back_2", "Sounds/Back_2", true);
            SoundSwitcher.playSound("Back_2", true);
            playing = Instance("Back_2");
            // The names are read before DeleteAllSound clears the list, so every sound can be
            // added back afterward.
            List<string> names = ((IEnumerable)typeof(SoundSwitcher).GetField("SoundList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
                .Cast<object>().Select(s => (string)s.GetType().GetField("name").GetValue(s)).ToList();
            SoundSwitcher.DeleteAllSound();
            Assert.Equal(SoundState.Stopped, playing.State);
            foreach (string name in names)
                SoundSwitcher.AddSound(name, "Sounds/" + name, false);
        }

        [Fact]
        public void ScoreloopWrapperRejectsBadArguments()
        {
            int n = loads;
            // A valid request for nine rows from offset 0 loads the list.
            SLFramework.PrepareScores(9, 0);
            WaitLoad(n);
            // A zero row count or a negative offset is refused.
            Assert.Throws<SLFramework.SLFrameworkException>(() => SLFramework.PrepareScores(0, 0));
            Assert.Throws<SLFramework.SLFrameworkException>(() => SLFramework.PrepareScores(9, -1));
            var client = SLFramework.slClient;
            // Initialize with null throws and leaves the current client in place.
            Assert.Throws<Exception>(() => SLFramework.Initialize(null));
            Assert.Same(client, SLFramework.slClient);
        }

        void Loaded(List<string> r, List<string> n, List<string> s)
        {
            ranks = r; names = n; results = s;
            Interlocked.Increment(ref loads);
        }

        string Output()
        {
            // Console.SetOut installs a synchronized writer whose writes lock it, so locking
            // Console.Out keeps a write from another thread from racing this read.
            lock (Console.Out) return output.ToString();
        }

        void WaitFor(Func<bool> done)
        {
            // Runs a frame every 5 ms for up to 5 seconds, then asserts so a timeout fails with a
            // message.
            Stopwatch clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 5000)
            {
                f.Frame();
                Thread.Sleep(5);
            }
            Assert.True(done(), "timed out");
        }

        void WaitLoad(int before)
        {
            // A new list must have arrived and be on screen.
            WaitFor(() => Volatile.Read(ref loads) > before);
            Assert.Equal(GameState.Scores_List, Consts.GameState);
        }

        void Type(float x, float y, string line)
        {
            // Queues the line, newline included, for the field's console read, then presses the
            // field.
            StringReader input = new StringReader(line + "\n");
            Console.SetIn(input);
            f.Frame(16, new TouchLocation(7, TouchLocationState.Pressed, new Vector2(x, y)));
            // Peek turns negative once the whole line is consumed; the 100 ms that follow let the
            // screen apply it before the next tap.
            WaitFor(() => input.Peek() < 0);
            Thread.Sleep(100);
        }

        /// <summary>
        /// Sets the state directly, with no fade to wait through.
        /// </summary>
        void Menu() { Consts.GameState = GameState.Menu_Main; }

        void OpenList()
        {
            Menu();
            int n = loads;
            f.TapAndWait(695, 165);
            WaitLoad(n);
        }

        /// <summary>
        /// Cuts the login to symbol_limit characters, as the list shows it.
        /// </summary>
        static string Shown(string login) { return login.Length > SLFramework.symbol_limit ? login.Substring(0, SLFramework.symbol_limit) : login; }

        static bool Stored(string file) { return IsolatedStorageFile.GetUserStoreForApplication().FileExists(file); }

        void FreshRateIt(string marketplaceId = null)
        {
            // Deleting both counter files and building a new RateIt makes the prompt count from
            // the start.
            GameFixture.DeleteStored("RateIt\\currentshows.txt");
            GameFixture.DeleteStored("RateIt\\nevershow.txt");
            Consts.rateIt = marketplaceId == null ? new RateIt(f.Game.menuMain) : new RateIt(marketplaceId);
            Consts.rateIt.LoadContent();
        }

        static void TouchAt(int id, TouchLocationState state, float x, float y)
        {
            // Replaces ButtonList's touches directly, so the button checks run without a game
            // frame.
            ButtonList.touchCollection = new TouchCollection(new[] { new TouchLocation(id, state, new Vector2(x, y)) });
        }

        static SoundState Sound(string name)
        {
            return Instance(name).State;
        }

        static SoundEffectInstance Instance(string name)
        {
            // Searches the private SoundList by reflection for the entry with this name; an
            // unknown name throws ArgumentException.
            foreach (object s in (IEnumerable)typeof(SoundSwitcher).GetField("SoundList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))
                if ((string)s.GetType().GetField("name").GetValue(s) == name)
                    return (SoundEffectInstance)s.GetType().GetField("instance").GetValue(s);
            throw new ArgumentException(name);
        }

        static int EffectsPlaying()
        {
            // Counts the instances MonoGame's internal pool lists as playing, read by reflection,
            // to see whether an effect started.
            Type pool = typeof(SoundEffect).Assembly.GetType("Microsoft.Xna.Framework.Audio.SoundEffectInstancePool");
            return ((ICollection)pool.GetField("_playingInstances", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Count;
        }
    }
}
