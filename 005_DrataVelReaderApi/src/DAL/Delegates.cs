using System;
using DrataVel.Reader.Api.Protocol.Gx;
using DrataVel.Reader.Api.Entity;
using DrataVel.Reader.Api.DAL;

namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_35" aria-expanded="false" aria-controls="_35">
    /// 打开一个TCP连接的管理端接收一个新的TCP连接的事件处理类
    /// </button>
    // <div class="collapse in" id="_35">
    /// </div>
    /// <param name="client">已经打开的TCP连接的客户端</param>
    public delegate void delegateGClientConnected(GClient client);
}
namespace DrataVel.Reader.Api.DAL.Communication
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_37" aria-expanded="false" aria-controls="_37">
    /// 监听到管理端发送事件处理类
    /// </button>
    // <div class="collapse in" id="_37">
    /// </div>
    /// <param name="client">打开的设备的TCP连接，当需要对该设备发送管理命令时使用</param>
    internal delegate void delegateClientConnected(TcpClient client);
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_39" aria-expanded="false" aria-controls="_39">
    /// 定义一个委托，在TCP连接断开时调用，用于监听TCP连接的变化
    /// </button>
    // <div class="collapse in" id="_39">
    /// </div>
    public delegate void delegateDisconnected();
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_40" aria-expanded="false" aria-controls="_40">
    /// 定义一个在接收到消息的时候进行调用的委托
    /// </button>
    // <div class="collapse in" id="_40">
    /// </div>
    /// <param name="msg">接收到的消息</param>
    public delegate void delegateMessageReceived(Message msg);
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_156" aria-expanded="false" aria-controls="_156">
    /// 定义了一个Hid设备丢失时所用的事件
    /// </button>
    // <div class="collapse in" id="_156">
    /// </div>
    public delegate void delegateHidRemoved();

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_164" aria-expanded="false" aria-controls="_164">
    /// 接收到数据时触发的委托函数
    /// </button>
    // <div class="collapse in" id="_164">
    /// </div>
    /// <param name="sender">事件的发送者</param>
    /// <param name="args">接收到的数据</param>
    public delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);

    /// <summary>
    /// UsbHidConnect raises this once per message, after all of its reports are written, always
    /// with EventArgs.Empty.
    /// </summary>
    public delegate void DataSendEventHandler(object sender, EventArgs args);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_43" aria-expanded="false" aria-controls="_43">
    /// 定义一个委托函数，当收到RSSI门限消息的时候执行
    /// </button>
    // <div class="collapse in" id="_43">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateRssiLog(LogTestRssiDetection msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_44" aria-expanded="false" aria-controls="_44">
    /// 同上，编码时
    /// </button>
    // <div class="collapse in" id="_44">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedRssiLog(EncapedLogTestRssiLog msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_46" aria-expanded="false" aria-controls="_46">
    /// 定义一个RSSI门限结束的委托
    /// </button>
    // <div class="collapse in" id="_46">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateRssiOver(LogTestRssiOver msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_47" aria-expanded="false" aria-controls="_47">
    /// 定义了RSSI门限结束的委托 编码时
    /// </button>
    // <div class="collapse in" id="_47">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedRssiOver(EncapedLogTestRssiOver msg);

}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_49" aria-expanded="false" aria-controls="_49">
    /// 定义一个EPC标签的委托，用来接收标签信息
    /// </button>
    // <div class="collapse in" id="_49">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTagEpcLog(LogBaseEpcInfo msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_50" aria-expanded="false" aria-controls="_50">
    /// 定义一个EPC标签的委托 用来编码的时候接收标签信息
    /// </button>
    // <div class="collapse in" id="_50">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagEpcLog(EncapedLogBaseEpcInfo msg);

    /// <summary>
    /// EPC标签读取结束的委托
    /// </summary>
    /// <param name="msg"></param>
    public delegate void delegateTagEpcOver(LogBaseEpcOver msg);

    /// <summary>
    /// 同上，编码时
    /// </summary>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagEpcOver(EncapedLogBaseEpcOver msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_52" aria-expanded="false" aria-controls="_52">
    /// 定义了一个委托，用于接收到标签信息的时候
    /// </button>
    // <div class="collapse in" id="_52">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTagEpcInventoryAndAccessLog(LogBaseEpcInventoryAndAccessInfo msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_53" aria-expanded="false" aria-controls="_53">
    /// 同上，用于编码的时候
    /// </button>
    // <div class="collapse in" id="_53">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagEpcInventoryAndAccessLog(EncapedLogBaseEpcInventoryAndAccessInfo msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_55" aria-expanded="false" aria-controls="_55">
    /// 接收到log标签组数据 定义的监听函数变量
    /// </button>
    // <div class="collapse in" id="_55">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTagEpcGroupReport(LogBaseEpcGroupReport msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_56" aria-expanded="false" aria-controls="_56">
    /// 接收到标签组数据时定义的监听函数
    /// </button>
    // <div class="collapse in" id="_56">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagEpcGroupReport(EncapedLogBaseEpcGroupReport msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_58" aria-expanded="false" aria-controls="_58">
    /// 6B标签盘存数据
    /// </button>
    // <div class="collapse in" id="_58">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTag6bLog(LogBase6bInfo msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_59" aria-expanded="false" aria-controls="_59">
    /// 编码的时候，6B标签盘存数据
    /// </button>
    // <div class="collapse in" id="_59">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTag6bLog(EncapedLogBase6bInfo msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_61" aria-expanded="false" aria-controls="_61">
    /// 6B标签盘存结束数据
    /// </button>
    // <div class="collapse in" id="_61">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTag6bOver(LogBase6bOver msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_62" aria-expanded="false" aria-controls="_62">
    /// 编码时 6B标签盘存结束数据
    /// </button>
    // <div class="collapse in" id="_62">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTag6bOver(EncapedLogBase6bOver msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_64" aria-expanded="false" aria-controls="_64">
    /// 6D类型盘存到数据的时候的监听函数
    /// </button>
    // <div class="collapse in" id="_64">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTag6dLog(LogBase6dInfo msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_65" aria-expanded="false" aria-controls="_65">
    /// 编码的时候盘存到6D类型的标签的时候的监听函数
    /// </button>
    // <div class="collapse in" id="_65">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTag6dLog(EncapedLogBase6dInfo msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_67" aria-expanded="false" aria-controls="_67">
    /// 6D类型盘存结束的时候进行调用的事件处理函数
    /// </button>
    // <div class="collapse in" id="_67">
    /// </div>
    /// <param name="msg">盘存结束的数据</param>
    public delegate void delegateTag6dOver(LogBase6dOver msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_68" aria-expanded="false" aria-controls="_68">
    /// 编码的时候，6D类型盘存结束的时候进行调用的事件处理函数
    /// </button>
    // <div class="collapse in" id="_68">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTag6dOver(EncapedLogBase6dOver msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_70" aria-expanded="false" aria-controls="_70">
    /// 通用输入管脚开始消息的监听函数
    /// </button>
    // <div class="collapse in" id="_70">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateGpiStart(LogBaseGpiStart msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_71" aria-expanded="false" aria-controls="_71">
    /// 同上 编码时
    /// </button>
    // <div class="collapse in" id="_71">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedGpiStart(EncapedLogBaseGpiStart msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_73" aria-expanded="false" aria-controls="_73">
    /// 定义事件，当有数据输入的时候触发
    /// </button>
    // <div class="collapse in" id="_73">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateGpiAll(LogBaseGpiAll msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_74" aria-expanded="false" aria-controls="_74">
    /// 同上 编码时
    /// </button>
    // <div class="collapse in" id="_74">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedGpiAll(EncapedLogBaseGpiAll msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_76" aria-expanded="false" aria-controls="_76">
    /// 通用输入管脚结束的委托函数
    /// </button>
    // <div class="collapse in" id="_76">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateGpiOver(LogBaseGpiOver msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_77" aria-expanded="false" aria-controls="_77">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_77">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedGpiOver(EncapedLogBaseGpiOver msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_79" aria-expanded="false" aria-controls="_79">
    /// 设置EAS警告消息的监听事件
    /// </button>
    // <div class="collapse in" id="_79">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateNxpEasAlarm(LogBaseNxpEasAlarm msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_80" aria-expanded="false" aria-controls="_80">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_80">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedNxpEasAlarm(EncapedLogBaseNxpEasAlarm msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_82" aria-expanded="false" aria-controls="_82">
    /// 定义EPC滑动窗口盘点监听函数
    /// </button>
    // <div class="collapse in" id="_82">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateSlidingInventory(LogAppSlidingInventory msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_83" aria-expanded="false" aria-controls="_83">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_83">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedSlidingInventory(EncapedLogSlidingInventory msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_85" aria-expanded="false" aria-controls="_85">
    /// 通道消息的事件函数
    /// </button>
    // <div class="collapse in" id="_85">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateJdChannel(LogAppJdChannel msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_86" aria-expanded="false" aria-controls="_86">
    /// 通道消息的事件函数 同上
    /// </button>
    // <div class="collapse in" id="_86">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedJdChannel(EncapedLogJdChannel msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_88" aria-expanded="false" aria-controls="_88">
    /// 接收离线可读命令  定义一个函数实现一个函数变量
    /// </button>
    // <div class="collapse in" id="_88">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateNTransport(LogAppNTransport msg);

    /// <summary>
    /// 同上 编码时
    /// </summary>
    /// <param name="msg"></param>
    public delegate void delegateEncapedNTransport(EncapedLogNTransport msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_89" aria-expanded="false" aria-controls="_89">
    /// IO按键消息的监听函数
    /// </button>
    // <div class="collapse in" id="_89">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateIoKey(LogAppIoKey msg);

    /// <summary>
    /// 同上 编码时
    /// </summary>
    /// <param name="msg"></param>
    public delegate void delegateEncapedIoKey(EncapedLogIoKey msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_91" aria-expanded="false" aria-controls="_91">
    /// 定义一个监听函数用来接受升级消息
    /// </button>
    // <div class="collapse in" id="_91">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateHttpUpgradeOver(LogAppHttpUpgradeOver msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_92" aria-expanded="false" aria-controls="_92">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_92">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedHttpUpgradeOver(EncapedLogHttpUpgradeOver msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_94" aria-expanded="false" aria-controls="_94">
    /// DID查询结果
    /// </button>
    // <div class="collapse in" id="_94">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTagTlLog(LogBaseTlInfo msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_95" aria-expanded="false" aria-controls="_95">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_95">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagTlLog(EncapedLogBaseTlInfo msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_97" aria-expanded="false" aria-controls="_97">
    /// DID查询结束
    /// </button>
    // <div class="collapse in" id="_97">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTagTlOver(LogBaseTlOver msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_98" aria-expanded="false" aria-controls="_98">
    /// DID查询结束，但是是编码类型的
    /// </button>
    // <div class="collapse in" id="_98">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagTlOver(EncapedLogBaseTlOver msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_100" aria-expanded="false" aria-controls="_100">
    /// 用户区查询 协议见Log_Tag_Gb_Info
    /// </button>
    // <div class="collapse in" id="_100">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTagGbLog(LogBaseGbInfo msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_101" aria-expanded="false" aria-controls="_101">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_101">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagGbLog(EncapedLogBaseGbInfo msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_103" aria-expanded="false" aria-controls="_103">
    /// 用户区查询结束  协议见Log_Tag_Gb_Info
    /// </button>
    // <div class="collapse in" id="_103">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTagGbOver(LogBaseGbOver msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_104" aria-expanded="false" aria-controls="_104">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_104">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagGbOver(EncapedLogBaseGbOver msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_106" aria-expanded="false" aria-controls="_106">
    /// 验证设置  见日志Log_Test_Auth
    /// </button>
    // <div class="collapse in" id="_106">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateAuth(LogTestAuth msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_107" aria-expanded="false" aria-controls="_107">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_107">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedAuth(EncapedLogTestAuth msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_109" aria-expanded="false" aria-controls="_109">
    /// 读取GbAuth信息   见Log_Tag_Gb_Auth
    /// </button>
    // <div class="collapse in" id="_109">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTagGbAuth(LogBaseGbAuth msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_110" aria-expanded="false" aria-controls="_110">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_110">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagGbAuth(EncapedLogBaseGbAuth msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_112" aria-expanded="false" aria-controls="_112">
    /// 读取到GJB类型的标签时的监听函数
    /// </button>
    // <div class="collapse in" id="_112">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTagGJbLog(LogBaseGJbInfo msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_113" aria-expanded="false" aria-controls="_113">
    /// 同上进行编码的时候
    /// </button>
    // <div class="collapse in" id="_113">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagGJbLog(EncapedLogBaseGJbInfo msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_115" aria-expanded="false" aria-controls="_115">
    /// GJB标签数据读取结束时用户自定义的处理函数接口
    /// </button>
    // <div class="collapse in" id="_115">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateTagGJbOver(LogBaseGJbOver msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_116" aria-expanded="false" aria-controls="_116">
    /// 编码的时候GJB标签数据读取结束时
    /// </button>
    // <div class="collapse in" id="_116">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedTagGJbOver(EncapedLogBaseGJbOver msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_119" aria-expanded="false" aria-controls="_119">
    /// 定义一个UDP组播信息的监听类型的函数
    /// </button>
    // <div class="collapse in" id="_119">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateUdpMulticast(GMulticast msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_120" aria-expanded="false" aria-controls="_120">
    /// 定义一个MCU温度类型的监听类型的函数
    /// </button>
    // <div class="collapse in" id="_120">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateMcuTemperature(LogBaseMcuTemperature msg);

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_121" aria-expanded="false" aria-controls="_121">
    /// 定义一个MCU温度类型的监听类型的函数 编码时
    /// </button>
    // <div class="collapse in" id="_121">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedMcuTemperature(EncapedLogBaseMcuTemperature msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_123" aria-expanded="false" aria-controls="_123">
    /// 定义监听TCP连接断开的函数
    /// </button>
    // <div class="collapse in" id="_123">
    /// </div>
    /// <param name="readerName"></param>
    public delegate void delegateTcpDisconnected(string readerName);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_124" aria-expanded="false" aria-controls="_124">
    /// 缓存消息结束的监听函数 编码时
    /// </button>
    // <div class="collapse in" id="_124">
    /// </div>
    /// <param name="readerName"></param>
    public delegate void delegateEncapedCacheOver(string readerName);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn block block-default" type="button" data-toggle="collapse" data-target="#_126" aria-expanded="false" aria-controls="_126">
    /// 定义缓存消息结束的委托函数
    /// </button>
    // <div class="collapse in" id="_126">
    /// </div>
    public delegate void delegateCacheOver();

    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_127" aria-expanded="false" aria-controls="_127">
    /// 定义天线状态消息的委托函数
    /// </button>
    // <div class="collapse in" id="_127">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateAntStatus(LogBaseAntStatus msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_128" aria-expanded="false" aria-controls="_128">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_128">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedAntStatus(EncapedLogBaseAntStatus msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn block block-default" type="button" data-toggle="collapse" data-target="#_130" aria-expanded="false" aria-controls="_130">
    /// 接收到天线变化消息后的处理函数
    /// </button>
    // <div class="collapse in" id="_130">
    /// </div>
    public delegate void delegateAntChange(LogBaseAntChange msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <button class="btn btn-block btn-default" type="button" data-toggle="collapse" data-target="#_131" aria-expanded="false" aria-controls="_131">
    /// 同上
    /// </button>
    // <div class="collapse in" id="_131">
    /// </div>
    /// <param name="msg"></param>
    public delegate void delegateEncapedAntChange(EncapedLogBaseAntChange msg);
}
namespace DrataVel.Reader.Api.DAL
{
    /// <summary>
    /// USB HID设备移除时的委托函数
    /// </summary>
    /// <param name="hidGuid"></param>
    public delegate void delegateUsbHidRemoved(string hidGuid);
}
