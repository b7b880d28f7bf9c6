// Stand-in for the POS client's WPF kit: runs work on the UI thread (the WPF application's dispatcher).
using System;
using System.Windows;
using System.Windows.Threading;

namespace PeltaLin.Infrastructure.Threading
{
    public static class ThreadManager
    {
        /// <summary>Runs the action on the UI thread: queued when isAsync, else waiting for it. Without a WPF
        /// application, on the thread of the window the action belongs to (its target); without one, here.</summary>
        public static void OnUiThread(Action action, bool isAsync, DispatcherPriority priority)
        {
            var dispatcher = Application.Current?.Dispatcher ?? (action.Target as DispatcherObject)?.Dispatcher;
            if (dispatcher == null || (!isAsync && dispatcher.CheckAccess()))
            {
                action();
            }
            else if (isAsync)
            {
                dispatcher.BeginInvoke(action, priority);
            }
            else
            {
                dispatcher.Invoke(action, priority);
            }
        }
    }
}
