// Stand-in for the POS client (PosTouch): runs an action on a worker thread while the client shows a wait
// message, and returns the action's result. A module may replace the WPF wait dialog (LockForWPFFunc).
using System;
using System.Threading;

namespace PosTouch
{
    public static class WaitingWorkerThread
    {
        /// <summary>The WPF wait dialog: (message, action, timeout in seconds) → result. Null: the action runs without one.</summary>
        public static Func<string, Func<bool>, int, bool> LockForWPFFunc { get; set; }

        /// <summary>Runs the action on a worker thread and waits for it; an exception counts as false.</summary>
        public static bool Lock(string title, string message, Func<bool> threadAction)
        {
            bool result = false;
            var thread = new Thread(() =>
            {
                try
                {
                    result = threadAction();
                }
                catch (Exception)
                {
                    result = false;
                }
            });
            thread.Start();
            thread.Join();
            return result;
        }

        public static bool LockForWPF(string message, Func<bool> threadAction, int timeout = 0)
        {
            var lockForWPF = LockForWPFFunc;
            return lockForWPF != null ? lockForWPF(message, threadAction, timeout) : Lock(null, message, threadAction);
        }
    }
}
