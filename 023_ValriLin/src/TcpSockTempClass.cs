using System;
using System.Text;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;

namespace ValriLin
{
    public class TcpSockTempClass
    {
        public delegate void OnReceiveEventArgsHandler(object sender, byte[] recvByte);
        public delegate void OnConnectedEventArgsHandler(TcpSockTempClass sender, string Id);
        public delegate void OnConnectCloseEventArgsHandler(object sender, EventArgs e);


        /// <summary>
        /// 用户ID(中转服务必须有connect home包)
        /// </summary>
        public string ID;
        public Socket TempSock;

        public int RecvHeadLength = 0;
        public byte[] RecvHeadByte = new byte[4];
        public int RecvLength = 0;
        public byte[] RecvByte;
        private int RecvExpectLength = 0;
        private int errornum = 0;
        public bool IsClosed = false;
        public TcpSockTempClass()
        {
            OnConnectClose += new OnConnectCloseEventArgsHandler(TcpSockTempClass_OnConnectClose);
            OnConnected += new OnConnectedEventArgsHandler(TcpSockTempClass_OnConnected);
            OnReceive += new OnReceiveEventArgsHandler(TcpSockTempClass_OnReceive);
        }

        void TcpSockTempClass_OnReceive(object sender, byte[] recvByte)
        {
            
        }

        public event OnReceiveEventArgsHandler OnReceive;
        public event OnConnectedEventArgsHandler OnConnected;

        void TcpSockTempClass_OnConnected(TcpSockTempClass sender, string Id)
        {

        }
        public event OnConnectCloseEventArgsHandler OnConnectClose;

        void TcpSockTempClass_OnConnectClose(Object sender, EventArgs e)
        {

        }

        public void Start()
        {
            RecvHeadData();
        }
        /// <summary>
        /// 异步接收数据头信息
        /// </summary>
        private void RecvHeadData()
        {
            try
            {
                TempSock.BeginReceive(RecvHeadByte, RecvHeadLength, RecvHeadByte.Length - RecvHeadLength, SocketFlags.None, new AsyncCallback(RecvHeadData_Callback), null);
            }
            catch
            {
                NetCloseEventArgs();
            }
        }

        private void RecvHeadData_Callback(IAsyncResult iar)
        {
            try
            {
                //异步回调数据头信息
                int just = TempSock.EndReceive(iar);
                 if (just == 0)
                {
                    errornum++;
                    //接收出错
                    System.Threading.Thread.Sleep(500);
                    if (errornum > 5)
                    {
                        NetCloseEventArgs();
                        return;
                    }
                }
                else
                {
                    errornum = 0;
                }
                RecvHeadLength += just;

                if (RecvHeadLength < RecvHeadByte.Length)
                {
                    //再次执行RecvHeadData
                    RecvHeadData();
                    return;
                }

                RecvHeadLength = 0;
                RecvLength = 0;

                #region 获取相应数据

                int length = BitConverter.ToInt32(RecvHeadByte, 0);
                RecvExpectLength = length;
                RecvByte = new byte[Math.Min(length, 65535)];

                #endregion

                RecvDetail();
            }
            catch
            {
                NetCloseEventArgs();
            }
        }

        private void RecvDetail()
        {
            try
            {
                if (RecvLength == RecvByte.Length && RecvByte.Length < RecvExpectLength)
                {
                    Array.Resize(ref RecvByte, (int)Math.Min((long)RecvExpectLength, (long)RecvByte.Length * 2));
                }
                TempSock.BeginReceive(RecvByte, RecvLength, RecvByte.Length - RecvLength, SocketFlags.None, new AsyncCallback(RecvDetail_Callback), null);
            }
            catch
            {
                NetCloseEventArgs();
            }
        }

        private void RecvDetail_Callback(IAsyncResult iar)
        {
            try
            {
                int just = TempSock.EndReceive(iar);
                if (just == 0)
                {

                    errornum++;
                    //接收出错
                    System.Threading.Thread.Sleep(500);
                    if (errornum > 5)
                    {
                        NetCloseEventArgs();
                        return;
                    }
                }
                else
                {
                    errornum = 0;
                }
                //记录
                RecvLength += just;

                if (RecvLength < RecvExpectLength)
                {
                    RecvDetail();
                    return;
                }

                if (ID == null)
                {
                    //连接Home中转服务,获得用户标记(最唯一的标记最方便)
                    ID = Encoding.UTF8.GetString(RecvByte);
                    OnConnected(this, ID);
                    RecvAllDetail();
                    return;
                }

            }
            catch
            {
                NetCloseEventArgs();
            }
        }

        private void RecvAllDetail()
        {
            try
            {
                byte[] RecvAllDetailByte = new byte[65535];
                TempSock.BeginReceive(RecvAllDetailByte, 0, RecvAllDetailByte.Length, SocketFlags.None, new AsyncCallback(RecvAllDetail_Callback), RecvAllDetailByte);
            }
            catch
            {
                NetCloseEventArgs();
            }
        }

        private void RecvAllDetail_Callback(IAsyncResult iar)
        {
            try
            {
                byte[] abyte = iar.AsyncState as byte[];
                int just = TempSock.EndReceive(iar);
                byte[] newbyte = new byte[just];
                Array.Copy(abyte, 0, newbyte, 0, newbyte.Length);
                if (just == 0)
                {

                    errornum++;
                    //接收出错
                    System.Threading.Thread.Sleep(500);
                    if (errornum > 5)
                    {
                        NetCloseEventArgs();
                        return;
                    }
                }
                else
                {
                    errornum = 0;
                    OnReceive(this, newbyte);
                }
                RecvAllDetail();
            }
            catch
            {
                NetCloseEventArgs();
            }
        }
        /// <summary>
        /// 无数据作返回
        /// </summary>
        /// <param name="sendbyte"></param>
        public void SendByte(byte[] sendbyte)
        {
            try
            {
                TempSock.BeginSend(sendbyte, 0, sendbyte.Length, SocketFlags.None, new AsyncCallback(SendByte_Callback), null);
            }
            catch
            { }
        }

        private void SendByte_Callback(IAsyncResult iar)
        {
            try
            {
                TempSock.EndSend(iar);
            }
            catch
            { }
        }

        public void NetCloseEventArgs()
        {
            try
            {
                if (IsClosed)
                {
                    return;
                }
                IsClosed = true;
                TempSock.Shutdown(SocketShutdown.Both);
                TempSock.Close();
            }
            catch
            {
                
            }
            OnConnectClose(this, new EventArgs());
        }

    }
}
