/*
 * Holds one connection to a reader and turns its traffic into callbacks and blocking request/reply
 * calls. The Open and Create methods pick a CommunicationInterface (TCP client, serial, RS485, USB
 * HID, or an object that is already connected), subscribe PorcessMessage to its received messages,
 * and record the connection type and the reader name. SendSynMsg and SendHubSynMsg arm a
 * ManualResetEvent in dicMre keyed by the message type, send, and block until PorcessMessage
 * stores a reply under the same key or the timeout passes. Unsolicited messages are sorted in
 * PorcessMessage by type bits and msgId, unpacked into log objects and passed to the Trigger
 * methods; most of these call the plain delegate and then an Encaped delegate that also carries
 * the reader name and serial number. A connection must be opened before anything is sent, and
 * Close releases it and frees the name in the process-wide TCP name list.
 */
using DrataVel.Reader.Api.DAL.Communication;
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Protocol.GxHub;
using DrataVel.Reader.Api.Utils;
using System;
using System.Collections.Generic;
using System.Threading;

namespace DrataVel.Reader.Api.DAL
{
    /// <summary>
    /// 连接上阅读器后返回的client，用以操作阅读器
    /// </summary>
    [Serializable]
    public class GClient
    {
        #region Attributes
        /// <summary>
        /// Current transport. It is null before any Open succeeds and again after Close. Type,
        /// IsBlocking and setIsUnpackErrorPrint check it for null, but the send methods use it
        /// directly, so they need an open connection.
        /// </summary>
        private CommunicationInterface ci;
        /// <summary>
        /// Reader string recorded by OpenTcp, OpenSerial, OpenSerial485 and OpenUsbHid on success.
        /// It is copied into the Encaped wrappers as reader, prefixed to log lines, and used by
        /// Close as the entry to remove from lsTcpConnects.
        /// </summary>
        private string name;
        /// <summary>
        /// Static list shared by every GClient in the process. OpenTcp adds the reader string
        /// before connecting, so a second OpenTcp with the same string, from any instance, reports
        /// Repeat status until Close or a failed first attempt removes it.
        /// </summary>
        public static List<string> lsTcpConnects = new List<string>();
        /// <summary>
        /// Static guard so that only the first GClient constructed calls ThreadPool.SetMinThreads;
        /// later constructors skip the call.
        /// </summary>
        private static bool isInitThreadPool = false;
        /// <summary>
        /// Worker-thread minimum applied by the first constructor. Because of the guard above, a
        /// value set through SetMinThreadPoolSize only takes effect if it is set before the first
        /// GClient is created.
        /// </summary>
        private static int minThreadPoolSize = 60;
        public static int SetMinThreadPoolSize
        {
            // Write-only. Changing it after the first GClient exists does not call SetMinThreads
            // again.
            set { minThreadPoolSize = value; }
        }
        //实时标签日志事件回调声明
        public delegateTagEpcLog OnTagEpcLog;
        //标签盘点一轮结束的回调函数声明
        public delegateTagEpcOver OnTagEpcOver;
        //Tid&User日志回调函数声明
        public delegateTagEpcInventoryAndAccessLog OnTagEpcInventoryAndAccessLog;
        //分组上报日志回调函数声明
        public delegateTagEpcGroupReport OnTagEpcGroupReport;
        //天线切换日志事件回调声明
        public delegateAntChange OnAntChange;
        //天线状态日志事件回调声明
        public delegateAntStatus OnAntStatus;
        //MCU温度日志事件回调声明
        public delegateMcuTemperature OnMcuTemperature;
        //NXP EAS报警日志日志事件回调声明
        public delegateNxpEasAlarm OnNxpEasAlarm;
        //6B标签日志回调函数声明
        public delegateTag6bLog OnTag6bLog;
        //6B标签一轮盘点结束回调函数声明
        public delegateTag6bOver OnTag6bOver;
        //GB标签日志回调函数声明
        public delegateTagGbLog OnTagGbLog;
        //GB标签一轮盘点结束回调函数声明
        public delegateTagGbOver OnTagGbOver;
        //GB Auth日志回调函数声明
        public delegateTagGbAuth OnTagGbAuth;
        //GJB标签日志回调函数声明
        public delegateTagGJbLog OnTagGJbLog;
        //GJB标签一轮盘点结束回调函数声明
        public delegateTagGJbOver OnTagGJbOver;
        //TL标签日志回调函数声明
        public delegateTagTlLog OnTagTlLog;
        //TL标签一轮盘点结束回调函数声明
        public delegateTagTlOver OnTagTlOver;
        //6D标签日志回调函数声明
        public delegateTag6dLog OnTag6dLog;
        //6D标签一轮盘点结束回调函数声明
        public delegateTag6dOver OnTag6dOver;
        // GPI口输入触发盘点开始回调
        public delegateGpiStart OnGpiStart;
        // GPI口输入触发盘点结束回调
        public delegateGpiOver OnGpiOver;
        // GPI口电平变化回调
        public delegateGpiAll OnGpiAll;
        //按键日志回调声明
        public delegateIoKey OnIoKey;
        //NTransport日志回调声明
        public delegateNTransport OnNTransport;
        //Rssi日志回调声明
        public delegateRssiLog OnRssiLog;
        //Rssi一轮盘点结束回调声明
        public delegateRssiOver OnRssiOver;
        //授权回调声明
        public delegateAuth OnAuth;
        //HTTP回调声明
        public delegateHttpUpgradeOver OnHttpUpgradeOver;
        //Jd通道号回调声明
        public delegateJdChannel OnJdChannel;
        //滑动盘点通道号回调声明
        public delegateSlidingInventory OnSlidingInventory;
        //缓存结束回调声明
        public delegateCacheOver OnCacheOver;
        //标签信息封装回调声明
        public delegateEncapedTagEpcLog OnEncapedTagEpcLog;
        //标签结束封装回调声明
        public delegateEncapedTagEpcOver OnEncapedTagEpcOver;
        //Tid&User封装回调声明
        public delegateEncapedTagEpcInventoryAndAccessLog OnEncapedTagEpcInventoryAndAccessLog;
        //分组上报信息封装回调声明
        public delegateEncapedTagEpcGroupReport OnEncapedTagEpcGroupReport;
        //天线切换日志封装回调声明
        public delegateEncapedAntChange OnEncapedAntChange;
        //天线状态日志封装回调声明
        public delegateEncapedAntStatus OnEncapedAntStatus;
        //MCU温度日志封装回调声明
        public delegateEncapedMcuTemperature OnEncapedMcuTemperature;
        //NXP EAS报警日志封装回调声明
        public delegateEncapedNxpEasAlarm OnEncapedNxpEasAlarm;
        //6B标签封装回调声明
        public delegateEncapedTag6bLog OnEncapedTag6bLog;
        //6B标签结束封装回调声明
        public delegateEncapedTag6bOver OnEncapedTag6bOver;
        //GB标签封装回调声明
        public delegateEncapedTagGbLog OnEncapedTagGbLog;
        //GB标签结束封装回调声明
        public delegateEncapedTagGbOver OnEncapedTagGbOver;
        //GB Auth封装回调声明
        public delegateEncapedTagGbAuth OnEncapedTagGbAuth;
        //GJB标签封装回调声明
        public delegateEncapedTagGJbLog OnEncapedTagGJbLog;
        //GJB标签结束封装回调声明
        public delegateEncapedTagGJbOver OnEncapedTagGJbOver;
        //TL标签封装回调声明
        public delegateEncapedTagTlLog OnEncapedTagTlLog;
        //TL标签结束封装回调声明
        public delegateEncapedTagTlOver OnEncapedTagTlOver;
        //6D标签封装回调声明
        public delegateEncapedTag6dLog OnEncapedTag6dLog;
        //6D标签结束封装回调声明
        public delegateEncapedTag6dOver OnEncapedTag6dOver;
        //GPI口盘点开始封装回调声明
        public delegateEncapedGpiStart OnEncapedGpiStart;
        //GPI口盘点结束封装回调声明
        public delegateEncapedGpiOver OnEncapedGpiOver;
        //GPI口电平变化封装回调声明
        public delegateEncapedGpiAll OnEncapedGpiAll;
        //按键日志封装回调声明
        public delegateEncapedIoKey OnEncapedIoKey;
        //NTransport封装回调声明
        public delegateEncapedNTransport OnEncapedNTransport;
        //Rssi日志封装回调声明
        public delegateEncapedRssiLog OnEncapedRssiLog;
        //Rssi一轮盘点结束封装回调声明
        public delegateEncapedRssiOver OnEncapedRssiOver;
        //授权封装回调声明
        public delegateEncapedAuth OnEncapedAuth;
        //HTTP封装回调声明
        public delegateEncapedHttpUpgradeOver OnEncapedHttpUpgradeOver;
        //Jd通道号封装回调声明
        public delegateEncapedJdChannel OnEncapedJdChannel;
        //滑动盘点封装回调声明
        public delegateEncapedSlidingInventory OnEncapedSlidingInventory;
        //缓存结束封装回调声明
        public delegateEncapedCacheOver OnEncapedCacheOver;
        // Tcp异常断开连接回调声明
        public delegateTcpDisconnected OnTcpDisconnected;
        // USB HID设备拔出回调声明
        public delegateUsbHidRemoved OnUsbHidRemoved;
        /// <summary>
        /// Default wait for the SendSynMsg and SendHubSynMsg overloads that take no timeout.
        /// WaitHandle.WaitAny counts in milliseconds, so 3000 means a synchronous call blocks for
        /// at most three seconds before giving up.
        /// </summary>
        private int MSG_TIME_OUT = 3000;
        /// <summary>
        /// 同步消息等待事件
        /// </summary>
        private Dictionary<UInt32, ClientManualResetEvent> dicMre = new Dictionary<uint, ClientManualResetEvent>();
        /// <summary>
        /// When nonzero, PorcessMessage passes the payload of each tag data message (async group,
        /// msgId 0) together with this byte to Util.Xor before it unpacks the payload. Zero skips
        /// that step.
        /// </summary>
        private byte epcEncry;
        /// <summary>
        /// 标签数据异或解密的字节，0为不解密
        /// </summary>
        public byte EpcEncry
        {
            set { epcEncry = value; }
            get { return epcEncry; }
        }
        /// <summary>
        /// Eight-byte key given to DESUtils.DesDecodeECB for tag data. Only its last byte is ever
        /// changed, and only through DesDcbLastKey.
        /// </summary>
        private byte[] desDcbKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// Also works as the on/off switch: PorcessMessage decrypts tag data only while this byte
        /// is nonzero.
        /// </summary>
        private byte desDcbLastKey;
        /// <summary>
        /// 链路加密不同于曼彻斯特加密，速度会大大降低设备性能，慎用。此方法用于修改加密最后一个字节数据
        /// </summary>
        public byte DesDcbLastKey
        {
            set
            {
                desDcbLastKey = value;
                // Writes into the key array in place, so the next tag message is decrypted with
                // the new byte. Setting 0 stores 0 in the key and also turns decryption off.
                desDcbKey[desDcbKey.Length - 1] = desDcbLastKey;
            }
            get { return desDcbLastKey; }
        }
        /// <summary>
        /// When not empty, PorcessMessage answers every auth log (group 0101, msgId 2) by sending
        /// this text in a MsgTestDeviceAuth. CreateSerial, CreateSerial485 and CreateUsbHid store
        /// their initParam here after the reader accepts it; CreateTcp does not.
        /// </summary>
        private string mInventoryLicense = "";
        /// <summary>
        ///  授权密钥，收到授权日志时自动发送给阅读器
        /// </summary>
        public string MInventoryLicense { set { mInventoryLicense = value; } get { return mInventoryLicense; } }


