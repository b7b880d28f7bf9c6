/*
 * Runs timed or count-limited 6c inventories on one reader and gathers the results as DataRow
 * objects, one per distinct EPC. The constructor subscribes to the client's tag, inventory-over
 * and disconnect events, and tag events fill dicTagRow while an inventory method waits. Each
 * Inventory6c method clears the dictionary, sends a stop and then a synchronous inventory command,
 * and waits in its own way: a fixed sleep, the reader's over event, or an expected tag count. It
 * then copies the rows out under lockDicTagRow and sends stop. Null comes back both when nothing
 * was read and when the command fails, so errMsg tells the cases apart.
 */
using System;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.DAL;

using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Trans;

using DrataVel.Reader.Api.Plus.Entity;
using System.Threading;

namespace DrataVel.Reader.Api.Plus
{
    public class InventoryClientManager
    {
        // 获取或设置此EPC设备的通讯控制对象
        private string link;
        private GClient client;

        /// <summary>
        /// Keyed by the raw EPC string. It is written from the client's event callbacks and read by
        /// the inventory methods, both under lockDicTagRow.
        /// </summary>
        private Dictionary<string, DataRow> dicTagRow = new Dictionary<string, DataRow>();
        private object lockDicTagRow = new object();
        private object lockWait = new object();
        public delegateTcpDisconnected triggerClientTcpDisconnected;

        /// <summary>
        /// Starts true and goes false only through Close or a matching disconnect; nothing sets it
        /// back.
        /// </summary>
        private bool isConnected = true;

        public eRfidProtocol TagType
        {
            get { return tagType; }
            set { tagType = value; }
        }

        public UInt32 AntEnable
        {
            get { return antEnable; }
            set { antEnable = value; }
        }

        private eRfidProtocol tagType = eRfidProtocol.ISO18000_6c;
        /// <summary>
        /// This default is passed unchanged as AntennaEnable in each inventory command.
        /// </summary>
        private UInt32 antEnable = (UInt32)0x01;

        #region 支持的属性
        private bool readTid = false;
        public bool ReadTid
        {
            get { return readTid; }
            set { readTid = value; }
        }

        private bool readUserdata = false;
        public bool ReadUserdata
        {
            get { return readUserdata; }
            set { readUserdata = value; }
        }

        public bool IsConnected
        {
            get
            {
                return isConnected;
            }
        }

        private object waitOverObj = new object();
        /// <summary>
        /// Tag threshold for Inventory6cByTagCount. It keeps the last expected count after that
        /// call, and every tag event compares against it.
        /// </summary>
        private int waitCount = 0;
        #endregion


        public InventoryClientManager()
        {
        }

        public InventoryClientManager( GClient cl)
        {
            this.client = cl;
            // The handlers are not removed anywhere here, so this manager receives the client's
            // events for as long as the client raises them.
            this.client.OnEncapedTagEpcLog += new delegateEncapedTagEpcLog(this.OnEncapedTagEpcLog);
            this.client.OnEncapedTagEpcOver += new delegateEncapedTagEpcOver(this.delegateEncapedTagEpcOver);
            this.client.OnTcpDisconnected += new delegateTcpDisconnected(this.OnTcpDisconnected);
            this.link = this.client.Name;
         }
        /// <summary>
        /// Inventories for a fixed time by sleeping timeout milliseconds while tag events fill the
        /// dictionary, then sending stop. Returns null with the initial errMsg when no tag was
        /// seen.
        /// </summary>
        public List<DataRow> Inventory6cByTime(int timeout, out string  errMsg)
        {
            List<DataRow> list = null;
            errMsg = "盘存命令下发成功-数量0";
            try
            {
                // Cleared outside lockDicTagRow before the new inventory starts, so rows from a
                // previous run are dropped.
                if (this.dicTagRow != null) { this.dicTagRow.Clear(); }
                if ((this.sendInventoryMsg() == 0))
                {
                    System.Threading.Thread.Sleep(timeout);
                    // Stop is sent once right after the wait and again after the copy.
                    this.client.SendUnsynMsg(new MsgBaseStop());

                    if (dicTagRow != null && dicTagRow.Count > 0)
                    {
                        list = new List<DataRow>();
                        lock (lockDicTagRow)
                        {
                            foreach (KeyValuePair<string,DataRow> item in dicTagRow)
                            {
                                list.Add(item.Value);
                            }
                        }
                    }
                }
                else
                {
                    errMsg = "盘点命令下发失败.";
                    return null;
                }
                this.client.SendUnsynMsg(new MsgBaseStop());
            }
            catch
            {
                errMsg = "未处理的异常";
            }
            return list; 
        }

