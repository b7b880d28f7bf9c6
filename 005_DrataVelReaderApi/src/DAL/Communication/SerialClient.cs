/*
 * Drives a reader over a serial port. Open parses a colon-separated settings string, opens the
 * port and starts two pool threads. The receive loop here copies bytes into the shared
 * receiveBuffer under lockReceiveBuffer, and the base class StartProcess turns those bytes into
 * messages. Send writes frames straight to the port. Close stops both loops through keepReceiving,
 * releases the port and wakes any waiter.
 */
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Diagnostics;

namespace DrataVel.Reader.Api.DAL.Communication
{
    class SerialClient : CommunicationInterface
    {
        /// <summary>
        /// Keys are single lowercase letters, and Open lowercases the parity field first, so "E"
        /// and "e" both map to Even. A letter not listed throws KeyNotFoundException, which Open
        /// turns into a false result.
        /// </summary>
        private static Dictionary<string, Parity> DIC_PARITY = new Dictionary<string, Parity>   // all kind of parity 
            {
                { "e", Parity.Even },
                { "m", Parity.Mark },
                { "n", Parity.None },
                { "o", Parity.Odd },
                { "s", Parity.Space }
            };
        private static int _BuffLen = 1024;
        private MySerialPort _COM;
        private int _SendTimeOut = 20;
        private int _RcvTimeOut = 20;
        private Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

        public SerialClient()
        {
        }
        public override bool Open(string port)
        {
            try
            {
                if (_COM != null)
                {
                    return false;
                }
                // Two fields mean only the name and baud rate were given, so the defaults of no
                // parity, 8 data bits and 1 stop bit are appended: "COM3:9600" becomes
                // "COM3:9600:n:8:1". Three or four fields leave paras too short, and Open ends in
                // the catch.
                if (port.Split(':').Length == 2)
                {
                    port += ":n:8:1";
                }
                _COM = new MySerialPort();
                var paras = port.Split(':');
                _COM.WriteTimeout = _SendTimeOut * 1000;
                _COM.PortName = paras[0];  
                _COM.BaudRate = int.Parse(paras[1]);  
                _COM.Parity = DIC_PARITY[paras[2].ToLower()];
                _COM.DataBits = int.Parse(paras[3]);
                // Stop bits: "1" gives One, "2" gives Two on the next line, and any other text
                // gives OnePointFive. For example, "COM4:115200:O:7:2" yields Odd parity, 7 data
                // bits and two stop bits.
                _COM.StopBits = paras[4].Equals("1") ? StopBits.One : StopBits.OnePointFive;
                _COM.StopBits = paras[4].Equals("2") ? StopBits.Two : _COM.StopBits;  // stop bit
                _COM.Open();
                keepReceiving = true;
                StartReceive();
                StartProcess();
                return true;
            }
            catch
            {
                Close();
                return false;
            }
        }
        private void StartReceive()
        {
            ThreadPool.QueueUserWorkItem((o) => {
                stopwatch.Start();
                while (keepReceiving)
                {
                    try
                    {
                        // Read blocks. A timeout is ignored; any other exception closes the link
                        // and ends the loop, as does keepReceiving becoming false.
                        int rcvCount = _COM.Read(rcvBuff, 0, rcvBuff.Length);
                        if (rcvCount > 0)
                        {
                            lock (lockReceiveBuffer)
                            {
                                //Cache is full
                                while ((rcvCount + receiveBuffer.DataCount) > MAX_BUFFER_LEN)
                                {
                                    // Waits up to 10 s at a time for StartProcess to consume
                                    // frames and free room, and rechecks the condition after each
                                    // wake or timeout.
                                    Monitor.Wait(lockReceiveBuffer, 10000);
                                }

                                receiveBuffer.WriteBuffer(rcvBuff, 0, rcvCount);
                                Monitor.PulseAll(lockReceiveBuffer);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (!(ex is TimeoutException))
                        {
                            // When the error comes from Close having already cleared
                            // keepReceiving, Close is not called a second time.
                            if (keepReceiving)
                            {
                                Close();
                            }
                            break;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// send data
        /// </summary>
        /// <param name="data">Send data buffer</param>
        public override void Send(byte[] data)
        {
            // Serializes writes so that frames from different callers are not interleaved on the
            // port. Write errors are swallowed, so callers get no failure signal.
            lock (this)
            {
                try
                {
                    _COM.Write(data, 0, data.Length);
                }
                catch
                {
                }
            }
        }
        public override void Close()
        {
            try
            {
                keepReceiving = false;

                if (_COM != null)
                {
                    if (_COM.IsOpen)
                    {
                        _COM.Close();
                    }
                    _COM.Dispose();
                    _COM = null;
                }

                lock (lockReceiveBuffer)
                {
                    Monitor.PulseAll(lockReceiveBuffer);
                }
            }
            catch
            {
            }
        }
        public override void Dispose()
        {
            Close();
        }
    }

    /// <summary>
    /// Weird problem: Serialport (virtual serial, COM1 with COM2, and then the software of the end of the other) is particularly easy to raise the security of the anomaly, must be processed, otherwise it will be a bug
    /// </summary>
    class MySerialPort : SerialPort
    {
        /// <summary>
        /// Dispose fully only while the port still exists
        /// </summary>
        new public void Dispose()
        {
            // Hides SerialPort.Dispose rather than overriding it, so it runs only through a
            // MySerialPort-typed reference such as _COM. Dispose(true) runs only while the port
            // name is still listed by the system. For a removed device it calls Dispose(false),
            // which the override below turns into a no-op.
            foreach (var name in System.IO.Ports.SerialPort.GetPortNames())
            {
                if (this.PortName.Equals(name))
                {
                    Dispose(true);
                    return;
                }
            }
            Dispose(false);
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Closes only the underlying stream and does not call base.Dispose.
                    // Exceptions, such as BaseStream throwing on a port that is not open, are
                    // swallowed.
                    BaseStream.Close();
                }
            }
            catch (Exception )
            {
            }
        }
    }
}
