/*
 * Pulses a reader's GPO outputs as a timed alarm. KeepAlarm stores the port-to-level map and the
 * duration, then pulses waitKeepAlarm. A single thread-pool worker, started by the client
 * constructor, waits for that pulse, sends the map to the reader, sleeps for the duration and then
 * sends the same ports set to 0. Nothing here clears keepRunKeepAlarm, so the worker keeps looping
 * once started.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DrataVel.Reader.Api.DAL;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;

namespace DrataVel.Reader.Api.Plus
{
    public class GoutManager
    {
        // 获取或设置此EPC设备的通讯控制对象
        private string link;
        private GClient client;


        /// <summary>
        /// Guards RunKeepAlarm so one manager starts at most one worker.
        /// </summary>
        private bool keepRunKeepAlarm = false;
        private object waitKeepAlarm = new object();

        private int alarmTime = 1000;
        /// <summary>
        /// Also serves as the pending flag the worker checks before deciding whether to wait.
        /// </summary>
        private Dictionary<System.Byte, System.Byte> alarmGpoSet = null;


        /// <summary>
        /// No worker is started and client stays null, so KeepAlarm has no effect on an instance
        /// built this way.
        /// </summary>
        public GoutManager()
        {
        }

        public GoutManager( GClient cl)
        {
            // The worker starts before client is assigned; it copes because it checks client for
            // null before sending.
            RunKeepAlarm();
            this.client = cl;
            this.link = this.client.Name;
        }
        /// <summary>
        /// keepTime is in milliseconds. An alarm set while the worker is not waiting (not started yet,
        /// or an earlier alarm still sleeping) runs when it next looks; a newer call replaces it.
        /// </summary>
        public void KeepAlarm(Dictionary<System.Byte, System.Byte> gpoSet, int keepTime)
        {
            this.alarmTime = keepTime;
            this.alarmGpoSet = gpoSet;
            lock (this.waitKeepAlarm) { Monitor.Pulse(this.waitKeepAlarm); }
        }

        /// <summary>
        /// 开启报警线程
        /// </summary>
        private void RunKeepAlarm()
        {
            if (this.keepRunKeepAlarm)
            {
                return;
            }
            this.keepRunKeepAlarm = true;

            ThreadPool.QueueUserWorkItem((o) =>
            {
                while (this.keepRunKeepAlarm)
                {
                    try
                    {
                        // Each pass blocks here until KeepAlarm pulses, unless an alarm is already set.
                        lock (this.waitKeepAlarm) { if (this.alarmGpoSet == null) Monitor.Wait(this.waitKeepAlarm); }

                        MsgAppSetGpo msg2 = new MsgAppSetGpo();
                        msg2.DicGPO = this.alarmGpoSet;
                        // Cleared right after it is taken, so each stored map produces one on-off
                        // cycle.
                        this.alarmGpoSet = null;

                        if (this.client != null && msg2.DicGPO != null)
                        {
                            this.client.SendUnsynMsg(msg2);
                            System.Threading.Thread.Sleep(this.alarmTime);
                            // The reset message reuses the same ports with every level set to 0;
                            // for example, {1:1, 3:1} becomes {1:0, 3:0}.
                            Dictionary<System.Byte, System.Byte> temGpoSet = new Dictionary<System.Byte, System.Byte>();
                            foreach (KeyValuePair<System.Byte, System.Byte> item in msg2.DicGPO)
                            {
                                temGpoSet.Add(item.Key, 0);
                            }
                            msg2.DicGPO = temGpoSet;
                            this.client.SendUnsynMsg(msg2);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }
    }
}
