/*
 * Wraps the Scoreloop client in static members, so Initialize must run first. Initialize creates
 * the client and the achievements controller, syncs achievements if needed, and starts
 * authenticating the session. Score submission and score-list loading report back only through the
 * static events. A single lazily created scores controller is shared by PrepareScores,
 * ScoreController_LoadMe and the paging methods. Its ScoresLoaded callback turns each page into
 * parallel rank, name and score string lists. Update syncs achievements roughly once a minute and
 * resubmits a stored failed score.
 */
using Scoreloop.CoreSocial.API;
using Scoreloop.CoreSocial.API.Model;
using Range = Scoreloop.CoreSocial.API.Model.Range;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;

namespace ScoreLoopFramework
{
    public static class SLFramework
    {
        /// <summary>
        /// Thrown by PrepareScores when its arguments are out of range.
        /// </summary>
        public class SLFrameworkException : Exception
        {
            public SLFrameworkException() { }
            public SLFrameworkException(string message) : base(message) { }
            public SLFrameworkException(string message, Exception inner) : base(message, inner) { }
        }

        public static class Delegates
        {
            /// <summary>
            /// Each list has one entry per loaded score, and index i in all three lists is the same
            /// score.
            /// </summary>
            public delegate void ScoresLoaded(List<String> rankList,List<String> namesList,List<String> scoresList);
            public delegate void ScoresFailed(RequestControllerEventArgs<IRequestController> e);
            public delegate void ScoreSubmitSuccess();
            public delegate void ScoreSubmitFailed();
            public delegate void ScoresCanceled();
            public delegate void LoginEmailChangeFailed();
            public delegate void LoginEmailChangeSuccess();
        }

        public static ScoreloopClient slClient
        { get; private set; }

        public static IAchievementsController AchievementsController
        { get; set; }

        /// <summary>
        /// Shared by all list-loading and paging methods, so previous and next pages move through
        /// whichever request was loaded last.
        /// </summary>
        private static IScoresController scoresController;

        /// <summary>
        /// While true, ScoresController_ScoresLoaded keeps loading ranges until the session user's
        /// login turns up.
        /// </summary>
        private static bool findMe = false;

        /// <summary>
        /// Stored by PrepareScores so that ScoresController_ScoresLoaded can restart a search with
        /// the same count and mode.
        /// </summary>
        private static int resultCount = 0;

        private static int gameMode = 0;

        /// <summary>
        /// Longer logins are cut to this many characters; a 20-character login keeps only its first
        /// 16.
        /// </summary>
        public static int symbol_limit = 16;

        public static event Delegates.ScoresLoaded Scores_LoadSuccess;

        public static event Delegates.ScoresFailed Scores_LoadFailed;

        public static event Delegates.ScoreSubmitSuccess Score_SubmitSuccess;

        public static event Delegates.ScoreSubmitFailed Score_SubmitFailed;

        public static event Delegates.ScoresCanceled Scores_LoadCanceled;

        public static event Delegates.LoginEmailChangeFailed LoginEmailChangeFailed;

        public static event Delegates.LoginEmailChangeSuccess LoginEmailChangeSuccess;
        
        

        #region Initializing

        /// <summary>
        /// Throws a plain Exception on null; the session's Authenticate call comes last, after
        /// achievements are set up.
        /// </summary>
        public static void Initialize(ConfigurationBuilder configurationBuilder) 
        {

            if (configurationBuilder == null)
            {
                throw new Exception("ConfigurationBuilder can't be null");
            }

            slClient = new ScoreloopClient(configurationBuilder);

            ISessionController session = slClient.CreateSessionController();

            AchievementsController = slClient.CreateAchievementsController();

            if (AchievementsController.ShouldSynchronize)
            {
                AchievementsController.Synchronize();
            }

            session.Authenticate();

        }
        #endregion