        /// <summary>
        /// Lets the reader time the inventory by passing timeout in the command, then waits for the
        /// over event. The extra 300 ms allows for the event arriving after the reader stops; for
        /// example, timeout 2000 waits at most 2300 ms. With timeout 0 no Timeout is set and the
        /// wait is only 300 ms.
        /// </summary>
        public List<DataRow> Inventory6cByTimeM(int timeout, out string errMsg)
        {
            List<DataRow> returnList = null;
            errMsg = "盘存命令下发成功-数量0";
            try
            {
                if (this.dicTagRow != null) { this.dicTagRow.Clear(); }
                if (this.sendInventoryMsg((uint)timeout) == 0)
                {
                    lock (this.waitOverObj) { Monitor.Wait(this.waitOverObj, timeout + 300); }

                    if (dicTagRow != null && dicTagRow.Count > 0)
                    {
                        returnList = new List<DataRow>();
                        lock (lockDicTagRow)
                        {
                            foreach (KeyValuePair<string, DataRow> item in dicTagRow)
                            {
                                returnList.Add(item.Value);
                            }
                        }
                    }
                }
                else
                {
                    errMsg = "盘点命令下发失败.";
                    return null;
                }
                this.client.SendUnsynMsg(new MsgBaseStop());
            }
            catch
            {
                errMsg = "未处理的异常";
            }

            return returnList;
        }

        /// <summary>
        /// Waits up to timeout milliseconds, but returns early once OnEncapedTagEpcLog sees at
        /// least expectantCount distinct tags and pulses lockWait.
        /// </summary>
        public List<DataRow> Inventory6cByTagCount(int timeout, int expectantCount, out string errMsg)
        {
            List<DataRow> returnList = null;
            errMsg = "盘存成功";
            try
            {
                if (this.dicTagRow != null) { this.dicTagRow.Clear(); }
                // Set before the command goes out so the first tag events already compare against
                // the new threshold.
                this.waitCount = expectantCount;

                if ((this.sendInventoryMsg() == 0))
                {
 
                    lock (this.lockWait) { Monitor.Wait(this.lockWait, timeout); }

                    this.client.SendUnsynMsg(new MsgBaseStop());
                    if (dicTagRow != null && dicTagRow.Count > 0)
                    {
                        returnList = new List<DataRow>();
                        lock (lockDicTagRow)
                        {
                            foreach (KeyValuePair<string, DataRow> item in dicTagRow)
                            {
                                returnList.Add(item.Value);
                            }
                        }
                    }
                }
                else
                {
                    errMsg = "盘点命令下发失败.";
                    return null;
                }
                this.client.SendUnsynMsg(new MsgBaseStop());
            }
            catch
            {
                errMsg = "未处理的异常";
            }
            return returnList;
        }

        /// <summary>
        /// Synchronous, unlike the stops sent inside the inventory methods; any RtCode except 255
        /// counts as stopped. Throws if Close has already cleared client.
        /// </summary>
        public bool stop()
        {
            MsgBaseStop stopMsg = new MsgBaseStop();
            this.client.SendSynMsg(stopMsg);
            return stopMsg.RtCode != 255;
        }
        private int sendInventoryMsg()
        {
            return this.sendInventoryMsg(0);
        }

