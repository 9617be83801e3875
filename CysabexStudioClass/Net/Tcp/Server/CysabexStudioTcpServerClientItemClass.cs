using System;
using System.Net.Sockets;

namespace CysabexStudioClass.Net.Tcp.Server
{
    /// <summary>
    /// 服务端的一个连接
    /// </summary>
    public class CysabexStudioTcpServerClientItemClass
    {
        private CysabexStudioTcpServerClass _Server;
        private CysabexStudioTcpFrameClass _Frame;
        private string _Id;
        private Socket _Skt;
        private DateTime _ConnectDateTime = DateTime.Now;

        /// <summary>
        /// 连接标识（对方地址 ip:port）
        /// </summary>
        public string ID
        {
            get { return _Id; }
        }

        public Socket PSocket
        {
            get { return _Skt; }
        }

        /// <summary>
        /// 连接时间
        /// </summary>
        public DateTime ConnectDateTime
        {
            get { return _ConnectDateTime; }
        }

        /// <summary>
        /// 使用者附加的对象
        /// </summary>
        public object Obj_Sub;

        /// <summary>
        /// 使用者附加的对象
        /// </summary>
        public object Obj_Temp;

        internal CysabexStudioTcpServerClientItemClass(CysabexStudioTcpServerClass server, Socket skt)
        {
            _Server = server;
            _Skt = skt;
            _Id = skt.RemoteEndPoint.ToString();
            _Frame = new CysabexStudioTcpFrameClass(skt, Frame_OnFrame, Frame_OnEnd);
        }

        internal void Start()
        {
            _Frame.StartReceive();
        }

        private void Frame_OnFrame(byte[] recvbyte)
        {
            _Server.Item_Receive(this, recvbyte);
        }

        private void Frame_OnEnd(Exception ex)
        {
            if (ex != null)
            {
                _Server.Item_NetError(this, ex);
            }
            _Server.Item_Close(this);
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
                _Server.Item_NetError(this, ex);
            }
            return false;
        }

        /// <summary>
        /// 关闭连接（随后引发服务端的 OnConnectClose）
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
