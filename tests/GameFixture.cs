using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using Bomberman_vs.Zombies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace BombermanVsZombies.Tests
{
    /// <summary>
    /// One real game for all the tests (MonoGame allows one): its content is loaded by a first
    /// frame, then the tests drive its screens frame by frame with touches they build.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public Game1 Game;
        TimeSpan total;

        public GameFixture()
        {
            // Isolated storage (settings, saves, the Rate It counter) goes to a fresh folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("bvz").FullName);
            Game = new Game1();
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }

        /// <summary>
        /// One frame of the current screen, ms long, with these touches.
        /// </summary>
        public void Frame(int ms = 16, params TouchLocation[] touches)
        {
            total += TimeSpan.FromMilliseconds(ms);
            Consts.GameTime = new GameTime(total, TimeSpan.FromMilliseconds(ms));
            Consts.TouchCollection = new TouchCollection(touches);
            Game.UpdateScreen();
        }

        public void Frames(int count, int ms = 16)
        {
            for (int i = 0; i < count; i++)
                Frame(ms);
        }

        /// <summary>
        /// A finger pressed, held and lifted at (x, y), as a player taps.
        /// </summary>
        public void Tap(float x, float y)
        {
            Vector2 p = new Vector2(x, y);
            Frame(16, new TouchLocation(7, TouchLocationState.Pressed, p));
            Frame(16, new TouchLocation(7, TouchLocationState.Moved, p));
            Frame(16, new TouchLocation(7, TouchLocationState.Released, p));
        }

        /// <summary>
        /// Runs frames until the screen fade has ended.
        /// </summary>
        public void FinishChangeScreen()
        {
            Frame();
            for (int i = 0; i < 100 && Consts.ChangeScreenAlpha > 0; i++)
                Frame();
            Frame();
        }

        /// <summary>
        /// A tap and the screen change it starts.
        /// </summary>
        public void TapAndWait(float x, float y)
        {
            Tap(x, y);
            FinishChangeScreen();
        }

        public static void DeleteStored(string file)
        {
            IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
            if (store.FileExists(file))
                store.DeleteFile(file);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
