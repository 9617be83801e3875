namespace SelnoRex
{
    /// <summary>
    /// 用户在线状态（与服务器 UserOnlineList.UserOnline 数值一致）
    /// </summary>
    public enum UserOnlineState
    {
        None = 0,
        OffLine = 0,
        Online = 1,
        Busy = 2,
        Hide = 3,
        Web = 4,
        Mobile = 5,
        MobileHide = 6
    }
}
