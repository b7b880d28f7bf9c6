using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Net.Sockets;

using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Protocol.GxHub;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.DAL.Communication
{
    /// <summary>
    /// Base for all reader links. Subclasses fill receiveBuffer while holding lockReceiveBuffer
    /// and then call Monitor.PulseAll. StartProcess drains that buffer into frames, so both sides
    /// must use this same lock for the wait/pulse handshake to work.
    /// </summary>
    internal abstract class CommunicationInterface : IDisposable
    {
        public eConnectType type;

        protected RingBufferManager receiveBuffer = new RingBufferManager(MAX_BUFFER_LEN);
        protected object lockReceiveBuffer = new object();

        /// <summary>
        /// Upper bound for receiveBuffer, 1024 * 1024 = 1048576 bytes. Receive loops block while a
        /// new chunk would push the buffer past it.
        /// </summary>
        protected const int MAX_BUFFER_LEN = 1024 * 1024;
        /// <summary>
        /// Receive data timeout
        /// </summary>
        protected int recvTimeout = 10000;
        /// <summary>
        /// Receiving buffer
        /// </summary>
        protected byte[] rcvBuff = new byte[1024];
        /// <summary>
        /// Whether to continue to receive data
        /// </summary>
        protected bool keepReceiving = false;

        /// <summary>
        /// Whether the blocked socket client
        /// </summary>
        private bool isBlocking = true;

        /// <summary>
        ///  Data received event
        /// </summary>
        public event delegateMessageReceived OnMessageReceived;

        /// <summary>
        /// Connection disconnected event
        /// </summary>
        public event delegateDisconnected OnDisconnected;

        /// <summary>
        ///  HID Device removal event
        /// </summary>
        public event delegateHidRemoved OnUsbHidRemoved;

        /// <summary>
        ///  Whether to enable RS485 mode
        /// </summary>
        private bool isRs485 = false;
        public bool IsRs485 { get => isRs485; set => isRs485 = value; }

        /// <summary>
        /// RS485 Access device addresses
        /// </summary>
        private byte rs485Address = 0xFF;
        public byte Rs485Address { get => rs485Address; set => rs485Address = value; }

        /// <summary>
        /// Whether to check whether the Ping TCP device is online
        /// </summary>
        private bool isTcpCheckPing = false;
        public bool IsTcpCheckPing { get => isTcpCheckPing; set => isTcpCheckPing = value; }

        /// <summary>
        /// whether to connect
        /// </summary>
        public bool Connected { get { return keepReceiving; } }

        /// <summary>
        /// Check data is printed unpacking error
        /// </summary>
        private bool isUnpackErrorPrint = false;
        public bool IsUnpackErrorPrint { get => isUnpackErrorPrint; set => isUnpackErrorPrint = value; }

        /// <summary>
        /// Whether the blocked socket client
        /// </summary>
        public bool IsBlocking { get => isBlocking; set => isBlocking = value; }

        /// <summary>
        /// Trigger event
        /// </summary>
        /// <param name="msg"></param>
        protected void TriggerMessageEvent(Message msg)
        {
            // Handler exceptions are swallowed so that a failing subscriber cannot end the
            // processing loop that calls this.
            try
            {
                if (OnMessageReceived != null)
                {
                    OnMessageReceived(msg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Trigger connection disconnected event
        /// </summary>
        protected void TriggerDisconnected()
        {
            try
            {
                if (OnDisconnected != null)
                {
                    OnDisconnected();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Trigger HID device event removal
        /// </summary>
        protected void TriggerHidRemoved()
        {
            try
            {
                if (OnUsbHidRemoved != null)
                {
                    OnUsbHidRemoved();
                }
            }
            catch
            {

            }
        }

        #region  interface method
        public virtual bool Open(string device_name, int port)
        {
            return false;
        }
        public virtual bool Open(Socket sConn)
        {
            return false;
        }
        public virtual bool Open(string device_name, int port, int timeout)
        {
            return false;
        }
        public virtual bool Open(string param)
        {
            return false;
        }

        public virtual void Close()
        {
        }

        public virtual void Send(byte[] data)
        {

        }
        public virtual void Send(Message msg)
        {
            if (msg != null)
            {
                // In RS485 mode the message gets mt_13 and the target address before pack(), and
                // toBytes(isRs485) then builds the RS485 byte form.
                if (isRs485)
                {
                    msg.msgType.mt_13 = "1";
                    msg.Rs485Address = rs485Address;
                }
                msg.pack();
                Send(msg.toBytes(isRs485));
            }
        }

        /// <summary>
        /// Hub Message send
        /// </summary>
        /// <param name="msg"></param>
        public virtual void SendHub(HubMessage msg)
        {
            if (msg != null)
            {
                // Same RS485 handling as Send(Message), applied to hub messages.
                if (isRs485)
                {
                    msg.msgType.mt_13 = "1";
                    msg.Rs485Address = rs485Address;
                }
                msg.pack();
                Send(msg.toBytes(isRs485));
            }
        }

        public virtual int Receive(out byte[] buffer)
        {
            buffer = null;
            return 0;
        }
        public virtual bool SetBufferSize(int size)
        {
            return false;
        }
        public virtual void Dispose()
        {
        }
        #endregion

        /// <summary>
        /// Socket option
        /// </summary>
        /// <param name="sConn"></param>
        public void SetIOControl(Socket sConn) {
            // Failures are ignored, and the connection then runs without these keepalive settings.
            try
            {
                uint dummy = 0;
                // Three 32-bit values in the order KeepAliveValues expects: on/off flag, idle
                // time, probe interval (both in ms). Here keepalive is on, the first probe comes
                // after 3000 ms idle, and later probes every 3000 ms.
                byte[] inOptionValues = new byte[System.Runtime.InteropServices.Marshal.SizeOf(dummy) * 3];
                BitConverter.GetBytes((uint)1).CopyTo(inOptionValues, 0);//is open heartbeat
                BitConverter.GetBytes((uint)3000).CopyTo(inOptionValues, System.Runtime.InteropServices.Marshal.SizeOf(dummy));//Heartbeat delay time
                BitConverter.GetBytes((uint)3000).CopyTo(inOptionValues, System.Runtime.InteropServices.Marshal.SizeOf(dummy) * 2);//Heartbeat probe time
                sConn.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
            }
            catch { }
        }

        /// <summary>
        /// Start handler data
        /// </summary>
        protected void StartProcess()
        {
                // Runs one consumer on a pool thread until keepReceiving turns false. Close must
                // PulseAll after clearing keepReceiving, because the untimed Monitor.Wait below
                // would otherwise never return.
                ThreadPool.QueueUserWorkItem((o) =>
                {
                    while (keepReceiving)
                    {
                        // Parsing and event dispatch happen outside the lock, so receive loops can
                        // keep filling the buffer while handlers run.
                        byte[] msgByte = null;
                        lock (lockReceiveBuffer)
                        {
                            try
                            {
                                ushort msgLen = 0;
                                // No byte is judged until at least the header plus two bytes (a
                                // frame with an empty body) is buffered. Until then the thread
                                // sleeps until a receive loop pulses.
                                if (receiveBuffer.DataCount < Message.HEAD_PACKAGE_COUNT+2)
                                {
                                    Monitor.Wait(lockReceiveBuffer);
                                   continue;
                                }

                                byte head = receiveBuffer[0];
                                // Data not starting with Message.head is dropped one byte at a
                                // time until the buffer lines up on a header byte.
                                if (head != Message.head)
                                {
                                    if (isUnpackErrorPrint)
                                    {
                                        Log.Error("The frame header is not 5A,clear head[0x" + Convert.ToString(head, 16).PadLeft(2, '0') + "]");
                                    }
                                    receiveBuffer.Clear(1);
                                    continue;
                                }

                                int packageCount = Message.HEAD_PACKAGE_COUNT;
                                if (isRs485)
                                {
                                    // In RS485 mode byte 5 must match rs485Address, and frames for
                                    // other addresses are skipped byte by byte. The address byte
                                    // makes the header one byte longer.
                                    if (receiveBuffer[5] != rs485Address)
                                    {
                                        receiveBuffer.Clear(1);
                                        continue;
                                    }
                                    packageCount++;
                                }

                                byte[] packageBuffer = new byte[packageCount];
                                // This copy does not consume. The same bytes are read again below
                                // as part of the whole frame, and only Clear removes them.
                                receiveBuffer.ReadBuffer(packageBuffer, 0, packageBuffer.Length);

                                // Bytes 1 and 2 must hold the listed values. Any other value is
                                // treated as a false header, and the scan moves on by one byte.
                                if (packageBuffer[1] != 0x00 && packageBuffer[1] != 0x0F)
                                {
                                    receiveBuffer.Clear(1);
                                    continue;
                                }
                                if (packageBuffer[2] != 0x01)
                                {
                                    receiveBuffer.Clear(1);
                                    continue;
                                }

                                System.Collections.BitArray bitArray = Util.ConvertByteArrayToBitArray(packageBuffer);
                                // The length field is the last 16 bits of the header. For example,
                                // a 7-byte header gives a start bit of 56 - 16 = 40.
                                int length = packageBuffer.Length * 8 - 16;
                                //Get Message Length
                                msgLen = (ushort)Util.CalculateVal(ref bitArray, ref length, 16);

                                // A length above Message.BUFFER_SIZE marks a false header, so only
                                // one byte is dropped and the scan continues.
                                if (msgLen < 0 || msgLen > Message.BUFFER_SIZE)
                                {
                                    receiveBuffer.Clear(1);
                                    continue;
                                }

                                // Whole frame = payload + header + two trailing bytes. For
                                // example, msgLen 10 with a 7-byte header needs 19 bytes.
                                int dataLen = msgLen + packageCount + 2;
                                //data is not enough
                                if (receiveBuffer.DataCount < (dataLen))
                                {
                                    // For a partial frame the bytes stay in place, and the header
                                    // is parsed again once more data arrives.
                                    Monitor.Wait(lockReceiveBuffer);
                                    continue;
                                }

                                msgByte = new byte[dataLen];
                                receiveBuffer.ReadBuffer(msgByte, 0, msgByte.Length);
                                receiveBuffer.Clear(dataLen);

                                // Wakes a receive loop that may be waiting for free space.
                                Monitor.Pulse(lockReceiveBuffer);
                            }
                            catch { }
                        }

                        if (msgByte != null)
                        {
                            Message msg;
                            msg = new Message(msgByte);
                            // A frame with a bad CRC is already removed from the buffer, so it is
                            // dropped, not retried.
                            if (!msg.checkCRC())
                            {
                                Log.Error("crc error[" + Util.ConvertByteArrayToHexString(msg.msgData) + "]");
                                continue;
                            }
                            if (isRs485)
                            {
                                if (msg.Rs485Address != rs485Address)
                                {
                                    continue;
                                }
                            }
                            // HubManage frames are parsed again as HubMessage so subscribers get
                            // the hub type.
                            if (msg.msgType.pType == (int)eTypeMark.HubManage)
                            {
                                msg = new HubMessage(msgByte);
                            }
                            TriggerMessageEvent(msg);
                        }
                    }
                });
        }
    }
}
