using System;
using CysabexStudioClass.Net.Tcp.Server;

namespace IxlaVo
{
    public class ServerConnectItemClass
    {
        public string Id;
        public string ServerName;
        public CysabexStudioTcpServerClientItemClass SsItemClass;
        public DateTime ConnectedDateTime;
        public bool IsValidated;
        public bool SendData(byte[] sendbyte, bool isSave)
        {
            bool result = this.SsItemClass.SendData(sendbyte);
            return result;
        }
    }
}
