/*
 * A modal waiting window that runs ThreadAction on its own thread once loaded and closes itself
 * with the result: true for success, false for a false return, an exception or a timeout. When
 * Timeout is positive, a thread-pool loop checks the elapsed time each second, aborts a worker
 * that is still running and closes the window as failed. Every close is sent to the UI thread and
 * guarded by IsDisposed, so when two of them race, the later one does nothing. ThreadAction and
 * Timeout must be set before showing the window, because Loaded reads them.
 */
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.UIKit.Controls;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using PeltaLin.Infrastructure.Threading;

namespace PeltaLin.CustomerHistoryModule.Views
{
    public partial class WaitingWorkerMainWin : WindowEx
    {
        /// <summary>
        /// Set by the Closed handler. It stops queued closes from setting DialogResult on a window
        /// that has already closed, which WPF rejects with an exception.
        /// </summary>
        bool IsDisposed = false;
        bool isFormClosed = false;
        /// <summary>
        /// Kept in a field so that the timeout loop can test whether the worker is still running
        /// and abort it.
        /// </summary>
        private Thread _thread;
        /// <summary>
        /// Returns true on success. If it is null, Loaded starts nothing and the window stays open
        /// until something else closes it.
        /// </summary>
        public Func<bool> ThreadAction;

        public WaitingWorkerMainWin()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(WaitingWorkerMainWin_Loaded);
            this.Closed += WaitingWorkerMainWin_Closed;
        }

        private void WaitingWorkerMainWin_Closed(object sender, EventArgs e)
        {
            IsDisposed = true;
        }

        /// <summary>
        /// 初始文字显示
        /// </summary>
        public string MessageText
        {
            get { return tbMessage.Text; }
            set { tbMessage.Text = value; }
        }

        /// <summary>
        /// 超时时间（秒）
        /// </summary>
        public int Timeout
        {
            // Zero or a negative value turns the timeout off.
            get; set;
        }

        private void WaitingWorkerMainWin_Loaded(object sender, RoutedEventArgs e)
        {
            if (ThreadAction != null)
            {
                _thread = new Thread(new ThreadStart(() =>
                {
                    try
                    {
                        // The action runs on the worker thread, so anything it does to the UI has
                        // to go through the dispatcher.
                        if (ThreadAction())
                        {
                            ThreadManager.OnUiThread(() =>
                            {
                                if (!IsDisposed)
                                {
                                    this.DialogResult = true;
                                    this.Close();
                                }
                            }, true, DispatcherPriority.Background);
                        }
                        else
                        {
                            ThreadManager.OnUiThread(() =>
                            {
                                if (!IsDisposed)
                                {
                                    this.DialogResult = false;
                                    this.Close();
                                }

                            }, true, DispatcherPriority.Background);
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggerFactory.GetLogger().ErrorAsync("Lock Operation：" + ex.ToString());

                        ThreadManager.OnUiThread(() =>
                        {
                            if (!IsDisposed)
                            {
                                // A failed or aborted action reports failure, as a timeout does.
                                this.DialogResult = false;
                                this.Close();
                            }
                        }, true, DispatcherPriority.Background);
                    }
                }));
                _thread.Start();

                if (Timeout > 0 && !isFormClosed)
                {
                    // The start time is taken at load. With Timeout 5, the check that first sees 5
                    // or more elapsed seconds closes the window, about 5 to 6 seconds after load.
                    DateTime now = DateTime.Now;
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        while (!isFormClosed)
                        {
                            Thread.Sleep(1000);

                            if ((DateTime.Now - now).TotalSeconds >= Timeout)
                            {
                                // An aborted worker ends in its catch block, which logs and queues
                                // its own false close. The IsDisposed guard turns whichever close
                                // comes second into a no-op.
                                if (_thread.IsAlive)
                                    _thread.Abort();

                                ThreadManager.OnUiThread(() =>
                                {
                                    if (!IsDisposed)
                                    {
                                        this.DialogResult = false;
                                        this.Close();
                                    }
                                }, true, DispatcherPriority.Background);

                                // Leaving the loop here means the timeout acts only once.
                                return;
                            }
                        }
                    });
                }
            }
        }
    }
}
