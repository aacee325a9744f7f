/*
 * Shows a rate-this-app pop-up after a counted number of calls and stores the user's answer in
 * isolated storage under a RateIt folder. currentshows.txt holds the running count, and the mere
 * presence of nevershow.txt stops the pop-up for good. A caller loads textures with LoadContent,
 * then passes each trigger and every later frame's touches through Touchs. While the pop-up is
 * hidden, Touchs either opens it or bumps the count. While it is shown, Touchs hit-tests the three
 * buttons and raises RateItWasClosed or RateItWasClosedAndGoToMarketPlace, and Draw renders the
 * buttons with short-lived pressed images.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bomberman_vs.Zombies;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework.Input.Touch;

namespace RateItClass
{
    public class RateIt
    {
        // ----- private -----
        private IRate iRate;
        /// <summary>
        /// Raised by the Skip and Never show buttons and by doCloseRateItScreen. It takes no
        /// arguments.
        /// </summary>
        public event RateItClose RateItWasClosed;
        /// <summary>
        /// Raised by the Rate button before the store task is launched.
        /// </summary>
        public event RateItCloseAndGoToMarket RateItWasClosedAndGoToMarketPlace;

        private Texture2D BG;
        private Texture2D nevershow_0, nevershow_1;
        /// <summary>
        /// Press flags are set by Touchs and cleared by Draw after one pressed image has been
        /// drawn.
        /// </summary>
        private bool pressNevershow = false;
        /// <summary>
        /// Button positions are fixed pixel coordinates set in LoadContent. Hit boxes take their
        /// width and height from the _0 textures.
        /// </summary>
        private Vector2 nevershow;

        private Texture2D rateIt_0, rateIt_1;
        private bool pressRateIt = false;
        private Vector2 rateIt;

        private Texture2D skip_0, skip_1;
        private bool pressSkip = false;
        private Vector2 skip;

        /// <summary>
        /// When null, the Rate button opens the review task for this app. When set, it opens the
        /// product page with this identifier.
        /// </summary>
        private string MarketPlaceID;

        private Texture2D text;
        private Vector2 text_pos;

        // ----- public -----
        public bool showRateIt = false;

        // ----- shows -----
        private int showsCurrent;
        /// <summary>
        /// Launch count at which the pop-up appears. After showing, showsCurrent is reset to 0, so
        /// the next show needs showsNeed more increments.
        /// </summary>
        private int showsNeed = 1;



        /// <summary>
        /// If currentshows.txt exists, the saved count is read from its first line. Convert.ToInt32
        /// gives 0 when that line is missing and throws on non-numeric text. With no file, the
        /// count starts at 0.
        /// </summary>
        public RateIt(IRate iRate)
        {
            this.iRate = iRate;

            if (IsolatedStorageFile.GetUserStoreForApplication().DirectoryExists("RateIt") && IsolatedStorageFile.GetUserStoreForApplication().FileExists("RateIt\\currentshows.txt"))
            {
                using (IsolatedStorageFileStream inStream = IsolatedStorageFile.GetUserStoreForApplication().OpenFile("RateIt\\currentshows.txt", FileMode.Open))
                {
                    using (StreamReader streamReader = new StreamReader(inStream))
                    {
                        showsCurrent = Convert.ToInt32(streamReader.ReadLine());
                    }
                }
            }
        }
        /// <summary>
        /// Variant with no IRate. iRate stays null, so the pop-up's buttons play no click sound.
        /// </summary>
        public RateIt(string MarketPlaceID)
        {
            this.MarketPlaceID = MarketPlaceID;

            if (IsolatedStorageFile.GetUserStoreForApplication().DirectoryExists("RateIt") && IsolatedStorageFile.GetUserStoreForApplication().FileExists("RateIt\\currentshows.txt"))
            {
                using (IsolatedStorageFileStream inStream = IsolatedStorageFile.GetUserStoreForApplication().OpenFile("RateIt\\currentshows.txt", FileMode.Open))
                {
                    using (StreamReader streamReader = new StreamReader(inStream))
                    {
                        showsCurrent = Convert.ToInt32(streamReader.ReadLine());
                    }
                }
            }
        }

        /// <summary>
        /// Positions are not scaled to the screen resolution. Any load failure is rethrown as a
        /// plain Exception with the same message.
        /// </summary>
        public void LoadContent()
        {
            nevershow = new Vector2(255, 350);
            rateIt = new Vector2(420, 285);
            skip = new Vector2(260, 290);

            text_pos = new Vector2(240, 190);

            try
            {
                // ----- Доп экран -----
                nevershow_0 = Consts.Content.Load<Texture2D>("popup/never_0");
                nevershow_1 = Consts.Content.Load<Texture2D>("popup/never_1");

                rateIt_0 = Consts.Content.Load<Texture2D>("popup/rate_it_0");
                rateIt_1 = Consts.Content.Load<Texture2D>("popup/rate_it_1");

                skip_0 = Consts.Content.Load<Texture2D>("popup/skip_0");
                skip_1 = Consts.Content.Load<Texture2D>("popup/skip_1");

                text = Consts.Content.Load<Texture2D>("popup/rate_it_txt");
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Returns true and raises RateItWasClosed only if the pop-up was showing. A second call
        /// changes nothing and returns false.
        /// </summary>
        public bool doCloseRateItScreen()
        {
            if (showRateIt)
            {
                showRateIt = false;

                if (RateItWasClosed != null)
                    RateItWasClosed();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Makes the same decision as the hidden branch of Touchs, except that a count mismatch
        /// also forces showRateIt to false. When the count matches but nevershow.txt exists,
        /// nothing changes, so the count stays at showsNeed.
        /// </summary>
        public bool EnabledRateIt()
        {
            if (showsCurrent == showsNeed)
            {
                if (!NeverShow)
                {
                    showRateIt = true;
                    showsCurrent = 0;
                    return true;
                }
            }
            else
            {
                showRateIt = false;
                Increment();
            }
            
            return false;
        }

        /// <summary>
        /// Returns true only when this call opens the pop-up. Every call made while the pop-up is
        /// shown returns false.
        /// </summary>
        public bool Touchs(TouchCollection touchCollection)
        {
            #region KEY_DOWN
            if (!showRateIt)
            {
                // With showsNeed 1 and no saved file, the first call finds 0, writes 1 and returns
                // false. The next call finds 1 and opens the pop-up, setting the in-memory count
                // back to 0 without rewriting the file.
                if (showsCurrent == showsNeed)
                {
                    if (!NeverShow)
                    {
                        showRateIt = true;
                        showsCurrent = 0;
                        return true;
                    }
                    else
                    {
                        // Once the marker exists, the count is left where it is, so every later
                        // call lands here.
                        showRateIt = false;
                        return false;
                    }
                }
                else
                {
                    Increment();
                    return false;
                }
            }
            #endregion

            if (touchCollection.Count > 0)
            {
                #region KEY_MOVE
                // Only the first touch point is examined.
                Vector2 tapScreen = touchCollection[0].Position;
                // Only the Moved state sets the pressed look. A tap that goes straight from
                // Pressed to Released shows no pressed image.
                if (touchCollection[0].State == TouchLocationState.Moved)
                {
                    // The comparisons are strict, so a touch exactly on a button's edge does not
                    // count as a hit.
                    if (tapScreen.X > nevershow.X && tapScreen.X < nevershow.X + nevershow_0.Width &&
                        tapScreen.Y > nevershow.Y && tapScreen.Y < nevershow.Y + nevershow_0.Height)
                    {
                        pressNevershow = true;
                    }
                    if (tapScreen.X > rateIt.X && tapScreen.X < rateIt.X + rateIt_0.Width &&
                        tapScreen.Y > rateIt.Y && tapScreen.Y < rateIt.Y + rateIt_0.Height)
                    {
                        pressRateIt = true;
                    }
                    if (tapScreen.X > skip.X && tapScreen.X < skip.X + skip_0.Width &&
                        tapScreen.Y > skip.Y && tapScreen.Y < skip.Y + skip_0.Height)
                    {
                        pressSkip = true;
                    }
                }
                #endregion

                #region KEY_UP
                if (touchCollection[0].State == TouchLocationState.Released)
                {
                    // Never show raises RateItWasClosed while showRateIt is still true. Only
                    // afterwards does CreateNeverShow hide the pop-up and write the marker.
                    if (tapScreen.X > nevershow.X && tapScreen.X < nevershow.X + nevershow_0.Width &&
                        tapScreen.Y > nevershow.Y && tapScreen.Y < nevershow.Y + nevershow_0.Height)
                    {
                        iRate?.ButtonClickSound();

                        // ----- показать -----
                        pressNevershow = true;

                        // ----- событие -----
                        if (RateItWasClosed != null)
                            RateItWasClosed();

                        // ----- до свидания -----
                        CreateNeverShow();
                    }
                    if (tapScreen.X > rateIt.X && tapScreen.X < rateIt.X + rateIt_0.Width &&
                        tapScreen.Y > rateIt.Y && tapScreen.Y < rateIt.Y + rateIt_0.Height)
                    {
                        iRate?.ButtonClickSound();

                        // ----- показать -----
                        pressRateIt = true;

                        // ----- событие -----
                        if (RateItWasClosedAndGoToMarketPlace != null)
                            RateItWasClosedAndGoToMarketPlace();

                        // ----- маркет place -----
                        try
                        {
                            // Any exception in this block is discarded. CreateNeverShow runs only
                            // if the store task was shown without throwing.
                            if (MarketPlaceID != null)
                            {
                                MarketplaceDetailTask marketPlace = new MarketplaceDetailTask();
                                marketPlace.ContentIdentifier = MarketPlaceID;
                                marketPlace.Show();
                            }
                            else
                            {
                                MarketplaceReviewTask review = new MarketplaceReviewTask();
                                review.Show();
                            }

                            // ----- до свидания -----
                            CreateNeverShow();
                        }
                        catch (Exception) { }
                    }
                    // Skip hides the pop-up without writing the marker, so the count cycle starts
                    // again from 0.
                    if (tapScreen.X > skip.X && tapScreen.X < skip.X + skip_0.Width &&
                        tapScreen.Y > skip.Y && tapScreen.Y < skip.Y + skip_0.Height)
                    {
                        // ----- показать -----
                        pressSkip = true;

                        // The pop-up is hidden before the event fires, so a handler that calls
                        // doCloseRateItScreen gets false and nothing further is raised.
                        showRateIt = false;

                        // ----- событие -----
                        if (RateItWasClosed != null)
                            RateItWasClosed();

                        iRate?.ButtonClickSound();
                    }
                }
                #endregion
            }
            return false;
        }

        // ----- NeverShow -----
        public bool NeverShow
        {
            get
            {
                // Only the presence of the file counts; its contents are never read.
                if (IsolatedStorageFile.GetUserStoreForApplication().DirectoryExists("RateIt") &&
                    IsolatedStorageFile.GetUserStoreForApplication().FileExists("RateIt\\nevershow.txt"))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Deletes any old marker and creates an empty one. showRateIt is cleared before the write,
        /// so it stays cleared even if creating the file throws.
        /// </summary>
        private void CreateNeverShow()
        {
            if (!IsolatedStorageFile.GetUserStoreForApplication().DirectoryExists("RateIt"))
            {
                IsolatedStorageFile.GetUserStoreForApplication().CreateDirectory("RateIt");
            }

            if (IsolatedStorageFile.GetUserStoreForApplication().FileExists("RateIt\\nevershow.txt"))
            {
                IsolatedStorageFile.GetUserStoreForApplication().DeleteFile("RateIt\\nevershow.txt");
            }
            showRateIt = false;

            try
            {
                // Dispose closes the empty file at once. Any error is rethrown as a plain
                // Exception with the same message.
                IsolatedStorageFile.GetUserStoreForApplication().CreateFile("RateIt\\nevershow.txt").Dispose();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        // ----- Show -----
        private void Increment()
        {
            // Rewrites currentshows.txt from scratch with the pre-incremented count, which the
            // constructor reads back. For example, a count of 0 becomes 1, and "1" is the file's
            // only line.
            if (!IsolatedStorageFile.GetUserStoreForApplication().DirectoryExists("RateIt"))
            {
                IsolatedStorageFile.GetUserStoreForApplication().CreateDirectory("RateIt");
            }

            if (IsolatedStorageFile.GetUserStoreForApplication().FileExists("RateIt\\currentshows.txt"))
            {
                IsolatedStorageFile.GetUserStoreForApplication().DeleteFile("RateIt\\currentshows.txt");
            }

            using (IsolatedStorageFileStream outFile = IsolatedStorageFile.GetUserStoreForApplication().CreateFile("RateIt\\currentshows.txt"))
            {
                using (StreamWriter streamWriter = new StreamWriter(outFile))
                {
                    streamWriter.WriteLine(++showsCurrent);
                }
            }
        }



        /// <summary>
        /// Draws nothing unless the pop-up is shown. Each button shows its _1 image for one frame
        /// after Touchs flags it, and then the flag is cleared. The pressed look therefore lasts
        /// only while Moved touches keep arriving.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (showRateIt)
            {
                try
                {
                    // nevershow
                    if (!pressNevershow)
                        spriteBatch.Draw(nevershow_0, nevershow, Color.White);
                    else
                    {
                        pressNevershow = false;
                        spriteBatch.Draw(nevershow_1, nevershow, Color.White);
                    }

                    // rateIt
                    if (!pressRateIt)
                        spriteBatch.Draw(rateIt_0, rateIt, Color.White);
                    else
                    {
                        pressRateIt = false;
                        spriteBatch.Draw(rateIt_1, rateIt, Color.White);
                    }

                    // skip
                    if (!pressSkip)
                        spriteBatch.Draw(skip_0, skip, Color.White);
                    else
                    {
                        pressSkip = false;
                        spriteBatch.Draw(skip_1, skip, Color.White);
                    }

                    // text
                    spriteBatch.Draw(text, text_pos, Color.White);
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
            }
        }

        #region INTERFACE
        /// <summary>
        /// RateIt calls only ButtonClickSound, and only through a null check, so the string
        /// constructor works without an IRate.
        /// </summary>
        public interface IRate
        {
            void LoadLevel();

            void ButtonClickSound();
        }
        #endregion

        #region DELEGATE
        /// <summary>
        /// Parameterless signatures for the two close events.
        /// </summary>
        public delegate void RateItClose();
        public delegate void RateItCloseAndGoToMarket();
        #endregion
    }
}
