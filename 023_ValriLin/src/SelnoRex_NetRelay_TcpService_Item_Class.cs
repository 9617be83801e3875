using System;
using System.Net.Sockets;
using System.Security.Cryptography;


namespace ValriLin
{
    public class SelnoRex_NetRelay_TcpService_Item_Class
    {
        public delegate void OnCloseEventArgsHandler(SelnoRex_NetRelay_TcpService_Item_Class stic);

        public string ID;

        public TcpSockTempClass _SendSock;
        public TcpSockTempClass _RecvSock;

        public SelnoRex_NetRelay_TcpService_Item_Class()
        {
            OnClose += new OnCloseEventArgsHandler(SelnoRex_NetRelay_TcpService_Item_Class_OnClose);
        }
        public void Dowork()
        {
            _SendSock.OnConnectClose += new TcpSockTempClass.OnConnectCloseEventArgsHandler(_SendSock_OnConnectClose);
            _SendSock.OnReceive += new TcpSockTempClass.OnReceiveEventArgsHandler(_SendSock_OnReceive);

            _RecvSock.OnConnectClose += new TcpSockTempClass.OnConnectCloseEventArgsHandler(_RecvSock_OnConnectClose);
            _RecvSock.OnReceive += new TcpSockTempClass.OnReceiveEventArgsHandler(_RecvSock_OnReceive);
        }

        public event OnCloseEventArgsHandler OnClose;
        void SelnoRex_NetRelay_TcpService_Item_Class_OnClose(SelnoRex_NetRelay_TcpService_Item_Class stic)
        {
        }
        void _SendSock_OnReceive(object sender, byte[] recvByte)
        {
            _RecvSock.SendByte(recvByte);
        }

        void _RecvSock_OnReceive(object sender, byte[] recvByte)
        {
            _SendSock.SendByte(recvByte);
        }

        void _SendSock_OnConnectClose(object sender, EventArgs e)
        {
            OnClose(this);
        }

        void _RecvSock_OnConnectClose(object sender, EventArgs e)
        {
            OnClose(this);
        }
    }
}
