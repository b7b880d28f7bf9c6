// Stand-in for the POS client (PosTouch.exe): its UI thread. The client runs its menus on the UI thread, whose
// message loop keeps running for the windows the plug-ins open (also while a modal one is open, and after it is
// hidden), while server notices arrive on other threads.
using System;
using System.Threading;
using System.Windows.Forms;

namespace PosTouch
{
    public sealed class UiThread : IDisposable
    {
        private readonly Thread thread;
        // Calls are marshalled through a control made on the UI thread (Mono's WindowsFormsSynchronizationContext
        // is shared by all threads, so it would not reach this one).
        private Control invoker;

        public UiThread()
        {
            using (var ready = new ManualResetEventSlim())
            {
                Exception failure = null;
                thread = new Thread(() =>
                {
                    try
                    {
                        invoker = new Control();
                        invoker.CreateControl();
                        var handle = invoker.Handle;
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        ready.Set();
                        return;
                    }
                    ready.Set();
                    Application.Run();
                }) { IsBackground = true, Name = "PosTouch UI" };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                if (!ready.Wait(10000))
                {
                    // Bounded, so that a display that never answers fails the caller instead of hanging it.
                    throw new InvalidOperationException("no UI thread: it did not start in 10 s");
                }
                if (failure != null)
                {
                    throw new InvalidOperationException("no UI thread: " + failure.Message, failure);
                }
            }
        }

        /// <summary>Runs the action on the UI thread and returns at once.</summary>
        public void Post(Action action)
        {
            invoker.BeginInvoke(action);
        }

        /// <summary>Ends the message loop and waits (up to 5 s) for the thread to end.</summary>
        public void Dispose()
        {
            invoker?.BeginInvoke(new Action(() =>
            {
                invoker.Dispose();
                Application.ExitThread();
            }));
            thread.Join(5000);
        }
    }
}
