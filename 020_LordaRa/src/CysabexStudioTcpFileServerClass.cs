using System;
using System.Net.Sockets;
using System.Net;

namespace LordaRa
{
    public class CysabexStudioTcpFileServerClass
    {
        private Socket _Skt;
        private int _service_port;
        public CysabexStudioTcpFileServerClass(int service_port)
        {
            _service_port = service_port;
            SetSocketInfo(AddressFamily.InterNetwork);
        }

        private void SetSocketInfo(AddressFamily Ipversion)
        {
            _Skt = new Socket(Ipversion, SocketType.Stream, ProtocolType.Tcp);
        }

        public bool StartService()
        {
            return this.StartService(new IPEndPoint(IPAddress.Any, _service_port));
        }

        public bool StartService(IPEndPoint ipend)
        {
            try
            {
                _Skt.Bind(ipend);
                _Skt.Listen(2000000);
                WaitConnect();
                return true;
            }
            catch (Exception err)
            {
                LordaRa.Write_LogFile("开启服务失败:" + err.ToString());
            }
            return false;
        }

        /// <summary>
        /// 关闭服务
        /// </summary>
        public void CloseService()
        {
            try
            {
                _Skt.Close();
            }
            catch
            {}
        }

        #region 等待连接
        private void WaitConnect()
        {
            try
            {
                _Skt.BeginAccept(new AsyncCallback(WaitConnect_Callback), null);
            }
            catch (Exception err)
            {
                LordaRa.Write_LogFile("接受连接失败:" + err.ToString());
            }
        }
        private void WaitConnect_Callback(IAsyncResult ar)
        {
            try
            {
                WaitConnect();
                CysabexStudioTcpFileServerClientItemClass itemclient = new CysabexStudioTcpFileServerClientItemClass(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LordaRa.GetConfig("DocumentPath")));
                itemclient.PSocket = _Skt.EndAccept(ar);
                itemclient.PSocket.SendBufferSize = 655350;
                itemclient.Start();
            }
            catch (Exception err)
            {
                LordaRa.Write_LogFile("处理连接失败:" + err.ToString());
                
            }
        }
        #endregion

    }
}