        #region ScoreSending
        /// <summary>
        /// Creates a new score controller and a new pair of handlers on every call; the result
        /// arrives later as Score_SubmitSuccess or Score_SubmitFailed.
        /// </summary>
        public static void SendScore(double sc1, double sc2, int Mode)
        {
            if (slClient == null)
            {
                throw new Exception("ScoreLoop client is empty");
            }

            IScoreController scoreController = slClient.CreateScoreController();

            Score _score = scoreController.CreateScore(sc1, sc2, Mode);

            scoreController.ScoreSubmitted += new EventHandler<RequestControllerEventArgs<IScoreController>>(scoreController_ScoreSubmitted);

            scoreController.RequestFailed += new EventHandler<RequestControllerEventArgs<IRequestController>>(scoreController_RequestFailed);

            scoreController.Submit(_score);
            
        }

        private static void scoreController_RequestFailed(object sender, RequestControllerEventArgs<IRequestController> e)
        {
            if (Score_SubmitFailed != null)
                Score_SubmitFailed();
        }

        private static void scoreController_ScoreSubmitted(object sender, RequestControllerEventArgs<IScoreController> e)
        {
            if (Score_SubmitSuccess != null)
                Score_SubmitSuccess();
        }
        #endregion

        #region PrepairingScores
        /// <summary>
        /// The arguments are saved before any checks. A busy controller makes the call return
        /// silently, even with invalid arguments.
        /// </summary>
        public static void PrepareScores(int _resultCount, int _gameMode)
        {

            resultCount = _resultCount;

            gameMode = _gameMode;

            CreateScoresControllerIfNeeded();

            if (scoresController.IsProcessing)
            {
                return;
            }

            if (resultCount < 1)
            {
                throw new SLFrameworkException("rusultCount can't be less 1");
            }

            if (gameMode < 0)
            {
                throw new SLFrameworkException("gameMode can't be less 0");
            }


            // Requests the global list from offset 0 with resultCount entries, so
            // PrepareScores(10, 0) asks for the first ten results of mode 0.
            scoresController.LoadScores(scoresController.GlobalSearchList, new Range(0, resultCount), gameMode);
        }

        /// <summary>
        /// Handlers are attached only when the controller is created, so each event reaches this
        /// class once per request.
        /// </summary>
        private static void CreateScoresControllerIfNeeded()
        {
            if (scoresController == null)
            {
                scoresController = slClient.CreateScoresController();

                scoresController.RequestFailed += new EventHandler<RequestControllerEventArgs<IRequestController>>(ScoresController_RequestFailed);

                scoresController.RequestCancelled += new EventHandler<RequestControllerEventArgs<IRequestController>>(ScoresController_RequestCanceled);

                scoresController.ScoresLoaded += new EventHandler<RequestControllerEventArgs<IScoresController>>(ScoresController_ScoresLoaded);
            }
        }

        private static void ScoresController_RequestCanceled(object sender, RequestControllerEventArgs<IRequestController> e)
        {
            if (Scores_LoadCanceled != null)
                Scores_LoadCanceled();
        }

        /// <summary>
        /// Rank and result are turned into strings with ToString. The loop over the page ends
        /// without any output when the page is empty.
        /// </summary>
        private static void ScoresController_ScoresLoaded(object sender, RequestControllerEventArgs<IScoresController> e)
        {
            Score[] scores = e.Controller.Scores;

            List<String> ranks = new List<string>();
            List<String> names = new List<string>();
            List<String> _scores = new List<string>();

            for (int i = 0; i < scores.Length; i++)
            {
                ranks.Add(scores[i].Rank.ToString());

                if (scores[i].User.Login.Length > symbol_limit)
                {
                    names.Add(scores[i].User.Login.Substring(0, symbol_limit));
                }
                else
                {
                    names.Add(scores[i].User.Login);
                }

                _scores.Add(scores[i].Result.ToString());
            }

            // In find mode, the page is reported only if it contains the session user. Otherwise
            // the next range is loaded, or the search starts again from the first range once there
            // are no more ranges.
            if (findMe)
            {
                for (int i = 0; i < scores.Length; i++)
                {
                    if (slClient.Session.User.Login == scores[i].User.Login)
                    {
                        findMe = false;
                        if (Scores_LoadSuccess != null)
                            Scores_LoadSuccess(ranks, names, _scores);
                        return;
                    }
                }

                if (scoresController.HasNextRange)
                {
                    scoresController.LoadNextRange();
                }
                else
                {
                    PrepareScores(resultCount, gameMode);
                }
            }
            else
            {
                if (Scores_LoadSuccess != null)
                    Scores_LoadSuccess(ranks, names, _scores);
            }
        }

