/*
 * Opens a UDP socket, keeps an asynchronous receive loop running that turns each datagram into a
 * message struct and raises OnRecvData, and sends byte arrays asynchronously to a host and port.
 * FlashConnect starts a loop that sends a message holding the user number to the server every 50
 * seconds. Start must succeed before sending, because SendData and FlashConnect return at once
 * while IsOpened is false. Stop clears IsOpened, which ends the send loop at its next check, and
 * closes the socket, which ends the receive loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SelnoRex;
using CysabexStudioClass;
using CysabexStudioClass.Net;

namespace SelnoRex
{
    /// <summary>
    /// Client与Server之间的UDP连接类
    /// </summary>
    public class ClientUDPConnectToServerClass
    {
        /// <summary>
        /// 类
        /// </summary>
        public UdpClient _UdpClient;
        /// <summary>
        /// 是否启动
        /// </summary>
        public bool IsOpened;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClientUDPConnectToServerClass()
        {
            // The built-in empty handler keeps OnRecvData non-null, so DoRecvData can raise it
            // without a null check.
            OnRecvData += new OnRecvDataEventArgsHandler(ClientUDPConnectToServerClass_OnRecvData);
        }

        //开始
        public bool Start()
        {
            try
            {
                int port = CysabexStudioNetTools.GetNetNullPort();
                // Binds to the returned port plus 2; if binding fails, the exception lands in the
                // catch and Start returns false.
                _UdpClient = new UdpClient(port + 2);
                // The receive loop is queued before IsOpened is set, so it runs whether or not
                // anything has been sent yet.
                ThreadPool.QueueUserWorkItem(new WaitCallback(RecvData));
                IsOpened = true;
                return true;
            }
            catch { }
            IsOpened = false;
            return false;
        }

        //关闭
        public void Stop()
        {
            try
            {
                // Cleared before closing, so the keepalive loop and SendData stop sending even if
                // Close throws.
                IsOpened = false;
                if (_UdpClient != null)
                {
                    _UdpClient.Close();
                }
            }
            catch { }
        }

        //接受数据
        private void RecvData(object onb)
        {
            try
            {
                // Each BeginReceive takes one datagram; the callback calls this method again,
                // forming a loop that ends only when BeginReceive throws, for example on a closed
                // socket.
                _UdpClient.BeginReceive(new AsyncCallback(RecvData_Callback), null);
            }
            catch { }
        }

        //接受数据回调
        private void RecvData_Callback(IAsyncResult iar)
        {
            try
            {
                IPEndPoint ipend = null;
                // EndReceive fills ipend with the sender, but the sender is not checked, so any
                // host can deliver messages.
                byte[] data = _UdpClient.EndReceive(iar, ref ipend);
                DoRecvData(data);
            }
            catch { }
            // Re-armed even when decoding failed, so one bad datagram does not stop the loop.
            RecvData(null);
        }

        //发送数据
        public void SendData(byte[] sendbyte, string ip, int port)
        {
            string serip = ip;
            try
            {
                // Uses the first IPv4 address of the host; if none is found, Find returns null,
                // ToString throws, and the original text is kept as the address.
                serip = Array.Find(Dns.GetHostAddresses(ip), a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
            }
            catch { }
            // Outside the try, so a name that neither resolves nor parses as an address throws to
            // the caller.
            SendData(sendbyte, new IPEndPoint(IPAddress.Parse(serip), port));
        }

        //发送数据
        public void SendData(byte[] sendbyte, IPEndPoint ipend)
        {
            if (!IsOpened) { return; }
            try
            {
                // The result is collected in SendData_Callback; send errors are swallowed there.
                _UdpClient.BeginSend(sendbyte, sendbyte.Length, ipend, new AsyncCallback(SendData_Callback), null);
            }
            catch { }
        }

        //发送数据回调
        private void SendData_Callback(IAsyncResult iar)
        {
            try
            {
                _UdpClient.EndSend(iar);
            }
            catch { }
        }

        /// <summary>
        /// 获取数据委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="sns"></param>
        public delegate void OnRecvDataEventArgsHandler(object sender, BelreRio.SelnoRex_Msg_Sturct sns);

        /// <summary>
        /// 获取数据委托
        /// </summary>
        public event OnRecvDataEventArgsHandler OnRecvData;

        //获取数据
        private void ClientUDPConnectToServerClass_OnRecvData(object sender, BelreRio.SelnoRex_Msg_Sturct sns)
        {
        }

        //接受信息处理
        private void DoRecvData(byte[] data)
        {
            try
            {
                // Only a serialized SelnoRex_Msg_Sturct passes the cast; other payloads are
                // dropped without raising the event.
                BelreRio.SelnoRex_Msg_Sturct sns = (BelreRio.SelnoRex_Msg_Sturct) ObjectConvert.BytesToObject(data);
                OnRecvData(this, sns);
            }
            catch { }
        }

        /// <summary>
        /// 闪连服务器
        /// </summary>
        public void FlashConnect()
        {
            if (!IsOpened) { return; }
            // Every call queues another loop, so calling it twice sends the message twice per
            // interval.
            ThreadPool.QueueUserWorkItem(new WaitCallback(FlashConnect_Fun));
        }

        //闪连服务器
        private void FlashConnect_Fun(object obj)
        {
            try
            {
                BelreRio.SelnoRex_Msg_Sturct sns = new BelreRio.SelnoRex_Msg_Sturct();
                sns.UserNo = ClientStaticDataClass.UserNo;
                byte[] sendb = CysabexStudioClass.ObjectConvert.ObjectToBytes(sns);
                string serip = ClientStaticDataClass.ServerIp;
                try
                {
                    serip = Array.Find(Dns.GetHostAddresses(ClientStaticDataClass.ServerIp), a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
                }
                catch { }
                // The server endpoint is resolved once before the loop, with the fixed port 9660.
                IPEndPoint ipend = new IPEndPoint(IPAddress.Parse(serip), 9660);
                while (IsOpened)
                {
                    SendData(sendb, ipend);
                    // Sleeps 50 seconds between sends, so after Stop the loop may take up to that
                    // long to exit.
                    Thread.Sleep(50 * 1000);
                }
            }
            catch { }
        }
    }
}
