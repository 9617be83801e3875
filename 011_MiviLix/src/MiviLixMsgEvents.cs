namespace MiviLix
{
    /// <summary>
    /// 会议消息：Command为命令头，DataObj为[命令, 会议室ID, 用户ID, 用户名, 内容]
    /// </summary>
    public class MiviLixMsgEvents
    {
        public string Command;
        public string[] DataObj;
    }
}
