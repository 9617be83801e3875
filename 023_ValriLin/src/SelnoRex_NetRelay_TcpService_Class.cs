using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using CysabexStudioClass.Net;

namespace ValriLin
{
    public class SelnoRex_NetRelay_TcpService_Class
    {
        #region ***** TCP服务
        private Socket _Skt;
        private int _service_port;

        //在线中转用户列表
        private List<SelnoRex_NetRelay_TcpService_Item_Class> ServiceConnList = new List<SelnoRex_NetRelay_TcpService_Item_Class>();

        public SelnoRex_NetRelay_TcpService_Class()
        {
            _Skt = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        /// <param name="service_port">中转服务端口</param>
        /// <returns></returns>
        public bool StartService(int service_port)
        {
            try
            {
                _service_port = service_port;
                return StartService(new IPEndPoint(IPAddress.Any, _service_port));
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        /// <param name="ipend"></param>
        /// <returns></returns>
        private bool StartService(IPEndPoint ipend)
        {
            try
            {
                _Skt.Bind(ipend);
                _Skt.Listen(2000000);

                WaitConnect();
                return true;
            }
            catch
            { }

            return false;
        }

        public bool StopService()
        {
            try
            {
                _Skt.Close();
               
                return true;
            }
            catch
            { }

            return false;
        }

        private void WaitConnect()
        {
            try
            {
                _Skt.BeginAccept(new AsyncCallback(WaitConnect_Callback), null);
            }
            catch
            { }

        }
        private void WaitConnect_Callback(IAsyncResult ar)
        {
            try
            {
                TcpSockTempClass tsc = new TcpSockTempClass();
                tsc.TempSock = _Skt.EndAccept(ar);

                uint dummy = 0;
                byte[] inOptionValues = new byte[Marshal.SizeOf(dummy) * 3];
                BitConverter.GetBytes((uint)1).CopyTo(inOptionValues, 0);
                BitConverter.GetBytes((uint)1000 * 6).CopyTo(inOptionValues, Marshal.SizeOf(dummy));
                BitConverter.GetBytes((uint)1000 * 6).CopyTo(inOptionValues, Marshal.SizeOf(dummy) * 2);
                tsc.TempSock.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
                tsc.OnConnected += new TcpSockTempClass.OnConnectedEventArgsHandler(temp_OnConnected);
                tsc.Start();
            }
            catch 
            {}
            WaitConnect();  
        }

        void temp_OnConnected(TcpSockTempClass sender, string Id)
        {
            try
            {
                SelnoRex_NetRelay_TcpService_Item_Class snti = GetServerItem(Id);
                if (snti == null)
                {
                    snti = new SelnoRex_NetRelay_TcpService_Item_Class();
                    snti.ID = Id;
                    snti._SendSock = sender;
                    snti.OnClose += new SelnoRex_NetRelay_TcpService_Item_Class.OnCloseEventArgsHandler(snti_OnClose);
                    lock(ServiceConnList)
                    {
                    ServiceConnList.Add(snti);
                    }
                }
                else
                {
                    snti._RecvSock = sender;
                    snti.Dowork();
                }
            }
            catch
            { }
        }

        void snti_OnClose(SelnoRex_NetRelay_TcpService_Item_Class snti)
        {
            //服务断开,移除此项
            lock(ServiceConnList)
            {
            ServiceConnList.Remove(snti);
            }
        }
        private SelnoRex_NetRelay_TcpService_Item_Class GetServerItem(string id)
        {
            lock(ServiceConnList)
            {
            foreach (SelnoRex_NetRelay_TcpService_Item_Class snti in ServiceConnList)
            {
                if (snti.ID == id)
                {
                    return snti;
                }
            }
            }
            return null;
        }
        #endregion *****
    }
}