        /// <summary>
        /// Not set anywhere in this class. Its value, which is null unless the caller assigns
        /// SerialNo, is copied into every Encaped wrapper next to the reader name.
        /// </summary>
        private string serialNo;

        public string SerialNo { get { return serialNo; } set { serialNo = value; } }
        /// <summary>
        /// 当前连接阅读器的方式
        /// </summary>
        public eConnectType Type
        {
            get
            {
                // ci.type is assigned by the Open methods only after a successful connect, so a
                // live object reports its real mode. With no connection the result is Unkonw, and
                // SendSynMsg reads this to decide whether to set the RS485 flag.
                if (null != ci)
                {
                    return ci.type;
                }
                else
                {
                    return eConnectType.Unkonw;
                }
            }
        }
        #endregion

        #region Events


        #region Tag


        /// <summary>
        /// 执行标签日志事件回调函数
        /// </summary>
        public void TriggerOnTagEpcLog(LogBaseEpcInfo msg)
        {
            // Two-stage dispatch: the plain handler gets the log object as is, then, only if an
            // Encaped handler is attached, a new wrapper is built holding the reader name,
            // serialNo and the same log. Both run inside one try with an empty catch, so an
            // exception in the plain handler skips the Encaped handler and never reaches
            // PorcessMessage or the transport.
            try
            {
                if (null != OnTagEpcLog)
                {
                    OnTagEpcLog(msg);
                }
                if (null != OnEncapedTagEpcLog)
                {
                    // The wrapper is only built when someone listens, so an unsubscribed Encaped
                    // delegate costs nothing per tag.
                    EncapedLogBaseEpcInfo encapedLogBaseEpcInfo=new EncapedLogBaseEpcInfo();
                    encapedLogBaseEpcInfo.reader = name;
                    encapedLogBaseEpcInfo.serialNo = serialNo;
                    encapedLogBaseEpcInfo.logBaseEpcInfo = msg;
                    OnEncapedTagEpcLog(encapedLogBaseEpcInfo);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 执行标签日志事件回调函数
        /// </summary>
        public void TriggerOnTagEpcInventoryAndAccessLog(LogBaseEpcInventoryAndAccessInfo msg)
        {
            // Raised by PorcessMessage for async msgId 128. The payload is neither XOR-processed
            // nor DES-decrypted, unlike msgId 0.
            try
            {
                if (null != OnTagEpcInventoryAndAccessLog)
                {
                    OnTagEpcInventoryAndAccessLog(msg);
                }
                if (null != OnEncapedTagEpcInventoryAndAccessLog)
                {
                    EncapedLogBaseEpcInventoryAndAccessInfo encapedLogBaseEpcInventoryAndAccessInfo = new EncapedLogBaseEpcInventoryAndAccessInfo();
                    encapedLogBaseEpcInventoryAndAccessInfo.reader = name;
                    encapedLogBaseEpcInventoryAndAccessInfo.serialNo = serialNo;
                    encapedLogBaseEpcInventoryAndAccessInfo.logBaseEpcInfo = msg;
                    OnEncapedTagEpcInventoryAndAccessLog(encapedLogBaseEpcInventoryAndAccessInfo);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 标签盘点一轮结束回调函数
        /// </summary>
        public void TriggerOnTagEpcOver(LogBaseEpcOver msg)
        {

            // Raised for async msgId 1. The log object reaching this method has only been unpacked
            // from cData; its msgData is not copied from the frame.
            try
            {
                if (null != OnTagEpcOver)
                {
                    OnTagEpcOver(msg);
                }
                if (null != OnEncapedTagEpcOver)
                {
                    EncapedLogBaseEpcOver encapedLogBaseEpcOver = new EncapedLogBaseEpcOver();
                    encapedLogBaseEpcOver.reader = name;
                    encapedLogBaseEpcOver.serialNo = serialNo;
                    encapedLogBaseEpcOver.logBaseEpcOver = msg;
                    OnEncapedTagEpcOver(encapedLogBaseEpcOver);
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// 分组上报回调函数
        /// </summary>
        public void TriggerOnTagEpcGroupReport(LogBaseEpcGroupReport msg)
        {

            // Raised for async msgId 16. Same order as the other triggers: plain handler first,
            // then the wrapped one.
            try
            {
                if (null != OnTagEpcGroupReport)
                {
                    OnTagEpcGroupReport(msg);
                }
                if (null != OnEncapedTagEpcGroupReport)
                {
                    EncapedLogBaseEpcGroupReport encapedLogBaseEpcGroupReport = new EncapedLogBaseEpcGroupReport();
                    encapedLogBaseEpcGroupReport.reader = name;
                    encapedLogBaseEpcGroupReport.serialNo = serialNo;
                    encapedLogBaseEpcGroupReport.logBaseEpcGroupReport = msg;
                    OnEncapedTagEpcGroupReport(encapedLogBaseEpcGroupReport);
                }
            }
            catch
            {
            }

        }
        #endregion Tag

        #region 0
        /// <summary>
        /// 触发天线切换日志回调执行函数
        /// </summary>
        public void TriggerOnAntChange(LogBaseAntChange msg)
        {


            // Raised for async msgId 2. A handler that throws ends dispatch for this message
            // silently.
            try
            {
                if (null != OnAntChange)
                {
                    OnAntChange(msg);
                }
                if (null != OnEncapedAntChange)
                {
                    EncapedLogBaseAntChange encapedLogBaseAntChange = new EncapedLogBaseAntChange();
                    encapedLogBaseAntChange.reader = name;
                    encapedLogBaseAntChange.serialNo = serialNo;
                    encapedLogBaseAntChange.logBaseAntChange = msg;
                    OnEncapedAntChange(encapedLogBaseAntChange);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发天线状态变化日志回调执行函数
        /// </summary>
        public void TriggerOnAntStatus(LogBaseAntStatus msg)
        {


            // Raised for async msgId 3.
            try
            {
                if (null != OnAntStatus)
                {
                    OnAntStatus(msg);
                }
                if (null != OnEncapedAntStatus)
                {
                    EncapedLogBaseAntStatus encapedLogBaseAntStatus = new EncapedLogBaseAntStatus();
                    encapedLogBaseAntStatus.reader = name;
                    encapedLogBaseAntStatus.serialNo = serialNo;
                    encapedLogBaseAntStatus.logBaseAntStatus = msg;
                    OnEncapedAntStatus(encapedLogBaseAntStatus);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发MCU温度变化日志回调执行函数
        /// </summary>
        public void TriggerOnMcuTemperature(LogBaseMcuTemperature msg)
        {


            // Raised for async msgId 4.
            try
            {
                if (null != OnMcuTemperature)
                {
                    OnMcuTemperature(msg);
                }
                if (null != OnEncapedMcuTemperature)
                {
                    EncapedLogBaseMcuTemperature encapedLogBaseMcuTemperature = new EncapedLogBaseMcuTemperature();
                    encapedLogBaseMcuTemperature.reader = name;
                    encapedLogBaseMcuTemperature.serialNo = serialNo;
                    encapedLogBaseMcuTemperature.logBaseMcuTemperature = msg;
                    OnEncapedMcuTemperature(encapedLogBaseMcuTemperature);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发NXP EAS报警日志回调执行函数
        /// </summary>
        public void TriggerOnNxpEasAlarm(LogBaseNxpEasAlarm msg)
        {


            // Raised for async msgId 9.
            try
            {
                if (null != OnNxpEasAlarm)
                {
                    OnNxpEasAlarm(msg);
                }
                if (null != OnEncapedNxpEasAlarm)
                {
                EncapedLogBaseNxpEasAlarm encapedLogBaseNxpEasAlarm = new EncapedLogBaseNxpEasAlarm();
                    encapedLogBaseNxpEasAlarm.reader = name;
                    encapedLogBaseNxpEasAlarm.serialNo = serialNo;
                    encapedLogBaseNxpEasAlarm.logBaseNxpEasAlarm = msg;
                    OnEncapedNxpEasAlarm(encapedLogBaseNxpEasAlarm);
                }
            }
            catch
            {
            }

        }
        #endregion 0

        #region 6B
        /// <summary>
        /// 触发6B标签日志回调执行函数
        /// </summary>
        public void TriggerOnTag6bLog(LogBase6bInfo msg)
        {

            // Raised for async msgId 32, the first test of the second if/else-if chain in the
            // async group.
            try
            {
                if (null != OnTag6bLog)
                {
                    OnTag6bLog(msg);
                }
                if (null != OnEncapedTag6bLog)
                {
                    EncapedLogBase6bInfo encapedLogBase6bInfo = new EncapedLogBase6bInfo();
                    encapedLogBase6bInfo.reader = name;
                    encapedLogBase6bInfo.serialNo = serialNo;
                    encapedLogBase6bInfo.logBase6bInfo = msg;
                    OnEncapedTag6bLog(encapedLogBase6bInfo);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发6B标签一轮结束回调执行函数
        /// </summary>
        public void TriggerOnTag6bOver(LogBase6bOver msg)
        {
            // Raised for async msgId 33; the log is built from cData only.
            try
            {
                if (null != OnTag6bOver)
                {
                    OnTag6bOver(msg);
                }
                if (null != OnEncapedTag6bOver)
                {
                    EncapedLogBase6bOver encapedLogBase6bOver=new EncapedLogBase6bOver();
                    encapedLogBase6bOver.reader = name;
                    encapedLogBase6bOver.serialNo = serialNo;
                    encapedLogBase6bOver.logBase6bOver = msg;
                    OnEncapedTag6bOver(encapedLogBase6bOver);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region GB
        /// <summary>
        /// 触发GB标签日志回调执行函数
        /// </summary>
        public void TriggerOnTagGbLog(LogBaseGbInfo msg)
        {
            // Raised for async msgId 48.
            try
            {
                if (null != OnTagGbLog)
                {
                    OnTagGbLog(msg);
                }
                if (null != OnEncapedTagGbLog)
                {
                    EncapedLogBaseGbInfo encapedLogBaseGbInfo = new EncapedLogBaseGbInfo();
                    encapedLogBaseGbInfo.reader = name;
                    encapedLogBaseGbInfo.serialNo = serialNo;
                    encapedLogBaseGbInfo.logBaseGbInfo = msg;
                    OnEncapedTagGbLog(encapedLogBaseGbInfo);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发GB标签一轮结束回调执行函数
        /// </summary>
        public void TriggerOnTagGbOver(LogBaseGbOver msg)
        {

            // Raised for async msgId 49; the log is built from cData only.
            try
            {
                if (null != OnTagGbOver)
                {
                    OnTagGbOver(msg);
                }
                if (null != OnEncapedTagGbOver)
                {
                    EncapedLogBaseGbOver encapedLogBaseGbOver = new EncapedLogBaseGbOver();
                    encapedLogBaseGbOver.reader = name;
                    encapedLogBaseGbOver.serialNo = serialNo;
                    encapedLogBaseGbOver.logBaseGbOver = msg;
                    OnEncapedTagGbOver(encapedLogBaseGbOver);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发GB Auth日志回调执行函数
        /// </summary>
        public void TriggerOnTagGbAuth(LogBaseGbAuth msg)
        {
            // Raised for async msgId 50, which shares the chain with the end-of-round messages.
            try
            {
                if (null != OnTagGbAuth)
                {
                    OnTagGbAuth(msg);
                }
                if (null != OnEncapedTagGbAuth)
                {
                    EncapedLogBaseGbAuth encapedLogBaseGbAuth = new EncapedLogBaseGbAuth();
                    encapedLogBaseGbAuth.reader = name;
                    encapedLogBaseGbAuth.serialNo = serialNo;
                    encapedLogBaseGbAuth.logBaseGbAuth = msg;
                    OnEncapedTagGbAuth(encapedLogBaseGbAuth);
                }
            }
            catch
            {
            }
        }
        #endregion


        #region GJB
        /// <summary>
        /// 触发GJB标签日志回调执行函数
        /// </summary>
        public void TriggerOnTagGJbLog(LogBaseGJbInfo msg)
        {
            // Raised for async msgId 64.
            try
            {
                if (null != OnTagGJbLog)
                {
                    OnTagGJbLog(msg);
                }
                if (null != OnEncapedTagGJbLog)
                {
                    EncapedLogBaseGJbInfo encapedLogBaseGJbInfo = new EncapedLogBaseGJbInfo();
                    encapedLogBaseGJbInfo.reader = name;
                    encapedLogBaseGJbInfo.serialNo = serialNo;
                    encapedLogBaseGJbInfo.logBaseGJbInfo = msg;
                    OnEncapedTagGJbLog(encapedLogBaseGJbInfo);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发GJB标签一轮结束回调执行函数
        /// </summary>
        public void TriggerOnTagGJbOver(LogBaseGJbOver msg)
        {

            // Raised for async msgId 65; the log is built from cData only.
            try
            {
                if (null != OnTagGJbOver)
                {
                    OnTagGJbOver(msg);
                }
                if (null != OnEncapedTagGJbOver)
                {
                    EncapedLogBaseGJbOver encapedLogBaseGJbOver = new EncapedLogBaseGJbOver();
                    encapedLogBaseGJbOver.reader = name;
                    encapedLogBaseGJbOver.serialNo = serialNo;
                    encapedLogBaseGJbOver.logBaseGJbOver = msg;
                    OnEncapedTagGJbOver(encapedLogBaseGJbOver);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region TL
        /// <summary>
        /// 触发TL标签日志回调执行函数
        /// </summary>
        public void TriggerOnTagTlLog(LogBaseTlInfo msg)
        {
            // Raised for async msgId 80.
            try
            {
                if (null != OnTagTlLog)
                {
                    OnTagTlLog(msg);
                }
                if (null != OnEncapedTagTlLog)
                {
                    EncapedLogBaseTlInfo encapedLogBaseTlInfo = new EncapedLogBaseTlInfo();
                    encapedLogBaseTlInfo.reader = name;
                    encapedLogBaseTlInfo.serialNo = serialNo;
                    encapedLogBaseTlInfo.logBaseTlInfo = msg;
                    OnEncapedTagTlLog(encapedLogBaseTlInfo);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发TL标签一轮结束回调执行函数
        /// </summary>
        public void TriggerOnTagTlOver(LogBaseTlOver msg)
        {

            // Raised for async msgId 81; the log is built from cData only.
            try
            {
                if (null != OnTagTlOver)
                {
                    OnTagTlOver(msg);
                }
                if (null != OnEncapedTagTlOver)
                {
                    EncapedLogBaseTlOver encapedLogBaseTlOver = new EncapedLogBaseTlOver();
                    encapedLogBaseTlOver.reader = name;
                    encapedLogBaseTlOver.serialNo = serialNo;
                    encapedLogBaseTlOver.logBaseTlOver = msg;
                    OnEncapedTagTlOver(encapedLogBaseTlOver);
                }
            }
            catch
            {
            }
        }
        #endregion


        #region 6D
        /// <summary>
        /// 触发6D标签日志回调执行函数
        /// </summary>
        public void TriggerOnTag6dLog(LogBase6dInfo msg)
        {

            // Raised for async msgId 85.
            try
            {
                if (null != OnTag6dLog)
                {
                    OnTag6dLog(msg);
                }
                if (null != OnEncapedTag6dLog)
                {
                    EncapedLogBase6dInfo encapedLogBase6dInfo = new EncapedLogBase6dInfo();
                    encapedLogBase6dInfo.reader = name;
                    encapedLogBase6dInfo.serialNo = serialNo;
                    encapedLogBase6dInfo.logBase6dInfo = msg;
                    OnEncapedTag6dLog(encapedLogBase6dInfo);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发6D标签一轮结束回调执行函数
        /// </summary>
        public void TriggerOnTag6dOver(LogBase6dOver msg)
        {
            // Raised for async msgId 86; the log is built from cData only.
            try
            {
                if (null != OnTag6dOver)
                {
                    OnTag6dOver(msg);
                }
                if (null != OnEncapedTag6dOver)
                {
                    EncapedLogBase6dOver encapedLogBase6dOver = new EncapedLogBase6dOver();
                    encapedLogBase6dOver.reader = name;
                    encapedLogBase6dOver.serialNo = serialNo;
                    encapedLogBase6dOver.logBase6dOver = msg;
                    OnEncapedTag6dOver(encapedLogBase6dOver);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region GPI
        /// <summary>
        /// Gpi口触发开始回调
        /// </summary>
        public void TriggerOnTagGpiStart(LogBaseGpiStart msg)
        {
            // Raised for group 0001 msgId 0. The GPI and key logs in this group are unpacked from
            // cData only.
            try
            {
                if (null != OnGpiStart)
                {
                    OnGpiStart(msg);
                }
                if (null != OnEncapedGpiStart)
                {
                    EncapedLogBaseGpiStart encapedLogBaseGpiStart = new EncapedLogBaseGpiStart();
                    encapedLogBaseGpiStart.reader = name;
                    encapedLogBaseGpiStart.serialNo = serialNo;
                    encapedLogBaseGpiStart.logBaseGpiStart = msg;
                    OnEncapedGpiStart(encapedLogBaseGpiStart);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gpi口触发结束回调
        /// </summary>
        public void TriggerOnTagGpiOver(LogBaseGpiOver msg)
        {
            // Raised for group 0001 msgId 1.
            try
            {
                if (null != OnGpiOver)
                {
                    OnGpiOver(msg);
                }
                if (null != OnEncapedGpiOver)
                {
                    EncapedLogBaseGpiOver encapedLogBaseGpiOver=new EncapedLogBaseGpiOver();
                    encapedLogBaseGpiOver.reader = name;
                    encapedLogBaseGpiOver.serialNo = serialNo;
                    encapedLogBaseGpiOver.logBaseGpiOver = msg;
                    OnEncapedGpiOver(encapedLogBaseGpiOver);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Gpi电平变化回调
        /// </summary>
        public void TriggerOnTagGpiAll(LogBaseGpiAll msg)
        {
            // Raised for group 0001 msgId 2.
            try
            {
                if (null != OnGpiAll)
                {
                    OnGpiAll(msg);
                }
                if (null != OnEncapedGpiAll)
                {
                    EncapedLogBaseGpiAll encapedLogBaseGpiAll = new EncapedLogBaseGpiAll();
                    encapedLogBaseGpiAll.reader = name;
                    encapedLogBaseGpiAll.serialNo = serialNo;
                    encapedLogBaseGpiAll.logBaseGpiAll = msg;
                    OnEncapedGpiAll(encapedLogBaseGpiAll);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region RSSI
        /// <summary>
        /// 触发Rssi日志回调执行函数
        /// </summary>
        public void TriggerOnRssiLog(LogTestRssiDetection msg)
        {

            // Raised for group 0101 msgId 0. The Encaped wrapper type here is
            // EncapedLogTestRssiLog even though the log type is LogTestRssiDetection.
            try
            {
                if (null != OnRssiLog)
                {
                    OnRssiLog(msg);
                }
                if (null != OnEncapedRssiLog)
                {
                    EncapedLogTestRssiLog encapedLogTestRssiLog = new EncapedLogTestRssiLog();
                    encapedLogTestRssiLog.reader = name;
                    encapedLogTestRssiLog.serialNo = serialNo;
                    encapedLogTestRssiLog.logTestRssiDetection = msg;
                    OnEncapedRssiLog(encapedLogTestRssiLog);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发Rssi标签一轮结束回调执行函数
        /// </summary>
        public void TriggerOnRssiOver(LogTestRssiOver msg)
        {

            // Raised for group 0101 msgId 1.
            try
            {
                if (null != OnRssiOver)
                {
                    OnRssiOver(msg);
                }
                if (null != OnEncapedRssiOver)
                {
                    EncapedLogTestRssiOver encapedLogTestRssiOver = new EncapedLogTestRssiOver();
                    encapedLogTestRssiOver.reader = name;
                    encapedLogTestRssiOver.serialNo = serialNo;
                    encapedLogTestRssiOver.logTestRssiOver = msg;
                    OnEncapedRssiOver(encapedLogTestRssiOver);
                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// 触发授权日志回调函数
        /// </summary>
        /// <param name="msg"></param>
        public void TriggerOnAuth(LogTestAuth msg)
        {

            // Raised for group 0101 msgId 2. By the time this runs, PorcessMessage has already
            // sent the stored license if there is one, so handlers see the log after the automatic
            // reply has gone out.
            try
            {
                if (null != OnAuth)
                {
                    OnAuth(msg);
                }
                if (null != OnEncapedAuth)
                {
                    EncapedLogTestAuth encapedLogTestAuth = new EncapedLogTestAuth();
                    encapedLogTestAuth.reader = name;
                    encapedLogTestAuth.serialNo = serialNo;
                    encapedLogTestAuth.logTestAuth = msg;
                    OnEncapedAuth(encapedLogTestAuth);
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// 执行按键日志回调函数
        /// </summary>
        /// <param name="msg"></param>
        public void TriggerOnIoKey(LogAppIoKey msg)
        {

            // Raised for group 0001 msgId 17.
            try
            {
                if (null != OnIoKey)
                {
                    OnIoKey(msg);
                }
                if (null != OnEncapedIoKey)
                {
                    EncapedLogIoKey encapedLogIoKey = new EncapedLogIoKey();
                    encapedLogIoKey.reader = name;
                    encapedLogIoKey.serialNo = serialNo;
                    encapedLogIoKey.logAppIoKey = msg;
                    OnEncapedIoKey(encapedLogIoKey);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 执行N传输日志回调函数
        /// </summary>
        /// <param name="msg"></param>
        public void TriggerOnNTransport(LogAppNTransport msg)
        {

            // Raised for group 0001 msgId 32.
            try
            {
                if (null != OnNTransport)
                {
                    OnNTransport(msg);
                }
                if (null != OnEncapedNTransport)
                {
                    EncapedLogNTransport encapedLogNTransport = new EncapedLogNTransport();
                    encapedLogNTransport.reader = name;
                    encapedLogNTransport.serialNo = serialNo;
                    encapedLogNTransport.logAppNTransport = msg;
                    OnEncapedNTransport(encapedLogNTransport);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 执行HTTP结束回调函数
        /// </summary>   
        public void TriggerOnHttpUpgradeOver(LogAppHttpUpgradeOver msg)
        {
            // Raised for group 0001 msgId 3.
            try
            {
                if (null != OnHttpUpgradeOver)
                {
                    OnHttpUpgradeOver(msg);
                }
                if (null != OnEncapedHttpUpgradeOver)
                {
                    EncapedLogHttpUpgradeOver encapedLogHttpUpgradeOver = new EncapedLogHttpUpgradeOver();
                    encapedLogHttpUpgradeOver.reader = name;
                    encapedLogHttpUpgradeOver.serialNo = serialNo;
                    encapedLogHttpUpgradeOver.logAppHttpUpgradeOver = msg;
                    OnEncapedHttpUpgradeOver(encapedLogHttpUpgradeOver);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// 执行Jd通道号回调函数
        /// </summary>
        /// <param name="msg"></param>
        public void TriggerOnJdChannel(LogAppJdChannel msg)
        {

            // Raised for group 0001 msgId 33.
            try
            {
                if (null != OnJdChannel)
                {
                    OnJdChannel(msg);
                }
                if (null != OnEncapedJdChannel)
                {
                    EncapedLogJdChannel encapedLogJdChannel = new EncapedLogJdChannel();
                    encapedLogJdChannel.reader = name;
                    encapedLogJdChannel.serialNo = serialNo;
                    encapedLogJdChannel.logAppJdChannel = msg;
                    OnEncapedJdChannel(encapedLogJdChannel);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发滑动盘点回调执行函数
        /// </summary>
        /// <param name="msg"></param>
        public void TriggerSlidingInventory(LogAppSlidingInventory msg)
        {

            // Raised for group 0001 msgId 34. This is the only trigger whose name lacks the On
            // prefix.
            try
            {
                if (null != OnSlidingInventory)
                {
                    OnSlidingInventory(msg);
                }
                if (null != OnEncapedSlidingInventory)
                {
                    EncapedLogSlidingInventory encapedLogSlidingInventory = new EncapedLogSlidingInventory();
                    encapedLogSlidingInventory.reader = name;
                    encapedLogSlidingInventory.serialNo = serialNo;
                    encapedLogSlidingInventory.logAppSlidingInventory = msg;
                    OnEncapedSlidingInventory(encapedLogSlidingInventory);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 触发Tcp异常断开连接回调
        /// </summary>
        /// <param name="readerName"></param>
        public void TriggerOnTcpDisconnected(string readerName)
        {

            // Called from the OnDisconnected handlers attached in OpenTcp and Open, with the
            // reader string captured when the connection was opened. There is no Encaped variant,
            // and only the plain delegate is called.
            try
            {
                if (null != OnTcpDisconnected)
                {
                    OnTcpDisconnected(readerName);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Hid异常断开连接回调
        /// </summary>
        /// <param name="readerName"></param>
        public void TriggerOnUsbHidRemoved(string readerName)
        {

            // Called from the OnUsbHidRemoved handler attached in OpenUsbHid, with the device id
            // passed to that call. Only the plain delegate is called.
            try
            {
                if (null != OnUsbHidRemoved)
                {
                    OnUsbHidRemoved(readerName);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 执行缓存结束回调函数
        /// </summary>
        public void TriggerOnCacheOver()
        {

            // Raised for group 0001 msgId 27. The plain delegate takes no arguments, and the
            // Encaped one receives only the reader name, without serialNo.
            try
            {
                if (null != OnCacheOver)
                {
                    OnCacheOver();
                }
                if (null != OnEncapedCacheOver)
                {
                    OnEncapedCacheOver(name);
                }
            }
            catch
            {
            }
        }
        #endregion
        #endregion Events
        /// <summary>
        /// 阅读器名字
        /// </summary>
        public string Name
        {
            set
            {
                // Close removes whatever name holds at that time from lsTcpConnects, so renaming
                // after OpenTcp leaves the original reader string in the list.
                name = value;
            }
            get
            {
                return name;
            }
        }
        /// <summary>
        /// 设置是否阻塞发送数据
        /// </summary>
        public bool IsBlocking
        {
            set
            {
                // Only reaches the current transport. Setting it before Open, or between Close and
                // a new Open, has no effect, because each Open builds a new ci.
                if (ci != null)
                    ci.IsBlocking = value;
            }
        }
        #region 构造＆析构


        /// <summary>
        /// 构造方法,默认不适用阻塞发送
        /// </summary>   
        public GClient()
        {
            if (!isInitThreadPool)
            {
                // Raises the pool minimum to minThreadPoolSize worker threads and 400 I/O
                // completion threads, so the pool can create up to that many threads on demand
                // without waiting to add them one at a time. The setting is process-wide and
                // affects all other pool users.
                ThreadPool.SetMinThreads(minThreadPoolSize, 400);
                isInitThreadPool = true;
            }
        }


        #endregion 构造＆析构
        #region Operations
        #region Connect


        /// <summary>
        /// 打开通讯
        /// </summary>
        /// <param name="readerName"></param>
        /// <returns></returns>
        internal bool Open(string readerName, CommunicationInterface communication, int timeout, out eConnectionAttemptEventStatusType status)
        {
            // Adopts a transport built elsewhere instead of creating one. It is accepted only if
            // it is already connected, and is then marked TcpServer. status always comes back OK;
            // a null object returns false before anything is subscribed.
            status = eConnectionAttemptEventStatusType.OK;
            if (null == communication)
            {
                return false;
            }
            ci = communication;
            // Subscribing before the Connected check means a transport that is already live
            // delivers its next message to PorcessMessage right away.
            ci.OnMessageReceived += new delegateMessageReceived(PorcessMessage);
            ci.OnDisconnected += () =>
            {
                TriggerOnTcpDisconnected(readerName);
            };
            if (ci.Connected)
            {
                // name is not assigned here, so Encaped wrappers and log lines carry whatever name
                // held before, unless the caller sets Name.
                ci.type = eConnectType.TcpServer;
                return true;
            }
            try
            {
                // For a transport that is not connected, this closes it and detaches
                // PorcessMessage before reporting failure. Any exception during cleanup is
                // swallowed.
                ci.Close();
                ci.OnMessageReceived -= new delegateMessageReceived(PorcessMessage);
                ci.OnDisconnected -= () =>
                {
                    TriggerOnTcpDisconnected(readerName);
                };
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// 连接网络模式下的阅读器
        /// </summary>
        /// <param name="readerName">网络url</param>
        /// <param name="timeout">连接超时时间单位ms，不能小于10ms</param>
        /// <param name="status">连接尝试消息接收structure</param>
        /// <returns>true：成功；false：失败</returns>
        public bool OpenTcp(string readerName, int timeout, out eConnectionAttemptEventStatusType status)
        {
            // Same as the four-argument overload with TCP link checking turned off.
            return OpenTcp(readerName, timeout, out status, false);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="readerName"></param>
        /// <param name="timeout"></param>
        /// <param name="status"></param>
        /// <param name="isCheckPing">是否使用TCP链路检测</param>
        /// <returns></returns>
        public bool OpenTcp(string readerName, int timeout, out eConnectionAttemptEventStatusType status, bool isCheckPing)
        {
            status = eConnectionAttemptEventStatusType.OK;
            // The string is recorded before the connect attempt. A duplicate is not rejected:
            // status is set to Repeat, and the connection is still attempted and can succeed, so a
            // true result may come with Repeat status.
            if (lsTcpConnects.Contains(readerName))
            {
                status = eConnectionAttemptEventStatusType.Repeat;
            }
            else
            {
                lsTcpConnects.Add(readerName);
            }
            // Each call builds a fresh TcpClient and assigns it to ci.
            ci = new TcpClient();
            // Set before Open is called on the new TcpClient.
            ci.IsTcpCheckPing = isCheckPing;
            ci.OnMessageReceived += new delegateMessageReceived(PorcessMessage);
            ci.OnDisconnected += () =>
            {
                TriggerOnTcpDisconnected(readerName);
            };
            // The reader string is handed to the transport, which parses it.
            if (ci.Open(readerName))
            {
                ci.type = eConnectType.TcpClient;
                name = readerName;
                return true;
            }
            // Example: client A holds a reader string and client B tries the same string and
            // fails. B got Repeat, so B skips the removal and A's entry stays. Only a call that
            // added the string itself removes it on failure.
            if (status != eConnectionAttemptEventStatusType.Repeat)
            {
                lsTcpConnects.Remove(readerName);
            }
            // Cleanup of the failed TcpClient: close it and detach PorcessMessage. Exceptions are
            // ignored and the method returns false.
            try
            {
                ci.Close();
                ci.OnMessageReceived -= new delegateMessageReceived(PorcessMessage);
                ci.OnDisconnected -= () =>
                {
                    TriggerOnTcpDisconnected(readerName);
                };
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// 连接网络模式下的阅读器
        /// </summary>
        /// <param name="readerName">网络url</param>
        /// <param name="timeout">连接超时时间单位ms，不能小于10ms</param>
        /// <param name="status">连接尝试消息接收structure</param>
        /// <param name="retry">出现连接失败尝试重连【retry】次，nSL1803、nSL2803必须大于2</param>
        /// <returns>true：成功；false：失败</returns>
        public bool OpenTcpRetry(string readerName, int timeout, out eConnectionAttemptEventStatusType status,int retry)
        {
            status = eConnectionAttemptEventStatusType.OK;
            // Makes up to retry full OpenTcp attempts and stops at the first success; status holds
            // the result of the last attempt. With retry 3 and success on the second try, two
            // attempts are made. With retry 0 or less, nothing is tried and the result is false
            // with status OK.
            for (int i = 0; i < retry; i++)
            {
                if (OpenTcp(readerName, timeout, out status))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        ///连接网络模型带上授权模式下的阅读器
        /// </summary>
        /// <param name="initParam">授权秘钥</param>
        /// <param name="readerName">网络url</param>
        /// <param name="timeout">连接超时时间单位ms，不能小于10ms</param>
        /// <param name="status">连接尝试消息接收structure</param>
        /// <returns>true：成功；false：失败</returns>
        public bool CreateTcp(string initParam, string readerName, int timeout, out eConnectionAttemptEventStatusType status)
        {
            status = eConnectionAttemptEventStatusType.OK;
            // The key must be exactly 32 characters. Null, empty, or any other length fails with
            // AuthFailed before any connection is made. A 31-character string, for example, never
            // reaches the reader.
            if (string.IsNullOrEmpty(initParam) || 32 != initParam.Length)
            {
                status = eConnectionAttemptEventStatusType.AuthFailed;
                return false;
            }
            if (OpenTcp(readerName, timeout, out status))
            {
                // After connecting, the key is sent as a type 0 MsgTestDeviceAuth and the method
                // blocks for up to MSG_TIME_OUT waiting for the reply, which fills RtCode.
                MsgTestDeviceAuth cmd = new MsgTestDeviceAuth();
                cmd.Type = 0;
                cmd.Cipher = initParam;
                this.SendSynMsg(cmd);
                // Any nonzero RtCode means the reader refused the key. Close drops the transport
                // and also frees the name in lsTcpConnects, so a later attempt is not flagged
                // Repeat.
                if (cmd.RtCode != 0)
                {
                    status = eConnectionAttemptEventStatusType.AuthFailed;
                    Close();
                    return false;
                }
                // Unlike the serial and HID variants, the key is not stored in mInventoryLicense,
                // so later auth logs on this connection are not answered automatically unless the
                // caller sets MInventoryLicense.
                return true;

            }
            return false;
        }
        /// <summary>
        /// 连接串口模式下的阅读器
        /// </summary>
        /// <param name="readerName">串口号字符串[COM1]</param>
        /// <param name="timeout">连接超时时间单位ms，不能小于10ms</param>
        /// <param name="status">连接尝试消息接收structure</param>
        /// <returns>true：成功；false：失败</returns>
        public bool OpenSerial(string readerName, int timeout, out eConnectionAttemptEventStatusType status)
        {
            status = eConnectionAttemptEventStatusType.OK;
            // No disconnect handler is attached for serial links, so OnTcpDisconnected never fires
            // for this connection type. lsTcpConnects is not touched either.
            ci = new SerialClient();

            ci.OnMessageReceived += new delegateMessageReceived(PorcessMessage);

            // The whole reader string, for example COM1, goes to the transport.
            if (ci.Open(readerName))
            {
                ci.type = eConnectType.Rs232;
                name = readerName;
                return true;
            }
            try
            {
                ci.Close();
                ci.OnMessageReceived -= new delegateMessageReceived(PorcessMessage);
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        ///连接串口模式带上授权模式下的阅读器
        /// </summary>
        /// <param name="initParam">授权秘钥</param>
        /// <param name="readerName">串口号字符串[COM1]</param>
        /// <param name="timeout">连接超时时间单位ms，不能小于10ms</param>
        /// <param name="status">连接尝试消息接收structure</param>
        /// <returns>true：成功；false：失败</returns>
        public bool CreateSerial(string initParam, string readerName, int timeout, out eConnectionAttemptEventStatusType status)
        {
            status = eConnectionAttemptEventStatusType.OK;
            // Same 32-character check as CreateTcp: anything else fails with AuthFailed before the
            // port is opened.
            if (string.IsNullOrEmpty(initParam) || 32 != initParam.Length)
            {
                status = eConnectionAttemptEventStatusType.AuthFailed;
                return false;
            }
            if (OpenSerial(readerName, timeout, out status))
            {
                MsgTestDeviceAuth cmd = new MsgTestDeviceAuth();
                cmd.Type = 0;
                cmd.Cipher = initParam;
                // Blocks for up to MSG_TIME_OUT for the reader's answer to the key.
                this.SendSynMsg(cmd);
                if (cmd.RtCode != 0)
                {
                    status = eConnectionAttemptEventStatusType.AuthFailed;
                    Close();
                    return false;
                }
                // Storing the accepted key lets PorcessMessage answer later auth logs from the
                // reader by itself.
                mInventoryLicense = initParam;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 连接串口模式下的阅读器
        /// </summary>
        /// <param name="readerName">串口号字符串[COM1:9600:4]</param>
        /// <param name="timeout">连接超时时间单位ms，不能小于10ms</param>
        /// <param name="status">连接尝试消息接收structure</param>
        /// <returns>true：成功；false：失败</returns>
        public bool OpenSerial485(string readerName, int timeout, out eConnectionAttemptEventStatusType status)
        {
            status = eConnectionAttemptEventStatusType.OK;
            try
            {
                // Expects three parts separated by colons; the last one is the RS485 address.
                // Example: COM1:9600:4 gives the parts COM1, 9600 and 4. The port is opened with
                // COM1:9600, and 4 becomes Rs485Address.
                string[] parts = readerName.Split(':');
                if (3 == parts.Length)
                {
                    byte bRs485Address = 0;
                    // The address must parse as a byte, 0 to 255. COM1:9600:300 returns false with
                    // status OK, and no transport is created.
                    if (!byte.TryParse(parts[2], out bRs485Address))
                    {
                        return false;
                    }
                    ci = new SerialClient();
                    ci.OnMessageReceived += new delegateMessageReceived(PorcessMessage);
                    // Only the first two parts go to the serial transport; the address is kept out
                    // of the open string.
                    if (ci.Open(parts[0] + ":" + parts[1]))
                    {
                        // Marking the type Rs485 makes SendSynMsg and SendHubSynMsg set mt_13 on
                        // every outgoing synchronous message.
                        ci.type = eConnectType.Rs485;
                        ci.IsRs485 = true;
                        // byte.Parse cannot fail here, because TryParse already accepted the same
                        // text.
                        ci.Rs485Address = byte.Parse(parts[2]);
                        // name keeps the full three-part string, address included.
                        name = readerName;
                        return true;
                    }
                    try
                    {
                        ci.Close();
                        ci.OnMessageReceived -= new delegateMessageReceived(PorcessMessage);
                    }
                    catch
                    {
                    }
                }

            }
            catch
            {
            }
            // Reached on a wrong number of parts, on a failed open, or when any step throws;
            // status stays OK in every one of these cases.
            return false;
        }
        /// <summary>
        ///连接rs485模式带上授权模式下的阅读器
        /// </summary>
        /// <param name="initParam">授权秘钥</param>
        /// <param name="readerName">rs485地址：串口号字符串[COM1:9600:4]</param>
        /// <param name="timeout">连接超时时间单位ms，不能小于10ms</param>
        /// <param name="status">连接尝试消息接收structure</param>
        /// <returns>true：成功；false：失败</returns>
        public bool CreateSerial485(string initParam, string readerName, int timeout, out eConnectionAttemptEventStatusType status)
        {
            status = eConnectionAttemptEventStatusType.OK;
            // Same 32-character rule as the other Create methods, checked before the address
            // string is parsed.
            if (string.IsNullOrEmpty(initParam) || 32 != initParam.Length)
            {
                status = eConnectionAttemptEventStatusType.AuthFailed;
                return false;
            }
            if (OpenSerial485(readerName, timeout, out status))
            {
                MsgTestDeviceAuth cmd = new MsgTestDeviceAuth();
                cmd.Type = 0;
                cmd.Cipher = initParam;
                this.SendSynMsg(cmd);
                if (cmd.RtCode != 0)
                {
                    status = eConnectionAttemptEventStatusType.AuthFailed;
                    Close();
                    return false;
                }
                // Kept so that auth logs arriving later on this RS485 link are answered
                // automatically.
                mInventoryLicense = initParam;
                return true;
            }
            return false;
        }


        /// <summary>
        /// 连接UsbHid模式下的阅读器
        /// </summary>
        /// <param name="readerName">USBHid设备标识</param>
        /// <param name="timeout">连接超时时间单位ms，不能小于10ms</param>
        /// <param name="status">连接尝试消息接收structure</param>
        /// <returns>true：成功；false：失败</returns>
        public bool OpenUsbHid(string readerName, IntPtr handle, int timeout, out eConnectionAttemptEventStatusType status)
        {
            status = eConnectionAttemptEventStatusType.OK;
            try
            {
                // The device id and the window handle go to the UsbHidConnect constructor, and
                // Open is then called with an empty string. An exception from construction or
                // opening is caught by the outer try and ends in false.
                ci = new UsbHidConnect(readerName, handle);
                ci.OnMessageReceived += new delegateMessageReceived(PorcessMessage);
                // A removal notice from the transport is forwarded to TriggerOnUsbHidRemoved with
                // the id used for this connection.
                ci.OnUsbHidRemoved += () =>
                {
                    TriggerOnUsbHidRemoved(readerName);
                };
                if (ci.Open(""))
                {
                    // name is set to the device id, which the Encaped wrappers then carry as
                    // reader.
                    ci.type = eConnectType.UsbHid;
                    name = readerName;
                    return true;
                }
                try
                {
                    ci.Close();
                    ci.OnMessageReceived -= new delegateMessageReceived(PorcessMessage);
                    ci.OnUsbHidRemoved -= () =>
                    {
                        TriggerOnUsbHidRemoved(readerName);
                    };
                }
                catch
                {

                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 连接UsbHid带上授权模式下的阅读器
        /// </summary>
        /// <param name="readerName">USBHid设备标识</param>
        /// <param name="timeout">连接超时时间单位ms，不能小于10ms</param>
        /// <param name="status">连接尝试消息接收structure</param>
        /// <returns>true：成功；false：失败</returns>
        public bool CreateUsbHid(string initParam, string readerName, IntPtr handle, int timeout, out eConnectionAttemptEventStatusType status)
        {
            status = eConnectionAttemptEventStatusType.OK;
            // Same 32-character key rule as the other Create methods.
            if (string.IsNullOrEmpty(initParam) || 32 != initParam.Length)
            {
                status = eConnectionAttemptEventStatusType.AuthFailed;
                return false;
            }
            if (OpenUsbHid(readerName, handle, timeout, out status))
            {
                MsgTestDeviceAuth cmd = new MsgTestDeviceAuth();
                cmd.Type = 0;
                cmd.Cipher = initParam;
                this.SendSynMsg(cmd);
                if (cmd.RtCode != 0)
                {
                    status = eConnectionAttemptEventStatusType.AuthFailed;
                    Close();
                    return false;
                }
                // Stored only after the reader accepts the key, so a refused key is never replayed
                // to later auth logs.
                mInventoryLicense = initParam;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取已经接入的USBHid阅读器的ID
        /// </summary>
        /// <returns>id的列表</returns>
        public static List<string> GetUsbHidList()
        {
            // Uses a temporary UsbHidConnect only to enumerate devices. It does not depend on or
            // affect this client's connection, which is why the method is static.
            return new UsbHidConnect().GetDeviceList();
        }
        /// <summary>
        /// 设置通讯解包警告打印
        /// </summary>
        public void setIsUnpackErrorPrint(bool isError)
        {
            if (null != ci)
            {
                // Applies only to the current transport; after a new Open it must be set again.
                ci.IsUnpackErrorPrint = isError;
            }
        }

        /// <summary>
        /// 关闭通讯
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            try
            {
                // Returns false when no connection is open, or when closing throws. On success ci
                // is null, so Type reads Unkonw again and every send method needs a new Open.
                if (null != ci)
                {
                    ci.Close();
                    ci.OnMessageReceived -= new delegateMessageReceived(PorcessMessage);
                    ci = null;
                    // Freeing the name lets any client call OpenTcp with the same reader string
                    // again without Repeat status.
                    if (lsTcpConnects.Contains(name))
                    {
                        lsTcpConnects.Remove(name);
                    }
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        #endregion
        #region Message

        public void SendSynMsg(Message msg)
        {
            // Uses the default wait of 3000 ms.
            SendSynMsg(msg, MSG_TIME_OUT);
        }
        /// <summary>
        /// 发送同步消息,请在同步消息之后把同步等待超时设置为0
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="timeout"></param>
        public void SendSynMsg(Message msg, int timeout)
        {
            // No return value: the reply is written back into msg. On timeout msg keeps its own
            // contents (apart from mt_13 on RS485), so callers must read RtCode or other result
            // fields to see what happened.
            if (null == msg)
                return;
            //如果是485发送消息打开接收帧头
            if (Type == eConnectType.Rs485)
            {
                // The flag is changed before the wait key is taken from msgType, so the key is
                // computed from the modified type.
                msg.msgType.mt_13 = "1";
            }
            // Rebuilds the wait table if the field is null.
            if (null == dicMre)
            {
                dicMre = new Dictionary<uint, ClientManualResetEvent>();
            }
            // Requests are matched to replies by message type alone. The table holds one event and
            // one reply slot per key, so only one synchronous request per message type can be
            // outstanding at a time. Entries are added but never removed.
            UInt32 key = msg.msgType.toUint32();
            if (!dicMre.ContainsKey(key))
            {
                ClientManualResetEvent mre = new ClientManualResetEvent(false);
                mre.data = null;
                dicMre.Add(key, mre);
            }
            else
            {
                // An existing entry is cleared and reset before sending, so a reply can only
                // complete this wait if it arrives after this point.
                dicMre[key].data = null;
                dicMre[key].evt.Reset();
            }
            // Index 0 from WaitAny means this event fired; WaitHandle.WaitTimeout means time ran
            // out.
            WaitHandle[] waits = new WaitHandle[] { dicMre[key].evt };
            // The event is armed before the send, so a reply that PorcessMessage handles before
            // WaitAny starts still leaves the manual-reset event signalled and is not missed.
            ci.Send(msg);
            // Auth messages are logged as *** so the license text never reaches the log.
            Log.Info("[" + Name + "]send-[" + msg.GetType().Name + "]-[" + (msg is MsgTestDeviceAuth ? "***" : msg.msgData.BytesToHexString()) + "]");
            int index = WaitHandle.WaitAny(waits, timeout, false);
            try
            {
                // A set event with no stored data counts as no reply. Otherwise the reply's
                // msgData replaces msg.msgData and ackUnpack parses its cData into msg's result
                // fields. An unpack exception is swallowed and leaves msg partly filled.
                if (0 == index && null != dicMre[key].data)
                {
                    msg.msgData = dicMre[key].data.msgData;
                    msg.ackUnpack(dicMre[key].data.cData);
                    Log.Info("[" + Name + "]receive-[" + msg.GetType().Name + "]-[" + msg.msgData.BytesToHexString() + "]");
                }
            }
            catch
            { }
        }



        /// <summary>
        /// 发送应用项目同步消息
        /// </summary>
        /// <param name="msg"></param>
        public void SendHubSynMsg(HubMessage msg)
        {
            // Uses the default wait of 3000 ms.
            SendHubSynMsg(msg, MSG_TIME_OUT);
        }
        /// <summary>
        /// 发送应用项目同步消息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="timeout"></param>
        public void SendHubSynMsg(HubMessage msg, int timeout)
        {
            // Same wait protocol as SendSynMsg and the same dicMre table, so a hub message and an
            // ordinary message whose types give the same key share one event and one reply slot.
            if (null == msg)
                return;
            //如果是485发送消息打开接收帧头
            if (Type == eConnectType.Rs485)
            {
                msg.msgType.mt_13 = "1";
            }
            if (null == dicMre)
            {
                dicMre = new Dictionary<uint, ClientManualResetEvent>();
            }
            UInt32 key = msg.msgType.toUint32();
            if (!dicMre.ContainsKey(key))
            {
                ClientManualResetEvent mre = new ClientManualResetEvent(false);
                mre.data = null;
                dicMre.Add(key, mre);
            }
            else
            {
                dicMre[key].data = null;
                dicMre[key].evt.Reset();
            }
            WaitHandle[] waits = new WaitHandle[] { dicMre[key].evt };
            // Goes through the transport's SendHub path instead of Send.
            ci.SendHub(msg);
            // Unlike SendSynMsg, these log lines carry neither the reader name nor any payload
            // masking.
            Log.Info("send-[" + msg.GetType().Name + "]-[" + msg.msgData.BytesToHexString() + "]");
            int index = WaitHandle.WaitAny(waits, timeout, false);
            try
            {
                // The reply stored by PorcessMessage is a Message; only its msgData and cData are
                // taken into the hub object.
                if (0 == index && null != dicMre[key].data)
                {
                    msg.msgData = dicMre[key].data.msgData;
                    msg.ackUnpack(dicMre[key].data.cData);
                    Log.Info("receive-[" + msg.GetType().Name + "]-[" + msg.msgData.BytesToHexString() + "]");
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 重新发送同步消息HUB重载
        /// </summary>
        /// <param name="msg">对象实体</param>
        /// <param name="timeout">同步等待超时</param>
        /// <param name="retry">重连次数</param>
        public void SendHubSynMsgRetry(HubMessage msg, int timeout, int retry)
        {

            // Resends until RtCode is 0 or retry attempts are used up. The same msg object is
            // reused, so each attempt's reply overwrites the last. After a timeout RtCode still
            // holds what the previous attempt left: with retry 3 and a refusal every time, three
            // requests go out and the last refusal code remains.
            for (int i = 0; i < retry; i++)
            {
                SendHubSynMsg(msg, timeout);
                if (msg.RtCode == 0)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// 重新发送同步消息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="timeout"></param>
        /// <param name="retry"></param>
        public void SendSynMsgRetry(Message msg, int timeout, int retry)
        {

            // Same loop as the hub version. retry 0 sends nothing, and msg keeps whatever RtCode
            // it already had.
            for (int i = 0; i < retry; i++)
            {
                SendSynMsg(msg, timeout);
                if (msg.RtCode == 0)
                {
                    break;
                }
            }
        }
        public void SendUnsynMsg(Message msg)
        {
            // Fire and forget: nothing is registered in dicMre and the call never waits. A reply
            // of synchronous type is still stored by PorcessMessage if an entry for that type
            // exists from an earlier synchronous call.
            if (null == msg)
                return;
            ci.Send(msg);
            Log.Info("[" + Name + "]send-[" + msg.GetType().Name + "]-[" + (msg is MsgTestDeviceAuth ? "***" : msg.msgData.BytesToHexString()) + "]");
        }
        /// <summary>
        /// 重新发送异步消息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="retry"></param>
        public void SendUnsynMsgRetry(Message msg, int retry)
        {
            // There is no result to check, so the message is always sent retry times. With retry
            // 3, the reader receives three identical frames.
            for (int i = 0; i < retry; i++)
            {
                SendUnsynMsg(msg);
            }
        }
        public void SendUnsynMsg(byte[] msg)
        {
            if (null == msg)
                return;
            // The bytes go to the transport unchanged, with no type handling or RS485 flag, and
            // are logged with type unkonw.
            ci.Send(msg);
            Log.Info("[" + Name + "]send-[unkonw]-[" + msg.BytesToHexString() + "]");
        }
        /// <summary>
        /// 处理接收到的消息.
        /// </summary>
        /// <param name="msg"></param>
        public void PorcessMessage(Message msg)
        {
            // Receives every frame from the transport's OnMessageReceived. Everything runs inside
            // one try with an empty catch, so an unpack failure or handler exception drops that
            // frame only. Frames whose msgId matches no branch are ignored without a log line.
            try
            {
                if (null == msg)
                    return;
                //同步消息
                if (msg.msgType.mt_12.Equals("0"))
                {
                    UInt32 key = msg.msgType.toUint32();
                    // Storing the message before calling Set guarantees that the woken sender
                    // finds data in the slot.
                    if (dicMre.ContainsKey(key))
                    {
                        dicMre[key].data = msg;
                        dicMre[key].evt.Set();
                    }
                    else
                    {

                        // A synchronous reply with no table entry has no waiting sender; it is
                        // only logged.
                        Log.Info("[" + Name + "]receive-[unkonw]-[" + msg.msgData.BytesToHexString() + "]");
                    }
                }//异步消息
                else if (msg.msgType.mt_8_11.Equals("0010"))
                {

                    #region tag
                    //标签数据
                    if (0 == msg.msgType.msgId)
                    {

                        // Order matters: the XOR byte is applied first and DES second, both to
                        // cData before unpacking. With epcEncry 0 and desDcbLastKey 0, the payload
                        // is unpacked exactly as received.
                        if (0 != epcEncry)
                        {
                            Util.Xor(msg.cData, epcEncry);
                        }
                        if (0 != desDcbLastKey)
                        {
                            msg.cData = DESUtils.DesDecodeECB(desDcbKey, null, msg.cData);
                        }
                        LogBaseEpcInfo epc = new LogBaseEpcInfo();
                        epc.msgData = msg.msgData;
                        epc.ackUnpack(msg.cData);
                        // A nonzero SerialNumber is acknowledged with MsgAppAckCache before the
                        // callbacks run, so the acknowledgement does not wait on user handlers. A
                        // SerialNumber of 0 sends no acknowledgement.
                        if (epc.SerialNumber > 0)
                        {
                            MsgAppAckCache ack = new MsgAppAckCache();
                            ack.SerialNumber = epc.SerialNumber;
                            this.SendUnsynMsg(ack);
                        }
                        TriggerOnTagEpcLog(epc);
                    }
                    //tid&user数据
                    if (128 == msg.msgType.msgId)
                    {
                        // Unlike msgId 0, this payload skips the XOR and DES steps.
                        LogBaseEpcInventoryAndAccessInfo epc = new LogBaseEpcInventoryAndAccessInfo();
                        epc.msgData = msg.msgData;
                        epc.ackUnpack(msg.cData);
                        TriggerOnTagEpcInventoryAndAccessLog(epc);
                    }

                    if (16 == msg.msgType.msgId)
                    {
                        // The else-if branches for msgId 2, 3, 4 and 9 below hang off this test.
                        LogBaseEpcGroupReport group = new LogBaseEpcGroupReport();
                        group.msgData = msg.msgData;
                        group.ackUnpack(msg.cData);
                        TriggerOnTagEpcGroupReport(group);
                    }


                    #endregion tag

                    #region 0

                    //触发RFAntDetect的结果	
                    else if (2 == msg.msgType.msgId) //Rf切换通道
                    {
                        LogBaseAntChange cmd = new LogBaseAntChange();
                        cmd.msgData = msg.msgData;
                        cmd.ackUnpack(msg.cData);
                        TriggerOnAntChange(cmd);
                    }
                    else if (3 == msg.msgType.msgId) //Rf状态或脱落
                    {
                        LogBaseAntStatus cmd = new LogBaseAntStatus();
                        cmd.msgData = msg.msgData;
                        cmd.ackUnpack(msg.cData);
                        TriggerOnAntStatus(cmd);
                    }
                    else if (4 == msg.msgType.msgId) //Mcu温度
                    {
                        LogBaseMcuTemperature cmd = new LogBaseMcuTemperature();
                        cmd.msgData = msg.msgData;
                        cmd.ackUnpack(msg.cData);
                        TriggerOnMcuTemperature(cmd);
                    }
                    else if (9 == msg.msgType.msgId) //NXP EAS报警上报
                    {
                        LogBaseNxpEasAlarm cmd = new LogBaseNxpEasAlarm();
                        cmd.msgData = msg.msgData;
                        cmd.ackUnpack(msg.cData);
                        TriggerOnNxpEasAlarm(cmd);
                    }

                    #endregion 0

                    #region 6B
                    // Starts a new chain that runs through the protocol-specific logs and all
                    // end-of-round messages.
                    if (32 == msg.msgType.msgId)
                    {
                        LogBase6bInfo cmd = new LogBase6bInfo();
                        cmd.msgData = msg.msgData;
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTag6bLog(cmd);
                    }
                    #endregion 6B

                    #region GB
                    else if (48 == msg.msgType.msgId)
                    {
                        LogBaseGbInfo cmd = new LogBaseGbInfo();
                        cmd.msgData = msg.msgData;
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagGbLog(cmd);
                    }

                    #endregion GB

                    #region GJB

                    else if (64 == msg.msgType.msgId)
                    {
                        LogBaseGJbInfo cmd = new LogBaseGJbInfo();
                        cmd.msgData = msg.msgData;
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagGJbLog(cmd);
                    }

                    #endregion GJB

                    #region TL
                    else if (80 == msg.msgType.msgId)
                    {
                        LogBaseTlInfo cmd = new LogBaseTlInfo();
                        cmd.msgData = msg.msgData;
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagTlLog(cmd);
                    }

                    #endregion TL

                    #region 6D
                    else if (85 == msg.msgType.msgId)
                    {
                        LogBase6dInfo cmd = new LogBase6dInfo();
                        cmd.msgData = msg.msgData;
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTag6dLog(cmd);
                    }


                    #endregion 6D

                    #region 一轮结束上报
                    else if (1 == msg.msgType.msgId)
                    {
                        // End-of-round logs are built from cData only; msgData is not copied onto
                        // them, unlike the data log branches.
                        LogBaseEpcOver cmd = new LogBaseEpcOver();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagEpcOver(cmd);
                    }

                    else if (33 == msg.msgType.msgId)
                    {
                        LogBase6bOver cmd = new LogBase6bOver();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTag6bOver(cmd);
                    }

                    else if (49 == msg.msgType.msgId)
                    {
                        LogBaseGbOver cmd = new LogBaseGbOver();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagGbOver(cmd);
                    }
                    else if (50 == msg.msgType.msgId)
                    {
                        LogBaseGbAuth cmd = new LogBaseGbAuth();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagGbAuth(cmd);
                    }
                    else if (65 == msg.msgType.msgId)
                    {
                        LogBaseGJbOver cmd = new LogBaseGJbOver();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagGJbOver(cmd);
                    }

                    else if (81 == msg.msgType.msgId)
                    {
                        LogBaseTlOver cmd = new LogBaseTlOver();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagTlOver(cmd);
                    }

                    else if (86 == msg.msgType.msgId)
                    {
                        LogBase6dOver cmd = new LogBase6dOver();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTag6dOver(cmd);
                    }

                    #endregion --异步消息--


                }
                else if (msg.msgType.mt_8_11.Equals("0001"))
                {


                    //心跳包上报
                    if (18 == msg.msgType.msgId)
                    {
                        // Heartbeat: the reply keeps the received msgType, is filled from the
                        // received payload and is sent back at once without waiting.
                        Log.Info("[" + Name + "]heartbeat]");
                        MsgAppHeartbeat cmd = new MsgAppHeartbeat();
                        cmd.msgType = msg.msgType;
                        cmd.ackUnpack(msg.cData);
                        this.SendUnsynMsg(cmd);
                    }
                    if (27 == msg.msgType.msgId)
                    {
                        // The payload is parsed into MsgAppGetCache but not handed on;
                        // TriggerOnCacheOver carries no data from it.
                        MsgAppGetCache ack = new MsgAppGetCache();
                        ack.ackUnpack(msg.cData);
                        this.TriggerOnCacheOver();
                    }
                    #region GPI

                    //GPI输入触发开始
                    if (0 == msg.msgType.msgId)
                    {
                        // The msgId 18 and 27 tests above are separate ifs, and this chain starts
                        // a new one. All ids in group 0001 differ, so only one branch runs per
                        // frame.
                        LogBaseGpiStart cmd = new LogBaseGpiStart();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagGpiStart(cmd);
                    }  //GPI输入触发结束
                    else if (1 == msg.msgType.msgId)
                    {
                        LogBaseGpiOver cmd = new LogBaseGpiOver();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagGpiOver(cmd);
                    } //GPI输入电平状态
                    else if (2 == msg.msgType.msgId)
                    {
                        LogBaseGpiAll cmd = new LogBaseGpiAll();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnTagGpiAll(cmd);
                    } //按键日志
                    else if (17 == msg.msgType.msgId)
                    {
                        LogAppIoKey cmd = new LogAppIoKey();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnIoKey(cmd);
                    }  //N传输日志
                    else if (32 == msg.msgType.msgId)
                    {
                        // msgId 32 in this group is the N-transport log, not the 6B log, because
                        // the group bits are tested before msgId.
                        LogAppNTransport cmd = new LogAppNTransport();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnNTransport(cmd);
                    }  //Http固件升级结束
                    else if (3 == msg.msgType.msgId)
                    {
                        LogAppHttpUpgradeOver cmd = new LogAppHttpUpgradeOver();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnHttpUpgradeOver(cmd);
                    }



                    #endregion GPI

                    #region Jd通道号
                    else if (33 == msg.msgType.msgId)//Jd通道号
                    {
                        // msgId 33 here is unrelated to msgId 33 in group 0010; the ids are only
                        // unique within a group.
                        LogAppJdChannel cmd = new LogAppJdChannel();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnJdChannel(cmd);
                    }//滑动盘点回调
                    else if (34 == msg.msgType.msgId)
                    {
                        LogAppSlidingInventory cmd = new LogAppSlidingInventory();
                        cmd.ackUnpack(msg.cData);
                        TriggerSlidingInventory(cmd);
                    }

                    #endregion Jd通道号
                }
                else if (msg.msgType.mt_8_11.Equals("0101"))
                {

                    #region RSSI

                    // Group 0101 carries RSSI test logs and the reader's auth request.
                    if (0 == msg.msgType.msgId)
                    {
                        LogTestRssiDetection cmd = new LogTestRssiDetection();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnRssiLog(cmd);
                    }
                    else if (1 == msg.msgType.msgId)
                    {
                        LogTestRssiOver cmd = new LogTestRssiOver();
                        cmd.ackUnpack(msg.cData);
                        TriggerOnRssiOver(cmd);
                    }
                    else if (2 == msg.msgType.msgId)
                    {
                        LogTestAuth auth = new LogTestAuth();
                        auth.ackUnpack(msg.cData);
                        // With a stored license, the reply goes out asynchronously before OnAuth
                        // runs. Its log line shows [authed] and the key itself is masked. Without
                        // a license, only the callbacks run and answering is left to the handler.
                        if (!string.IsNullOrEmpty(mInventoryLicense))
                        {
                            MsgTestDeviceAuth cmd = new MsgTestDeviceAuth();
                            cmd.Type = 0;
                            cmd.Cipher = mInventoryLicense;
                            this.SendUnsynMsg(cmd);
                            Log.Info("[" + Name + "][authed]");
                        }
                        TriggerOnAuth(auth);
                    }

                    #endregion RSSI
                }
            }
            catch
            {
            }
        }

        #endregion
        #endregion Operations
    }
}
