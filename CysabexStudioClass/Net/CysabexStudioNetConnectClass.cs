using System;
using System.Net;
using System.Net.Sockets;

namespace CysabexStudioClass.Net
{
    /// <summary>
    /// 带超时的 Socket 连接
    /// </summary>
    public class CysabexStudioNetConnectClass
    {
        private int _TimeOut = 5000;

        /// <summary>
        /// 连接到 ipend，超时（5 秒）或失败返回 false；超时时关闭 socket
        /// </summary>
        public bool BeginConnect(Socket skt, IPEndPoint ipend)
        {
            try
            {
                IAsyncResult ar = skt.BeginConnect(ipend, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(_TimeOut, false))
                {
                    skt.Close();
                    return false;
                }
                skt.EndConnect(ar);
                return skt.Connected;
            }
            catch
            {
            }
            return false;
        }
    }
}
