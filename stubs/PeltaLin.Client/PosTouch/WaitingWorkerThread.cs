// Stand-in for the POS client (PosTouch): runs work behind a "please wait" window; the stand-in runs it inline.
using System;

namespace PosTouch
{
    public static class WaitingWorkerThread
    {
        public static bool Lock(string title, string message, Func<bool> work)
        {
            return work();
        }

        public static bool LockForWPF(string message, Func<bool> work)
        {
            return work();
        }
    }
}
