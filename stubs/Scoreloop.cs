// Stand-in for the Scoreloop client library (Scoreloop.CoreSocial.API and its Model
// namespace), which cannot be had here. It is not the real library: it has only the members
// the game calls, and it keeps the leaderboard and the user in memory for this run.
//
// What it does:
// - The session user starts as the machine's user name (Environment.UserName) with an empty
//   e-mail. Every score is submitted under that user.
// - A submitted score joins the leaderboard of its mode at once, highest result first (an
//   equal result goes after the earlier ones); its Rank (1-based) arrives with the answer.
// - LoadScores returns the asked range of a mode's leaderboard with ranks; the "me" overload
//   returns the range of `count` entries (offset a multiple of count) that holds the user's
//   best score, or the first range if the user has none. The next and previous ranges move by
//   the current range's length.
// - The user controller changes the session user's login and e-mail, or fails with an
//   Exception saying why when the e-mail has no "@".
// - Achievements are not kept, so ShouldSynchronize is false. Authenticate has nothing to do,
//   as the session user exists from the start. No request is ever cancelled.
//
// Answers arrive later, as from the real service: a request is worked out when it is made,
// and its answer (the results, then the event) is handed over about 300 ms later. Each request
// starts a System.Threading.Timer. When it fires, the answer is posted to the
// SynchronizationContext of the thread that made the request if it had one; otherwise (as
// under MonoGame's DesktopGL, which installs none) it is given on the timer's thread, one
// answer at a time across all controllers. The leaderboard, the session user and each
// controller's state are guarded by one lock per client, so the game thread can read them
// meanwhile. A controller's answers come in the order its requests were made. IsProcessing is
// true from the request until the answer's results are in place; it turns false just before
// the event is raised, so a handler may start the next request. The game's handlers only
// assign fields, which is safe enough from the timer's thread.

using System;
using System.Collections.Generic;
using System.Threading;
using Scoreloop.CoreSocial.API.Model;

namespace Scoreloop.CoreSocial.API
{
    // System.Range has the same short name.
    using Range = Scoreloop.CoreSocial.API.Model.Range;

    /// <summary>
    /// Settings for the client. The stand-in needs none.
    /// </summary>
    public class ConfigurationBuilder
    {
        public ConfigurationBuilder() { }
    }

    /// <summary>
    /// What a controller's event hands over: the controller, and the error if the request failed.
    /// </summary>
    public class RequestControllerEventArgs<T> : EventArgs where T : IRequestController
    {
        public RequestControllerEventArgs(T controller, Exception error)
        {
            Controller = controller;
            Error = error;
        }

        public T Controller { get; private set; }

        public Exception Error { get; private set; }
    }

    public interface IRequestController
    {
        bool IsProcessing { get; }

        event EventHandler<RequestControllerEventArgs<IRequestController>> RequestFailed;

        event EventHandler<RequestControllerEventArgs<IRequestController>> RequestCancelled;
    }

    public interface ISessionController : IRequestController
    {
        void Authenticate();
    }

    public interface IAchievementsController : IRequestController
    {
        bool ShouldSynchronize { get; }

        void Synchronize();
    }

    public interface IScoreController : IRequestController
    {
        event EventHandler<RequestControllerEventArgs<IScoreController>> ScoreSubmitted;

        Score CreateScore(double result, double minorResult, int mode);

        void Submit(Score score);
    }

    public interface IScoresController : IRequestController
    {
        event EventHandler<RequestControllerEventArgs<IScoresController>> ScoresLoaded;

        SearchList GlobalSearchList { get; }

        Score[] Scores { get; }

        bool HasNextRange { get; }

        bool HasPreviousRange { get; }

        void LoadScores(SearchList searchList, Range range, int mode);

        void LoadScores(SearchList searchList, User user, int count, int mode);

        void LoadNextRange();

        void LoadPreviousRange();
    }

    public interface IUserController : IRequestController
    {
        event EventHandler<RequestControllerEventArgs<IUserController>> UserUpdated;

        void Update(string login, string email);
    }

    public class ScoreloopClient
    {
        /// <summary>
        /// Guards the leaderboard, the session user and the controllers' state.
        /// </summary>
        internal readonly object Gate = new object();

        /// <summary>
        /// Every submitted score of every mode, highest result first.
        /// </summary>
        private readonly List<Score> board = new List<Score>();

        public ScoreloopClient(ConfigurationBuilder configurationBuilder)
        {
            Session = new Session(new User(Environment.UserName, ""));
        }

        public Session Session { get; private set; }

        public ISessionController CreateSessionController()
        {
            return new SessionController(this);
        }

        public IAchievementsController CreateAchievementsController()
        {
            return new AchievementsController(this);
        }

        public IScoreController CreateScoreController()
        {
            return new ScoreController(this);
        }

