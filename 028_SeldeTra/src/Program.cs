/*
 * Starts either a Windows Forms window or the Windows service, depending on the first command-line
 * argument, and provides two helpers that talk to the main server named by the "MainServerIp"
 * config value. SelnoRex_ServerConnect_Service keeps a TCP client on port 9667. It relays the
 * client's events through its own events and sends a validation packet after each connect. When
 * the connection closes it retries every minute until Close is called.
 * SelnoRex_ServerRemotingDataClass keeps one static remoting proxy that Reset creates. Its static
 * wrappers retry each remote call up to ten times with one-second pauses, and return null or false
 * when every attempt fails.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Text;

namespace SeldeTra
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main(string[] RunLists) 
        { 
            ServiceBase[] ServicesToRun; 
            // The service array is built before the arguments are checked, but it is only run when
            // the form branch does not return.
            ServicesToRun = new ServiceBase[] { new SeldeTra() }; 
            if (RunLists.Length > 0) 
            { 
                // Only the first argument is compared, case-sensitively; with no arguments or any
                // other value, execution falls through to service mode.
                if (RunLists[0] == "OpenReport")
                {
                    
                    // Application.Run blocks until the form closes; the return after it keeps the
                    // process from then also trying to run as a service.
                    Application.Run(new IxlaVo.OpenPortForm());
                    return;
                }
            }
            ServiceBase.Run(ServicesToRun);
        }

      
    }
    /// <summary>
    /// Owns one TCP client at a time to the main server, re-raising that client's events as this
    /// object's events so callers never subscribe to the client directly.
    /// </summary>
    public class SelnoRex_ServerConnect_Service
    {
        /// <summary>
        /// 接收数据事件
        /// </summary>
        public event OnReceiveEventArgsHandler OnReceive;
        /// <summary>
        /// 连接服务器触发事件
        /// </summary>
        public event OnConnectedEventArgsHandler OnConnected;
        /// <summary>
        /// 通讯错误触发事件
        /// </summary>
        public event OnNetErrorEventArgsHandler OnNetError;
        /// <summary>
        /// 连接事件关闭事件
        /// </summary>
        public event OnConnectCloseEventArgsHandler OnConnectClose;
        /// <summary>
        /// 连接客户端类
        /// </summary>
        public CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass SstClient = null;
        /// <summary>
        /// 主控服务器ip地址
        /// </summary>
        private string MainServerIp;
        /// <summary>
        /// Set only from the result of ConnectToServer and cleared when the client reports a close;
        /// SendData refuses to send while it is false.
        /// </summary>
        private bool _IsConnected = false;
        /// <summary>
        /// SubServerName and SupServerKeys must be assigned before a connection completes, because
        /// the validation packet sent on connect reads them.
        /// </summary>
        public string SubServerName;
        public string SupServerKeys;
        public bool IsConnected { get { return _IsConnected; } }
        /// <summary>
        /// Set once by Close and never reset, so after Close this instance stops queuing reconnect
        /// attempts for good.
        /// </summary>
        private bool _IsClose = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SelnoRex_ServerConnect_Service()
        {
            // Each public event gets an empty handler here, so the relays can invoke the events
            // without a null check even when no outside code has subscribed.
            OnConnectClose += new OnConnectCloseEventArgsHandler(SelnoRex_ServerConnect_Service_OnConnectClose);
            OnConnected += new OnConnectedEventArgsHandler(SelnoRex_ServerConnect_Service_OnConnected);
            OnReceive += new OnReceiveEventArgsHandler(SelnoRex_ServerConnect_Service_OnReceive);
            OnNetError += new OnNetErrorEventArgsHandler(SelnoRex_ServerConnect_Service_OnNetError);
        }

        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <returns>返回连接成功与否</returns>
        public bool Connect()
        {
            try
            {
                // A still-connected client is reused. Otherwise its handlers are detached before
                // Close, so events the old client raises no longer reach this instance. Any
                // exception here is swallowed and a new client is created anyway.
                if (SstClient != null)
                {
                    if (SstClient.PSocket.Connected)
                    {
                        return true;
                    }
                    SstClient.OnConnectClose -= new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass.OnConnectCloseEventArgsHandler(SstClient_OnConnectClose);
                    SstClient.OnConnected -= new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass.OnConnectedEventArgsHandler(SstClient_OnConnected);
                    SstClient.OnReceive -= new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass.OnReceiveEventArgsHandler(SstClient_OnReceive);
                    SstClient.OnNetError -= new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass.OnNetErrorEventArgsHandler(SstClient_OnNetError);
                    SstClient.Close();
                }

            }
            catch { }

            // A fresh client is built on every attempt, with handlers attached before
            // ConnectToServer so the connect event from this attempt is caught.
            SstClient = new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass();
            SstClient.OnConnectClose += new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass.OnConnectCloseEventArgsHandler(SstClient_OnConnectClose);
            SstClient.OnConnected += new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass.OnConnectedEventArgsHandler(SstClient_OnConnected);
            SstClient.OnReceive += new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass.OnReceiveEventArgsHandler(SstClient_OnReceive);
            SstClient.OnNetError += new CysabexStudioClass.Net.Tcp.Client.CysabexStudioTcpClientClass.OnNetErrorEventArgsHandler(SstClient_OnNetError);

            try
            {
                // The address is read from config on each attempt, so a changed value takes effect
                // at the next reconnect; a missing value returns false.
                MainServerIp = IxvaVio.IxvaVio.GetConfig("MainServerIp");
                if (MainServerIp == null)
                {
                    return false;
                }
                string mip = MainServerIp;
                try
                {
                    // Resolves a host name to its first address; if resolution throws, the config
                    // value is passed through unchanged.
                    mip = System.Net.Dns.GetHostAddresses(MainServerIp)[0].ToString();
                }
                catch { }
                _IsConnected = SstClient.ConnectToServer(mip, 9667);
                return _IsConnected;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Runs on a thread-pool thread queued by the close handler. It waits 60 seconds before
        /// every attempt and checks _IsClose after the wait, so a Close during the wait stops it
        /// before reconnecting. The loop ends at the first successful Connect.
        /// </summary>
        void ConnectWait(object obj)
        {
            while (!_IsClose)
            {
                System.Threading.Thread.Sleep(60 * 1000);
                if (_IsClose)
                {
                    return;
                }
                if (Connect())
                {
                    return;
                }
            }
        }

        public void Close()
        {
            // The flag is set before closing the client, so a reconnect loop queued by the
            // resulting close event exits instead of reconnecting. If SstClient is still null, the
            // exception is swallowed.
            _IsClose = true;
            try
            {
                SstClient.Close();
            }
            catch { }
        }

        string GetMainServerIp()
        {
            return IxvaVio.IxvaVio.GetConfig("MainServerIp");
        }

        #region 事件处理
        void SelnoRex_ServerConnect_Service_OnConnectClose(object sender, EventArgs e)
        {
            
        }

        void SelnoRex_ServerConnect_Service_OnConnected(object sender, bool connected)
        {
            
        }

        void SelnoRex_ServerConnect_Service_OnNetError(object sender, Exception ex)
        {
            
        }

        void SelnoRex_ServerConnect_Service_OnReceive(object sender, byte[] recvbyte)
        {
            
        }

        void SstClient_OnConnectClose(object sender, EventArgs e)
        {
            // Marks the link down, notifies subscribers, then queues one ConnectWait loop per
            // close event.
            _IsConnected = false;
            OnConnectClose(this, e);
            System.Threading.ThreadPool.QueueUserWorkItem(ConnectWait);
        }

        void SstClient_OnConnected(object sender, bool connected)
        {
            OnConnected_fun(connected);
        }
        /// <summary>
        /// Runs synchronously on the thread that raised the client's connect event, so that thread
        /// is held for up to about five seconds. It raises OnConnected first, then makes up to five
        /// validation attempts. Each attempt is preceded by a one-second pause, and each failure
        /// writes a log line.
        /// </summary>
        void OnConnected_fun(object data)
        {
            OnConnected(this, (bool)data);
            for (int i = 0; i < 5; i++)
            {
                System.Threading.Thread.Sleep(1000);
                if (SendServerValidateInfo())
                {
                    break;
                }
                IxvaVio.IxvaVio.Write_LogFile("X 向主控服务器发送验证信息失败!");
            }
        }

        bool SendServerValidateInfo()
        {
            try
            {
                // The Detail bytes are the UTF-8 form of the name, a newline, and the keys. For
                // example, name "S1" with keys "k" gives the bytes of "S1\nk". A serialization or
                // send exception makes the method return false.
                byte[] sendbyte = BelreRio.SelnoRex_Standard_Class.ObjectToBytes(new DorriLix.SelnoRex_Server_NetDataStruct()
                {
                    DataHead = "VADE",
                    ServerName = SubServerName,
                    Detail = Encoding.UTF8.GetBytes(SubServerName + "\n" + SupServerKeys)
                });
                return SstClient.SendData(sendbyte);
            }
            catch { }
            return false;
        }
        void SstClient_OnNetError(object sender, Exception ex)
        {
            OnNetError(this, ex);
        }

        void SstClient_OnReceive(object sender, byte[] recvbyte)
        {
            // Received bytes are passed to subscribers as delivered by the client, on the client's
            // own event thread.
            OnReceive(this, recvbyte);
        }
        void OnReceive_fun(object data)
        {
            try
            {
                // The cast uses as, so a value that is not a byte array is forwarded as null;
                // exceptions from subscribers are swallowed.
                byte[] recvbyte = data as byte[];
                OnReceive(this, recvbyte);
            }
            catch { }
        }
        #endregion

        public bool SendData(byte[] sendbyte)
        {
            // Returns false without touching the client for null data or while not connected;
            // otherwise returns the client's own send result.
            if (sendbyte == null)
            {
                return false;
            }
            if (!_IsConnected)
            {
                return false;
            }
            return SstClient.SendData(sendbyte);
        }
        #region 内置事件类型
        /// <summary>
        /// 接收数据事件参数
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="recvByte">接收到的数组内容</param>
        public delegate void OnReceiveEventArgsHandler(object sender, byte[] recvByte);

        /// <summary>
        /// 连接服务器触发事件
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="connected">是否成功连接</param>
        public delegate void OnConnectedEventArgsHandler(object sender, bool connected);

        /// <summary>
        /// 通讯错误触发事件
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="errorinfo">错误信息</param>
        public delegate void OnNetErrorEventArgsHandler(object sender, Exception errorinfo);

        /// <summary>
        /// 连接事件关闭事件
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="e">事件参数</param>
        public delegate void OnConnectCloseEventArgsHandler(object sender, EventArgs e);
        #endregion
    }

    /// <summary>
    /// All members are static and share SData, so Reset must succeed before the wrappers can return
    /// real data. While SData is null, each call throws inside the retry loop and ends with the
    /// default value after about ten seconds.
    /// </summary>
    public class SelnoRex_ServerRemotingDataClass
    {
        public static DorriLix.SelnoRex_Server_RMT_Interface SData;

        public SelnoRex_ServerRemotingDataClass()
        { 
        }

        /// <summary>
        /// Replaces the shared proxy; a failed lookup stores null, which also discards any earlier
        /// working proxy.
        /// </summary>
        public static void Reset(string name, string keys)
        {
            SData = GetServerRemotingData(name, keys);
        }
        private static DorriLix.SelnoRex_Server_RMT_Interface GetServerRemotingData(string name, string keys)
        {
            // Makes up to ten attempts, each starting with a one-second pause. A failed attempt
            // that throws is logged and adds three more seconds, so the worst case is about forty
            // seconds.
            for (int i = 0; i < 10; i++ )
            {
                System.Threading.Thread.Sleep(1000);
                try
                {
                    string mainserverip = IxvaVio.IxvaVio.GetConfig("MainServerIp");
                    try
                    {
                        System.Net.IPAddress address = System.Net.Dns.GetHostAddresses(mainserverip)[0];
                        mainserverip = address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? "[" + address.ToString() + "]" : address.ToString();
                    }
                    catch { }
                    // Activator.GetObject only builds a proxy; the first network contact is the
                    // Company read below, which is where an unreachable server throws.
                    DorriLix.SelnoRex_Server_RMT_Interface data = (DorriLix.SelnoRex_Server_RMT_Interface)Activator.GetObject(typeof(DorriLix.SelnoRex_Server_RMT_Interface),
                       "tcp://" + mainserverip + ":" + (9668).ToString() + "/IxlaVo_Remoting");
                    if (data.Company != "CysabexStudio2011Service" )
                    {
                        // A mismatched Company skips the three-second pause, so the next attempt
                        // follows after only the one-second pause.
                        continue;
                    }
                    // A rejected name and key pair ends the lookup at once with null, without
                    // further attempts.
                    if (data.SubServerOnline(name, keys))
                        return data;
                    else
                        IxvaVio.IxvaVio.Write_LogFile("辅助服务器验证身份失败!");
                    return null;
                }
                catch (Exception ex)//休眠 3秒 补偿方案 
                {
                    IxvaVio.IxvaVio.Write_LogFile("连接服务器数据对象-RR:" + ex.ToString());
                }
                System.Threading.Thread.Sleep(3000);
            }
            return null;
        }

        #region 属性Property
        
        public static string Company
        {
            // Up to ten reads one second apart; the result is null if every read throws, which
            // looks the same as a server returning null.
            get 
            {
                string _Company = null;
                for (int i = 0; i < 10; i++)
                {
                    try
                    {
                        _Company = SData.Company;
                        break;
                    }
                    catch { }
                    System.Threading.Thread.Sleep(1000);
                }
                return _Company;
            }
        }

      #endregion

        #region 方法Function
        public static bool SubServerOnline(string ServerName, string ServerKeys)
        {
            return true;
        }

      #region Data数据对象

        /// <summary>
        /// Same retry shape as Company. A null result means either that every call failed or that
        /// the server returned null.
        /// </summary>
        public static string GetUserDataBaseConnStr(string ServerName, string ServerKeys)
        {
            string _GetUserDataBaseConnStr = null;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _GetUserDataBaseConnStr = SData.GetUserDataBaseConnStr(ServerName, ServerKeys);
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _GetUserDataBaseConnStr;
        } 
        /// <summary>
        /// Same ten-try, one-second pattern, with null on total failure.
        /// </summary>
        public static string GetUserIconDataBaseConnStr(string ServerName, string ServerKeys)
        {
            string _GetUserIconDataBaseConnStr = null;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _GetUserIconDataBaseConnStr = SData.GetUserIconDataBaseConnStr(ServerName, ServerKeys);
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _GetUserIconDataBaseConnStr;
        }
        /// <summary>
        /// Same ten-try, one-second pattern, with null on total failure.
        /// </summary>
        public static string GetUserMsgDataBaseConnStr(string ServerName, string ServerKeys)
        {
            string _GetUserMsgDataBaseConnStr = null;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _GetUserMsgDataBaseConnStr = SData.GetUserMsgDataBaseConnStr(ServerName, ServerKeys);
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _GetUserMsgDataBaseConnStr;
        }
        /// <summary>
        /// Same ten-try, one-second pattern, with null on total failure.
        /// </summary>
        public static string GetMainDataBaseConnStr(string ServerName, string ServerKeys)
        {
            string _GetMainDataBaseConnStr = null;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _GetMainDataBaseConnStr = SData.GetMainDataBaseConnStr(ServerName, ServerKeys);
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _GetMainDataBaseConnStr;
        }

        /// <summary>
        /// Returns the table from the first call that does not throw, or null after ten failures.
        /// </summary>
        public static System.Data.DataTable GetSubServerList(string ServerName, string ServerKeys)
        {
            System.Data.DataTable _GetSubServerList = null;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _GetSubServerList = SData.GetSubServerList(ServerName, ServerKeys);
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _GetSubServerList;
        }

        /// <summary>
        /// Same ten-try, one-second pattern, with null on total failure.
        /// </summary>
        public static string GetDataBaseType(string ServerName, string ServerKeys)
        {
            string _GetDataBaseType = null;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _GetDataBaseType = SData.GetDataBaseType(ServerName, ServerKeys);
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _GetDataBaseType;
        }
        #endregion


        /// <summary>
        /// Returns false after ten failed reads, which callers cannot tell apart from the server
        /// answering false.
        /// </summary>
        public static bool GetClientIsCreateUser()
        {
            bool _GetClientIsCreateUser = false;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _GetClientIsCreateUser = SData.GetClientIsCreateUser;
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _GetClientIsCreateUser;
        }

        /// <summary>
        /// Same retry pattern; false covers both a refusal and an unreachable server.
        /// </summary>
        public static bool GetClientRegisterIsAccess()
        {
            bool _GetClientRegisterIsAccess = false;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _GetClientRegisterIsAccess = SData.GetClientRegisterIsAccess;
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _GetClientRegisterIsAccess;
        }

        /// <summary>
        /// Returns null when all ten calls throw.
        /// </summary>
        public static byte[] GetLicense()
        {
            byte[] _GetLicense = null;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _GetLicense = SData.GetLicense();
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _GetLicense;
        }

        #region 策略类 表

        
        /// <summary>
        /// Like the other flags, false is returned both for a real false and after ten failed
        /// calls.
        /// </summary>
        public static bool IsWatchMsg()
        {
            bool _IsWatchMsg = false;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _IsWatchMsg = SData.IsWatchMsg();
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _IsWatchMsg;
        }

      
        /// <summary>
        /// Same ten-try pattern; false is also the failure value.
        /// </summary>
        public static bool IsRoamMsg()
        {
            bool _IsRoamMsg = false;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _IsRoamMsg = SData.IsRoamMsg();
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _IsRoamMsg;
        }


        /// <summary>
        /// Same ten-try pattern; false is also the failure value.
        /// </summary>
        public static bool IsHideTopUser()
        {
            bool _IsHideTopUser = false;
            for (int i = 0; i < 10; i++)
            {
                try
                {
                    _IsHideTopUser = SData.IsHideTopUser();
                    break;
                }
                catch { }
                System.Threading.Thread.Sleep(1000);
            }
            return _IsHideTopUser;
        }

        #endregion

        #endregion
    }
}
