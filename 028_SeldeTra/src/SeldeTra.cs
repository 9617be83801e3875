/*
 * Runs as a Windows service that links this sub-server to a main control server, to peer
 * sub-servers and to its own desktop and mobile clients. Startup runs once, in order, on a pool
 * thread: read the name and keys, connect the remoting data and the main server, write the config
 * files, start the client, UDP, mobile and peer-listener services, open outgoing peer links, then
 * load plugins. Packets from any server are deserialized and dispatched by DataHead to local users
 * and mobile users. Packets from local clients go to the target sub-server through an outgoing
 * link, then an incoming link, then the main server. Two peer lists are each guarded by locking on
 * the list itself; three static flags hold licensed settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelnoRex_Mobile_Service;
using DorriLix;
using BelreRio;
using IxvaVio;
using CysabexStudioClass;
using CysabexStudioClass.Net.Tcp.Server;
using CysabexStudioClass.Net.Udp;
using PriteTix;
namespace SeldeTra
{
    /// <summary>
    /// Every startup failure logs and calls Stop(), so a half-started instance still goes through
    /// OnStop. That is why OnStop checks each service field for null before using it.
    /// </summary>
    class SeldeTra : ServiceBase
    {
        /// <summary>
        /// Read once in Start_Service and passed to every remoting call. It is also the second
        /// argument of every CysabexJM.JMout call. If it or ServerKeys is null, startup stops.
        /// </summary>
        private string ServerName;
        private string ServerKeys;

        /// <summary>
        /// Assigned in Start_Service only after the main server link is already open. It is the
        /// single route for delivering data to desktop clients from DoServerData, the plugin
        /// handlers and the mobile handlers.
        /// </summary>
        private SubServer_Client_Service SubServerClientService;
      
        #region 服务器配置
        /// <summary>
        /// These three flags are taken from the main server only when it returns a license, and are
        /// otherwise forced to false. Their values are mirrored into Other1.ini to Other3.ini. Only
        /// _WatchMsg is refreshed later, by the loop in SystemMsgLoad.
        /// </summary>
        public static bool _WatchMsg = false;//监视功能
        public static bool _IsRoamMsg = false;//漫游消息
        public static bool _IsHideTopUser = false;//彻底隐身
        #endregion

        /// <summary>
        /// 辅助服务器之间UDP通讯
        /// </summary>
        public SubServer_Client_UDP_Service SubServerClientUDPService;

        /// <summary>
        /// Static so other code can reach it. Its three event handlers are attached after
        /// StartService, so anything raised during StartService itself is not seen here.
        /// </summary>
        public static SelnoRex_Mobile_Service_Class _MobileService;

        #region 主控服务器通讯
        /// <summary>
        /// Link to the main control server. SendDataToSubServer uses it as the last fallback when
        /// no direct peer link accepts a packet.
        /// </summary>
        private SelnoRex_ServerConnect_Service SscService;
        /// <summary>
        /// Listener for peer sub-servers that connect to this one; its events maintain
        /// SubServerList.
        /// </summary>
        private SelnoRex_SubServer_Service SubServerService;
        /// <summary>
        /// One item per accepted incoming peer connection. The item is added unnamed on connect,
        /// named when a "SUNA" packet arrives, and removed on close. Every access locks the list
        /// object.
        /// </summary>
        private List<SelnoRex_SubServer_Item> SubServerList = new List<SelnoRex_SubServer_Item>();
        #endregion

        #region 辅助服务器相连
        /// <summary>
        /// Outgoing connections to peers, at most one per ToSubServerName, because
        /// LoadSubServerList checks GetSubServerConnect before adding. Entries are added but never
        /// removed here.
        /// </summary>
        private List<SelnoRex_SubServerConnect_Class> SubServerConnectList = new List<SelnoRex_SubServerConnect_Class>();
        #endregion

        /// <summary>
        /// Lock object that makes the per-message threads of SendSystemMsg broadcast one at a time.
        /// </summary>
        private object sendsysmsgobj = new object();

        /// <summary>
        /// Only ever disposed in Dispose; nothing in this class adds to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only sets the service name. All network and configuration work waits until OnStart.
        /// </summary>
        public SeldeTra()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns at once by queuing Start_Service, so the service control manager sees the start
        /// finish while the slow connection work runs on a pool thread. The pool limits are raised
        /// to 4000 worker and 5000 completion-port threads first.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            IxvaVio.IxvaVio.Write_LogFile("-------------启动服务------------");
            ThreadPool.SetMaxThreads(4000, 5000);
            ThreadPool.QueueUserWorkItem(new WaitCallback(Start_Service));
        }

        /// <summary>
        /// Each step depends on the ones before it, and any failed step stops the service. The
        /// method never returns normally, because its last call, SystemMsgLoad, loops forever and
        /// keeps this pool thread.
        /// </summary>
        private void Start_Service(object newobj)
        {
            // LoadMainServerSQLDataStr writes every file into SubConfig, and File.AppendAllText
            // does not create missing directories, so the folder must exist first.
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig"));
            // Waits five seconds before the first remote call.
            Thread.Sleep(5 * 1000);

            ServerName = IxvaVio.IxvaVio.GetServerName();
            ServerKeys = IxvaVio.IxvaVio.GetServerKeys();
            if (ServerName == null || ServerKeys == null)
            {
                IxvaVio.IxvaVio.Write_LogFile("未得到服务器密钥，无法启动!");
                Stop();
                return;
            }
            // Binds the remoting data object to this server's name and keys. SData remaining null
            // is the only failure signal checked here.
            SelnoRex_ServerRemotingDataClass.Reset(ServerName, ServerKeys);

            if (SelnoRex_ServerRemotingDataClass.SData == null)
            {
                IxvaVio.IxvaVio.Write_LogFile("连接主控服务器数据对象失败!");
                Stop();
                return;
            }
            IxvaVio.IxvaVio.Write_LogFile("*已连接主控服务器远端数据!");

            SscService = new SelnoRex_ServerConnect_Service();
            SscService.SubServerName = ServerName;
            SscService.SupServerKeys = ServerKeys;
            SscService.OnConnectClose += SscService_OnConnectClose;
            SscService.OnConnected += SscService_OnConnected;
            SscService.OnReceive += SscService_OnReceive;
            SscService.OnNetError += SscService_OnNetError;
            // Event handlers are attached before Connect so the first connected or error event is
            // logged.
            if (!SscService.Connect())
            {
                IxvaVio.IxvaVio.Write_LogFile("连接主控服务器失败!");
                Stop();
                return;
            }

            // The config files are written here, after the main link is open and before the client
            // info service is started.
            LoadMainServerSQLDataStr();

            //启动客户端信息服务
            if (!CysabexTools.SystemServiceStart("SelnoRex-Sub-Info-Service"))
            {
                IxvaVio.IxvaVio.Write_LogFile("启动客户端数据服务失败!");
                Stop();
                return;
            }
            // Clears this server's online-user records before any client can connect, so users
            // left from an earlier run are not shown online.
            SeldeTra_DataBase_Class.ServerClearUserOnline(ServerName);

            // The UDP service is started first and handed to the client service, which keeps a
            // reference to it.
            SubServerClientUDPService = new SubServer_Client_UDP_Service();
            SubServerClientUDPService.Start();

            SubServerClientService = new SubServer_Client_Service(ServerName);
            SubServerClientService.SubUDPService = SubServerClientUDPService;
            SubServerClientService.OnReceive += SubServerClientService_OnReceive;
            if (!SubServerClientService.Start())
            {
                IxvaVio.IxvaVio.Write_LogFile("开启客户连接服务错误!");
                Stop();
                return;
            }
            IxvaVio.IxvaVio.Write_LogFile("*已开启客户连接服务!");

            _MobileService = new SelnoRex_Mobile_Service_Class();
            _MobileService.StartService();
            _MobileService.OnUserOnline += _MobileService_OnUserOnline;
            _MobileService.OnUserSendMsg += _MobileService_OnUserSendMsg;
            _MobileService.OnUserSendMsgGroupMsg += _MobileService_OnUserSendMsgGroupMsg;

            try
            {
                // A failure to launch the helper executable is swallowed, and startup continues.
                Process.Start(Application.StartupPath + "\\SelnoRex-Mobile-DataRevise-Service.exe");
            }
            catch
            { }
            IxvaVio.IxvaVio.Write_LogFile("*已开启手机客户端连接服务!");

            SubServerService = new SelnoRex_SubServer_Service();
            SubServerService.OnConnectClose += SubServerService_OnConnectClose;
            SubServerService.OnConnected += SubServerService_OnConnected;
            SubServerService.OnReceive += SubServerService_OnReceive;
            if (!SubServerService.Start())
            {
                IxvaVio.IxvaVio.Write_LogFile("辅助服务器并联服务启动失败!");
                Stop();
                return;
            }
            IxvaVio.IxvaVio.Write_LogFile("*已开启并联服务器!");

            // Runs after the peer listener is up, so peers connecting back to this server can be
            // accepted.
            LoadSubServerList();
            IxvaVio.IxvaVio.Write_LogFile("*已开启辅助服务器并联!");

            // Sends an "LSER" packet carrying this server's name. When another instance's "LSER"
            // reaches this one, SscService_OnReceive reloads the peer list.
            SendSubServerOnlineToServer();
            IxvaVio.IxvaVio.Write_LogFile("*已通知辅助服务器并联!");

            ServerPlugLoad();

            // Runs SetUserDefaultIcon on a background thread so it cannot keep the process alive
            // and does not delay the plugin and system-message steps.
            Thread thread = new Thread(IxvaVio.SeldeTra_DataBase_Class.SetUserDefaultIcon);
            thread.IsBackground = true;
            thread.Start();

            // Must stay last, because it never returns.
            SystemMsgLoad();
        }

        /// <summary>
        /// Only the main server link, the client info service and the UDP service are shut down
        /// here. Any exception is swallowed so that stopping is not interrupted.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                #region 断与主控服务器连接
                if (SscService != null)
                {
                    SscService.Close();
                }
                #endregion

                #region 停止客户端数据服务
                CysabexTools.SystemServiceStop("SelnoRex-Sub-Info-Service");
                #endregion

                if (SubServerClientUDPService != null)
                {
                    SubServerClientUDPService.Stop();
                }

                IxvaVio.IxvaVio.Write_LogFile("-------------停止服务------------");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 取得主服务器配置
        /// </summary>
        private void LoadMainServerSQLDataStr()
        {
            // Any exception stops the method at that point. The files still to come are not
            // rewritten, and the static flags keep their previous values.
            try
            {
                #region 加载连接串
                string dbtype = SelnoRex_ServerRemotingDataClass.GetDataBaseType(ServerName, ServerKeys);
                string userdbconn = SelnoRex_ServerRemotingDataClass.GetUserDataBaseConnStr(ServerName, ServerKeys);
                string usericondbconn = SelnoRex_ServerRemotingDataClass.GetUserIconDataBaseConnStr(ServerName, ServerKeys);
                string usermsgdbconn = SelnoRex_ServerRemotingDataClass.GetUserMsgDataBaseConnStr(ServerName, ServerKeys);
                string maindbconn = SelnoRex_ServerRemotingDataClass.GetMainDataBaseConnStr(ServerName, ServerKeys);
                // A null database type from the main server falls back to "SQL" before it is
                // written out.
                if (dbtype == null)
                {
                    dbtype = "SQL";
                }

                //获取服务器设置
                bool b = SelnoRex_ServerRemotingDataClass.GetClientIsCreateUser();
                // Both registration settings are saved through SaveConfig as "True" or "False"
                // strings.
                IxvaVio.IxvaVio.SaveConfig("ClientRegisterUser", b.ToString());
                bool ca = SelnoRex_ServerRemotingDataClass.GetClientRegisterIsAccess();
                IxvaVio.IxvaVio.SaveConfig("ClientRegisterUserIsAccess", ca.ToString());
                 
                // Each file is deleted and then appended to. File.Delete does not throw for a
                // missing file, and AppendAllText creates the file, so each file ends up holding
                // only the new value.
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigDataBaseType.ini"));
                // The database type is written as plain text. The four connection strings below
                // are first passed through CysabexJM.JMout with ServerName.
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigDataBaseType.ini"), dbtype, Encoding.UTF8);
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserData.ini"));
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserData.ini"), CysabexJM.JMout(userdbconn,ServerName), Encoding.UTF8);
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserIcon.ini"));
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserIcon.ini"), CysabexJM.JMout(usericondbconn, ServerName), Encoding.UTF8);
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserMsg.ini"));
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserMsg.ini"), CysabexJM.JMout(usermsgdbconn, ServerName), Encoding.UTF8);
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigMainServer.ini"));
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigMainServer.ini"), CysabexJM.JMout(maindbconn, ServerName), Encoding.UTF8);
                #endregion

                #region 授权文件
                bool bol = false;
                // A null license removes License.ini. Otherwise the bytes overwrite it, and bol
                // records which case applied.
                byte[] license_bytes = SelnoRex_ServerRemotingDataClass.GetLicense();
                if (license_bytes != null)
                {
                    bol = true;
                    File.WriteAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "License.ini"), license_bytes);
                }
                else
                {
                    bol = false;
                    File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "License.ini"));
                }
                #endregion

                #region 其它设置
                // Without a license all three features are off. For example, a null license leaves
                // Other1.ini holding JMout("False", ServerName).
                if (bol)
                {
                    _WatchMsg = SelnoRex_ServerRemotingDataClass.IsWatchMsg();
                    _IsRoamMsg = SelnoRex_ServerRemotingDataClass.IsRoamMsg();
                    _IsHideTopUser = SelnoRex_ServerRemotingDataClass.IsHideTopUser();
                }
                else
                {
                    _WatchMsg = false;
                    _IsRoamMsg = false;
                    _IsHideTopUser = false;
                }
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other1.ini"));
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other1.ini"), CysabexJM.JMout(_WatchMsg.ToString(), ServerName), Encoding.UTF8);
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other2.ini"));
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other2.ini"), CysabexJM.JMout(_IsRoamMsg.ToString(), ServerName), Encoding.UTF8);
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other3.ini"));
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other3.ini"), CysabexJM.JMout(_IsHideTopUser.ToString(), ServerName), Encoding.UTF8); 
                #endregion
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("获取服务器端数据串出错:" + ex.ToString());
            }
        }

        #region 与主控服务器连接事件
        /// <summary>
        /// Only logs; nothing here reconnects to the main server.
        /// </summary>
        private void SscService_OnConnectClose(object sender, EventArgs e)
        {
            IxvaVio.IxvaVio.Write_LogFile("与主控服务器断开!");
        }

        private void SscService_OnConnected(object sender, bool isconnected)
        {
            if (isconnected)
            {
                IxvaVio.IxvaVio.Write_LogFile("*已连接主控服务器!");
            }
        }

        /// <summary>
        /// The logging call is itself wrapped so that a logging failure cannot escape the network
        /// event.
        /// </summary>
        private void SscService_OnNetError(object sender, Exception ex)
        {
            try
            {
                IxvaVio.IxvaVio.Write_LogFile("X 与主控服务器连接或通讯出错:" + ex.ToString());
            }
            catch
            { }
        } 
        #endregion

        #region 与统一并联辅助服务器通讯
        /// <summary>
        /// Finds the item by the connection's ID and removes it under the list lock. A sender of
        /// another type, or an unknown ID, is ignored.
        /// </summary>
        private void SubServerService_OnConnectClose(object sender, EventArgs e)
        {
            try
            {
                CysabexStudioTcpServerClientItemClass sstc = sender as CysabexStudioTcpServerClientItemClass;
                if (sstc == null)
                {
                    return;
                }
                SelnoRex_SubServer_Item ssi = SubServerList_Get(sstc);
                if (ssi == null)
                {
                    return;
                }
                lock (SubServerList)
                {
                    SubServerList.Remove(ssi);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Adds a new unnamed item for each connect event. The item is not findable by name until
        /// SubServerSetName runs for it.
        /// </summary>
        private void SubServerService_OnConnected(object sender, bool isconnected)
        {
            try
            {
                CysabexStudioTcpServerClientItemClass sstc = sender as CysabexStudioTcpServerClientItemClass;
                if (sstc == null)
                {
                    return;
                }

                SelnoRex_SubServer_Item ssi = new SelnoRex_SubServer_Item();
                ssi.SstsItemClass = sstc;

                lock (SubServerList)
                {
                    SubServerList.Add(ssi);
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("辅助服务器连接:" + ex.ToString());
            }
        }

        /// <summary>
        /// Called on a "SUNA" packet. It copies the announced ServerName onto this connection's
        /// item, which SendDataToSubServer later finds with SubServerList_GetByName. If the
        /// connection is not in the list, nothing changes.
        /// </summary>
        private void SubServerSetName(CysabexStudioTcpServerClientItemClass sstc, SelnoRex_Server_NetDataStruct sns)
        {
            try
            {
                SelnoRex_SubServer_Item ssi = SubServerList_Get(sstc);
                if (ssi == null)
                {
                    return;
                }

                ssi.ServerName = sns.ServerName;
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("辅助服务器设置名称:" + ex.ToString());
            }
        }

        /// <summary>
        /// Matches on the connection's ID string.
        /// </summary>
        private SelnoRex_SubServer_Item SubServerList_Get(CysabexStudioTcpServerClientItemClass sstcc)
        {
            return SubServerList_Get(sstcc.ID);
        }
        /// <summary>
        /// Linear scan under the lock that returns the first match, or null. Errors are caught per
        /// item, so an item whose SstsItemClass is null is skipped instead of ending the search.
        /// </summary>
        private SelnoRex_SubServer_Item SubServerList_Get(string id)
        {
            lock (SubServerList)
            {
                foreach (SelnoRex_SubServer_Item ssi in SubServerList)
                {
                    try
                    {
                        if (ssi.SstsItemClass.ID == id)
                        {
                            return ssi;
                        }
                    }
                    catch
                    { }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first item with an equal ServerName. An item that has not yet received
        /// "SUNA" keeps its unset name, so it is matched only by an equal argument.
        /// </summary>
        private SelnoRex_SubServer_Item SubServerList_GetByName(string servername)
        {
            lock (SubServerList)
            {
                foreach (SelnoRex_SubServer_Item ssi in SubServerList)
                {
                    try
                    {
                        if (ssi.ServerName == servername)
                        {
                            return ssi;
                        }
                    }
                    catch
                    { }
                }
            }
            return null;
        } 
        #endregion

        #region 辅助服务向主控服务器汇报
        /// <summary>
        /// 辅助服务向主控服务器发送(名称比较)
        /// </summary>
        private void SendSubServerOnlineToServer()
        {
            // A failed send is only logged. This server keeps running without having announced
            // itself.
            try
            {
                SelnoRex_Server_NetDataStruct sns = new SelnoRex_Server_NetDataStruct();
                sns.DataHead = "LSER";
                sns.ServerName = ServerName;
                byte[] sendbyte = SelnoRex_Standard_Class.ObjectToBytes(sns);
                if (!SscService.SendData(sendbyte))
                {
                    IxvaVio.IxvaVio.Write_LogFile("发送身份验证信息失败!");
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("与主控服务器创建连接后，发生意外失败:" + ex.ToString());
            }
        } 
        #endregion

        #region 辅助服务器并联
        /// <summary>
        /// 延时5秒后重新加载辅助服务器列表
        /// </summary>
        private void LoadSubServerList(object obj)
        {
            Thread.Sleep(5 * 1000);
            LoadSubServerList();
        }
        /// <summary>
        /// Safe to call repeatedly: a peer already in SubServerConnectList is skipped, so only
        /// newly listed peers get a connection. The DataTable is disposed after the loop, even when
        /// an exception was logged.
        /// </summary>
        private void LoadSubServerList()
        {
            DataTable dt = null;
            try
            {
                dt = SelnoRex_ServerRemotingDataClass.GetSubServerList(ServerName, ServerKeys);
                if (dt == null)
                {
                    return;
                }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Rows are read by the column names "SubServerName" and "SubServerNetAddress";
                    // a missing column throws and ends the loop.
                    string toservername = dt.Rows[i]["SubServerName"].ToString();
                    SelnoRex_SubServerConnect_Class sscc = GetSubServerConnect(toservername);
                    if (sscc == null)
                    {
                        sscc = new SelnoRex_SubServerConnect_Class(dt.Rows[i]["SubServerNetAddress"].ToString());
                        sscc.ToSubServerName = toservername;
                        sscc.SubServerName = ServerName;
                        sscc.OnReceive += sscc_OnReceive;
                        sscc.OnConnectClose += sscc_OnConnectClose;
                        sscc.OnConnected += sscc_OnConnected;
                        sscc.OnNetError += sscc_OnNetError;

                        // The entry is added before ConnectTo, so GetSubServerConnect finds it,
                        // and a later reload will not create a second one, even if the connection
                        // attempt fails.
                        lock (SubServerConnectList)
                        {
                            SubServerConnectList.Add(sscc);
                        }
                        sscc.ConnectTo();
                    }
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("得到辅助服务器列表:" + ex.ToString());
            }
            if (dt != null)
            {
                dt.Dispose();
            }
        }

        #region 与辅助服务器通讯
        /// <summary>
        /// Connection close and connect events on outgoing peer links are deliberately ignored;
        /// only errors are logged.
        /// </summary>
        void sscc_OnConnectClose(object sender, EventArgs e)
        {
        }

        void sscc_OnConnected(object sender, bool isconnected)
        {
        }
        void sscc_OnNetError(object sender, Exception error)
        {
            IxvaVio.IxvaVio.Write_LogFile("主动连接辅助服务器网络异常:" + error.ToString());
        }
        /// <summary>
        /// Returns the first outgoing link whose ToSubServerName equals to_name, or null. Per-item
        /// errors are swallowed.
        /// </summary>
        private SelnoRex_SubServerConnect_Class GetSubServerConnect(string to_name)
        {
            lock (SubServerConnectList)
            {
                foreach (SelnoRex_SubServerConnect_Class sscc in SubServerConnectList)
                {
                    try
                    {
                        if (sscc.ToSubServerName == to_name)
                        {
                            return sscc;
                        }
                    }
                    catch
                    { }
                }
            }
            return null;
        }
        /// <summary>
        /// Sends the same bytes on every outgoing link while holding the list lock, so one slow
        /// send delays the rest. A failure on one link does not stop the others.
        /// </summary>
        private void SubServerConnect_SendToAll(byte[] sendbyte)
        {
            lock (SubServerConnectList)
            {
                foreach (SelnoRex_SubServerConnect_Class sscc in SubServerConnectList)
                {
                    try
                    {
                        sscc.SendData(sendbyte);
                    }
                    catch
                    { }
                }
            }
        } 
        #endregion

        #endregion

        #region 通讯处理

        void SscService_OnReceive(object sender, byte[] recvByte)
        {
            try
            {
                // Anything that does not deserialize to SelnoRex_Server_NetDataStruct is dropped
                // silently.
                object newobj = SelnoRex_Standard_Class.BytesToObject(recvByte);
                if (!(newobj is SelnoRex_Server_NetDataStruct))
                {
                    return;
                }
                SelnoRex_Server_NetDataStruct sns = (SelnoRex_Server_NetDataStruct)newobj;

                #region 数据处理
                switch (sns.DataHead)
                {
                    case "GOUT"://主控服务器要求当前服务器停止工作
                        IxvaVio.IxvaVio.Write_LogFile("主控服务器要求当前服务器停止工作");
                        // Stop() runs the normal OnStop path on the main server's request.
                        Stop();
                        break;
                    case "LSER"://有新的辅助服务器登陆，重新加载辅助服务器列表
                        // An "LSER" carrying this server's own name is ignored. For example, on
                        // server "A", an "LSER" from "B" queues the delayed reload and one from
                        // "A" does nothing.
                        if (sns.ServerName != ServerName)
                        {
                            ThreadPool.QueueUserWorkItem(new WaitCallback(LoadSubServerList));
                        }
                        break;
                    // "SEND" is accepted but produces no action here.
                    case "SEND"://发送全局消息
                        break;
                    default:
                        DoServerData(sns);
                        break;
                }
                #endregion
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("接收主控服务器消息产生异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// Packets from peers this server connected to go straight to DoServerData. "SUNA" is
        /// handled only on the incoming side, in SubServerService_OnReceive.
        /// </summary>
        void sscc_OnReceive(object sender, byte[] recvByte)
        {
            try
            {
                object newobj = SelnoRex_Standard_Class.BytesToObject(recvByte);
                if (!(newobj is SelnoRex_Server_NetDataStruct))
                {
                    return;
                }
                if (!(sender is SelnoRex_SubServerConnect_Class))
                {
                    return;
                }

                SelnoRex_Server_NetDataStruct sns = (SelnoRex_Server_NetDataStruct)newobj;

                DoServerData(sns);
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("(主动连接)辅助服务器接收消息出错:" + ex.ToString());
            }
        }

        /// <summary>
        /// For incoming peer connections, "SUNA" names the connection and every other head is
        /// dispatched like main-server data.
        /// </summary>
        private void SubServerService_OnReceive(object sender, byte[] recvbyte)
        {
            try
            {
                CysabexStudioTcpServerClientItemClass sstc = sender as CysabexStudioTcpServerClientItemClass;
                if (sstc == null)
                {
                    return;
                }
                object newobj = SelnoRex_Standard_Class.BytesToObject(recvbyte);
                if (!(newobj is SelnoRex_Server_NetDataStruct))
                {
                    return;
                }
                SelnoRex_Server_NetDataStruct sns = (SelnoRex_Server_NetDataStruct)newobj;
                if (sns.DataHead == "SUNA")
                {
                    SubServerSetName(sstc, sns);
                }
                else
                {
                    DoServerData(sns);
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("(背动连接)辅助服务器接收消息出错:" + ex.ToString());
            }
        }

        /// <summary>
        /// 处理主服务器发送过来的东西
        /// </summary>
        /// <param name="sns"></param>
        private void DoServerData(SelnoRex_Server_NetDataStruct sns)
        {
            // Most heads forward sns.Detail unchanged to the desktop user in ToUserId; some also
            // pass it to the mobile service. Only "UMSG" and "PISD" fall back to database storage
            // when desktop delivery fails. "SALL" goes to all connected users, and unknown heads
            // take the plain desktop path.
            switch (sns.DataHead)
            {
                case "UMSG":
                    #region 发送个人消息
                    SendMsgToUser(sns);
                    // The mobile copy is attempted whether or not desktop delivery succeeded.
                    ServerSendCommandToMobile(sns.Detail);
                    break;
                #endregion
                case "UGMS":
                    #region 发送个人消息-消息群
                    SendDataToUser(sns.Detail, sns.ToUserId);
                    ServerSendCommandToMobile(sns.Detail);
                    break;
                #endregion
                case "USOL"://更改用户在线状态
                    #region 更改用户在线状态
                    SendDataToUser(sns.Detail, sns.ToUserId);
                    break;
                #endregion
                case "SALL":
                    //全体群发消息
                    SubServerClientService.SendToAllUser(sns.Detail);
                    break;
                case "PISD"://插件信息
                    #region 插件信息
                    SendPlugMsgToUser(sns);
                    break;
                #endregion
                case "USFL":
                    #region 发送请求好友请求
                    SendDataToUser(sns.Detail, sns.ToUserId);
                    ServerSendCommandToMobile(sns.Detail);
                    break;
                #endregion
                case "UBAM":
                    #region 广播消息
                    SendDataToUser(sns.Detail, sns.ToUserId);
                    ServerSendCommandToMobile(sns.Detail);
                    break;
                #endregion
                case "URDM":
                    #region 时间消息
                    SendDataToUser(sns.Detail, sns.ToUserId);
                    ServerSendCommandToMobile(sns.Detail);
                    break;
                #endregion
                case "UUSF":
                    #region 删除好友申请请求
                    SendDataToUser(sns.Detail, sns.ToUserId);
                    ServerSendCommandToMobile(sns.Detail);
                    break;
                #endregion
                default:
                    #region 默认
                    SendDataToUser(sns.Detail, sns.ToUserId);
                    break; 
                    #endregion
            }
        }

        /// <summary>
        /// 得到客户端操作指令
        /// </summary>
        /// <param name="sns"></param>
        void SubServerClientService_OnReceive(object sender, SelnoRex_Server_NetDataStruct sns)
        {
            // Handles packets from local clients. Only "UMSG" checks the forwarding result,
            // storing the message in the database when no route accepts it; the other heads ignore
            // it.
            try
            {
                switch (sns.DataHead)
                {
                    case "UMSG"://用户向用户发消息
                        #region UMSG消息
                        if (!SendDataToSubServer(sns))
                        {
                            SeldeTra_DataBase_Class.ServerSaveUserMsgToDatabase(sns.Id, sns.ToUserId, sns.FromUserId, sns.Detail);
                        }
                        break;
                    #endregion
                    case "USOL":
                        #region 用户状态改变
                        SendDataToSubServer(sns);
                        break;
                    #endregion
                    default:
                        SendDataToSubServer(sns);
                        break;
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("客户端指令异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 发送消息到辅助服务器
        /// </summary>
        /// <param name="sns"></param>
        private bool SendDataToSubServer(SelnoRex_Server_NetDataStruct sns)
        {
            // Tries three routes in order and stops at the first that reports success. For a
            // packet to "B", it tries the outgoing link to "B", then the incoming connection named
            // "B", then the main server.
            try
            {
                byte[] sendbyte = SelnoRex_Standard_Class.ObjectToBytes(sns);
                bool issend = false;

                #region 主动向服务器发送消息
                SelnoRex_SubServerConnect_Class sscc = GetSubServerConnect(sns.ToServerName);
                if (sscc != null)
                {
                    issend = sscc.SendData(sendbyte);
                }
                // issend carries over between steps, so a missing link leaves it false and the
                // next route is tried.
                if (issend)
                {
                    return true;
                }
                #endregion

                #region 被动连接服务器发送消息
                SelnoRex_SubServer_Item ssi = SubServerList_GetByName(sns.ToServerName);
                if (ssi != null)
                {
                    issend = ssi.SstsItemClass.SendData(sendbyte);
                }
                if (issend)
                {
                    return true;
                }
                #endregion

                #region 向主控服务器发送数据
                // The main server's result is returned as is. The method returns false only when
                // this send fails or an exception occurs.
                issend = SscService.SendData(sendbyte);
                return issend;
                #endregion
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// 发送消息给用户
        /// </summary>
        /// <param name="sns"></param>
        public void SendMsgToUser(SelnoRex_Server_NetDataStruct sns)
        {
            // Stores the message under its own Id only when SendDataToUser reports failure.
            if (SendDataToUser(sns.Detail, sns.ToUserId))
            {
                return;
            }
            SeldeTra_DataBase_Class.ServerSaveUserMsgToDatabase(sns.Id, sns.ToUserId, sns.FromUserId, sns.Detail);
        }

        public void SendPlugMsgToUser(SelnoRex_Server_NetDataStruct sns)
        {
            if (SendDataToUser(sns.Detail, sns.ToUserId))
            {
                return;
            }
            // The stored record gets a fresh 32-character "N"-format GUID. The packet's Id is
            // passed separately to the database call.
            SeldeTra_DataBase_Class.ServerSaveUserPluginMsgToDatabase(Guid.NewGuid().ToString("N"), sns.Id, sns.Detail, sns.ToUserId);
        }

        private bool SendDataToUser(byte[] data, string userId)
        {
            // Its result decides whether SendMsgToUser and SendPlugMsgToUser fall back to database
            // storage.
            return SubServerClientService.SendToUser(data, userId);
        }

        #endregion

        #region 服务器插件
        /// <summary>
        /// 启动服务器插件
        /// </summary>
        private void ServerPlugLoad()
        {
            // Each plugin gets both handlers before StartService, so events raised while it starts
            // are caught. A plugin that throws is skipped, and the loop continues with the rest.
            ServerPluginClass.Load_Server_Plug();
            foreach (SelnoRex_Server_Inteface sti in ServerPluginClass._Server_Inteface_List)
            {
                try
                {
                    sti.OnSend += ssi_OnSend;
                    sti.OnSendData += ssi_OnSendData;
                    sti.StartService();
                }
                catch
                { }
            }
        }

        void ssi_OnSend(object sender, PriteTix.CysabexSendEventArgs e)
        {
            try
            {
                // A null sender, a SendToSevice target, or a sender that is not a plugin interface
                // is dropped. IsMsg then selects the chat-message path or the raw plugin-data
                // path.
                if (sender == null)
                {
                    return;
                }
                if (e.SendToType == PriteTix.CysabexSendtoType.SendToSevice)
                {
                    return;
                }
                SelnoRex_Server_Inteface sti = sender as SelnoRex_Server_Inteface;
                if (sti == null)
                {
                    return;
                }
                if (e.IsMsg)
                {
                    //插件发送的消息
                    PlugInSendMsg(sti, e);
                }
                else
                {
                    //插件间发送数据
                    PlugInSendPugMsg(sti, e);
                }
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("服务器端消息插件发送异常1:" + ex.ToString());
            }
        }
        /// <summary>
        /// 插件内部消息发送
        /// </summary>
        /// <param name="sti"></param>
        /// <param name="e"></param>
        private void PlugInSendMsg(SelnoRex_Server_Inteface sti, PriteTix.CysabexSendEventArgs e)
        {
            // The marker is matched anywhere in ToUserID, not only at the start.
            if (e.ToUserID.IndexOf("ToMsgGroup:") != -1)
            {
                #region 给消息群发送数据
                PlubInSendMsgGroupMsg(sti, e);
                #endregion
                return;
            }


            // Wraps the text in a user message stamped with the local time. The serialized bytes
            // become the Detail of a "UGSM" packet.
            SelnoRex_UserMsg_Sturct sur = new SelnoRex_UserMsg_Sturct();
            sur.Detail = e.Detail.ToString();
            sur.MsgDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            sur.UserNo = e.SenderID;
            string id = Guid.NewGuid().ToString("N");
           
            SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
            sns.Id = id;
            sns.DataHead = "UGSM";
            sns.Detail = SelnoRex_Standard_Class.ObjectToBytes(sur);
            // Semicolon-separated recipients become tab-separated, so "u1;u2" becomes "u1\tu2".
            sns.ToUserNo = e.ToUserID.Replace(";", "\t");
            sns.UserNo = e.SenderID;
            if (sns.Detail == null)
            {
                return;
            }
            // The same packet goes to desktop clients and then to mobile clients. The mobile call
            // gets a null byte array in place of a serialized copy.
            SubServerClientService.UserSendGroupMsg(sns, null);
            _MobileService.SendCommand(sns, (byte[])null);
        }

        private void PlubInSendMsgGroupMsg(SelnoRex_Server_Inteface sti, PriteTix.CysabexSendEventArgs e)
        {
            SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
            // The group id is ToUserID with the marker removed, so "ToMsgGroup:42" becomes "42".
            sns.Id = e.ToUserID.Replace("ToMsgGroup:", "");
            sns.DataHead = "UGMS";
            sns.ToUserNo = "MsgGroup";
            sns.UserNo = e.SenderID;

            SelnoRex_UserMsg_Sturct sur = new SelnoRex_UserMsg_Sturct();
            sur.Detail = e.Detail.ToString();
            sur.ImageList = null;
            sur.ImagePathList = null;
            sur.MsgDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            sur.UserNo = e.SenderID;
            byte[] userbytes = SelnoRex_Standard_Class.ObjectToBytes(sur);
            // Serialized messages larger than 2 MiB (2,097,152 bytes) are dropped without notice.
            if (userbytes.Length > 2 * 1024 * 1024)
            {
                return;
            }


            // The stored message id is 8 hexadecimal characters, taken from positions 16 to 23 of
            // a new "N"-format GUID.
            string id2 = Guid.NewGuid().ToString("N").Substring(16, 8);
            // The body is stored first, and nothing is sent if storing fails. The packet sent to
            // the group has no Detail set; the body reaches the database only through userbytes.
            if (!SeldeTra_DataBase_Class.ClientMsgGroupAddMsgTo(sns.Id, id2, sns.UserNo, userbytes, 0))
            {
                return;
            }


            byte[] sendbyte = SelnoRex_Standard_Class.ObjectToBytes(sns);
            SubServerClientService.MsgGroupMsg(sns, sendbyte);
        }

        /// <summary>
        /// 插件间发送数据
        /// </summary>
        /// <param name="sti"></param>
        /// <param name="e"></param>
        private void PlugInSendPugMsg(SelnoRex_Server_Inteface sti, PriteTix.CysabexSendEventArgs e)
        {
            // Builds a "PISD" packet whose Id is the plugin's _ID and whose OtherData carries the
            // send type as an int.
            SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
            sns.Id = sti._ID;
            sns.DataHead = "PISD";
            sns.Detail = e.SendBytes;
            sns.UserNo = e.SenderID;
            sns.OtherData = (int)e.SendToType;
            switch (e.SendToType)
            {
                case PriteTix.CysabexSendtoType.SendToUser:
                    // Recipients separated by semicolons are converted to tab separators, as in
                    // PlugInSendMsg.
                    sns.ToUserNo = e.ToUserID.Replace(";", "\t");
                    SubServerClientService.PlugInMsgToUser(sns, SelnoRex_Standard_Class.ObjectToBytes(sns));
                    break;
                case PriteTix.CysabexSendtoType.SendToAll:
                    sns.ToUserNo = "ALLUser";
                    SubServerClientService.PlugInMsgToAllUser(sns, SelnoRex_Standard_Class.ObjectToBytes(sns));
                    break;
                // Nothing is sent for SendToSevice. ssi_OnSend already filters that case out
                // before calling here.
                case PriteTix.CysabexSendtoType.SendToSevice:
                    break;
                default:
                    break;
            }
        }

        void ssi_OnSendData(object sender, PriteTix.CysabexSendDataEventArgs e)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
                if (e.SendToType == PriteTix.CysabexSendtoType.SendToSevice)
                {
                    return;
                }
                SelnoRex_Server_Inteface sti = sender as SelnoRex_Server_Inteface;
                if (sti == null)
                {
                    return;
                }
                // Unlike ssi_OnSend, this handler also requires SendBytes to be non-null.
                if (e.SendBytes == null)
                {
                    return;
                }
                #region 发送数据

                SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
                sns.Id = sti._ID;
                sns.DataHead = "PISD";
                sns.Detail = e.SendBytes;
                sns.OtherData = (int)e.SendToType;
                switch (e.SendToType)
                {
                    case PriteTix.CysabexSendtoType.SendToUser:
                        // ToUserID is used without the semicolon-to-tab conversion applied in
                        // PlugInSendPugMsg.
                        sns.ToUserNo = e.ToUserID;
                        SubServerClientService.PlugInMsgToUser(sns, SelnoRex_Standard_Class.ObjectToBytes(sns));
                        break;
                    case PriteTix.CysabexSendtoType.SendToAll:
                        sns.UserNo = "ALLUser";
                        SubServerClientService.PlugInMsgToAllUser(sns, SelnoRex_Standard_Class.ObjectToBytes(sns));
                        break;
                    case PriteTix.CysabexSendtoType.SendToSevice:
                        break;
                    default:
                        break;
                }
                #endregion
            }
            catch (Exception ex)
            {
                IxvaVio.IxvaVio.Write_LogFile("服务器端消息插件发送异常2:" + ex.ToString());
            }
        }

        #endregion

        #region 系统消息
        private void SystemMsgLoad()
        {
            // The loop never exits. The first pass runs five minutes after startup and repeats
            // every five minutes.
            while (true)
            {
                Thread.Sleep(5 * 60 * 1000);
                try
                {
                    // Re-reads the registration settings and the license each pass. Only _WatchMsg
                    // is recomputed, and it is true only when a license is present and IsWatchMsg
                    // returns true.
                    bool b = SelnoRex_ServerRemotingDataClass.GetClientIsCreateUser();
                    IxvaVio.IxvaVio.SaveConfig("ClientRegisterUser", b.ToString());
                    bool ca = SelnoRex_ServerRemotingDataClass.GetClientRegisterIsAccess();
                    IxvaVio.IxvaVio.SaveConfig("ClientRegisterUserIsAccess", ca.ToString());
                    byte[] license_bytes = SelnoRex_ServerRemotingDataClass.GetLicense();
                    if (license_bytes != null)
                    {
                        File.WriteAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "License.ini"), license_bytes);
                    }
                    else
                    {
                        File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "License.ini"));
                    }
                    _WatchMsg = license_bytes != null && SelnoRex_ServerRemotingDataClass.IsWatchMsg();
                    File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other1.ini"));
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other1.ini"), CysabexJM.JMout(_WatchMsg.ToString(), ServerName), Encoding.UTF8);
                }
                catch
                { }
                #region 加载系统消息
                try
                {
                    // A null table skips straight to the next five-minute wait.
                    DataTable dt = SeldeTra_DataBase_Class.ServerGetSystemMsg(ServerName);
                    if (dt == null)
                    {
                        continue;
                    }
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
                        sns.Id = Guid.NewGuid().ToString("N");
                        sns.DataHead = "SMSG";
                        sns.Detail = Encoding.UTF8.GetBytes(dt.Rows[i]["MsgDetail"].ToString());
                        // The row's time is parsed and reformatted to "yyyy-MM-dd HH:mm:ss" into
                        // UserNo, and the title goes into OtherData. A value that fails to parse
                        // throws, and the catch below drops the rest of this pass.
                        sns.UserNo = DateTime.Parse(dt.Rows[i]["MsgDateTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
                        sns.OtherData = dt.Rows[i]["MsgTitle"].ToString();
                        sns.ToUserNo = "ALLUser";

                        // Each row gets its own background thread. The lock in SendSystemMsg makes
                        // them broadcast one at a time.
                        Thread th = new Thread(new ParameterizedThreadStart(SendSystemMsg));
                        th.IsBackground = true;
                        th.Start(sns);
                    }
                    dt.Dispose();
                }
                catch
                {
                } 
                #endregion
            }
        }

        private void SendSystemMsg(object obj)
        {
            try
            {
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;
                // Sleeps one second while holding the lock, so broadcasts are at least a second
                // apart. Three rows take about three seconds. The order between waiting threads is
                // not fixed.
                lock (sendsysmsgobj)
                {
                    Thread.Sleep(1000);
                    byte[] sendbyte = SelnoRex_Standard_Class.ObjectToBytes(sns);
                    SubServerClientService.SendToAllUser(sendbyte);
                }
            }
            catch
            { }
        } 
        #endregion

        #region 服务器端发送消息回手机
        private void ServerSendCommandToMobile(byte[] bytes)
        {
            try
            {
                // sns.Detail is expected to hold a serialized SelnoRex_Msg_Sturct. Any other
                // content is ignored, and the original bytes are passed along with the parsed
                // object.
                object newobj = SelnoRex_Standard_Class.BytesToObject(bytes);
                if (!(newobj is SelnoRex_Msg_Sturct))
                {
                    return;
                }
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)newobj;
                _MobileService.SendCommand(sns, bytes);
            }
            catch
            { }
        }
        #endregion

        #region 手机指令处理
        private void _MobileService_OnUserOnline(string userNo, string userOnline)
        {
            try
            {
                // A user who also has a desktop connection is never recorded with status "0" from
                // mobile. That status becomes 3 and is stored and propagated as "3"; other values
                // are parsed as integers.
                UserClientClass ucc = SubServerClientService.UserClientList_Get(userNo);
                if (ucc != null)
                {
                    if (userOnline == "0")
                    {
                        ucc.UserOnline = 3;
                        userOnline = "3";
                    }
                    else
                    {
                        // A non-numeric status throws here, and the catch skips both the database
                        // update and UserOnlineModifyPro.
                        ucc.UserOnline = int.Parse(userOnline);
                    }


                    SeldeTra_DataBase_Class.ClientSetUserOnlinePro(userNo, userOnline);
                }
                else
                {
                    // With no desktop connection, status "0" marks the user offline in the
                    // database and is then propagated unchanged. Other statuses are only
                    // propagated.
                    if (userOnline == "0")
                    {
                        #region 发退出指令
                        SeldeTra_DataBase_Class.ServerUserOutlinePro(userNo);
                        #endregion
                    }
                }
                SubServerClientService.UserOnlineModifyPro(userNo, userOnline);
            }
            catch
            { }
        }

        private void _MobileService_OnUserSendMsg(SelnoRex_Msg_Sturct sns)
        {
            try
            {
                #region 转发存储消息UGSM
                // Mobile messages are serialized once and passed to the client service together
                // with the object.
                byte[] sendbyte = SelnoRex_Standard_Class.ObjectToBytes(sns);
                SubServerClientService.UserSendDataTo(sns, sendbyte);
                #endregion
            }
            catch
            { }
        }

        private void _MobileService_OnUserSendMsgGroupMsg(SelnoRex_Msg_Sturct sns)
        {
            try
            {
                #region 转发消息UGMS
                byte[] usersendbyte = SelnoRex_Standard_Class.ObjectToBytes(sns);
                switch (sns.DataHead)
                {
                    case "UGMS":
                        #region 处理消息
                        SubServerClientService.MsgGroupMsg(sns, usersendbyte);
                        break;
                    #endregion
                    case "UGOT":
                        #region 退出消息群
                        SubServerClientService.MsgGroupUserQuit(sns, usersendbyte);
                        break;
                    #endregion
                    // Deleting a group passes only the packet, with no serialized bytes. Unknown
                    // heads are handled like "UGMS".
                    case "UGDL":
                        #region 删除消息群
                        SubServerClientService.MsgGroupDelete(sns);
                        break;
                    #endregion
                    default:
                        SubServerClientService.MsgGroupMsg(sns, usersendbyte);
                        break;
                }
                #endregion
            }
            catch
            { }
        } 
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the name the service control manager uses for this service. It must match the
        /// installed service name.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "SelnoRex-Sub-Service";
        }
    }
}