        public IScoresController CreateScoresController()
        {
            return new ScoresController(this);
        }

        public IUserController CreateUserController()
        {
            return new UserController(this);
        }

        /// <summary>
        /// Puts the score on the leaderboard and returns its rank in its mode. Call under Gate.
        /// </summary>
        internal int AddScore(Score score)
        {
            int index = 0;
            while (index < board.Count && board[index].Result >= score.Result)
                index++;
            board.Insert(index, score);

            int rank = 0;
            for (int i = 0; i <= index; i++)
            {
                if (board[i].Mode == score.Mode)
                    rank++;
            }
            return rank;
        }

        /// <summary>
        /// The leaderboard of one mode, highest result first. Call under Gate.
        /// </summary>
        internal List<Score> ScoresOf(int mode)
        {
            return board.FindAll(s => s.Mode == mode);
        }
    }

    /// <summary>
    /// Hands an answer over about 300 ms after the request, as described at the top of the file.
    /// </summary>
    internal static class Answers
    {
        private const int DelayMilliseconds = 300;

        /// <summary>
        /// Answers given on timer threads take this, so they come one at a time.
        /// </summary>
        private static readonly object delivering = new object();

        /// <summary>
        /// Keeps waiting timers from being collected before they fire.
        /// </summary>
        private static readonly HashSet<Timer> waiting = new HashSet<Timer>();

        public static void Later(Action answer)
        {
            SynchronizationContext context = SynchronizationContext.Current;

            // This constructor makes the timer its own state and does not start it yet.
            Timer timer = new Timer(state =>
            {
                Timer self = (Timer)state;
                lock (waiting)
                    waiting.Remove(self);
                self.Dispose();

                if (context != null)
                {
                    context.Post(delegate { answer(); }, null);
                }
                else
                {
                    lock (delivering)
                        answer();
                }
            });

            lock (waiting)
                waiting.Add(timer);
            timer.Change(DelayMilliseconds, Timeout.Infinite);
        }
    }

    internal abstract class RequestController : IRequestController
    {
        /// <summary>
        /// Answers not yet given, oldest first: what to put in place, then whom to tell.
        /// </summary>
        private readonly Queue<(Action Settle, Action Tell)> pending = new Queue<(Action Settle, Action Tell)>();

        protected RequestController(ScoreloopClient client)
        {
            Client = client;
        }

        protected ScoreloopClient Client { get; private set; }

        public event EventHandler<RequestControllerEventArgs<IRequestController>> RequestFailed;

#pragma warning disable CS0067 // No request is cancelled here, so this is never raised.
        public event EventHandler<RequestControllerEventArgs<IRequestController>> RequestCancelled;
#pragma warning restore CS0067

        public bool IsProcessing
        {
            get
            {
                lock (Client.Gate)
                    return pending.Count > 0;
            }
        }

        /// <summary>
        /// Queues an answer. When it arrives, settle (if any) runs under the client's lock,
        /// the request stops processing, and then tell runs outside the lock.
        /// </summary>
        protected void AnswerLater(Action settle, Action tell)
        {
            lock (Client.Gate)
                pending.Enqueue((settle, tell));

            Answers.Later(delegate
            {
                (Action Settle, Action Tell) answer;
                lock (Client.Gate)
                {
                    answer = pending.Peek();
                    if (answer.Settle != null)
                        answer.Settle();
                    pending.Dequeue();
                }
                answer.Tell();
            });
        }

        protected void FailLater(Exception error)
        {
            AnswerLater(null, delegate
            {
                if (RequestFailed != null)
                    RequestFailed(this, new RequestControllerEventArgs<IRequestController>(this, error));
            });
        }
    }

    internal sealed class SessionController : RequestController, ISessionController
    {
        public SessionController(ScoreloopClient client) : base(client) { }

        /// <summary>
        /// Does nothing: the session user exists from the start.
        /// </summary>
        public void Authenticate() { }
    }

    internal sealed class AchievementsController : RequestController, IAchievementsController
    {
        public AchievementsController(ScoreloopClient client) : base(client) { }

        /// <summary>
        /// Always false: no achievements are kept.
        /// </summary>
        public bool ShouldSynchronize
        {
            get { return false; }
        }

        public void Synchronize() { }
    }

    internal sealed class ScoreController : RequestController, IScoreController
    {
        public ScoreController(ScoreloopClient client) : base(client) { }

        public event EventHandler<RequestControllerEventArgs<IScoreController>> ScoreSubmitted;

        public Score CreateScore(double result, double minorResult, int mode)
        {
            return new Score(Client.Session.User, result, minorResult, mode);
        }

        public void Submit(Score score)
        {
            lock (Client.Gate)
            {
                int rank = Client.AddScore(score);
                AnswerLater(delegate { score.Rank = rank; }, delegate
                {
                    if (ScoreSubmitted != null)
                        ScoreSubmitted(this, new RequestControllerEventArgs<IScoreController>(this, null));
                });
            }
        }
    }

