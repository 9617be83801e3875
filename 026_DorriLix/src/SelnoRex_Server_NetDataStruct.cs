using System;

namespace DorriLix
{
    /// <summary>
    /// 服务器与分服务器发送的数据结构
    /// </summary>
    [Serializable]
    public struct SelnoRex_Server_NetDataStruct
    {
        /// <summary>
        /// A packet is always a value copy, but Detail is an array, so copies share the same bytes.
        /// </summary>
        public string Id;                    //每次通讯产生唯一标识符 作为通讯进程的编号
        public string DataHead;              //数据头 定义数据的功能类型
        public string ServerName;            //发送的服务器名称
        public string ToServerName;          //接收数据包的服务器名称
        public string ToUserId;              //接收用户ID
        public string FromUserId;            //发送数据的用户ID
        /// <summary>
        /// Holds the payload. For user traffic its first byte picks the transport, as described for
        /// UserTcpIp.
        /// </summary>
        public byte[] Detail;                //内容
    }
}