        /// <summary>
        /// Returns the reader's RtCode, with 0 meaning accepted. For any TagType other than
        /// ISO18000_6c nothing is sent and 0 is returned, which callers treat as success.
        /// </summary>
        private int sendInventoryMsg(UInt32 timeout)
        {
            int result = 0;
            if (this.TagType == eRfidProtocol.ISO18000_6c)
            {
                MsgBaseStop stopMsg = new MsgBaseStop();
                // A stop goes out first, without waiting for a reply, before the new inventory
                // command.
                this.client.SendUnsynMsg(stopMsg);
                MsgBaseInventoryEpc msg = new MsgBaseInventoryEpc();
                msg.AntennaEnable = this.antEnable;
                msg.InventoryMode = 0x01;
                if (readTid)
                {
                    // TID reading is added to the command only when ReadTid is true.
                    msg.ReadTid = new ParamEpcReadTid();
                    msg.ReadTid.Mode = 0x00;
                    msg.ReadTid.Len = 6;
                }

                // 0 leaves the command's Timeout untouched; only Inventory6cByTimeM passes a
                // non-zero value.
                if (timeout > 0)
                {
                    msg.Timeout = timeout;
                }
                this.client.SendSynMsg(msg);
                result = msg.RtCode;
            }
            return result;
        }


        private string GetReaderId()
        {
            string ipId = "";
            if (!string.IsNullOrEmpty(this.link))
            {
                string[] parts = this.link.Split(':');
                string[] ips = parts[0].Split('.'); //192.168.1.123
                foreach (string item in ips)
                {
                    ipId += item.PadLeft(3, '0');
                }
            }

            return ipId;
        }
        public void Close()
        {
            // Once client is null, the inventory methods fail inside their try blocks and return
            // the exception error message, while stop throws.
            lock (this)
            {
                if (this.client != null)
                {
                    this.client.Close();
                    this.client = null;
                    this.isConnected = false;
                }
            }
        }

        /// <summary>
        /// A tag not yet in the dictionary gets a new row with FristTime set and a count of 1 on
        /// its antenna. A repeat only adds one to its antenna count, so the stored row keeps the
        /// first read's RSSI, phase and other fields.
        /// </summary>
        public void OnEncapedTagEpcLog(EncapedLogBaseEpcInfo msg)
        {
            if (msg != null)
            {
                lock (lockDicTagRow)
                {
                    if (dicTagRow == null)
                    {
                        dicTagRow = new Dictionary<string, DataRow>();
                    }
                    if (!dicTagRow.ContainsKey(msg.logBaseEpcInfo.Epc))
                    {
                        DataRow dataRow = new DataRow(msg.reader, msg.logBaseEpcInfo);
                        dataRow.FristTime = DateTime.Now;
                        dicTagRow.Add(msg.logBaseEpcInfo.Epc, dataRow);
                    }
                    else
                    {
                       dicTagRow[msg.logBaseEpcInfo.Epc].PlusAntId(msg.logBaseEpcInfo.AntId);
                    }
                }

                // Checked after every tag event. Once the distinct count reaches waitCount,
                // lockWait is pulsed to wake Inventory6cByTagCount.
                if (dicTagRow.Count >= waitCount)
                {
                    lock (lockWait)
                    {
                        Monitor.Pulse(lockWait);
                    }
                }
            }
        }

        // 盘存结果
        public void delegateEncapedTagEpcOver(EncapedLogBaseEpcOver msg)
        {
            if (msg != null)
            {
                // Wakes Inventory6cByTimeM when the reader reports the inventory is over.
                lock (this.waitOverObj) { Monitor.Pulse(this.waitOverObj); }
            }
        }
        /// <summary>
        /// reader 掉线 triggerClientTcpDisconnected
        /// </summary>
        /// <param name="readerName"></param>
        public void OnTcpDisconnected(string readerName)
        {
            try
            {
                // Reacts only to a disconnect of this manager's own reader. Unlike Close it keeps
                // the client reference, then forwards the name to triggerClientTcpDisconnected;
                // exceptions are swallowed.
                if (this.client != null && this.client.Name.Equals(readerName))
                {
                    this.client.Close();
                    this.isConnected = false;
                    if (this.triggerClientTcpDisconnected != null)
                    {
                        this.triggerClientTcpDisconnected.Invoke(readerName);
                    }

                }
            }
            catch
            {
            }
        }

        public static int MAX_ANT_COUNT = 16;

    }
  
}