    internal sealed class ScoresController : RequestController, IScoresController
    {
        private readonly SearchList globalSearchList = new SearchList("global");

        private Score[] scores = new Score[0];

        /// <summary>
        /// The range and mode of the latest request; null before the first.
        /// </summary>
        private Range range;

        private int mode;

        public ScoresController(ScoreloopClient client) : base(client) { }

        public event EventHandler<RequestControllerEventArgs<IScoresController>> ScoresLoaded;

        public SearchList GlobalSearchList
        {
            get { return globalSearchList; }
        }

        /// <summary>
        /// The scores of the latest answer, each a copy carrying its rank.
        /// </summary>
        public Score[] Scores
        {
            get
            {
                lock (Client.Gate)
                    return scores;
            }
        }

        public bool HasNextRange
        {
            get
            {
                lock (Client.Gate)
                    return range != null && range.Offset + range.Length < Client.ScoresOf(mode).Count;
            }
        }

        public bool HasPreviousRange
        {
            get
            {
                lock (Client.Gate)
                    return range != null && range.Offset > 0;
            }
        }

        public void LoadScores(SearchList searchList, Range range, int mode)
        {
            Load(range, mode);
        }

        public void LoadScores(SearchList searchList, User user, int count, int mode)
        {
            lock (Client.Gate)
            {
                int best = Client.ScoresOf(mode).FindIndex(s => s.User == user);
                int offset = best < 0 ? 0 : best / count * count;
                Load(new Range(offset, count), mode);
            }
        }

        public void LoadNextRange()
        {
            lock (Client.Gate)
            {
                Load(new Range(range.Offset + range.Length, range.Length), mode);
            }
        }

        public void LoadPreviousRange()
        {
            lock (Client.Gate)
            {
                Load(new Range(Math.Max(0, range.Offset - range.Length), range.Length), mode);
            }
        }

        private void Load(Range askedRange, int askedMode)
        {
            lock (Client.Gate)
            {
                range = askedRange;
                mode = askedMode;

                List<Score> board = Client.ScoresOf(askedMode);
                List<Score> page = new List<Score>();
                for (int i = askedRange.Offset; i < board.Count && i < askedRange.Offset + askedRange.Length; i++)
                {
                    Score score = new Score(board[i].User, board[i].Result, board[i].MinorResult, board[i].Mode);
                    score.Rank = i + 1;
                    page.Add(score);
                }
                Score[] answer = page.ToArray();

                AnswerLater(delegate { scores = answer; }, delegate
                {
                    if (ScoresLoaded != null)
                        ScoresLoaded(this, new RequestControllerEventArgs<IScoresController>(this, null));
                });
            }
        }
    }

    internal sealed class UserController : RequestController, IUserController
    {
        public UserController(ScoreloopClient client) : base(client) { }

        public event EventHandler<RequestControllerEventArgs<IUserController>> UserUpdated;

        /// <summary>
        /// The session user takes the new login and e-mail when the answer arrives.
        /// </summary>
        public void Update(string login, string email)
        {
            if (email == null || email.IndexOf('@') < 0)
            {
                FailLater(new Exception("The e-mail address \"" + email + "\" is not valid: it has no \"@\"."));
                return;
            }

            AnswerLater(delegate
            {
                Client.Session.User.Login = login;
                Client.Session.User.Email = email;
            }, delegate
            {
                if (UserUpdated != null)
                    UserUpdated(this, new RequestControllerEventArgs<IUserController>(this, null));
            });
        }
    }
}

namespace Scoreloop.CoreSocial.API.Model
{
    public class User
    {
        internal User(string login, string email)
        {
            Login = login;
            Email = email;
        }

        public string Login { get; internal set; }

        public string Email { get; internal set; }
    }

    public class Session
    {
        internal Session(User user)
        {
            User = user;
        }

        public User User { get; private set; }
    }

    public class Score
    {
        internal Score(User user, double result, double minorResult, int mode)
        {
            User = user;
            Result = result;
            MinorResult = minorResult;
            Mode = mode;
        }

        public User User { get; private set; }

        public double Result { get; private set; }

        public double MinorResult { get; private set; }

        public int Mode { get; private set; }

        /// <summary>
        /// 1-based place on the mode's leaderboard; 0 until the score has been ranked.
        /// </summary>
        public int Rank { get; internal set; }
    }

    /// <summary>
    /// A part of a leaderboard: Length entries from the 0-based Offset.
    /// </summary>
    public class Range
    {
        public Range(int offset, int length)
        {
            Offset = offset;
            Length = length;
        }

        public int Offset { get; private set; }

        public int Length { get; private set; }
    }

    public class SearchList
    {
        internal SearchList(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
