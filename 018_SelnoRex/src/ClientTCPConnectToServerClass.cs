using System;
using System.Text;
using BelreRio;
using CysabexStudioClass.Net.Tcp.Client;

namespace SelnoRex
{
    /// <summary>
    /// 客户端与辅助服务器的 TCP 连接（端口 9660）：登录身份（USNA）、退出（USQT）与消息收发
    /// </summary>
    public class ClientTCPConnectToServerClass
    {
        /// <summary>
        /// 连接到服务器的 TCP 客户端；ID 为服务器所见的本连接地址（ip:port）
        /// </summary>
        public class TcpClientItem : CysabexStudioTcpClientClass
        {
            public string ID
            {
                get
                {
                    try
                    {
                        return PSocket.LocalEndPoint.ToString();
                    }
                    catch
                    {
                    }
                    return "";
                }
            }
        }

        public delegate void OnReceiveEventArgsHandler(object sender, SelnoRex_Msg_Sturct sns);
        public delegate void OnConnectCloseEventArgsHandler(object sender, EventArgs e);

        public event OnReceiveEventArgsHandler OnReceive;
        public event OnConnectCloseEventArgsHandler OnConnectClose;

        public TcpClientItem TcpClientToServer;
        private string _ServerIp;
        private volatile bool _IsConnected;
        private readonly object _lock = new object();

        public bool IsConnected
        {
            get { return _IsConnected; }
        }

        /// <summary>
        /// 重新连接上次的服务器
        /// </summary>
        public bool Connect()
        {
            return Connect(_ServerIp ?? ClientStaticDataClass.ServerIp);
        }

        public bool Connect(string serverip)
        {
            lock (_lock)
            {
                Close();
                _ServerIp = serverip;
                TcpClientItem client = new TcpClientItem();
                client.OnReceive += new CysabexStudioTcpClientClass.OnReceiveEventArgsHandler(Client_OnReceive);
                client.OnConnectClose += new CysabexStudioTcpClientClass.OnConnectCloseEventArgsHandler(Client_OnConnectClose);
                if (!client.ConnectToServer(serverip, 9660))
                {
                    return false;
                }
                TcpClientToServer = client;
                _IsConnected = true;
                return true;
            }
        }

        /// <summary>
        /// 提交登录身份：UserNo、本机 MAC（ToUserNo 与 OtherData）、在线状态（Detail）
        /// </summary>
        public bool SendUserInfo()
        {
            SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
            sns.Id = Guid.NewGuid().ToString("N");
            sns.DataHead = "USNA";
            sns.UserNo = ClientStaticDataClass.UserNo;
            sns.ToUserNo = ClientStaticDataClass.UserMac;
            sns.OtherData = ClientStaticDataClass.UserMac;
            sns.Detail = Encoding.UTF8.GetBytes(((int)ClientStaticDataClass.UserOnline).ToString());
            return SendData(sns);
        }

        /// <summary>
        /// 通知服务器主动退出
        /// </summary>
        public void SendUserQuit()
        {
            SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
            sns.Id = Guid.NewGuid().ToString("N");
            sns.DataHead = "USQT";
            sns.UserNo = ClientStaticDataClass.UserNo;
            SendData(sns);
        }

        public bool SendData(SelnoRex_Msg_Sturct sns)
        {
            TcpClientItem client = TcpClientToServer;
            if (!_IsConnected || client == null)
            {
                return false;
            }
            return client.SendData(SelnoRex_Standard_Class.ObjectToBytes(sns));
        }

        public void Close()
        {
            TcpClientItem client = TcpClientToServer;
            _IsConnected = false;
            if (client == null)
            {
                return;
            }
            client.OnConnectClose -= new CysabexStudioTcpClientClass.OnConnectCloseEventArgsHandler(Client_OnConnectClose);
            client.Close();
        }

        private void Client_OnReceive(object sender, byte[] recvbyte)
        {
            try
            {
                object obj = SelnoRex_Standard_Class.BytesToObject(recvbyte);
                if (!(obj is SelnoRex_Msg_Sturct))
                {
                    return;
                }
                if (OnReceive != null)
                {
                    OnReceive(this, (SelnoRex_Msg_Sturct)obj);
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("接收服务器数据异常:" + ex.ToString());
            }
        }

        private void Client_OnConnectClose(object sender, EventArgs e)
        {
            if (sender != TcpClientToServer)
            {
                return;
            }
            _IsConnected = false;
            if (OnConnectClose != null)
            {
                OnConnectClose(this, e);
            }
        }
    }
}