        /// <summary>
        /// Loads scores around the session user by passing the user to the scores controller.
        /// Unlike PrepareScores, it neither checks IsProcessing nor validates its arguments.
        /// </summary>
        public static void ScoreController_LoadMe(int _resultCount, int _gameMode)
        {
            CreateScoresControllerIfNeeded();
            scoresController.LoadScores(scoresController.GlobalSearchList,slClient.Session.User, _resultCount, _gameMode);
        }

        private static void ScoresController_RequestFailed(object sender, RequestControllerEventArgs<IRequestController> e)
        {
            if(Scores_LoadFailed != null)
                Scores_LoadFailed(e);
        }

        /// <summary>
        /// Returns true only when a previous-range load was started; it returns false while a
        /// request is running or when there is no earlier range.
        /// </summary>
        public static bool ScoresController_PreviousPage()
        {
            CreateScoresControllerIfNeeded();
            if (scoresController.IsProcessing)
            {
                return false;
            }

            if (scoresController.HasPreviousRange)
            {
                scoresController.LoadPreviousRange();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when a next-range load was started; it returns false while busy or on
        /// the last range.
        /// </summary>
        public static bool ScoresController_NextPage()
        {
            CreateScoresControllerIfNeeded();
            if (scoresController.IsProcessing)
            {
                return false;
            }

            if (scoresController.HasNextRange)
            {
                scoresController.LoadNextRange();
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Milliseconds accumulated by Update since the last periodic sync.
        /// </summary>
        private static int sync_time = 0;

        public static void Update(GameTime gameTime)
        {
            sync_time += gameTime.ElapsedGameTime.Milliseconds;

            // The counter is set back to 0 rather than reduced by 60000, so overshoot is lost:
            // 59990 + 20 = 60010 triggers the sync, and the extra 10 ms are dropped.
            if (sync_time > 60000)
            {
                sync_time = 0;

                // AchievementsController is used without a null check, so calling Update before
                // Initialize throws.
                if (AchievementsController.ShouldSynchronize)
                {
                    AchievementsController.Synchronize();
                }

                // A value of -1 means nothing is stored. Any other value is sent again as the
                // first score value with mode 0 on each one-minute tick.
                if (Bomberman_vs.Zombies.Consts.Settings.scores_failed != -1)
                {
                    SendScore(Bomberman_vs.Zombies.Consts.Settings.scores_failed, 0, 0);
                }

            }
        }




        /// <summary>
        /// Both outcomes show a message box and then raise the matching event. The message box
        /// callback takes no action.
        /// </summary>
        public static void UpdateLoginAndEmail(string login, string email)
        {
            IUserController userController = slClient.CreateUserController();
            userController.RequestFailed += delegate(object senderr, RequestControllerEventArgs<IRequestController> ei)
            {
                Guide.BeginShowMessageBox(PlayerIndex.One, "Account information change", "Your changes ware not saved. Please try again later. Error:\n" + ei.Error.Message, new[]{"ОК"}, 0, MessageBoxIcon.Error,delegate(IAsyncResult async) 
                    {
                        if (async != null) return;
                    }, null);

                if (LoginEmailChangeFailed != null)
                    LoginEmailChangeFailed();
            };

            userController.UserUpdated += delegate(object sender, RequestControllerEventArgs<IUserController> e)
            {

                // The success text reads login and email from the session user, not from the
                // method's arguments.
                Guide.BeginShowMessageBox(PlayerIndex.One, "Account information change", "You account information was succesfully changed to: " + SLFramework.slClient.Session.User.Login + "\nE-mail is: " + SLFramework.slClient.Session.User.Email, new[] { "ОК" }, 0, MessageBoxIcon.None, delegate(IAsyncResult async)
                {
                    if (async != null) return;
                }, null);

                if (LoginEmailChangeSuccess != null)
                    LoginEmailChangeSuccess();
            };


            // Only starts the request; everything else happens in the two handlers above.
            userController.Update(login, email);




        }
    }

}
