using System;
using System.Net;
using System.Net.Sockets;

namespace CysabexStudioClass.Net.Udp
{
    /// <summary>
    /// 用户 UDP 端口：构造时在空闲端口上打开，收到的每个数据报引发 OnRecvData
    /// </summary>
    public class CysabexStudioUdpClass
    {
        public delegate void OnCreateChannelEventArgsHandler(IPEndPoint ipend, bool finish);
        public delegate void OnRecvDataEventArgsHandler(object sender, CysabexStudioUdpDataClass suc);
        public delegate void OnSendErrorEventArgsHandler(object sender, CysabexUdpSendData sud);
        public delegate void OnSendFinishEventArgsHandler(object sender, CysabexUdpSendData sud);

        public event OnCreateChannelEventArgsHandler OnCreateChannel;
        public event OnRecvDataEventArgsHandler OnRecvData;
        public event OnSendErrorEventArgsHandler OnSendError;
        public event OnSendFinishEventArgsHandler OnSendFinish;

        private UdpClient _UdpClient;

        public CysabexStudioUdpClass()
        {
            _UdpClient = new UdpClient(0);
            RecvData();
        }

        private void RecvData()
        {
            try
            {
                _UdpClient.BeginReceive(new AsyncCallback(RecvData_Callback), null);
            }
            catch
            {
            }
        }

        private void RecvData_Callback(IAsyncResult iar)
        {
            try
            {
                IPEndPoint ipend = null;
                byte[] data = _UdpClient.EndReceive(iar, ref ipend);
                if (OnRecvData != null)
                {
                    OnRecvData(this, new CysabexStudioUdpDataClass { RemoteIPEndPoint = ipend, DataByte = data });
                }
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch
            {
            }
            RecvData();
        }
    }
}
