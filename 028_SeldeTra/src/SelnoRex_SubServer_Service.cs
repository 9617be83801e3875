/*
 * Listens for server-to-server TCP connections on port 9669 through CysabexStudioTcpServerClass.
 * It raises the library's connect, close, error and receive events again as its own. The library's
 * sender is passed along unchanged, so handlers can tell which connection fired. Empty default
 * handlers attached in the constructor keep every event non-null. Start, Stop and SendToAll only
 * forward to the server object.
 */
using System;

using System.Net.Sockets;

using BelreRio;

using CysabexStudioClass.Net.Tcp.Server;
using CysabexStudioClass.Net.Tcp.Client;

namespace SeldeTra
{
    /// <summary>
    /// Groups one peer server's name, its connection item from the TCP server, and an IsValidated
    /// flag that starts out false.
    /// </summary>
    public class SelnoRex_SubServer_Item
    {
        /// <summary>
        /// 辅助服务器名
        /// </summary>
        public string ServerName;
        /// <summary>
        /// 辅助服务器通讯端
        /// </summary>
        public CysabexStudioTcpServerClientItemClass SstsItemClass;
        /// <summary>
        /// 身份验证
        /// </summary>
        public bool IsValidated;
    }

    /// <summary>
    /// 辅助服务器服务端
    /// </summary>
    public class SelnoRex_SubServer_Service
    {
        /// <summary>
        /// TCP服务器通讯端
        /// </summary>
        public CysabexStudioTcpServerClass Sstc;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SelnoRex_SubServer_Service()
        {
            // The empty handlers attached here mean the forwarding methods below can raise the
            // events without a null check.
            this.OnConnectClose += new OnConnectCloseEventArgsHandler(SelnoRex_SubServer_Service_OnConnectClose);
            this.OnConnected += new OnConnectedEventArgsHandler(SelnoRex_SubServer_Service_OnConnected);
            this.OnReceive += new OnReceiveEventArgsHandler(SelnoRex_SubServer_Service_OnReceive);
            this.OnNetError += new OnNetErrorEventArgsHandler(SelnoRex_SubServer_Service_OnNetError);


            // The listener uses port 9669, the same port SelnoRex_SubServerConnect_Class connects
            // to. Building the object does not start listening; Start must be called for that.
            Sstc = new CysabexStudioTcpServerClass(9669);
            Sstc.OnConnectClose += new CysabexStudioTcpServerClass.OnConnectCloseEventArgsHandler(Sstc_OnConnectClose);
            Sstc.OnConnected += new CysabexStudioTcpServerClass.OnConnectedEventArgsHandler(Sstc_OnConnected);
            Sstc.OnNetError += new CysabexStudioTcpServerClass.OnNetErrorEventArgsHandler(Sstc_OnNetError);
            Sstc.OnReceive += new CysabexStudioTcpServerClass.OnReceiveEventArgsHandler(Sstc_OnReceive);
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            // Sstc is a public field, so it is checked for null before use. Otherwise the result
            // is whatever StartService reports.
            if (Sstc == null)
            {
                return false;
            }
            return Sstc.StartService();
        }
        /// <summary>
        /// 停止服务
        /// </summary>
        public void Stop()
        {
            // With no server object, Stop does nothing.
            if (Sstc == null)
            {
                return;
            }
            //触发关闭事件
            Sstc.CloseService();
        }

        #region 事件
        /// <summary>
        /// 收到数据引发
        /// </summary>
        public event OnReceiveEventArgsHandler OnReceive;
        public delegate void OnReceiveEventArgsHandler(object sender, byte[] recvByte);
        /// <summary>
        /// 新连接引发
        /// </summary>
        public event OnConnectedEventArgsHandler OnConnected;
        public delegate void OnConnectedEventArgsHandler(object sender, bool connected);

        /// <summary>
        /// 出现错误引发
        /// </summary>
        public event OnNetErrorEventArgsHandler OnNetError;
        public delegate void OnNetErrorEventArgsHandler(object sender, Exception errorinfo);

        /// <summary>
        /// 意外退出
        /// </summary>
        public event OnConnectCloseEventArgsHandler OnConnectClose;
        public delegate void OnConnectCloseEventArgsHandler(object sender, EventArgs e);


        private void SelnoRex_SubServer_Service_OnConnectClose(object sender, EventArgs e)
        {
        }

        private void SelnoRex_SubServer_Service_OnConnected(object sender, bool connected)
        {
        }
        private void SelnoRex_SubServer_Service_OnNetError(object sender, Exception ex)
        {
        }
        void SelnoRex_SubServer_Service_OnReceive(object sender, byte[] recvbyte)
        {
        }
        private void Sstc_OnConnected(object sender, bool connected)
        {
            // The sender here is whatever object the library passed in, not this service. Handlers
            // use it to identify the connection.
            this.OnConnected(sender, connected);
        }

        private void Sstc_OnConnectClose(object sender, EventArgs e)
        {
            this.OnConnectClose(sender, e);
        }

        private void Sstc_OnNetError(object sender, Exception errorinfo)
        {
            this.OnNetError(sender, errorinfo);
        }
        private void Sstc_OnReceive(object sender, byte[] recvbyte)
        {
            this.OnReceive(sender, recvbyte);
        }


        private void OnReceive_fun(object data)
        {
            try
            {
                object[] vals = data as object[];

                object sender = vals[0];
                byte[] recvByte = vals[1] as byte[];

                this.OnReceive(sender, recvByte);
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// 向所有辅助服务器发送数据
        /// </summary>
        /// <param name="sendbyte"></param>
        public void SendToAll(byte[] sendbyte)
        {
            // A null server makes this a no-op. Otherwise the whole buffer is handed to the
            // library's SendDataToAll.
            if (Sstc == null)
            {
                return;
            }
            Sstc.SendDataToAll(sendbyte);
        }

    }
}
