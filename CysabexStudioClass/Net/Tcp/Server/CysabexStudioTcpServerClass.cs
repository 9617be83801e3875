using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace CysabexStudioClass.Net.Tcp.Server
{
    /// <summary>
    /// TCP 服务端，数据包格式 [int32 长度][数据]。
    /// 事件的 sender 是对应的 CysabexStudioTcpServerClientItemClass。
    /// </summary>
    public class CysabexStudioTcpServerClass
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
        /// 新的连接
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
        private int _service_port;
        private List<CysabexStudioTcpServerClientItemClass> _ClientList = new List<CysabexStudioTcpServerClientItemClass>();

        /// <summary>
        /// 当前连接列表（遍历时请 lock）
        /// </summary>
        public List<CysabexStudioTcpServerClientItemClass> ClientList
        {
            get { return _ClientList; }
        }

        public CysabexStudioTcpServerClass(int service_port)
        {
            _service_port = service_port;
        }

        /// <summary>
        /// 开启服务
        /// </summary>
        public bool StartService()
        {
            try
            {
                _Skt = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _Skt.Bind(new IPEndPoint(IPAddress.Any, _service_port));
                _Skt.Listen(1000);
                WaitConnect();
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 关闭服务及所有连接
        /// </summary>
        public void CloseService()
        {
            try
            {
                _Skt.Close();
            }
            catch
            {
            }
            List<CysabexStudioTcpServerClientItemClass> items;
            lock (_ClientList)
            {
                items = new List<CysabexStudioTcpServerClientItemClass>(_ClientList);
            }
            foreach (CysabexStudioTcpServerClientItemClass item in items)
            {
                item.Close();
            }
        }

        /// <summary>
        /// 向所有连接发送
        /// </summary>
        public void SendDataToAll(byte[] sendbyte)
        {
            List<CysabexStudioTcpServerClientItemClass> items;
            lock (_ClientList)
            {
                items = new List<CysabexStudioTcpServerClientItemClass>(_ClientList);
            }
            foreach (CysabexStudioTcpServerClientItemClass item in items)
            {
                item.SendData(sendbyte);
            }
        }

        #region 等待连接
        private void WaitConnect()
        {
            try
            {
                _Skt.BeginAccept(new AsyncCallback(WaitConnect_Callback), null);
            }
            catch
            {
            }
        }

        private void WaitConnect_Callback(IAsyncResult ar)
        {
            Socket skt;
            try
            {
                skt = _Skt.EndAccept(ar);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch
            {
                WaitConnect();
                return;
            }
            WaitConnect();
            CysabexStudioTcpServerClientItemClass item;
            try
            {
                item = new CysabexStudioTcpServerClientItemClass(this, skt);
            }
            catch
            {
                skt.Close();
                return;
            }
            lock (_ClientList)
            {
                _ClientList.Add(item);
            }
            try
            {
                if (OnConnected != null)
                {
                    OnConnected(item, true);
                }
            }
            catch
            {
            }
            item.Start();
        }
        #endregion

        #region 连接项事件
        internal void Item_Receive(CysabexStudioTcpServerClientItemClass item, byte[] recvbyte)
        {
            if (OnReceive != null)
            {
                OnReceive(item, recvbyte);
            }
        }

        internal void Item_NetError(CysabexStudioTcpServerClientItemClass item, Exception ex)
        {
            try
            {
                if (OnNetError != null)
                {
                    OnNetError(item, ex);
                }
            }
            catch
            {
            }
        }

        internal void Item_Close(CysabexStudioTcpServerClientItemClass item)
        {
            lock (_ClientList)
            {
                _ClientList.Remove(item);
            }
            try
            {
                if (OnConnectClose != null)
                {
                    OnConnectClose(item, new EventArgs());
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
