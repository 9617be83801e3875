using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using CysabexStudioClass.Net;

namespace ValriLin
{
    public class SelnoRex_NetRelay_TcpClient_Class
    {
        private string _id;

        public string ID
        {
            get { return _id; }
        }
        private bool _IsConnected = false;
        public bool IsConnected
        {
            get { return _IsConnected; }
        }

        //用于应答的socket
        private Socket _Skt;
        public Socket PSocket
        {
            get { return _Skt; }
        }
        private byte[] head_byte = new byte[4];
        private int head_RecvLength = 0;
        

        private byte[] detail_byte;
        private int detail_RecvLength = 0;
        private int detail_ExpectLength = 0;

        public SelnoRex_NetRelay_TcpClient_Class()
        {
            SetSocketInfo();
        }
        private void SetSocketInfo()
        {
            _Skt = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            OnConnectClose += new OnConnectCloseEventArgsHandler(SelnoRex_NetRelay_TcpClient_Class_OnConnectClose);
            OnConnected += new OnConnectedEventArgsHandler(SelnoRex_NetRelay_TcpClient_Class_OnConnected);
            OnReceive += new OnReceiveEventArgsHandler(SelnoRex_NetRelay_TcpClient_Class_OnReceive);
        }

        public event OnReceiveEventArgsHandler OnReceive;
        public event OnConnectedEventArgsHandler OnConnected;
        public event OnConnectCloseEventArgsHandler OnConnectClose;
       
        void SelnoRex_NetRelay_TcpClient_Class_OnConnectClose(object sender, EventArgs e)
        {
            _IsConnected = false;
        }

        void SelnoRex_NetRelay_TcpClient_Class_OnConnected(object sender, bool connected)
        {
            _IsConnected = true;
        }

