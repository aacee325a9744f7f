// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices.Guide (the phone's message box and
// on-screen keyboard), which MonoGame lacks. It is not the real library: it has only the members
// the game calls, and it uses the console.
//
// What it does:
// - BeginShowMessageBox prints the box (title, text, buttons) and completes at once, calling
//   the callback, if any, before it returns.
// - BeginShowKeyboardInput prints the prompt and reads one line on a background thread, so the
//   game goes on meanwhile; then it calls the callback on that thread. EndShowKeyboardInput
//   gives the line as typed, or null when the input is closed (end of stream), the same each
//   time it is asked, and waits if the line has not come yet. Opening a second keyboard prompt
//   while one is open throws InvalidOperationException, as the phone does.

using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Alert,
        Error,
        Warning
    }

    public static class Guide
    {
        private static readonly object gate = new object();

        private static bool keyboardOpen;

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("Message box [" + icon + "] " + title + ": " + text + " [" + string.Join(" | ", buttons ?? new string[0]) + "]");

            GuideAsyncResult result = new GuideAsyncResult(state, true);
            result.Complete(null);
            if (callback != null)
                callback(result);
            return result;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description, string defaultText, AsyncCallback callback, object state)
        {
            lock (gate)
            {
                if (keyboardOpen)
                    throw new InvalidOperationException("A keyboard prompt is already open.");
                keyboardOpen = true;
            }

            Console.WriteLine("Keyboard input: " + title + ": " + description + " (now: \"" + defaultText + "\")");
            Console.Write("> ");

            GuideAsyncResult result = new GuideAsyncResult(state, false);
            Thread reader = new Thread(delegate ()
            {
                string line = Console.ReadLine();
                result.Complete(line);
                lock (gate)
                    keyboardOpen = false;
                if (callback != null)
                    callback(result);
            });
            reader.IsBackground = true;
            reader.Start();
            return result;
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            GuideAsyncResult guideResult = result as GuideAsyncResult;
            if (guideResult == null)
                throw new ArgumentException("Not a result of BeginShowKeyboardInput.", "result");

            guideResult.AsyncWaitHandle.WaitOne();
            return guideResult.Text;
        }

        private sealed class GuideAsyncResult : IAsyncResult
        {
            private readonly ManualResetEvent done = new ManualResetEvent(false);

            public GuideAsyncResult(object state, bool completedSynchronously)
            {
                AsyncState = state;
                CompletedSynchronously = completedSynchronously;
            }

            public object AsyncState { get; private set; }

            public WaitHandle AsyncWaitHandle
            {
                get { return done; }
            }

            public bool CompletedSynchronously { get; private set; }

            public bool IsCompleted
            {
                get { return done.WaitOne(0); }
            }

            /// <summary>
            /// The typed line; null for a message box or when the input was closed.
            /// </summary>
            public string Text { get; private set; }

            public void Complete(string text)
            {
                Text = text;
                done.Set();
            }
        }
    }
}
