/*
 * Keeps an outgoing TCP connection to another server on port 9669. It tries to connect at once and
 * then every minute until it succeeds or Close is called. After a connection it sends a "SUNA"
 * packet carrying SubServerName, with up to five attempts. Data, errors and closes from the
 * underlying client are raised again as this class's own events, with this instance as the sender.
 * When the link drops, IsConnected is cleared and a reconnect loop starts that waits a minute
 * before each try. SubServerName is read only when the name packet is built, so it should be set
 * before connecting.
 */
using System;
using System.Net.Sockets;
using System.Net;

using BelreRio;
using System.Threading;

using DorriLix;

using CysabexStudioClass.Net.Tcp.Client;


namespace SeldeTra
{
    /// <summary>
    /// 辅助服务器客户端主动连辅助服务端类
    /// </summary>
    public class SelnoRex_SubServerConnect_Class
    {
        /// <summary>
        /// 连接到辅助服务端
        /// </summary>
        public CysabexStudioTcpClientClass SstClient;
        
        /// <summary>
        /// 主动连接的辅助服务器名
        /// </summary>
        public string ToSubServerName;


        /// <summary>
        /// 辅助服务器名
        /// </summary>
        public string SubServerName;

        /// <summary>
        /// 辅助服务器IP地址
        /// </summary>
        public string SubServerIp;


        /// <summary>
        /// 连接是否可用
        /// </summary>
        public bool IsConnected = false;

        /// <summary>       
        /// 客户端外部关闭
        /// </summary>
        private bool _IsClose = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SelnoRex_SubServerConnect_Class(string ip)
        {
            // Each public event gets an empty handler here, so raising it later never hits a null
            // delegate, even with no outside subscriber.
            this.SubServerIp = ip;
            this.OnReceive += new OnReceiveEventArgsHandler(SelnoRex_SubServerConnect_Class_OnReceive);
            this.OnConnected += new OnConnectedEventArgsHandler(SelnoRex_SubServerConnect_Class_OnConnected);
            this.OnConnectClose += new OnConnectCloseEventArgsHandler(SelnoRex_SubServerConnect_Class_OnConnectClose);
            this.OnNetError += new OnNetErrorEventArgsHandler(SelnoRex_SubServerConnect_Class_OnNetError);

        }

