namespace PosBar
{
    /// <summary>
    /// 渐变方式
    /// </summary>
    public enum GradualMethod
    {
        /// <summary>
        /// 上到下渐变
        /// </summary>
        UpToDown = 0,
        /// <summary>
        /// 左到右渐变
        /// </summary>
        LeftToRight = 1,
        /// <summary>
        /// 左上角到右下角渐变
        /// </summary>
        LeftUpToRightDown = 2,
        /// <summary>
        /// 右上角到左下角渐变
        /// </summary>
        RightUpToLeftDown = 3,
        /// <summary>
        /// 向下渐变: the name the designers use for UpToDown, so it paints the same way.
        /// </summary>
        ToDowm = UpToDown,
    }

    /// <summary>
    /// 鼠标事件标志位
    /// </summary>
    public enum MouseAction
    {
        /// <summary>
        /// 鼠标离开
        /// </summary>
        Leave,
        /// <summary>
        /// 鼠标经过
        /// </summary>
        Over,
        /// <summary>
        /// 鼠标按下
        /// </summary>
        Click,
    }
}
