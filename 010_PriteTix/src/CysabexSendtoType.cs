namespace PriteTix
{
    /// <summary>
    /// 数据的发送方式
    /// </summary>
    public enum CysabexSendtoType : int
    {
        /// <summary>
        /// 发向某用户
        /// </summary>
        SendToUser = 0,

        /// <summary>
        /// 发向所有用户
        /// </summary>
        SendToAll = 1,

        /// <summary>
        /// 发向服务
        /// </summary>
        SendToSevice = 2,

        /// <summary>
        /// 发向某个工作组
        /// </summary>
        SendToMsgGroup = 3
    }
}