        void SelnoRex_NetRelay_TcpClient_Class_OnReceive(object sender, byte[] recvByte)
        {
           
        }
        /// <summary>
        /// 连接中转服务器
        /// </summary>
        /// <param name="id">用户标识</param>
        /// <returns></returns>
        public bool ConnectToServer(string serverip,int port,string id)
        {
            string remoteHost = serverip;
            _id = id;
            try
            {
                remoteHost = Array.Find(Dns.GetHostAddresses(remoteHost), a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
            }
            catch
            { }

            IPAddress hostIPAddress = null;

            try
            {
                hostIPAddress = IPAddress.Parse(remoteHost);
            }
            catch
            {
                return false;
            }

            return ConnectToServer(new IPEndPoint(hostIPAddress, port), id);
        }

        public bool ConnectToServer(IPEndPoint ipend, string id)
        {
            _id = id;
            CysabexStudioNetConnectClass ssn = new CysabexStudioNetConnectClass(); //扩展的Socket
            if (ssn.BeginConnect(_Skt, ipend))             //链接中转服务器.
            {
                uint dummy = 0;
                byte[] inOptionValues = new byte[Marshal.SizeOf(dummy) * 3];
                BitConverter.GetBytes((uint)1).CopyTo(inOptionValues, 0);
                BitConverter.GetBytes((uint)1000 * 6).CopyTo(inOptionValues, Marshal.SizeOf(dummy));
                BitConverter.GetBytes((uint)1000 * 6).CopyTo(inOptionValues, Marshal.SizeOf(dummy) * 2);
                _Skt.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
                StartReceive();
                System.Threading.Thread.Sleep(500);
                byte[] send_byte = Encoding.UTF8.GetBytes(_id);
                bool tt = SendData(send_byte);
                if (tt)
                {
                    System.Threading.Thread.Sleep(500);
                }
                return tt;
            }
            return false;
        }

       //开启接收
        private bool StartReceive()
        {
            if (_Skt == null)
                return false;
            if (_Skt.Connected == false)
                return false;
            OnConnected(this, true);
            Recv_Head();
            return true;
        }

        private void Recv_Head()
        {
            try
            {
                if (_Skt.Connected == false)
                {
                    OnConnectClose(this, new EventArgs());
                    return;
                }
                detail_byte = null;
                detail_RecvLength = 0;
                _Skt.BeginReceive(head_byte, head_RecvLength, head_byte.Length - head_RecvLength, SocketFlags.None, new AsyncCallback(Recv_Head_CallBack), null);
            }
            catch
            {
                NetCloseEventArgs();
            }
        }

        private void Recv_Head_CallBack(IAsyncResult ar)
        {
            try
            {
                 
                int just = _Skt.EndReceive(ar);
                head_RecvLength += just;
                if (just == 0)
                {
                    errornum++;
                    System.Threading.Thread.Sleep(500);
                    if (errornum > 5)
                    {
                        Close();
                        NetCloseEventArgs();
                        return;
                    }
                }
                else
                {
                    errornum = 0;
                }
                if (head_RecvLength < head_byte.Length)
                {
                    //再进行接收
                    Recv_Head();
                    return;
                }
                head_RecvLength = 0;
                detail_RecvLength = 0;

                int headLength = BitConverter.ToInt32(head_byte, 0);
                Array.Clear(head_byte, 0, head_byte.Length);
                detail_ExpectLength = headLength;
                detail_byte = new byte[Math.Min(headLength, 65535)];

                Recv_Detail();
            }
            catch
            {
                Recv_Head();
            }
        }

        private void Recv_Detail()
        {
            try
            {
                if (detail_RecvLength == detail_byte.Length && detail_byte.Length < detail_ExpectLength)
                {
                    Array.Resize(ref detail_byte, (int)Math.Min((long)detail_ExpectLength, (long)detail_byte.Length * 2));
                }
                _Skt.BeginReceive(detail_byte, detail_RecvLength, detail_byte.Length - detail_RecvLength, SocketFlags.None, new AsyncCallback(Recv_Detail_Callback), null);
            }
            catch
            {
                NetCloseEventArgs();
            }
        }

        private void Recv_Detail_Callback(IAsyncResult ar)
        {
            try
            {
                int just = _Skt.EndReceive(ar);
                detail_RecvLength += just;
                if (just == 0)
                {
                    errornum++;
                    System.Threading.Thread.Sleep(500);
                    if (errornum > 5)
                    {
                        Close();
                        NetCloseEventArgs();
                        return;
                    }
                }
                else
                {
                    errornum = 0;
                }
                if (detail_RecvLength < detail_ExpectLength)
                {
                    //再进行接收
                    Recv_Detail();
                    return;
                }
                //获得数据,进行处理
                byte[] newByte = new byte[detail_byte.Length];
                Array.Copy(detail_byte, 0, newByte, 0, detail_byte.Length);
                OnReceive(this, newByte);
            }
            catch
            {

            }
            Recv_Head();   //接收完一个包后再接收下一个包
        }

        /// <summary>
        /// 异步发送
        /// </summary>
        /// <param name="send_byte">发送的byte</param>
        /// <returns></returns>
        public bool SendData(byte[] send_byte)
        {
            try
            {
                lock(_Skt)
                {
                byte[] length = System.BitConverter.GetBytes(send_byte.Length);
                byte[] send_buffer = new byte[length.Length + send_byte.Length];
                Array.Copy(length, 0, send_buffer, 0, length.Length);
                Array.Copy(send_byte, 0, send_buffer, length.Length, send_byte.Length);
                // sent before returning: a Close() right after (as the "99" goodbye is followed) must not drop it
                _Skt.Send(send_buffer);
                }
                return true;
            }
            catch
            {
            }
            return false;
        }
        private int errornum = 0;
        private void NetCloseEventArgs()
        {
            if(IsClosed)
            {
                return;
            }
            IsClosed = true;
            OnConnectClose(this,new EventArgs());
        }
       
        public delegate void OnReceiveEventArgsHandler(object sender, byte[] recvByte);
        public delegate void OnConnectedEventArgsHandler(object sender, bool connected);
        public delegate void OnConnectCloseEventArgsHandler(object sender, EventArgs e);

        private bool IsClosed = false;
        public void Close()
        {
            try
            {
                _Skt.Close();
            }
            catch
            { }
        }
    }
}
