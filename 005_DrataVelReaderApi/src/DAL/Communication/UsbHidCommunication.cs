/*
 * Finds and opens a USB HID device through the Windows SetupAPI and HID functions, and exchanges
 * fixed-size reports with it through an overlapped FileStream. Open connects with the path and
 * window handle stored by the constructor, opens the device with CreateDevice (which reads the
 * report lengths and builds the stream), then starts a chain of asynchronous reads in which each
 * completed read raises DataRecieved and starts the next. The two-argument constructor subscribes
 * handlers that append incoming bytes to the inherited receive buffer under bufferLock and run
 * Close when the device is lost. Send splits outgoing data into output reports. An IOException on
 * read and Close both end in Dispose, which releases the stream and the raw handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DrataVel.Reader.Api.DAL.Communication;
using System.Threading;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace DrataVel.Reader.Api.DAL.Communication
{
    /// <summary>
    /// USB Communication, that uses the HID interface
    /// </summary>
    class UsbHidCommunication : CommunicationBase, IDisposable
    {
        /// <summary>
        /// Values of the Win32 constants of the same names, passed to RegisterDeviceNotification,
        /// SetupDiGetClassDevs and CreateFile below.
        /// </summary>
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const uint DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        private const uint DIGCF_PRESENT = 0x02;
        private const uint DIGCF_DEVICEINTERFACE = 0x10;
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint OPEN_EXISTING = 3;
        private const uint FILE_FLAG_OVERLAPPED = 0x40000000;

        /// <summary>
        /// Backing delegate for Closed; read directly by OnClosed, so it is null until a handler is
        /// added.
        /// </summary>
        private EventHandler closed;
        /// <summary>
        /// The event, that occurs, if the connection breaks down.
        /// </summary>
        public event System.EventHandler Closed
        {
            add
            {
                // Lock-free subscription: read the current delegate, build the combined one, and
                // publish it only if no other thread replaced the field in between; otherwise
                // CompareExchange returns the newer value and the loop retries with it.
                EventHandler event_ = closed;
                EventHandler system;
                do
                {
                    system = event_;
                    EventHandler value_ = (EventHandler)System.Delegate.Combine(system, value);
                    event_ = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref closed, value_, system);
                }
                while ((event_ != system));

            }
            remove
            {
                // Same compare-and-swap loop as add, using Delegate.Remove so a concurrent add or
                // remove is not lost.
                EventHandler event_ = closed;
                EventHandler system;
                do
                {
                    system = event_;
                    EventHandler value_ = (EventHandler)System.Delegate.Remove(system, value);
                    event_ = System.Threading.Interlocked.CompareExchange<System.EventHandler>(ref closed, value_, system);
                }
                while ((event_ != system));
            }
        }

        /// <summary>
        /// Backing delegate for DataRecieved, invoked by OnDataRecieved from the read-completion
        /// callback thread.
        /// </summary>
        private DataRecievedEventHandler dataRecieved;
        /// <summary>
        /// Occurs, if new data have arrived
        /// </summary>
        public event DataRecievedEventHandler DataRecieved
        {
            add
            {
                // Compare-and-swap retry loop, as in the Closed accessors, so handlers can be
                // added from any thread without a lock.
                DataRecievedEventHandler event_ = dataRecieved;
                DataRecievedEventHandler system;
                do
                {
                    system = event_;
                    DataRecievedEventHandler value_ = (DataRecievedEventHandler)System.Delegate.Combine(system, value);
                    event_ = System.Threading.Interlocked.CompareExchange<DrataVel.Reader.Api.DAL.Communication.DataRecievedEventHandler>(ref dataRecieved, value_, system);
                }
                while ((event_ != system));

            }
            remove
            {
                // Retries until the removal is published against an unchanged field.
                DataRecievedEventHandler event_ = dataRecieved;
                DataRecievedEventHandler system;
                do
                {
                    system = event_;
                    DataRecievedEventHandler value_ = (DataRecievedEventHandler)System.Delegate.Remove(system, value);
                    event_ = System.Threading.Interlocked.CompareExchange<DrataVel.Reader.Api.DAL.Communication.DataRecievedEventHandler>(ref dataRecieved, value_, system);
                }
                while ((event_ != system));
            }
        }

        /// <summary>
        /// Backing delegate for DataSend, raised by WriteData after reports have been written.
        /// </summary>
        private DataSendEventHandler dataSend;
        /// <summary>
        /// Occurs, if this instance sends data.
        /// </summary>
        public event DataSendEventHandler DataSend
        {
            add
            {
                // Compare-and-swap retry loop, as for the other events.
                DataSendEventHandler event_ = dataSend;
                DataSendEventHandler system;
                do
                {
                    system = event_;
                    DataSendEventHandler value_ = (DataSendEventHandler)System.Delegate.Combine(system, value);
                    event_ = System.Threading.Interlocked.CompareExchange<DrataVel.Reader.Api.DAL.Communication.DataSendEventHandler>(ref dataSend, value_, system);
                }
                while ((event_ != system));

            }
            remove
            {
                // Retries the removal until no concurrent change intervened.
                DataSendEventHandler event_ = dataSend;
                DataSendEventHandler system;
                do
                {
                    system = event_;
                    DataSendEventHandler value_ = (DataSendEventHandler)System.Delegate.Remove(system, value);
                    event_ = System.Threading.Interlocked.CompareExchange<DrataVel.Reader.Api.DAL.Communication.DataSendEventHandler>(ref dataSend, value_, system);
                }
                while ((event_ != system));
            }
        }

        private readonly object syncObject;
        private string devicePath;
        private Guid hidGuid;
        private bool isConnected;
        /// <summary>
        /// Overlapped stream over deviceHandle; it is built without owning the handle, so Dispose
        /// closes the two separately.
        /// </summary>
        private FileStream deviceStream = null;
        private IntPtr windowHandle = IntPtr.Zero;
        /// <summary>
        /// Set from the device capabilities in CreateDevice; fixes the buffer size of every read
        /// and the size of every written report.
        /// </summary>
        private int inputReportLength = 0;
        private int outputReportLength = 0;
        /// <summary>
        /// Raw handle from CreateFile; zero means no device is open, which Dispose checks before
        /// closing it.
        /// </summary>
        private IntPtr deviceHandle = IntPtr.Zero;
        /// <summary>
        /// Reallocated for every report written, so each report starts zeroed, including byte 0,
        /// which WriteData never fills.
        /// </summary>
        private byte[] outputBuffer = null;

        /// <summary>
        /// Releases the device stream and the device handle.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization is harmless here because the class declares no finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Releases the device stream and the device handle.
        /// </summary>
        /// <param name="disposing">true to close the device stream too.</param>
        protected void Dispose(bool disposing)
        {
            try
            {
                // The stream is closed first; because it does not own the handle, CloseHandle
                // below is still needed.
                if (disposing && deviceStream != null)
                {
                    deviceStream.Close();
                    deviceStream = null;
                }
                // Fields are reset after release, so a repeated call, as happens when
                // ReadCompleted runs OnClosed and then Dispose, does nothing.
                if (deviceHandle != IntPtr.Zero)
                {
                    UsbHidWINAPI.CloseHandle(deviceHandle);
                    deviceHandle = IntPtr.Zero;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public UsbHidCommunication()
        {
            syncObject = new Object();
            devicePath = string.Empty;
        }
        /// <summary>
        /// Constructor, initializes as defult type
        /// </summary>
        /// <param name="strPath">The control path of the USB module. </param>
        /// <param name="hwnd">window handle</param>
        public UsbHidCommunication(string strPath, IntPtr hwnd)
        {
            syncObject = new Object();
            devicePath = string.Empty;
            // The stored path and window handle are the ones Open later passes to Connect.
            devicePath = strPath;
            windowHandle = hwnd;
            // Received data feeds the receive buffer through HandleDataRecieved, and a lost device
            // runs HandleClosed, which calls Close.
            DataRecieved += new DataRecievedEventHandler(HandleDataRecieved);
            Closed += new EventHandler(HandleClosed);
        }
        /// <summary>
        /// Enables receipt of notifications when a device is attached to or removed from the system.
        /// </summary>
        /// <param name="hWnd">Handle to the window that will receive device events. </param>
        /// <param name="classGuid">Value representing the interface class for which to register for device notifications.</param>
        /// <returns>Returns the notification handle</returns>
        protected IntPtr RegisterDeviceNotification(IntPtr hWnd, Guid classGuid)
        {
            // Fills a DEV_BROADCAST_DEVICEINTERFACE-style structure; Size must be the marshalled
            // size of the structure for the call to accept it.
            UsbHidWINAPI.DeviceBroadcastInterface DevBI = new UsbHidWINAPI.DeviceBroadcastInterface();

            DevBI.Size = Marshal.SizeOf(DevBI);
            DevBI.ClassGuid = classGuid;
            DevBI.DeviceType = DBT_DEVTYP_DEVICEINTERFACE;
            DevBI.Reserved = 0;

            // Returns the notification handle; Connect treats InvalidHandleValue as failure.
            return UsbHidWINAPI.RegisterDeviceNotification(hWnd, DevBI, DEVICE_NOTIFY_WINDOW_HANDLE);
        }
        /// <summary>
        /// Disable notice.
        /// </summary>
        /// <returns></returns>
        protected bool UnregisterDeviceNotification()
        {
            // Passes the stored window handle to the Win32 unregister call.
            return UsbHidWINAPI.UnregisterDeviceNotification(windowHandle);
        }
        /// <summary>
        /// Search USB-device and opens it.
        /// </summary>
        /// <param name="usbVID">VID of the device.</param>
        /// <param name="usbPID">PID of the device.</param>
        /// <returns></returns>
        protected bool OpenDevice(int usbVID, int usbPID)
        {
            // Formats the VID and PID into a substring that is searched for in each device
            // interface path.
            string serchPath = string.Format(WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(266), usbVID, usbPID);

            Guid gid = GetHidGuid();
            // Lists only present devices that expose the HID interface class.
            IntPtr deviceInfoSet = UsbHidWINAPI.SetupDiGetClassDevs(ref gid, null, IntPtr.Zero, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE);
            try
            {
                UsbHidWINAPI.DeviceInterfaceData diData = new UsbHidWINAPI.DeviceInterfaceData();
                diData.Size = Marshal.SizeOf(diData);

                // Enumeration ends when SetupDiEnumDeviceInterfaces returns false past the last
                // interface; the first path containing the search substring is opened, and the
                // rest are not examined.
                for (int nIndex = 0; UsbHidWINAPI.SetupDiEnumDeviceInterfaces(deviceInfoSet, 0, ref gid, (uint)nIndex, ref diData); nIndex++)
                {
                    string path = GetDevicePath(deviceInfoSet, ref diData);
                    if (path.IndexOf(serchPath) >= 0)
                    {
                        return CreateDevice(path);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception ends the search with false, including the one thrown when
                // GetDevicePath returns null and IndexOf is called on it.
                return false;
            }
            finally
            {
                // Runs on every exit, including the early return after CreateDevice, so the device
                // information set is always freed.
                UsbHidWINAPI.SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }
            return false;
        }
        /// <summary>
        /// Get detailed information about the device
        /// </summary>
        /// <param name="deviceInfoSet">Handle to a device information set that contains a requested device information element.</param>
        /// <param name="interfaceData">Device Interface Data Structure</param>
        /// <returns></returns>
        protected string GetDevicePath(IntPtr deviceInfoSet, ref UsbHidWINAPI.DeviceInterfaceData interfaceData)
        {
            UsbHidWINAPI.DeviceInterfaceDetailData diDetail = new UsbHidWINAPI.DeviceInterfaceDetailData();
            // The structure's size field must hold the native header size: 8 on 64-bit processes,
            // 5 on 32-bit ones with packed layout, not the marshalled size of the whole structure.
            if (IntPtr.Size == 8)
                diDetail.Size = 8;
            else
                diDetail.Size = 5;
            // Writes the marshalled structure size to the console as a diagnostic.
            System.Console.WriteLine(WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(312), Marshal.SizeOf(diDetail));

            uint Length = 0;
            // The first call, with no buffer, is expected to fail and only report the required
            // length; the second call fills diDetail using that length.
            if (!UsbHidWINAPI.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref interfaceData, IntPtr.Zero, 0, ref Length, IntPtr.Zero))
            {
                if (UsbHidWINAPI.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref interfaceData, ref diDetail, Length, ref Length, IntPtr.Zero))
                {
                    return diDetail.DevicePath;
                }
            }
            // Returned when either call does not behave as expected; callers then call IndexOf on
            // null, which throws.
            return null;
        }
        /// <summary>
        /// Create the USB device.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <returns></returns>
        protected bool CreateDevice(string devicePath)
        {
            // Share mode 0 opens the device exclusively, and FILE_FLAG_OVERLAPPED is needed for
            // the asynchronous FileStream below.
            deviceHandle = UsbHidWINAPI.CreateFile(devicePath,
                GENERIC_READ | GENERIC_WRITE,
                0,
                IntPtr.Zero,
                OPEN_EXISTING,
                FILE_FLAG_OVERLAPPED,
                IntPtr.Zero);
            if (deviceHandle != UsbHidWINAPI.InvalidHandleValue)
            {
                IntPtr PreparsedData;
                // Preparsed data is required by HidP_GetCaps to read the report byte lengths.
                if (UsbHidWINAPI.HidD_GetPreparsedData(deviceHandle, out PreparsedData))
                {
                    try
                    {
                        UsbHidWINAPI.HidCaps inputCaps;
                        UsbHidWINAPI.HidP_GetCaps(PreparsedData, out inputCaps);
                        // Report lengths include the leading report-ID byte, which is why
                        // WriteData carries only outputReportLength - 1 payload bytes per report.
                        inputReportLength = inputCaps.InputReportByteLength;
                        outputReportLength = inputCaps.OutputReportByteLength;

                        // ownsHandle false leaves deviceHandle to Dispose; isAsync true matches
                        // the overlapped open, and the buffer size is one input report.
                        deviceStream = new FileStream(new SafeFileHandle(deviceHandle, false), FileAccess.ReadWrite, this.inputReportLength, true);
                    }
                    catch (Exception ex)
                    {
                        DrataVel.Reader.Api.Utils.Log.Error(WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(354));
                        System.Console.WriteLine(ex.ToString());
                        return false;
                    }
                }
                else
                {
                    DrataVel.Reader.Api.Utils.Log.Error(WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(448));
                    return false;
                }
            }
            else
            {
                // Resetting to zero keeps Dispose from calling CloseHandle on the invalid handle
                // value.
                deviceHandle = IntPtr.Zero;
                DrataVel.Reader.Api.Utils.Log.Error(WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(498));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Callback after finish read.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        protected void ReadCompleted(IAsyncResult asyncResult)
        {
            // The buffer comes back through AsyncState, as passed by BeginRead, so each read gets
            // its own buffer.
            byte[] localBuffer = (byte[])asyncResult.AsyncState;
            // A null stream means Dispose has already run, so the read chain stops without calling
            // EndRead.
            if (deviceStream == null)
                return;
            try
            {
                int bytesRead = deviceStream.EndRead(asyncResult);
                try
                {
                    // Only the bytes actually read are passed on; for example, 65 bytes read into
                    // a 65-byte buffer yield a 65-byte array.
                    byte[] buffer1 = new byte[bytesRead];
                    Array.Copy(localBuffer, 0, buffer1, 0, bytesRead);
                    OnDataRecieved(buffer1);
                }
                finally
                {
                    // Starting the next read in finally keeps the loop going even if a
                    // DataRecieved handler throws; it only starts after handlers return, so a
                    // blocked handler delays further reads.
                    BeginRead();
                }
            }
            catch (IOException)
            {
                // An IOException is treated as loss of the device: subscribers are told, then the
                // stream and handle are released.
                OnClosed();
                Dispose();
            }
            catch (ObjectDisposedException)
            {
                // The stream was closed while this read was pending; the read loop ends here.
            }
        }
        /// <summary>
        /// transfer data inside 
        /// </summary>
        /// <param name="pData"></param>
        protected void OnDataRecieved(byte[] pData)
        {
            // Reads the field directly; with no subscribers the data is dropped.
            if (dataRecieved != null)
            {
                dataRecieved(this, new DataRecievedEventArgs(pData));
            }
        }
        /// <summary>
        /// transfer event inside
        /// </summary>
        protected void OnClosed()
        {
            if (closed != null)
            {
                closed(this, new System.EventArgs());
            }
        }

        private Guid GetHidGuid()
        {
            // Stores the HID class GUID in hidGuid as well, where Connect later reads it.
            UsbHidWINAPI.HidD_GetHidGuid(out hidGuid);
            return hidGuid;
        }
        private bool Connect(IntPtr hwnd, string strPath)
        {
            devicePath = strPath;
            // Registers the window for HID arrival and removal notifications before the device is
            // opened; a failure stops the connection.
            IntPtr res = RegisterDeviceNotification(hwnd, hidGuid);
            if (res == UsbHidWINAPI.InvalidHandleValue)
            {
                System.Console.WriteLine(WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(558));
                return false;
            }
            // Opens the device; the report lengths and stream must exist before StartRead runs.
            return CreateDevice(strPath);

        }
        private void Disconnect()
        {
            UnregisterDeviceNotification();
            // Dispose here closes the stream and handle, which makes a pending read complete with
            // an error or return early.
            Dispose();

        }
        private void WriteData(byte[] pData)
        {
            // Data shorter than one report goes out as a single report with the payload copied
            // from index 1, leaving byte 0 zero; for example, 10 bytes with outputReportLength 65
            // fill bytes 1 to 10 of a 65-byte report.
            if (pData.Length < this.outputReportLength)
            {
                outputBuffer = new byte[this.outputReportLength];
                Array.Copy(pData, 0, outputBuffer, 1, pData.Length);
                try
                {
                    this.deviceStream.Write(outputBuffer, 0, outputReportLength);
                    if (this.dataSend != null)
                        this.dataSend(this, EventArgs.Empty);
                }
                catch (Exception e)
                {
                    // Write errors in the single-report case are printed, and DataSend is not
                    // raised.
                    System.Console.WriteLine(e.ToString());
                }
            }
            else
            {
                // Number of reports, rounding up: with outputReportLength 65, 130 bytes give 130 /
                // 64 = 2, remainder 2, so 3 reports.
                int num = pData.Length / (this.outputReportLength - 1);
                if ((pData.Length % (this.outputReportLength - 1)) != 0)
                    num++;

                for (int i = 0; i < num; i++)
                {
                    outputBuffer = new byte[this.outputReportLength];
                    int len = this.outputReportLength - 1;
                    // The last report carries the remainder: 130 - 64 * 2 = 2 bytes in the
                    // example; the rest of that report stays zero.
                    if (i == num - 1)
                        len = pData.Length - len * (num - 1);

                    Array.Copy(pData, i * (outputReportLength - 1), outputBuffer, 1, len);
                    // Every report is written at full length; an exception here leaves the earlier
                    // reports already sent and propagates to Send.
                    this.deviceStream.Write(outputBuffer, 0, outputReportLength);
                }
                if (this.dataSend != null)
                    this.dataSend(this, EventArgs.Empty);
            }
        }
        private void BeginRead()
        {
            // A fresh buffer per read, handed over as the async state so ReadCompleted can copy
            // from it.
            byte[] data = new byte[inputReportLength];
            deviceStream.BeginRead(data, 0, this.inputReportLength, new AsyncCallback(ReadCompleted), (Object)data);
        }
        private void HandleDataRecieved(Object sender, DataRecievedEventArgs e)
        {
            if (e.data != null)
            {
                int len = e.data.Length;
                if (len > 0)
                {
                    // Backpressure: while the new bytes would push the receive buffer past 1 MiB
                    // (1048576 bytes), the read thread waits, re-checking after each PulseAll or
                    // at most every 10 seconds.
                    lock (bufferLock)
                    {
                        while (len + this.receiveBuffer.DataCount > 1024 * 1024)
                        {
                            Monitor.Wait(this.bufferLock, 10000);
                        }
                        this.receiveBuffer.WriteBuffer(e.data, 0, len);
                        // Wakes any thread waiting on bufferLock for new data.
                        Monitor.PulseAll(this.bufferLock);
                    }
                }
            }
        }
        /// <summary>
        /// handle closed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void HandleClosed(Object sender, System.EventArgs e)
        {
            DrataVel.Reader.Api.Utils.Log.Error(WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(618));
            // Close stops the process loop, unregisters notifications, releases the device and
            // wakes buffer waiters before the disconnect is reported.
            Close();
            isConnected = false;
            OnDisconnected();
        }

        /// <summary>
        /// Returns the paths of the attached USB-devices.
        /// </summary>
        /// <returns></returns>
        public List<string> GetDevicePaths()
        {
            List<string> result = new List<string>();
            // Same search format as OpenDevice, with two fixed values in the positions where
            // OpenDevice passes the VID and PID.
            string serchPath = string.Format(WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(266), 0x3eb, 0x2409);
            Guid gid = GetHidGuid();
            IntPtr deviceInfoSet = UsbHidWINAPI.SetupDiGetClassDevs(ref gid, null, IntPtr.Zero, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE);
            try
            {
                if (deviceInfoSet != IntPtr.Zero)
                {
                    UsbHidWINAPI.DeviceInterfaceData diData = new UsbHidWINAPI.DeviceInterfaceData();
                    diData.Size = Marshal.SizeOf(diData);

                    // Checks indices 0 to 63 and skips failed indices instead of stopping, so at
                    // most 64 interfaces are examined.
                    for (uint index = 0; index < 64; ++index)
                    {
                        if (UsbHidWINAPI.SetupDiEnumDeviceInterfaces(deviceInfoSet, 0, ref gid, index, ref diData))
                        {
                            string path = GetDevicePath(deviceInfoSet, ref diData);
                            // Keeps paths that contain the search substring, except those ending
                            // with the fixed suffix given here.
                            if (path.IndexOf(serchPath) >= 0 && !path.EndsWith(WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(668)))
                            {
                                result.Add(path);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the paths gathered so far are returned, so failure and no
                // device can both give an empty list.
                DrataVel.Reader.Api.Utils.Log.Error(WKqahgHHhrjmN0FEsn.rSZahbdYwQ1SjNZ6ni.c8op4yKc5Z(680) + ex.ToString());
                System.Console.WriteLine(ex.ToString());
            }
            finally
            {
                UsbHidWINAPI.SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }
            return result;
        }

        #region instance methods
        /// <summary>
        /// Opens the USB device.
        /// </summary>
        /// <param name="strPath">The device path.</param>
        /// <returns></returns>
        public override bool Open(string strPath)
        {
            try
            {
                // Uses the path and window handle stored by the constructor.
                bool bResult = Connect(this.windowHandle, this.devicePath);
                if (bResult == false)
                    return bResult;
                // isRunning is set before the process thread starts, so that thread sees the
                // running state from its first check.
                isRunning = true;
                // The stream created by Connect must exist before reading starts; StartRead only
                // queues the first BeginRead.
                StartRead();
                StartProcessThread();
                isConnected = true;

                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }
        /// <summary>
        /// Send a serial of data packets.
        /// </summary>
        /// <param name="value">The value.</param>
        public override void Send(byte[] value)
        {
            // Locking serializes writes, so the reports of two calls never interleave on the
            // device.
            lock (this)
            {
                try
                {
                    // Exceptions from the multi-report path are swallowed here, so callers get no
                    // signal that a send failed.
                    this.WriteData(value);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Closes this instance.
        /// </summary>
        public override void Close()
        {
            try
            {
                // Cleared first so the process thread stops, before the device is released.
                isRunning = false;
                Disconnect();
                lock (this.bufferLock)
                {
                    // Wakes a read callback blocked in HandleDataRecieved and any other waiter on
                    // bufferLock, so none waits out the full 10-second timeout before re-checking.
                    Monitor.PulseAll(this.bufferLock);
                }
                isConnected = false;
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Starts the asynchronous reading of the USB device on a thread-pool thread.
        /// </summary>
        public void StartRead()
        {
            // The first BeginRead runs on a thread-pool thread; later reads are chained from
            // ReadCompleted.
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.ReadThread));
        }
        /// <summary>
        /// Thread started by StartRead(), that begins the asynchronous reading of the USB device.
        /// </summary>
        /// <param name="state">state is only system call, have no effect.</param>
        private void ReadThread(Object state)
        {
            try
            {
                // A failure to start the first read is swallowed, so Open still reports success.
                this.BeginRead();
            }
            catch (Exception)
            {
            }

        }
    }
}
