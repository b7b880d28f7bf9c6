namespace Woodpecker
{
    /// <summary>
    /// 更新窗体显示状态: what the window shows for a state of the message manager and its info text.
    /// </summary>
    public delegate void UpdateWindowsShowState(WoodPeckerMsgManage.MsgManageState status, string info);
}
