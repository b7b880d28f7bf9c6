/*
 * Connects the shared WaitingWorkerThread lock hook to a WPF modal window. Init assigns LockForWPF
 * to LockForWPFFunc. Each later call then opens a WaitingWorkerMainWin on the UI thread, which
 * runs the given action and returns its outcome as the dialog result.
 */
using PeltaLin.CustomerHistoryModule.Views;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.Infrastructure.Threading;
using PosTouch;
using PosTouch.Common;
using System;
using System.Windows;
using System.Windows.Threading;

namespace PeltaLin.CustomerHistoryModule.Common
{
    class WaitingWorkerThreadEx
    {
        public static void Init()
        {
            WaitingWorkerThread.LockForWPFFunc = LockForWPF;
        }

        public static bool LockForWPF(string messageText, Func<bool> threadAction, int timeout = 0)
        {
            bool isSuccessful = false;
            ThreadManager.OnUiThread(() =>
            {
                WaitingWorkerMainWin tempWin = new WaitingWorkerMainWin();
                tempWin.MessageText = messageText;
                tempWin.ThreadAction = threadAction;
                tempWin.Timeout = timeout;
                // The dialog result is null when the window closes without one, and that counts as
                // failure.
                isSuccessful = tempWin.ShowDialog() ?? false;
            }, false, DispatcherPriority.Background);
            return isSuccessful;
        }
    }
}
