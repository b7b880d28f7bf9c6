namespace DrataVel.Reader.Api.Protocol.Gx

{    
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_688" aria-expanded="false" aria-controls="_688">
    /// 定义了应用层的的log消息
    /// </button>
    // <div class="collapse in" id="_688">
    /// </div>
    public enum eAppLogMid
    {
        /// <summary>
        /// 0x00-0x0F GPIO 输入输出
        /// </summary>
        GpiStart = 0x00, //通知开始读取通用输入管脚数据
        GpiEnd = 0x01, //通知完成通用输入管脚数据
        GpiAll = 0x02, //通用输入管脚数据

        /// <summary>
        /// 0x03 lies in the 0x00-0x0F GPIO range given above.
        /// </summary>
        HttpUpgradeOver = 0x03, //升级完成，程序即将重启

        /// <summary>
        /// 0x10-0x1F EAS
        /// </summary>
        IoKey = 0x11,

        /// <summary>
        /// 0x20-0x2F Industry
        /// </summary>
        NTransport = 0x20,  //物流应用离线可读
        /// <summary>
        /// 0x21 lies in the 0x20-0x2F Industry range.
        /// </summary>
        JDChannel = 0x21,   //获取通道接口

        /// <summary>
        /// 0x22 also lies in the Industry range. New values there must stay at 0x2F or below.
        /// </summary>
        SlidingInventory = 0x22,    //滑动窗口
    }
    /// <summary>
    /// 读6B标签时，读标签的数据模式。
    /// </summary>
    public enum e6bReadMode
    {
        /// <summary>
        /// 仅读TID
        /// </summary>
        Tid = 0x00,
        /// <summary>
        /// 读TID和UserData
        /// </summary>
        TidAndUserdata = 0x01,
        /// <summary>
        /// 仅读UserData
        /// </summary>
        Userdata = 0x02,
    };
}
