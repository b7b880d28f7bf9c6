using System.Drawing;

namespace PosBar
{
    /// <summary>
    /// 控件库的全局配置
    /// </summary>
    public static class BarConfig
    {
        /// <summary>
        /// 界面缩放比例。Empty means no scaling; controls multiply their fixed sizes by it
        /// otherwise (e.g. PushButton.HalfFaceWidth).
        /// </summary>
        public static SizeF Scale { get; set; } = SizeF.Empty;
    }
}
