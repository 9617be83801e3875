using System;
using System.Net;

namespace CysabexStudioClass.Net.Udp
{
    /// <summary>
    /// 收到的一个数据报
    /// </summary>
    public class CysabexStudioUdpDataClass
    {
        public IPEndPoint RemoteIPEndPoint;
        public byte[] DataByte;
    }

    /// <summary>
    /// 网络上传送的 UDP 数据项
    /// </summary>
    [Serializable]
    public class CysabexStudioUdpDataItemClass
    {
        public byte[] DataByte;
    }

    /// <summary>
    /// 发送事件（OnSendError/OnSendFinish）的数据
    /// </summary>
    public class CysabexUdpSendData
    {
    }
}
