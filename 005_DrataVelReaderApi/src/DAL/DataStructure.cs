using DrataVel.Reader.Api.Entity;
using DrataVel.Reader.Api.TcpReader;
using System.Threading;
using DrataVel.Reader.Api.Utils;
using DrataVel.Reader.Api.Protocol.Gx;
using System;
#if ANDROID
using Java.Lang;
using Java.Net;
using Java.Text;
#else
#endif




namespace DrataVel.Reader.Api.DAL
{
    [Serializable]
    public class ClientManualResetEvent
    {
        public ManualResetEvent evt;
        public Message data;

        public ClientManualResetEvent(bool status)
        {
            evt = new ManualResetEvent(status);
        }
    }

    #region 设备主动上报事件

    [Serializable]

    public abstract class ENCAPED_DEVICE_ASYN_MSG
    {
        public string reader;
        public string serialNo;
    }

    /// <summary>
    /// 标准盘点
    /// </summary>

    [Serializable]
    public class EncapedLogBaseEpcInfo : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseEpcInfo logBaseEpcInfo;
    }

    /// <summary>
    /// 标签访问
    /// </summary>
    public class EncapedLogBaseEpcInventoryAndAccessInfo : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseEpcInventoryAndAccessInfo logBaseEpcInfo;
    }

    [Serializable]
    public class EncapedLogBaseAntChange : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseAntChange logBaseAntChange;
    }

    [Serializable]
    public class EncapedLogBaseAntStatus : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseAntStatus logBaseAntStatus;
    }

    [Serializable]
    public class EncapedLogBaseMcuTemperature : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseMcuTemperature logBaseMcuTemperature;
    }

    [Serializable]
    public class EncapedLogBaseNxpEasAlarm : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseNxpEasAlarm logBaseNxpEasAlarm;
    }
    [Serializable]
    public class EncapedLogBaseEpcOver : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseEpcOver logBaseEpcOver;
    }
    [Serializable]
    public class EncapedLogBaseEpcGroupReport : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseEpcGroupReport logBaseEpcGroupReport;
    }

    [Serializable]
    public class EncapedLogBase6bInfo : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBase6bInfo logBase6bInfo;
    }

    [Serializable]
    public class EncapedLogBase6bOver : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBase6bOver logBase6bOver;
    }

    [Serializable]
    public class EncapedLogBase6dInfo : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBase6dInfo logBase6dInfo;
    }

    [Serializable]
    public class EncapedLogBase6dOver : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBase6dOver logBase6dOver;
    }

    [Serializable]
    public class EncapedLogBaseGbInfo : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseGbInfo logBaseGbInfo;
    }

    [Serializable]
    public class EncapedLogBaseGbOver : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseGbOver logBaseGbOver;
    }

    [Serializable]
    public class EncapedLogBaseGbAuth : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseGbAuth logBaseGbAuth;
    }

    [Serializable]
    public class EncapedLogBaseGJbInfo : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseGJbInfo logBaseGJbInfo;
    }

    [Serializable]
    public class EncapedLogBaseGJbOver : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseGJbOver logBaseGJbOver;
    }

    [Serializable]
    public class EncapedLogBaseTlInfo : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseTlInfo logBaseTlInfo;
    }

    [Serializable]
    public class EncapedLogBaseTlOver : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseTlOver logBaseTlOver;
    }

    [Serializable]
    public class EncapedLogBaseGpiStart : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseGpiStart logBaseGpiStart;
    }

    [Serializable]
    public class EncapedLogBaseGpiOver : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseGpiOver logBaseGpiOver;
    }

    public class EncapedLogBaseGpiAll : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogBaseGpiAll logBaseGpiAll;
    }

    [Serializable]
    public class EncapedLogTestRssiLog : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogTestRssiDetection logTestRssiDetection;
    }

    [Serializable]
    public class EncapedLogTestRssiOver : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogTestRssiOver logTestRssiOver;
    }

    [Serializable]
    public class EncapedLogTestAuth : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogTestAuth logTestAuth;
    }

    [Serializable]
    public class EncapedLogIoKey : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogAppIoKey logAppIoKey;
    }

    [Serializable]
    public class EncapedLogNTransport : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogAppNTransport logAppNTransport;
    }

    [Serializable]
    public class EncapedLogHttpUpgradeOver : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogAppHttpUpgradeOver logAppHttpUpgradeOver;
    }

    [Serializable]

    public class EncapedLogJdChannel : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogAppJdChannel logAppJdChannel;
    }

    [Serializable]
    public class EncapedLogSlidingInventory : ENCAPED_DEVICE_ASYN_MSG
    {
        public new string reader;
        public new string serialNo;
        public LogAppSlidingInventory logAppSlidingInventory;
    }



    #endregion
}
