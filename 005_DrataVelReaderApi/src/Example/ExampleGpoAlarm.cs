/*
 * Console demo that connects to a reader over TCP and drives one GPO output high for three seconds
 * through GoutManager.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.DAL;

namespace DrataVel.Reader.Api.Example
{
    /// <summary>
    /// indicional connect reader 
    /// </summary>
    public class ExampleGpoAlarm
    {
        private static void Main()
        {
            GClient _client = new GClient();
            eConnectionAttemptEventStatusType attemptEventStatus;
            // The address string goes through ExampleSettings.Address before connecting; 3000 is
            // the timeout argument to OpenTcp.
            if (_client.OpenTcp(Example.ExampleSettings.Address("192.168.1.168:8160"), 3000, out attemptEventStatus))
            {
                Console.WriteLine("Connect successful.");
                Plus.GoutManager gm = new Plus.GoutManager(_client);
                Console.WriteLine("alarm test.");
                // Returns at once. The manager's worker sets port 1 to 1, waits 3000 ms, then
                // sends port 1 back to 0.
                gm.KeepAlarm(new Dictionary<byte, byte>() { { 1, 1 } }, 3000);

            }
            else
            {
                Console.WriteLine("Connect failure.");
            }
            // Blocking here keeps the process alive while the thread-pool worker, which does not
            // hold the process open, finishes the alarm.
            Console.ReadKey();
        }

    }
}
