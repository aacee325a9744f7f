/*
 * Drives the whole game through the shared fixture's frames and taps to check play end to end:
 * blasts, deaths and shields, bonuses, the hatch, the pause and loader menus, save slots, level
 * progression and monster moves. Each test builds a small level with Level, starts it with Start,
 * then moves time on with fixture frames or Walk. It reads the results back from the grid, the
 * static GamePredefinitions counters and getCurLevel. All of that state is static and shared
 * across the "Game" collection, so every test first loads a fresh level or resets the game state
 * it relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bomberman_vs.Zombies;
using Bomberman_vs.Zombies.GameEngine;
using Bomberman_vs.Zombies.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using SoundSwitcherClass;
using Xunit;
using static Bomberman_vs.Zombies.GameEngine.BomberGameScreen;
using GP = Bomberman_vs.Zombies.GameEngine.BomberGameScreen.GamePredefinitions;

namespace BombermanVsZombies.Tests
{
    /// <summary>
    /// Puts these tests in the "Game" collection, so xUnit never runs them alongside the screen
    /// tests; both change the same static game state through one fixture.
    /// </summary>
    [Collection("Game")]
    public class GameTests
    {
        readonly GameFixture f;
        public GameTests(GameFixture fixture) { f = fixture; }

        /// <summary>
        /// The fixture's single game screen, the one PlantTheBomb is called on.
        /// </summary>
        BomberGameScreen Screen => f.Game.bomberGameScreen;

        /// <summary>
        /// A 12x10 level in level coordinates: entries "x,y" or "x,y,type" (monsters "x,y,type,dir"),
        /// separated by spaces.
        /// </summary>
        static JSON_Helper.JsonLevelData Level(string bomber, string stones = "", string boxes = "", string monsters = "",
            string items = "", int lives = 3, int radius = 1, int bombs = 1, int number = 1)
        {
            // Splits on spaces and drops empty entries, so an empty argument gives an empty list;
            // each entry is then split on commas into its fields, and a missing field throws when
            // indexed.
            List<string[]> Parse(string s) => s.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split(',')).ToList();
            int[] b = bomber.Split(',').Select(int.Parse).ToArray();
            // Every level is 12 by 10, with the bomber's speed fixed at 2.5, the date empty and
            // the score 0; only the counts given as arguments vary.
            return new JSON_Helper.JsonLevelData
            {
                options = new JSON_Helper.options { size_x = 12, size_y = 10 },
                bomber = new JSON_Helper.bomber { x = b[0], y = b[1] },
                stone = Parse(stones).Select(p => new JSON_Helper.stone { x = int.Parse(p[0]), y = int.Parse(p[1]) }).ToList(),
                box = Parse(boxes).Select(p => new JSON_Helper.box { x = int.Parse(p[0]), y = int.Parse(p[1]), type = p[2] }).ToList(),
                monster = Parse(monsters).Select(p => new JSON_Helper.monster { x = int.Parse(p[0]), y = int.Parse(p[1]), type = p[2], dir = p[3] }).ToList(),
                gameItem = Parse(items).Select(p => new JSON_Helper.gameItem { x = int.Parse(p[0]), y = int.Parse(p[1]), type = p[2] }).ToList(),
                info = new JSON_Helper.info { level_number = number, date = "", scores = 0 },
                game_params = new JSON_Helper.game_params
                {
                    bomber_lives = lives, bomber_cur_speed = 2.5f, bomber_objectState = "Live",
                    bomb_blow_radius = radius, bomb_max_count = bombs
                },
                hints = new List<string>()
            };
        }

        void Start(JSON_Helper.JsonLevelData level)
        {
            // Pins a small left-hand stick before loading, so the stick and bomb-button points
            // used below land on the controls.
            Consts.Settings.control_type = JSON_Helper.StickType.Small;
            Consts.Settings.control_righttoLeft = false;
            f.Game.LoadGame(level);
        }

        /// <summary>
        /// Takes zero-based grid indices, one less than level coordinates: a bomber given as "3,1"
        /// stands on Cell(2,0). Indices outside 0..11 by 0..9 give Error.
        /// </summary>
        static Grid.CellType Cell(int i, int j) => Grid.GetElementByIndex(i, j).CellType;

        /// <summary>
        /// Sorts the keys, so the order of the level's lists never affects a comparison; for
        /// example the bomb and the exit always read "2,0,bomb 5,1,exit".
        /// </summary>
        static string Join<T>(IEnumerable<T> items, Func<T, string> key) => string.Join(" ", items.Select(key).OrderBy(s => s));

        /// <summary>
        /// The level's items as they stand now; in the asserts a bomb shows up here beside pickups
        /// and the exit.
        /// </summary>
        string Items() => Join(f.Game.getCurLevel().gameItem, x => $"{x.x},{x.y},{x.type}");

        /// <summary>
        /// The level as getCurLevel lists it, without the save date and the monsters' headings.
        /// </summary>
        static string Snap(JSON_Helper.JsonLevelData l)
        {
            // Anything that must survive a save and load goes into this one string, so two
            // snapshots compare with a single Equal.
            JSON_Helper.game_params p = l.game_params;
            return $"{l.info.level_number} {l.info.scores} {p.bomber_lives} {p.bomb_blow_radius} {p.bomb_max_count} {p.bomber_cur_speed} "
                + $"{p.bomb_push} {p.bomb_with_button} {p.hatch_opened} {p.bomber_objectState} {l.bomber.x},{l.bomber.y} | "
                + Join(l.box, x => $"{x.x},{x.y},{x.type}") + " | " + Join(l.monster, x => $"{x.x},{x.y},{x.type}") + " | "
                + Join(l.gameItem, x => $"{x.x},{x.y},{x.type}");
        }

        /// <summary>
        /// Walks the bomber cell by cell as the stick does; returns the frames it took.
        /// </summary>
        int Walk(Direction direction, int cells)
        {
            // n counts frames over all cells and is never reset, so the cap of 300 bounds the
            // whole walk: a blocked step or a win or death that stops play cannot hang the test.
            int n = 0;
            for (int c = 0; c < cells; c++)
            {
                // Starts one cell of movement, then frames run until the bomber reports Stop.
                BomberSprite.StartMove(direction);
                do { f.Frame(); n++; }
                while (BomberSprite.direction != Direction.Stop && Consts.GameState == GameState.Game && n < 300);
            }
            return n;
        }

        /// <summary>
        /// A tap on the bomb button with a finger of its own, so its touch id is not the one later taps reuse.
        /// </summary>
        void TapBombButton()
        {
            // The screen point of the bomb button under the small left-hand stick set in Start.
            Vector2 p = new Vector2(740, 415);
            // Press, move and release over three 16 ms frames, so the button sees a full touch
            // with id 99.
            f.Frame(16, new TouchLocation(99, TouchLocationState.Pressed, p));
            f.Frame(16, new TouchLocation(99, TouchLocationState.Moved, p));
            f.Frame(16, new TouchLocation(99, TouchLocationState.Released, p));
        }

        [Fact]
        public void BombExplodesAfterItsFuseBreaksBoxKillsZombieThenBonusAndOpenExitWin()
        {
            // Bomber at 3,1; stones at 1,2 and 2,2; a box holding bonus_power at 4,1; a violet
            // zombie at 1,1 heading right; the exit at 5,1; blast radius 2.
            Start(Level("3,1", stones: "1,2 2,2", boxes: "4,1,bonus_power", monsters: "1,1,violet,right", items: "5,1,exit", radius: 2));
            TapBombButton();
            // The bomb lands on the bomber's own cell, grid (2,0).
            Assert.Equal(Grid.CellType.Bomb, Cell(2, 0));
            // Walking up three cells takes the bomber out of the radius-2 arm. Subtracting the
            // frames the walk took keeps the total at 149 frames since the tap, just short of the
            // fuse.
            f.Frames(149 - Walk(Direction.Up, 3)); // 2400 ms after planting
            Assert.Equal("2,0,bomb 5,1,exit", Items());
            // Ten frames later the fuse has run out, so the bomb is no longer listed and its cell
            // and the live-bomb count are cleared.
            f.Frames(10);
            Assert.Equal("5,1,exit", Items());
            Assert.Equal((Grid.CellType.None, 0), (Cell(2, 0), GP.Bomb_Cur_Count));

            // Gives the box and the zombie time to finish dying before the level lists are read.
            f.Frames(90);
            JSON_Helper.JsonLevelData level = f.Game.getCurLevel();
            Assert.Empty(level.box);
            Assert.Empty(level.monster);
            // The broken box at 4,1 leaves its bonus_power item on its cell.
            Assert.Equal("4,1,bonus_power 5,1,exit", Items());
            Assert.Equal(ScoresChanges.Box + ScoresChanges.Zombie_Violet, GP.Scores);
            Assert.Equal(0, GP.Monsters_Count);
            // With no monsters left the hatch is open.
            Assert.True(GP.Hatch_Opened);

            // Back down to the start cell, then one step right onto the bonus, which raises the
            // radius from 2 to 3 and adds the bonus score.
            Walk(Direction.Down, 3);
            Walk(Direction.Right, 1);
            Assert.Equal(3, GP.Bomb_Blow_Radius);
            Assert.Equal(ScoresChanges.Box + ScoresChanges.Zombie_Violet + ScoresChanges.Bonus, GP.Scores);
            // Stepping onto the open exit wins the level.
            Walk(Direction.Right, 1);
            Assert.Equal(GameState.Game_Win, Consts.GameState);
        }

        [Fact]
        public void BlastKillsBomberWhoComesBackShieldedAndTheLastLifeEndsTheGame()
        {
            // Two lives, radius 2, two bombs and kick turned on, so the reset after a death can be
            // seen.
            Start(Level("1,1", lives: 2, radius: 2, bombs: 2));
            GP.Bomb_Push = true;
            // A bomb on the bomber's own cell, with 165 frames to pass its fuse.
            Screen.PlantTheBomb(BomberSprite.GridPosition);
            f.Frames(165);
            Assert.Equal(ObjectState.Death, BomberSprite.objectState);
            // A life is left, so play goes on; the powers drop back to radius 1, one bomb and no
            // kick.
            Assert.Equal(GameState.Game, Consts.GameState);
            Assert.Equal((1, 1, false), (GP.Bomb_Blow_Radius, GP.Bomb_Max_Count, GP.Bomb_Push));
            // Planting while dead is refused, so the count stays 0.
            Screen.PlantTheBomb(BomberSprite.GridPosition);
            Assert.Equal(0, GP.Bomb_Cur_Count);

            // After the death the bomber comes back shielded, with one life left.
            f.Frames(70);
            Assert.Equal(ObjectState.GodMode, BomberSprite.objectState);
            Assert.Equal(1, GP.BomberLives);
            // A blast on the shielded bomber leaves it in GodMode.
            Screen.PlantTheBomb(BomberSprite.GridPosition);
            f.Frames(165);
            Assert.Equal(ObjectState.GodMode, BomberSprite.objectState);

            f.Frames(40, 150); // past the 8 s shield
            Assert.Equal(ObjectState.Live, BomberSprite.objectState);
            // Once the shield has run out, the blast on the last life ends the game.
            Screen.PlantTheBomb(BomberSprite.GridPosition);
            f.Frames(165);
            Assert.Equal(GameState.Game_Over, Consts.GameState);
        }

        [Fact]
        public void PauseMenuFreezesTheGameResumesTogglesSoundAndOpensControlAndMainMenu()
        {
            Start(Level("1,1"));
            // Sound starts on, so the toggle below can be seen flipping both the switcher and the
            // stored setting.
            SoundSwitcher.ChangeSwitcher(true, false);
            Consts.Settings.sound_switcher = true;
            Screen.PlantTheBomb(new Vector2(5, 5));
            // The pause button.
            f.Tap(757, 42);
            Assert.Equal(GameState.Game_Pause, Consts.GameState);
            // 200 paused frames are longer than the fuse, yet the bomb stays, so pause stops its
            // timer.
            f.Frames(200);
            Assert.Equal(Grid.CellType.Bomb, Cell(5, 5));
            f.Tap(640, 52);
            Assert.Equal(GameState.Game, Consts.GameState);
            // Once play resumes, 160 frames finish the fuse.
            f.Frames(160);
            Assert.Equal(Grid.CellType.None, Cell(5, 5));

            f.Tap(757, 42);
            // Each tap on this pause-menu point flips the switcher and the saved setting together.
            f.Tap(640, 332);
            Assert.False(SoundSwitcher.Switcher);
            Assert.False(Consts.Settings.sound_switcher);
            f.Tap(640, 332);
            Assert.True(SoundSwitcher.Switcher);
            Assert.True(Consts.Settings.sound_switcher);

            // Opens the control screen from pause; the state is set straight back to Game_Pause so
            // the main-menu button can be tapped next.
            f.TapAndWait(640, 262);
            Assert.Equal(GameState.Control_Pause, Consts.GameState);
            Consts.GameState = GameState.Game_Pause;
            f.TapAndWait(640, 402);
            Assert.Equal(GameState.Menu_Main, Consts.GameState);
        }

        [Fact]
        public void GameSavedInASlotLoadsFromTheMainMenuWithItsLevelScoreLivesAndPositions()
        {
            // Uses the far corner cells 11,10, 12,9 and 12,10 and a non-default value for every
            // saved field, so a wrong or missing field changes the snapshot.
            Start(Level("1,1", stones: "11,10 12,9", boxes: "3,1,bonus_bomb 1,3,empty", monsters: "12,10,violet,left 5,9,green,down",
                items: "5,5,bonus_life 6,6,bonus_kick 7,7,exit", lives: 4, radius: 3, bombs: 2, number: 2));
            GP.Scores = 1234;
            GP.BomberSpeedCurrent = 3f;
            GP.Bomb_Push = true;
            // A live bomb on the bomber's cell must be saved too.
            Screen.PlantTheBomb(BomberSprite.GridPosition);
            // Empties slot 0 so the save writes a new file instead of meeting an occupied slot.
            GameFixture.DeleteStored(LoaderScreen.SlotFile(0));

            f.Tap(757, 42);
            f.TapAndWait(640, 122);
            Assert.Equal(GameState.Game_Save, Consts.GameState);
            Assert.Equal(LoaderScreen.State.Save, f.Game.loaderScreen.state);
            // Snapshot of the level as it is being saved, to compare after loading.
            string saved = Snap(f.Game.getCurLevel());
            // Slot 0, then the confirm button; the save returns to the pause menu.
            f.Tap(400, 170);
            Assert.Equal(GameState.Game_Save_Confirm, Consts.GameState);
            f.Tap(400, 240);
            Assert.Equal(GameState.Game_Pause, Consts.GameState);
            Assert.Equal(1234, JSON_Helper.Load(LoaderScreen.SlotFile(0)).info.scores);

            // NewGame wipes the level before loading, so the later asserts can only pass through
            // the slot file.
            f.Game.NewGame();
            Consts.GameState = GameState.Menu_Main_Load;
            f.Game.ChangeLoaderState(LoaderScreen.State.Load);
            f.TapAndWait(400, 170);
            Assert.Equal(GameState.Game, Consts.GameState);
            Assert.Equal(saved, Snap(f.Game.getCurLevel()));
            Assert.Equal(1, GP.Bomb_Cur_Count);
            // The bomb comes back in the grid coordinates of the bomber's cell, 0,0, and still
            // counts as live.
            Assert.Equal("0,0,bomb 5,5,bonus_life 6,6,bonus_kick 7,7,exit", Items());
            Assert.Contains(f.Game.getCurLevel().monster, m => m.type == "green" && m.dir == "down");
        }

        [Fact]
        public void LoaderIgnoresAnEmptySlotStartsANewGameAndGoesBackWhereItWasOpened()
        {
            Start(Level("1,1"));
            // Slot 1 is emptied so the tap below meets an empty slot.
            GameFixture.DeleteStored(LoaderScreen.SlotFile(1));
            Consts.GameState = GameState.Menu_Main_Load;
            f.Game.ChangeLoaderState(LoaderScreen.State.Load);
            // Tapping the empty slot neither changes the state nor starts a fade.
            f.Tap(400, 240);
            f.Frames(20);
            Assert.Equal(GameState.Menu_Main_Load, Consts.GameState);
            Assert.Equal(0f, Consts.ChangeScreenAlpha);
            // Back returns to the screen the loader was opened from: here the main menu, then the
            // pause menu, then game over.
            f.TapAndWait(60, 50);
            Assert.Equal(GameState.Menu_Main, Consts.GameState);

            Consts.GameState = GameState.Game_Pause;
            f.TapAndWait(640, 192);
            Assert.Equal(GameState.Game_Load, Consts.GameState);
            Assert.Equal(LoaderScreen.State.Load, f.Game.loaderScreen.state);
            // From the in-game loader this point leaves the state at Game_Load.
            f.Tap(630, 425);
            f.Frames(20);
            Assert.Equal(GameState.Game_Load, Consts.GameState);
            f.TapAndWait(60, 50);
            Assert.Equal(GameState.Game_Pause, Consts.GameState);

            Consts.GameState = GameState.Game_Over_Load;
            f.TapAndWait(60, 50);
            Assert.Equal(GameState.Game_Over, Consts.GameState);

            Consts.GameState = GameState.Menu_Main_Load;
            // From the main-menu loader the same point starts level 1 afresh with its 2 monsters
            // and 10 boxes.
            f.TapAndWait(630, 425);
            Assert.Equal(GameState.Game, Consts.GameState);
            Assert.Equal(1, GP.LevelNumber);
            Assert.Equal(2, GP.Monsters_Count);
            Assert.Equal(10, f.Game.getCurLevel().box.Count);
        }

        [Fact]
        public void WinningLevelOneLoadsLevelTwoWithWhatWasEarnedAndWinningTheLastReturnsToTheMenu()
        {
            Consts.Settings.control_type = JSON_Helper.StickType.Small;
            // Starts level 1, then sets every value that should carry over to level 2.
            f.Game.NewGame();
            GP.Scores = 345;
            GP.BomberLives = 4;
            GP.Bomb_Blow_Radius = 3;
            GP.Bomb_Max_Count = 2;
            GP.BomberSpeedCurrent = 3f;
            GP.Bomb_Push = true;
            GP.Bomb_With_Button = true;
            Consts.GameState = GameState.Game_Win;
            // The win screen moves on by itself; the loop caps the wait at 100 frames.
            for (int i = 0; i < 100 && Consts.GameState != GameState.Game; i++)
                f.Frame();
            Assert.Equal(2, GP.LevelNumber);
            Assert.Equal((345, 4, 3, 2, 3f, true, true), (GP.Scores, GP.BomberLives, GP.Bomb_Blow_Radius, GP.Bomb_Max_Count,
                GP.BomberSpeedCurrent, GP.Bomb_Push, GP.Bomb_With_Button));
            // Level 2 brings its own 4 monsters and a closed hatch.
            Assert.Equal(4, GP.Monsters_Count);
            Assert.False(GP.Hatch_Opened);

            // A second win, on level 2, ends at the main menu instead of loading another level.
            Consts.GameState = GameState.Game_Win;
            for (int i = 0; i < 100 && Consts.GameState == GameState.Game_Win; i++)
                f.Frame();
            Assert.Equal(GameState.Menu_Main, Consts.GameState);
        }

        [Fact]
        public void GridLookupsBombCellsAndBlastArmsFollowTheMap()
        {
            // Bomber far away at 12,10; a stone at grid (4,5), boxes at grid (1,4), (5,4), (6,4),
            // (4,6) and (4,0); radius 3.
            Start(Level("12,10", stones: "5,6", boxes: "2,5,empty 6,5,empty 7,5,empty 5,7,empty 5,1,empty", radius: 3));
            // Any index outside the 12 by 10 grid gives Error instead of throwing.
            Assert.Equal(Grid.CellType.Error, Cell(-1, 0));
            Assert.Equal(Grid.CellType.Error, Cell(12, 0));
            Assert.Equal(Grid.CellType.Error, Cell(0, 10));
            Assert.Equal(Grid.CellType.Stone, Cell(4, 5));
            Assert.Equal(Grid.CellType.Box, Cell(5, 4));

            // A bomb on a stone is refused.
            Screen.PlantTheBomb(new Vector2(4, 5));
            Assert.Equal((Grid.CellType.Stone, 0), (Cell(4, 5), GP.Bomb_Cur_Count));
            Screen.PlantTheBomb(new Vector2(4, 4));
            // With one bomb allowed, the second plant at (0,0) is refused.
            Screen.PlantTheBomb(new Vector2(0, 0));
            Assert.Equal((Grid.CellType.Bomb, Grid.CellType.None, 1), (Cell(4, 4), Cell(0, 0), GP.Bomb_Cur_Count));

            // Radius-3 arms from (4,4): right breaks the box at (5,4) and stops, sparing (6,4);
            // left reaches (1,4) and breaks it; up hits the stone at (4,5), so (4,6) is spared;
            // down ends at (4,1), one short of (4,0).
            f.Frames(220);
            Assert.Equal((Grid.CellType.None, 0), (Cell(4, 4), GP.Bomb_Cur_Count));
            Assert.Equal("5,1,empty 5,7,empty 7,5,empty", Join(f.Game.getCurLevel().box, x => $"{x.x},{x.y},{x.type}"));
            Assert.Equal((Grid.CellType.None, Grid.CellType.None), (Cell(1, 4), Cell(5, 4)));
        }

        [Fact]
        public void BonusesAndAntiBonusesStopAtTheirCapsAndFloors()
        {
            // The eight items sit in a row from 2,1 to 9,1, so each one-cell walk right picks up
            // the next.
            Start(Level("1,1", items: "2,1,bonus_power 3,1,antibonus_power 4,1,bonus_speed 5,1,antibonus_speed "
                + "6,1,bonus_life 7,1,antibonus_life 8,1,bonus_bomb 9,1,antibonus_bomb"));
            // Each step pushes a value to an edge before the matching item is picked. Only the
            // bomb count moves, from 50 to 51, so it has no cap at 50, while the others hold.
            var steps = new (Action set, Func<float> get, float expected)[]
            {
                (() => GP.Bomb_Blow_Radius = 10, () => GP.Bomb_Blow_Radius, 10),
                (() => GP.Bomb_Blow_Radius = 1, () => GP.Bomb_Blow_Radius, 1),
                (() => GP.BomberSpeedCurrent = 5f, () => GP.BomberSpeedCurrent, 5f),
                (() => GP.BomberSpeedCurrent = 1.25f, () => GP.BomberSpeedCurrent, 1.25f),
                (() => GP.BomberLives = 99, () => GP.BomberLives, 99),
                (() => GP.BomberLives = 1, () => GP.BomberLives, 1),
                (() => GP.Bomb_Max_Count = 50, () => GP.Bomb_Max_Count, 51),
                (() => GP.Bomb_Max_Count = 1, () => GP.Bomb_Max_Count, 1),
            };
            foreach (var step in steps)
            {
                step.set();
                Walk(Direction.Right, 1);
                Assert.Equal(step.expected, step.get());
            }
            f.Frame();
            // Anti-bonuses add the same score as bonuses: eight pickups, eight times the bonus.
            Assert.Equal(8 * ScoresChanges.Bonus, GP.Scores);
            Assert.Equal("", Items());
        }

        [Fact]
        public void HatchStaysClosedUntilTheLastMonsterDies()
        {
            // The stones pen the violet zombie in at 1,1 and 2,1 and the green one in at 12,10 and
            // 11,10, so each dies to a single bomb; the exit at 7,5 is one step right of the
            // bomber.
            Start(Level("6,5", stones: "1,2 2,2 3,1 12,9 11,9 10,10", monsters: "1,1,violet,right 12,10,green,left", items: "7,5,exit"));
            Assert.Equal(2, GP.Monsters_Count);
            Assert.False(GP.Hatch_Opened);
            // Grid (1,0), level 2,1, inside the violet zombie's pen.
            Screen.PlantTheBomb(new Vector2(1, 0));
            f.Frames(240); // fuse and death animation
            Assert.Equal((1, false, ScoresChanges.Zombie_Violet), (GP.Monsters_Count, GP.Hatch_Opened, GP.Scores));
            // Stepping onto the exit while one monster lives does not win.
            Walk(Direction.Right, 1);
            Assert.Equal(GameState.Game, Consts.GameState);
            Walk(Direction.Left, 1);

            // Grid (10,9), level 11,10, inside the green zombie's pen.
            Screen.PlantTheBomb(new Vector2(10, 9));
            f.Frames(240);
            Assert.Equal((0, true), (GP.Monsters_Count, GP.Hatch_Opened));
            Assert.Equal(ScoresChanges.Zombie_Violet + ScoresChanges.Zombie_Green, GP.Scores);
        }

        [Fact]
        public void StickHeldStraightDownWalksTheBomberDown()
        {
            Start(Level("2,2"));
            // Presses the stick, then drags it 50 pixels down the screen; a larger screen y reads
            // as Down.
            f.Frame(16, new TouchLocation(5, TouchLocationState.Pressed, new Vector2(100, 390)));
            f.Frame(16, new TouchLocation(5, TouchLocationState.Moved, new Vector2(100, 440)));
            Assert.Equal(Direction.Down, BomberSprite.direction);
            f.Frames(30);
            // The bomber starts at grid (1,1), and Down lowers the row to (1,0).
            Assert.Equal(new Vector2(1, 0), BomberSprite.GridPosition);
        }

        [Fact]
        public void KickedBombRollsUntilAZombieTurnsItBackAndStillBlocksItsCell()
        {
            // Stones wall off row 2 from column 2 to 6 and close row 1 at 7,1, so the kicked bomb
            // can only roll right along row 1 toward the zombie at 6,1.
            Start(Level("1,1", stones: "2,2 3,2 4,2 5,2 6,2 7,1", monsters: "6,1,violet,left"));
            GP.Bomb_Push = true;
            // The bomb goes right of the bomber; walking right with kick on pushes it.
            Screen.PlantTheBomb(new Vector2(1, 0));
            Walk(Direction.Right, 1);
            f.Frames(30);
            // The bomb stops at grid (4,0), level 5,1, next to the zombie, and keeps its cell as a
            // bomb.
            Assert.Equal("4,0,bomb", Items());
            Assert.Equal(Grid.CellType.Bomb, Cell(4, 0));
            f.Frames(60);
            // Sixty frames later the zombie is still at 6,1, since the bomb keeps blocking its
            // way.
            Assert.Contains(f.Game.getCurLevel().monster, m => m.x == 6 && m.y == 1);
        }

        [Fact]
        public void BatBoxedInByBombsAndTheEdgeWaitsInItsCell()
        {
            Start(Level("12,10", monsters: "1,1,bat,right", bombs: 4));
            JSON_Helper.monster bat = f.Game.getCurLevel().monster[0];
            // The grid cell one step ahead of the bat; up adds to y, and any heading other than
            // right, left or up is taken as down.
            Vector2 target = new Vector2(bat.x - 1, bat.y - 1) + bat.dir switch
            {
                "right" => Vector2.UnitX, "left" => -Vector2.UnitX, "up" => Vector2.UnitY, _ => -Vector2.UnitY
            };
            // Bombs on all four sides of that cell, any that fall on the bat's own cell or off the
            // grid included, leave it no way out; four bombs are allowed.
            foreach (Vector2 d in new[] { Vector2.UnitX, -Vector2.UnitX, Vector2.UnitY, -Vector2.UnitY })
                Screen.PlantTheBomb(target + d);
            f.Frames(60);
            bat = f.Game.getCurLevel().monster[0];
            // The bat has moved into the target cell and stays there; adding One turns the grid
            // cell into level coordinates.
            Assert.Equal(target + Vector2.One, new Vector2(bat.x, bat.y));
        }

        [Fact]
        public void BlastSetsOffASecondBombOnCellZeroBeforeItsOwnFuse()
        {
            // The bomber at 6,6 is clear of both radius-1 blasts.
            Start(Level("6,6", bombs: 2));
            Screen.PlantTheBomb(new Vector2(1, 0));
            f.Frames(60);
            // The second bomb sits next to the first, inside its radius-1 arm.
            Screen.PlantTheBomb(new Vector2(0, 0));
            Assert.Equal(2, GP.Bomb_Cur_Count);
            f.Frames(105); // the first fuse ends at frame 157, the second's own would at 217
            Assert.Equal(0, GP.Bomb_Cur_Count);
            Assert.Equal("", Items());
            // Both bombs went off with the first one's fuse, leaving no items and both cells
            // empty.
            Assert.Equal((Grid.CellType.None, Grid.CellType.None), (Cell(0, 0), Cell(1, 0)));
        }
    }
}
