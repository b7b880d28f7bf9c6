using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Woodpecker.Upload.CommandProtoc
{
    /// <summary>
    /// 命令类型 (written by name on the wire; numbers are read too).
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum RequestCommandType
    {
        /// <summary>
        /// 无操作: a reply, or an acknowledgement that asks for nothing
        /// </summary>
        NOP = 0,
        /// <summary>
        /// 获取基础信息 (GetBaseInfoHandle)
        /// </summary>
        GET_BASE_INFO = 1,
        /// <summary>
        /// 获取设备信息 (GetDevicesInfoHandle)
        /// </summary>
        GET_DEVICES_INFO = 2,
        /// <summary>
        /// 获取数据库上传状态 (GetDbDataHandle)
        /// </summary>
        GET_DB_STATE = 3,
    }

    /// <summary>
    /// 服务端下发的命令包: what the diagnosis service asks, under its seq.
    /// </summary>
    public class ResponseCommandPackage
    {
        public long seq { get; set; }
        public RequestCommandType commandType { get; set; }
        public System.Collections.Generic.Dictionary<string, string> commandInfos { get; set; }
    }

    /// <summary>
    /// 客户端回复的命令包 (the fields are those of CommandProtoc.RequestCommandPackage, so the
    /// sender takes both).
    /// </summary>
    public class RequestCommandPackage : Woodpecker.Command.CommandProtoc.RequestCommandPackage
    {
    }
}
