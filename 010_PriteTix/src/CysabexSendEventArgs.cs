/*
 * Payload classes for the send, send-data, file and user-list delegates; each one is only public
 * fields with no constructor or checks, so any field left unset stays null or default.
 */
namespace PriteTix
{
    public class CysabexSendEventArgs
    {
        //发送方用户ID
        public string SenderID;

        //发送目的用户ID
        public string ToUserID;

        //要发送数据的字符集
        public byte[] SendBytes;

        //数据的发送方式
        public CysabexSendtoType SendToType;

        //是否是消息
        public bool IsMsg;

        //其他细节
        public object Detail;
    }

    /// <summary>
    /// A smaller form of CysabexSendEventArgs with only the target user, the bytes and the send
    /// mode.
    /// </summary>
    public class CysabexSendDataEventArgs
    {
        //发送目的用户ID
        public string ToUserID;

        //要发送数据的字符集
        public byte[] SendBytes;

        //数据的发送方式
        public CysabexSendtoType SendToType;
    }

    public class CysabexSendFileEventArgs
    {
        //发送目的用户ID
        public string ToUserID;

        //发送文件路径
        public string FilePath;
    }

    public class CysabexGetWorkGroupUsersEventArgs
    {
        public string WorkGroupId;
    }
}
