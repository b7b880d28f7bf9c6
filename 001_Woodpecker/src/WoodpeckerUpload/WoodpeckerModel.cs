using Woodpecker;

namespace WoodpeckerClient.WoodpeckerUpload
{
    /// <summary>
    /// 诊断工具的运行方式
    /// </summary>
    public static class WoodpeckerModel
    {
        /// <summary>
        /// 设备信息模式: started on its own, outside the cashier program, where no cashier is signed
        /// in, so the base info lists every cashier instead of the current one.
        /// </summary>
        public const WoodPeckerMsgManage.Start_Model deviceInfoModel = WoodPeckerMsgManage.Start_Model.SELF_START;
    }
}