        /// <summary>
        /// 连接服务器
        /// </summary>
        public bool Connect()
        {
            try
            {
                // An existing client that is still connected is reused as is. A dead one has its
                // four handlers detached and is closed, so it cannot raise events into this
                // instance any more. Any exception in this cleanup is swallowed, and a fresh
                // client is still built below.
                if (SstClient != null)
                {
                    if (SstClient.PSocket.Connected)
                    {
                        return true;
                    }
                    else
                    {

                        SstClient.OnConnectClose -= new CysabexStudioTcpClientClass.OnConnectCloseEventArgsHandler(SstClient_OnConnectClose);
                        SstClient.OnConnected -= new CysabexStudioTcpClientClass.OnConnectedEventArgsHandler(SstClient_OnConnected);
                        SstClient.OnReceive -= new CysabexStudioTcpClientClass.OnReceiveEventArgsHandler(SstClient_OnReceive);
                        SstClient.OnNetError -= new CysabexStudioTcpClientClass.OnNetErrorEventArgsHandler(SstClient_OnNetError);

                        SstClient.Close();
                    }
                }
            }
            catch { }
                        
            SstClient = new CysabexStudioTcpClientClass();

            SstClient.OnConnectClose += new CysabexStudioTcpClientClass.OnConnectCloseEventArgsHandler(SstClient_OnConnectClose);

            SstClient.OnConnected += new CysabexStudioTcpClientClass.OnConnectedEventArgsHandler(SstClient_OnConnected);

            SstClient.OnReceive += new CysabexStudioTcpClientClass.OnReceiveEventArgsHandler(SstClient_OnReceive);

            SstClient.OnNetError += new CysabexStudioTcpClientClass.OnNetErrorEventArgsHandler(SstClient_OnNetError);


            string ip=this.SubServerIp;

            try{
               // This resolves a host name to its first IPv4 address. If the lookup fails, or
               // finds no IPv4 address (Array.Find returns null and ToString throws), the raw
               // SubServerIp text is passed to the connect call instead.
               ip= Array.Find(Dns.GetHostAddresses(this.SubServerIp), a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
            }catch{}

            try
            {
                //客户端连接服务器
                IsConnected = SstClient.ConnectToServer(ip, 9669);

                // IsConnected mirrors the connect result. SendData refuses to send while it is
                // false, and any exception during the connect returns false.
                return IsConnected;

            }
            catch { }
            return false;
        }
        /// <summary>
        /// 开始主动连接服务器
        /// </summary>
        public void ConnectTo()
        {
            // The retry loop runs on a pool thread, so ConnectTo returns at once without waiting
            // for the first attempt.
            ThreadPool.QueueUserWorkItem(ConnectToWait);
        }

        private void ConnectToWait(object obj)
        {
            // The loop tries immediately and then again every 60 seconds. It stops on the first
            // success, or once Close has set _IsClose.
            while (!_IsClose)
            {
                if (Connect())
                {
                    return;
                }
                Thread.Sleep(60 * 1000);
            }
        }

        /// <summary>
        /// This is the reconnect loop used after a drop. It sleeps 60 seconds before each attempt.
        /// It checks _IsClose again after waking, so a Close made during the sleep stops it without
        /// another connect.
        /// </summary>
        private void ConnectWait(object obj)
        {
            while (!_IsClose)
            {
                Thread.Sleep(60 * 1000);
                if (_IsClose)
                {
                    return;
                }
                if (Connect())
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            try
            {
                // The flag is set before the client is closed. If closing raises the client's
                // close event, the reconnect loop it queues exits at once. An exception here, such
                // as SstClient still being null, is swallowed.
                _IsClose = true;
                SstClient.Close();
            }
            catch { }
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
        /// 意外退出
        /// </summary>
        public event OnConnectCloseEventArgsHandler OnConnectClose;
        public delegate void OnConnectCloseEventArgsHandler(object sender, EventArgs e);

        /// <summary>
        /// 出现错误引发
        /// </summary>
        public event OnNetErrorEventArgsHandler OnNetError;
        public delegate void OnNetErrorEventArgsHandler(object sender, Exception errorinfo);

        /// <summary>
        /// These four empty handlers are the defaults attached in the constructor.
        /// </summary>
        private void SelnoRex_SubServerConnect_Class_OnNetError(object sender, Exception errorinfo)
        {
        }
        private void SelnoRex_SubServerConnect_Class_OnConnectClose(object sender, EventArgs e)
        {
        }
        private void SelnoRex_SubServerConnect_Class_OnReceive(object sender, byte[] recvByte)
        {
        }

        private void SelnoRex_SubServerConnect_Class_OnConnected(object sender, bool isconnected)
        {
        }

        private void SstClient_OnConnectClose(object sender, EventArgs e)
        {
            // The order is: mark the link unusable, tell subscribers, then queue ConnectWait. The
            // first retry therefore happens about a minute after the drop.
            this.IsConnected = false;
            this.OnConnectClose(this, e);

            //重新连接
            //开始主动连接服务器
            ThreadPool.QueueUserWorkItem(ConnectWait);
        }


        private void SstClient_OnConnected(object sender, bool isconnected)
        {
            // The name handshake runs on the thread that raised the client's connected event. Its
            // sleeps can hold that thread for up to about five seconds.
            OnConnected_fun(isconnected);
        }
        /// <summary>
        /// 向主动连接的辅助服务端发送服务端名
        /// </summary>
        /// <returns></returns>
        private void OnConnected_fun(object obj)
        {
            this.OnConnected(this, (bool)obj);

            /*
            * 辅助服务器要向主服务器验证名称
            */
            for (int i = 0; i < 5; i++)
            {
                // Each attempt waits one second before sending, and there are at most five
                // attempts. A peer that never accepts the send costs about five seconds and five
                // log lines.
                Thread.Sleep(1000);
                //提交服务端名称验证 
                if (SendSubServerName())
                {
                    break;
                }
                IxvaVio.IxvaVio.Write_LogFile("X 主动连接辅助服务器进行身份验证失败.");
            }
        }

        /// <summary>
        /// 提交服务端名称验证
        /// </summary>
        /// <returns></returns>
        private bool SendSubServerName()
        {
            try
            {
                SelnoRex_Server_NetDataStruct sm;
                sm = new SelnoRex_Server_NetDataStruct();
                // The packet carries the header "SUNA" and this server's name, serialized with
                // SelnoRex_Standard_Class.ObjectToBytes. Any exception makes the method return
                // false, which triggers another attempt.
                sm.DataHead = "SUNA";
                sm.ServerName = this.SubServerName;
                //发送服务端名称
                return SstClient.SendData(SelnoRex_Standard_Class.ObjectToBytes(sm));
            }
            catch { }
            return false;
        }

        void SstClient_OnReceive(object sender, byte[] recvbyte)
        {
            // Incoming bytes are passed straight to subscribers on the client's thread, with this
            // instance as the sender.
            this.OnReceive(this, recvbyte);
        }

        private void OnReceive_fun(object data)
        {
            try
            {

                byte[] recvByte = data as byte[];

                this.OnReceive(this, recvByte);
            }
            catch { }
        }

        private void SstClient_OnNetError(object sender, Exception errorinfo)
        {
            this.OnNetError(this, errorinfo);
        }

        public bool SendData(byte[] sendbyte)
        {
            // A null buffer, or a link not marked connected, returns false without touching the
            // client.
            if (sendbyte == null)
            {
                return false;
            }

            if (!IsConnected)
            {
                return false;
            }

            return SstClient.SendData(sendbyte);
        }
        #endregion

    }
}
