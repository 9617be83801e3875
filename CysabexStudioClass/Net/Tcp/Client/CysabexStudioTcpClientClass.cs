using System;
using System.Net;
using System.Net.Sockets;

namespace CysabexStudioClass.Net.Tcp.Client
{
    /// <summary>
    /// TCP 客户端，数据包格式 [int32 长度][数据]
    /// </summary>
    public class CysabexStudioTcpClientClass
    {
        public delegate void OnConnectCloseEventArgsHandler(object sender, EventArgs e);
        public delegate void OnConnectedEventArgsHandler(object sender, bool connected);
        public delegate void OnNetErrorEventArgsHandler(object sender, Exception errorinfo);
        public delegate void OnReceiveEventArgsHandler(object sender, byte[] recvbyte);

        /// <summary>
        /// 连接断开
        /// </summary>
        public event OnConnectCloseEventArgsHandler OnConnectClose;
        /// <summary>
        /// 连接到服务端
        /// </summary>
        public event OnConnectedEventArgsHandler OnConnected;
        /// <summary>
        /// 网络错误
        /// </summary>
        public event OnNetErrorEventArgsHandler OnNetError;
        /// <summary>
        /// 收到一个完整的数据包
        /// </summary>
        public event OnReceiveEventArgsHandler OnReceive;

        private Socket _Skt;
        private CysabexStudioTcpFrameClass _Frame;

        public Socket PSocket
        {
            get { return _Skt; }
        }

        public CysabexStudioTcpClientClass()
        {
            _Skt = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _Frame = new CysabexStudioTcpFrameClass(_Skt, Frame_OnFrame, Frame_OnEnd);
        }

        /// <summary>
        /// 连接服务端
        /// </summary>
        public bool ConnectToServer(string serverip, int port)
        {
            string remoteHost = serverip;
            try
            {
                remoteHost = Array.Find(Dns.GetHostAddresses(serverip), a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
            }
            catch
            {
            }
            IPAddress ip = null;
            try
            {
                ip = IPAddress.Parse(remoteHost);
            }
            catch
            {
                return false;
            }
            if (!new CysabexStudioNetConnectClass().BeginConnect(_Skt, new IPEndPoint(ip, port)))
            {
                return false;
            }
            try
            {
                if (OnConnected != null)
                {
                    OnConnected(this, true);
                }
            }
            catch
            {
            }
            _Frame.StartReceive();
            return true;
        }

        private void Frame_OnFrame(byte[] recvbyte)
        {
            if (OnReceive != null)
            {
                OnReceive(this, recvbyte);
            }
        }

        private void Frame_OnEnd(Exception ex)
        {
            try
            {
                if (ex != null && OnNetError != null)
                {
                    OnNetError(this, ex);
                }
            }
            catch
            {
            }
            try
            {
                if (OnConnectClose != null)
                {
                    OnConnectClose(this, new EventArgs());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 发送一个数据包
        /// </summary>
        public bool SendData(byte[] sendbyte)
        {
            try
            {
                _Frame.SendData(sendbyte);
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    if (OnNetError != null)
                    {
                        OnNetError(this, ex);
                    }
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Close()
        {
            try
            {
                _Skt.Shutdown(SocketShutdown.Both);
            }
            catch
            {
            }
            try
            {
                _Skt.Close();
            }
            catch
            {
            }
        }
    }
}
