using System.Net;
using System.Net.Sockets;

namespace CysabexStudioClass.Net
{
    public static class CysabexStudioNetTools
    {
        /// <summary>
        /// 取得一个本机空闲端口
        /// </summary>
        public static int GetNetNullPort()
        {
            TcpListener tl = new TcpListener(IPAddress.Any, 0);
            tl.Start();
            int port = ((IPEndPoint)tl.LocalEndpoint).Port;
            tl.Stop();
            return port;
        }
    }
}
