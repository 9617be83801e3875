/*
 * Runs the client-facing side of one chat sub-server. It accepts TCP connections, turns each
 * received byte array into a message and dispatches it by its four-letter DataHead. It delivers to
 * users connected here, hands traffic for users on other sub-servers to whoever subscribes to
 * OnReceive, and stores some messages for offline users in the database. Login (USNA) binds a
 * connection to a UserClientClass entry in the static UserClientList. Only a bound connection
 * whose user matches the sender may send most other message types. Presence changes are broadcast
 * to friends over TCP, UDP and the mobile service, with the mobile session's state taking
 * precedence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Security;
using System.IO;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using SelnoRex_Mobile_Service;
using DorriLix;
using CysabexStudioClass.Net.Tcp.Server;
using CysabexStudioClass.Net.Tcp.Client;
using IxvaVio;
using PriteTix;
namespace SeldeTra
{
    /// <summary>
    /// 客户端服务类
    /// </summary>
    public class SubServer_Client_Service
    {
        /// <summary>
        /// 在线用户列表
        /// </summary>
        public static List<UserClientClass> UserClientList = new List<UserClientClass>();
        /// <summary>
        /// Assigned from outside this class and may stay null; some paths check it before use, but
        /// the notification handlers call it directly.
        /// </summary>
        public SubServer_Client_UDP_Service SubUDPService;
        /// <summary>
        /// TCP server that raises the connection, error and receive events this class handles; each
        /// connection is a CysabexStudioTcpServerClientItemClass whose Obj_Sub holds the bound
        /// UserClientClass after login.
        /// </summary>
        public CysabexStudioTcpServerClass Sstc;
        /// <summary>
        /// Name stamped as ServerName on every relayed server message and compared with a row's
        /// SubServerName to decide whether a group member is local.
        /// </summary>
        private string _SubServerName;
        /// <summary>
        /// Stop aborts this thread if it is set; ClearNoneConnectClient contains the loop such a
        /// thread would run.
        /// </summary>
        private Thread _ScanNoneConnectThread;
        /// <summary>
        /// MAC values from MAC_Constraint/Allow.txt; when non-empty, only listed values may log in.
        /// </summary>
        private List<string> _Allowlist = new List<string>();
        /// <summary>
        /// MAC values from MAC_Constraint/ban.txt; when non-empty, listed values are refused even
        /// if also allowed.
        /// </summary>
        private List<string> _Banlist = new List<string>();

        /// <summary>
        /// Lock object that serializes appends to the daily login log file.
        /// </summary>
        private object writeLoginLog_ob = new object();


        public delegate void OnConnectCloseEventArgsHandler(object sender, EventArgs e);
        public delegate void OnConnectedEventArgsHandler(object sender, bool connected);
        public delegate void OnNetErrorEventArgsHandler(object sender, Exception errorinfo);
        /// <summary>
        /// Carries a SelnoRex_Server_NetDataStruct built by UserSendToOtherServer, which is how
        /// traffic for other sub-servers leaves this class.
        /// </summary>
        public delegate void OnReceiveEventArgsHandler(object sender, SelnoRex_Server_NetDataStruct server_sns);

        #region 客户端服务初始化

        /// <summary>
        /// Builds the service and wires events, but does not start listening; call Start
        /// afterwards.
        /// </summary>
        public SubServer_Client_Service(string SubServerName)
        {
            this._SubServerName = SubServerName;

            // Each public event gets an empty handler here, so the forwarding methods can raise
            // OnConnectClose, OnConnected, OnNetError and OnReceive without a null check.
            OnConnectClose += new OnConnectCloseEventArgsHandler(SubServer_Client_Service_OnConnectClose);
            OnConnected += new OnConnectedEventArgsHandler(SubServer_Client_Service_OnConnected);
            OnNetError += new OnNetErrorEventArgsHandler(SubServer_Client_Service_OnNetError);
            OnReceive += new OnReceiveEventArgsHandler(SubServer_Client_Service_OnReceive);

            // The TCP server's four events are routed to the private Sstc_* handlers, which
            // forward them or feed Receive_Fun.
            Sstc = new CysabexStudioTcpServerClass(9660);
            Sstc.OnConnectClose += new CysabexStudioTcpServerClass.OnConnectCloseEventArgsHandler(Sstc_OnConnectClose);
            Sstc.OnConnected += new CysabexStudioTcpServerClass.OnConnectedEventArgsHandler(Sstc_OnConnected);
            Sstc.OnNetError += new CysabexStudioTcpServerClass.OnNetErrorEventArgsHandler(Sstc_OnNetError);
            Sstc.OnReceive += new CysabexStudioTcpServerClass.OnReceiveEventArgsHandler(Sstc_OnReceive);

            //读取MAC白名单
            _Allowlist = GetMacAllowList();
            _Banlist = GetMacBanList();
        }
        /// <summary>
        /// Returns false if no TCP server exists; otherwise returns the server's own start result.
        /// </summary>
        public bool Start()
        {
            if (Sstc == null)
                return false;
            return Sstc.StartService();
        }
        public void Stop()
        {
            if (Sstc == null)
                return;
            // The scanner thread is aborted before the service closes; any error from Abort is
            // ignored so the close still happens.
            try
            {
                if (_ScanNoneConnectThread != null)
                    _ScanNoneConnectThread.Abort();
            }
            catch { }
            Sstc.CloseService();
        }
        #endregion

        #region 客户端服务定义
        /// <summary>
        /// 接收到数据
        /// </summary>
        public event OnReceiveEventArgsHandler OnReceive;
        /// <summary>
        /// 连接到服务端
        /// </summary>
        public event OnConnectedEventArgsHandler OnConnected;
        /// <summary>
        /// 发送网络错误
        /// </summary>
        public event OnNetErrorEventArgsHandler OnNetError;
        /// <summary>
        /// 断开服务器
        /// </summary>
        public event OnConnectCloseEventArgsHandler OnConnectClose;

        /// <summary>
        /// The four handlers below are the default subscribers attached in the constructor and do
        /// nothing; they only keep the events non-empty.
        /// </summary>
        private void SubServer_Client_Service_OnConnectClose(object sender, EventArgs e)
        {

        }

        private void SubServer_Client_Service_OnConnected(object sender, bool connected)
        {

        }

        private void SubServer_Client_Service_OnNetError(object sender, Exception ex)
        {

        }


        private void SubServer_Client_Service_OnReceive(object sender, DorriLix.SelnoRex_Server_NetDataStruct sns)
        {

        }

        #endregion

        #region 内部网络连接事件
        private void Sstc_OnConnected(object sender, bool connected)
        {
            OnConnected(sender, connected);
        }
        /// <summary>
        /// Prefixes the entry with a timestamp and appends it to
        /// SystemLog/login_&lt;yyyy-MM-dd&gt;.txt under the application folder, one file per day in
        /// UTF-8. Any I/O error is swallowed, so logging never interrupts a login; for example, a
        /// missing SystemLog folder makes AppendAllText throw and the entry is dropped.
        /// </summary>
        private void writeLoginLog(string txt)
        {
            try
            {
                lock (writeLoginLog_ob)
                {
                    txt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + txt + "\r\n";
                    System.IO.File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemLog", "login_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt"), txt, System.Text.Encoding.UTF8);
                }
            }
            catch { }
        }

        /// <summary>
        /// Forwards the close first, then updates the user bound to this connection. A user who
        /// asked to quit is cleaned up at once; otherwise the entry stays in the list and
        /// TestConnect is called on it. If no entry matches the connection, the null access ends in
        /// the empty catch and nothing else happens.
        /// </summary>
        private void Sstc_OnConnectClose(object sender, EventArgs e)
        {
            OnConnectClose(sender, e);
            try
            {
                CysabexStudioTcpServerClientItemClass sstt = sender as CysabexStudioTcpServerClientItemClass;
                if (sstt == null)
                    return;

                UserClientClass ucc = UserClientList_Get(sstt);
                ucc.IsConnected = false;
                if (ucc.IsQuit)
                {
                    ucc_OnClose(ucc);
                }
                else
                {
                    ucc.TestConnect();
                }
            }
            catch { }
        }

        private void Sstc_OnNetError(object sender, Exception errorinfo)
        {
            OnNetError(sender, errorinfo);
        }

        /// <summary>
        /// Every received byte array goes through Receive_Fun on the TCP server's receive callback.
        /// </summary>
        private void Sstc_OnReceive(object sender, byte[] recvbyte)
        {
            Receive_Fun(sender, recvbyte);
        }

        #endregion

        #region 数据包处理

        /// <summary>
        /// 接收到数据处理事件
        /// </summary>
        /// <param name="sender">数据来源对象</param>
        /// <param name="recvbyte">数据结构</param>
        private void Receive_Fun(object sender, byte[] recvbyte)
        {
            // Data from anything other than a client connection item is ignored.
            CysabexStudioTcpServerClientItemClass SstcItem = sender as CysabexStudioTcpServerClientItemClass;
            if (SstcItem == null)
                return;
            try
            {
                // Payloads that do not deserialize to SelnoRex_Msg_Sturct are silently dropped.
                object tmp = SelnoRex_Standard_Class.BytesToObject(recvbyte);
                if (!(tmp is SelnoRex_Msg_Sturct))
                    return;
                SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)tmp;

                // Only login (USNA), heartbeat reply (UTCT), quit (USQT) and online refresh (USOL)
                // may arrive on an unbound connection. Every other head needs a bound user whose
                // UserNo equals the message's UserNo, ignoring case; this stops a connection from
                // sending as a different user.
                if (sns.DataHead != "USNA" && sns.DataHead != "UTCT" && sns.DataHead != "USQT" && sns.DataHead != "USOL")
                {
                    UserClientClass boundUser = SstcItem.Obj_Sub as UserClientClass;
                    if (boundUser == null || !string.Equals(boundUser.UserNo, sns.UserNo, StringComparison.OrdinalIgnoreCase))
                        return;
                }

                // Messages a user addresses to themselves skip the dispatch but still reach the
                // mobile forward below.
                if (sns.UserNo != sns.ToUserNo)
                {
                    switch (sns.DataHead)
                    {
                        case "UTCT": break;
                        case "USNA": UserSetName(SstcItem, sns); break;
                        case "UMSG":
                            UserSendDataTo(sns, recvbyte);
                            break;
                        case "UGSM":
                            UserSendGroupMsg(sns, recvbyte);
                            break;
                        case "USGF": UserSendGroupFile(sns); break;
                        case "USQT": UserClientQuit(SstcItem); break;
                        // The heartbeat reply goes out first, and after a short pause the presence
                        // state is refreshed; an unbound connection gets the reply but
                        // UserSetOnline returns without changing anything.
                        case "USOL":
                            UserTestConnect(SstcItem, sns);
                            System.Threading.Thread.Sleep(5);
                            UserSetOnline(SstcItem, sns);
                            break;
                        case "UGMS":
                            MsgGroupMsg(sns, recvbyte);
                            break;
                        case "UGDL":
                            MsgGroupDelete(sns);
                            break;
                        case "UGOT":
                            MsgGroupUserQuit(sns, recvbyte);
                            break;
                        case "UGAD":
                            MsgGroupAddUser(sns, recvbyte);
                            break;
                        case "UGAQ":
                            MsgGroupAddUserRequest(sns, recvbyte);
                            break;
                        // A group admin's reply to a member request is delivered like a direct
                        // message to ToUserNo.
                        case "UGAA"://群管理对成员进行操作的意见回复
                            //群管理对成员驳回
                            //群管理对成员允许
                            UserSendDataTo(sns, recvbyte);
                            break;
                        case "PISD":
                            PlugInMsgDoFun(sns, recvbyte);
                            break;
                        case "NOTI":
                            UserNotify_Fun(sns, recvbyte);
                            break;
                        // Any head not listed is routed as a point-to-point message to ToUserNo.
                        default: UserSendDataTo(sns, recvbyte); break;
                    }
                }

                //发给手机端
                SeldeTra._MobileService.SendCommand(sns, recvbyte);
            }
            catch (Exception e)
            {
                IxvaVio.IxvaVio.Write_LogFile("接收客户端消息异常:" + e.ToString());
            }
        }
        #endregion

        #region 用户数据处理

        #region 用户连接数目

        /// <summary>
        /// Login handler. It checks the MAC in OtherData against the allow and ban lists, resolves
        /// any existing session for the same UserNo, binds the connection, sends the USNA
        /// acknowledgement and then broadcasts presence. ToUserNo carries the value stored as
        /// UserMac, and Detail carries the initial online state as UTF-8 digits.
        /// </summary>
        private void UserSetName(CysabexStudioTcpServerClientItemClass sstt, SelnoRex_Msg_Sturct sns)
        {
            try
            {
                bool IsAllow = true;
                string mac = "";
                if (sns.OtherData != null)
                    mac = sns.OtherData.ToString();
                // Example: allow list {A}, ban list {B}. MAC A passes, B is banned, and C fails
                // the allow check. With both files absent, every MAC, including the empty string
                // used when OtherData is null, is allowed.
                if (_Allowlist.Count > 0)
                {
                    if (!_Allowlist.Contains(mac))
                        IsAllow = false;
                }
                if (_Banlist.Count > 0)
                {
                    if (_Banlist.Contains(mac))
                        IsAllow = false;
                }
                if (!IsAllow)
                {
                    sstt.Close();
                    return;
                }

                UserClientClass ucc = UserClientList_Get(sns.UserNo);
                // Same UserNo with a different UserMac: the old session gets URTL carrying the new
                // connection's remote endpoint. After a one-second wait so it can arrive, the old
                // session is removed and its connection closed. Its OnClose handler is detached
                // first, so this removal does not run the offline cleanup or broadcast an offline
                // state.
                if (ucc != null && ucc.UserMac != sns.ToUserNo)
                {
                    byte[] rejiectData = SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_Msg_Sturct
                    {
                        DataHead = "URTL",
                        ToUserNo = ucc.UserNo,
                        Id = sstt.PSocket.RemoteEndPoint.ToString()
                    });
                    ucc.SendData(rejiectData);
                    System.Threading.Thread.Sleep(1000);
                    lock (UserClientList)
                    {
                        UserClientList.Remove(ucc);
                        ucc.IsQuit = true;
                        ucc.IsConnected = false;
                        ucc.OnClose -= new UserClientClass.OnCloseEventArgsHandler(ucc_OnClose);
                        ucc.SClient.Close();
                    }
                    ucc = null;
                }
                // Same UserNo and same UserMac keeps the existing entry, so only the connection is
                // swapped below.
                if (ucc == null)
                {
                    ucc = new UserClientClass();
                    ucc.UserNo = sns.UserNo;
                    ucc.UserMac = sns.ToUserNo;
                    ucc.SClient = sstt;
                    try
                    {
                        //2016年4月3日更新
                        //解决断线后，重连，网页端用户状态变为离线，手机端不变的问题
                        string tmp = Encoding.UTF8.GetString(sns.Detail);
                        // If Detail is missing or not an integer, the parse fails silently and
                        // UserOnline keeps its default.
                        ucc.UserOnline = int.Parse(tmp);
                    }
                    catch { }
                    ucc.OnClose += new UserClientClass.OnCloseEventArgsHandler(ucc_OnClose);
                    lock (UserClientList)
                    {
                        UserClientList.Add(ucc);
                    }
                }
                ucc.IsConnected = true;
                ucc.Initialize();
                // Swaps in the new connection and binds it through Obj_Sub; from here on
                // Receive_Fun accepts normal traffic from it. A previous connection of a reused
                // entry is closed. For a new entry, SClient was already set to sstt, so nothing is
                // closed.
                CysabexStudioTcpServerClientItemClass oldClient = ucc.SClient;
                ucc.SClient = sstt;
                sstt.Obj_Sub = ucc;
                if (oldClient != null && oldClient != sstt)
                {
                    try
                    {
                        oldClient.Close();
                    }
                    catch { }
                }

                //2015年11月14日更新，解决登录时状态为离线问题
                //以手机端状态为最优先，只要是离线以外的状态，一律改为手机端的状态
                //2016年4月3日更新，测试是否会提高离散率
                try
                {
                    // If the user also has a mobile session, its state overrides the value the
                    // desktop client reported.
                    SelnoRex_Mobile_UserClass muc = SeldeTra._MobileService.GetUserMobileClass(ucc.UserNo);
                    if (muc != null)
                    {
                        ucc.UserOnline = int.Parse(muc._UserOnline);
                    }
                }
                catch { }
                System.Threading.Thread.Sleep(100);
                byte[] rep = SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_Msg_Sturct
                {
                    DataHead = "USNA",
                    ToUserNo = sns.UserNo
                });
                // The acknowledgement is tried up to three times, waiting one second after each
                // failed send, so a failing client holds this thread for about three seconds.
                bool ok = false;
                //2016年4月3日更新，登录成功之前启用3次发送
                for (int i = 0; i < 3; i++)
                {
                    ok = ucc.SendData(rep);
                    if (ok)
                        break;
                    System.Threading.Thread.Sleep(1000);
                }
                // Only after a successful acknowledgement is presence broadcast, the login logged
                // with UserNo, MAC and remote endpoint, and plugins told the user is online.
                if (ok)
                {
                    System.Threading.Thread.Sleep(1000);
                    UserOnlineModify(ucc);
                    writeLoginLog(ucc.UserNo + "\t" + mac + "\t" + sstt.PSocket.RemoteEndPoint);
                    #region 插件接口
                    try
                    {
                        ServerPluginClass._Server_Inteface_UserOnline(ucc.UserNo, ucc.UserOnline.ToString(), ucc.SClient.ID);
                    }
                    catch { }
                    #endregion
                }
                else
                {
                    // All three sends failed, so the new entry is removed and its connection
                    // closed, with OnClose detached so no offline broadcast happens.
                    lock (UserClientList)
                    {
                        UserClientList.Remove(ucc);
                        ucc.IsQuit = true;
                        ucc.IsConnected = false;
                        ucc.OnClose -= new UserClientClass.OnCloseEventArgsHandler(ucc_OnClose);
                        ucc.SClient.Close();
                    }
                }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户身份验证失败:" + es.ToString());
            }
        }
        /// <summary>
        /// 查询用户是否存在
        /// </summary>
        public UserClientClass UserClientList_Get(string userno)
        {
            lock (UserClientList)
            {
                return UserClientList.Find(
                    delegate(UserClientClass ucc)
                    {
                        try
                        {
                            return ucc.UserNo.ToLower() == userno.ToLower();
                        }
                        catch { }
                        return false;
                    }
                    );
            }
        }
        /// <summary>
        /// 查询用户是否存在
        /// </summary>
        public UserClientClass UserClientList_Get(CysabexStudioTcpServerClientItemClass sstt)
        {
            lock (UserClientList)
            {
                return UserClientList.Find(
                        delegate(UserClientClass ucc)
                        {
                            try
                            {
                                return ucc.SClient.ID == sstt.ID;
                            }
                            catch { }
                            return false;
                        }
                        );
            }
        }
        /// <summary>
        /// Endless loop that wakes every five minutes and closes connections that never logged in
        /// (Obj_Sub still null) and have been open at least 60 seconds. Candidates are collected
        /// under the ClientList lock and closed only after it is released. Any exception, including
        /// the abort from Stop, ends the loop.
        /// </summary>
        private void ClearNoneConnectClient()
        {
            try
            {
                while (true)
                {
                    //5分钟
                    System.Threading.Thread.Sleep(300000);
                    Queue<CysabexStudioTcpServerClientItemClass> dels = new Queue<CysabexStudioTcpServerClientItemClass>();
                    lock (Sstc.ClientList)
                    {
                        foreach (CysabexStudioTcpServerClientItemClass sstci in Sstc.ClientList)
                        {
                            if (sstci.Obj_Sub == null)
                            {
                                if ((DateTime.Now - sstci.ConnectDateTime).TotalSeconds >= 60)
                                {
                                    dels.Enqueue(sstci);
                                }
                            }
                        }
                    }
                    while (dels.Count > 0)
                    {
                        CysabexStudioTcpServerClientItemClass sstci = dels.Dequeue();
                        sstci.Close();
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// 客户端主动退出
        /// </summary>
        public void UserClientQuit(CysabexStudioTcpServerClientItemClass sstt)
        {
            if (sstt == null)
                return;
            try
            {
                UserClientClass ucc = sstt.Obj_Sub as UserClientClass;
                if (ucc == null)
                    return;
                ucc.IsQuit = true;
                ucc.IsConnected = false;
                ucc.OnClose -= new UserClientClass.OnCloseEventArgsHandler(ucc_OnClose);
                ucc_OnClose(ucc);
            }
            catch { }
        }
        /// <summary>
        /// Offline cleanup: sets the state to 0, removes the entry, marks the user offline in the
        /// database and tells the UDP service. The offline state is broadcast and plugins are told
        /// only when the user has no mobile session; otherwise the mobile session still represents
        /// the user to friends.
        /// </summary>
        public void ucc_OnClose(UserClientClass sender)
        {
            try
            {
                //2015年10月7日增加
                //解决登录状态问题
                sender.UserOnline = 0;
                #region 清理用户
                lock (UserClientList)
                {
                    UserClientList.Remove(sender);
                }
                SeldeTra_DataBase_Class.ServerUserOutline(sender.UserNo);
                try
                {
                    SelnoRex_Mobile_UserClass mc = SeldeTra._MobileService.GetUserMobileClass(sender.UserNo);
                    if (mc == null)
                    {
                        UserOnlineModify(sender);
                        #region 插件接口
                        try
                        {
                            ServerPluginClass._Server_Inteface_UserOffline(sender.UserNo);
                        }
                        catch { }
                        #endregion
                    }
                }
                catch { }
                if (SubUDPService != null)
                {
                    SubUDPService.UserOffline(sender.UserNo);
                }
                #endregion
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("客户端下线异常:" + es.ToString());
            }
        }
        /// <summary>
        /// 用户在线状态刷新
        /// </summary>
        private void UserSetOnline(CysabexStudioTcpServerClientItemClass sstt, SelnoRex_Msg_Sturct sns)
        {
            UserClientClass ucc = sstt.Obj_Sub as UserClientClass;
            if (ucc == null)
                return;
            try
            {
                SelnoRex_Mobile_UserClass muc = SeldeTra._MobileService.GetUserMobileClass(ucc.UserNo);
                if (muc != null)
                {
                    ucc.UserOnline = int.Parse(muc._UserOnline);
                    UserOnlineModify(ucc);
                    return;
                }
            }
            catch { }
            try
            {
                ucc.LastLinkTime = DateTime.Now;
                string inString = Encoding.UTF8.GetString(sns.Detail);
                // The counter makes an unchanged state rebroadcast every third heartbeat. For
                // example, state 1 reported three times gives counts 1, 2 and 3; the third exceeds
                // 2, so the state is broadcast and the counter reset. A changed state broadcasts
                // at once.
                ucc.UserOnlineStateRefrashNum++;
                //此处为解决登录状态问题增加的，出现在重连时
                if (ucc.UserOnline.ToString() != inString
                    || ucc.UserOnlineStateRefrashNum > 2)
                {
                    ucc.UserOnlineStateRefrashNum = 0;
                    ucc.UserOnline = int.Parse(inString);
                    UserOnlineModify(ucc);
                }
                // The database write is queued on the thread pool for every heartbeat that reaches
                // here, whether or not the state was broadcast.
                ThreadPool.QueueUserWorkItem(UserOnlineModify_SetDatabase, ucc);
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户在线状态异常:" + es.ToString());
            }
        }
        /// <summary>
        /// 用户状态修改
        /// </summary>
        private void UserOnlineModify(UserClientClass ucc)
        {
            try
            {
                System.Data.DataTable dt = IxvaVio.SeldeTra_DataBase_Class.ServerUserFriendGetList(ucc.UserNo);
                if (dt == null)
                    return;
                SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
                sns.DataHead = "USOL";
                sns.UserNo = ucc.UserNo;
                sns.ToUserNo = "ALLUser";
                sns.Detail = Encoding.UTF8.GetBytes(ucc.UserOnline.ToString());
                SeldeTra._MobileService.UserOnlineCommandToAll(sns);
                byte[] buff = SelnoRex_Standard_Class.ObjectToBytes(sns);
                List<string> userlist = new List<string>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    userlist.Add(dt.Rows[i]["UserNo"].ToString());
                    if (dt.Rows[i]["SubServerName"].ToString() == IxvaVio.SeldeTra_DataBase_Class.SubServerName)
                    {
                        SendToUser(buff, dt.Rows[i]["UserNo"].ToString());
                    }
                    else
                    {
                        UserSendToOtherServer(dt.Rows[i]["SubServerName"].ToString(), sns.DataHead, buff, dt.Rows[i]["UserNo"].ToString(), ucc.UserNo, "");
                    }
                }

                dt.Dispose();
                try
                {
                    if (SubUDPService != null)
                        SubUDPService.SendDataToAll(buff, userlist);
                }
                catch { }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户在线状态变化异常:" + es.ToString());
            }
        }
        /// <summary>
        /// Same broadcast as UserOnlineModify, but the user number and state come in as strings, so
        /// no UserClientClass entry is needed.
        /// </summary>
        public void UserOnlineModifyPro(string userno, string useronline)
        {
            try
            {
                System.Data.DataTable dt = IxvaVio.SeldeTra_DataBase_Class.ServerUserFriendGetList(userno);
                if (dt == null)
                    return;
                SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
                sns.DataHead = "USOL";
                sns.UserNo = userno;
                sns.ToUserNo = "ALLUser";
                sns.Detail = Encoding.UTF8.GetBytes(useronline);
                SeldeTra._MobileService.UserOnlineCommandToAll(sns);
                byte[] buff = SelnoRex_Standard_Class.ObjectToBytes(sns);
                List<string> userlist = new List<string>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    userlist.Add(dt.Rows[i]["UserNo"].ToString());
                    if (dt.Rows[i]["SubServerName"].ToString() == IxvaVio.SeldeTra_DataBase_Class.SubServerName)
                    {
                        SendToUser(buff, dt.Rows[i]["UserNo"].ToString());
                    }
                    else
                    {
                        UserSendToOtherServer(dt.Rows[i]["SubServerName"].ToString(), sns.DataHead, buff, dt.Rows[i]["UserNo"].ToString(), userno, "");
                    }
                }

                dt.Dispose();
                try
                {
                    if (SubUDPService != null)
                        SubUDPService.SendDataToAll(buff, userlist);
                }
                catch { }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户在线状态变化异常(手机调用):" + es.ToString());
            }
        }
        /// <summary>
        /// 用户状态修改
        /// </summary>
        private void UserOnlineModify_SetDatabase(object obj)
        {
            try
            {
                UserClientClass ucc = obj as UserClientClass;
                if (ucc == null)
                    return;
                IxvaVio.SeldeTra_DataBase_Class.ServerSetUserOnline(ucc.UserNo, ucc.UserOnline.ToString(), ucc.SClient.ID);
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("更新数据库在线状态异常:" + es.ToString());
            }
        }

        /// <summary>
        /// 连接心跳
        /// </summary>
        private void UserTestConnect(CysabexStudioTcpServerClientItemClass sstt, SelnoRex_Msg_Sturct sns)
        {
            try
            {
                byte[] buff = SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_Msg_Sturct
                {
                    DataHead = "UTCT",
                    ToUserNo = sns.UserNo,
                    UserNo = sns.UserNo
                });
                sstt.SendData(buff);
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户连接心跳:" + es.ToString());
            }
        }

        private bool GetUserIsOnline(string userNo)
        {
            return IxvaVio.SeldeTra_DataBase_Class.ServerGetUserIsOnline(userNo);
        }
        #endregion

        #region 消息处理
        /// <summary>
        /// Point-to-point routing. When message watching is on, UMSG is recorded first. A local
        /// send is tried next, and on success nothing else happens. Otherwise the recipient's
        /// sub-server is looked up: with none, the message goes to offline storage; with one, it is
        /// relayed. A local user whose send fails is therefore treated like a remote one.
        /// </summary>
        public void UserSendDataTo(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            try
            {
                if (SeldeTra._WatchMsg)
                    if (sns.DataHead == "UMSG")
                    {
                        RecordMsgClass.AddTo(sns, recvbyte);
                    }
                if (SendToUser(recvbyte, sns.ToUserNo))
                    return;
                string toServerName = IxvaVio.SeldeTra_DataBase_Class.ServerGetUserSubServerName(sns.ToUserNo);
                if (toServerName == null || toServerName == "")
                {
                    UserOfflineDataFun(sns, recvbyte);
                }
                else
                {
                    UserSendToOtherServer(toServerName, sns.DataHead, recvbyte, sns.ToUserNo, sns.UserNo, sns.Id);
                }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户消息中转异常:" + es.ToString());
            }
        }
        /// <summary>
        /// Wraps the original bytes, head and addressing into a server message and raises
        /// OnReceive. The handler attached in the constructor does nothing, so delivery depends on
        /// other subscribers.
        /// </summary>
        public void UserSendToOtherServer(string toServerName, string dataHead, byte[] recvbyte, string ToUserNo, string FromUserNo, string cmdId)
        {
            try
            {
                SelnoRex_Server_NetDataStruct server_sns = new SelnoRex_Server_NetDataStruct();
                server_sns.Id = cmdId;
                server_sns.DataHead = dataHead;
                server_sns.Detail = recvbyte;
                server_sns.ServerName = _SubServerName;
                server_sns.ToServerName = toServerName;
                server_sns.ToUserId = ToUserNo;
                server_sns.FromUserId = FromUserNo;

                OnReceive(this, server_sns);
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("向其它服务器发送消息异常:" + es.ToString());
            }
        }
        /// <summary>
        /// 向指定用户发送数据
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="userid">用户编号</param>
        public bool SendToUser(byte[] data, string userid)
        {
            try
            {
                UserClientClass ucc = UserClientList_Get(userid);
                if (ucc == null)
                    return false;
                return ucc.SendData(data);
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("向用户发送消息异常1:" + es.ToString());
            }
            return false;
        }
        /// <summary>
        /// 给多个在线用户发送消息
        /// </summary>
        public void SendToUser(byte[] data, List<string> userlist)
        {
            try
            {
                foreach (string userno in userlist)
                {
                    SendToUser(data, userno);
                }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("向用户发送消息异常2:" + es.ToString());
            }
        }
        /// <summary>
        /// 发送给所有在线用户消息
        /// </summary>
        public void SendToAllUser(byte[] data)
        {
            try
            {
                Sstc.SendDataToAll(data);
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("向所有在线用户发送异常:" + es.ToString());
            }
        }
        #region 二级方法基础服务
        /// <summary>
        /// 发送文本消息数据头
        /// </summary>
        public void UserSendGroupMsg(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            try
            {
                string[] userlist = sns.ToUserNo.Split(new char[] { '\t' }); ;
                foreach (string user in userlist)
                {
                    if (user == "")
                        continue;
                    SelnoRex_Msg_Sturct sns2 = new SelnoRex_Msg_Sturct();
                    sns2.Id = Guid.NewGuid().ToString("N");
                    sns2.DataHead = "UMSG";
                    sns2.Detail = sns.Detail;
                    sns2.UserNo = sns.UserNo;
                    sns2.ToUserNo = user;
                    byte[] recvbyte2 = SelnoRex_Standard_Class.ObjectToBytes(sns2);
                    UserSendDataTo(sns2, recvbyte2);
                    System.Threading.Thread.Sleep(60);
                }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户消息群发处理异常:" + es.ToString());
            }
        }
        /// <summary>
        /// 发送文件消息数据头
        /// </summary>
        private void UserSendGroupFile(SelnoRex_Msg_Sturct sns)
        {
            try
            {
                string[] userlist = sns.ToUserNo.Split(new char[] { '\t' }); ;
                foreach (string user in userlist)
                {
                    if (user == "")
                        continue;
                    SelnoRex_Msg_Sturct sns2 = new SelnoRex_Msg_Sturct();
                    sns2.Id = Guid.NewGuid().ToString("N");
                    sns2.DataHead = sns.DataHead;
                    sns2.Detail = sns.Detail;
                    sns2.UserNo = sns.UserNo;
                    sns2.ToUserNo = user;
                    byte[] recvbyte2 = SelnoRex_Standard_Class.ObjectToBytes(sns2);
                    UserSendDataTo(sns2, recvbyte2);
                    System.Threading.Thread.Sleep(60);
                }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户文件群发处理异常:" + es.ToString());
            }
        }
        /// <summary>
        /// 群组消息发送
        /// </summary>
        public void MsgGroupMsg(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            try
            {
                System.Data.DataTable dt = IxvaVio.SeldeTra_DataBase_Class.ServerGetMsgGroupOnlineUserList(sns.Id);
                if (dt == null)
                    return;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["UserNo"].ToString().ToLower() == sns.UserNo.ToLower())
                        continue;
                    if (dt.Rows[i]["SubServerName"].ToString() == _SubServerName)
                    {
                        SendToUser(recvbyte, dt.Rows[i]["UserNo"].ToString());
                    }
                    else
                    {
                        UserSendToOtherServer(dt.Rows[i]["SubServerName"].ToString(), sns.DataHead, recvbyte, dt.Rows[i]["UserNo"].ToString(), sns.UserNo, sns.Id);
                    }
                    System.Threading.Thread.Sleep(10);
                }
                dt.Dispose();
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("群组消息转发异常:" + es.ToString());
            }
        }
        /// <summary>
        /// Detail holds the UTF-8 user numbers separated by NUL characters. Online group members
        /// are notified first. Then each listed user other than the sender, if the database gives a
        /// sub-server for them, is also sent the message through the relay, even when that name is
        /// this server.
        /// </summary>
        public void MsgGroupUserQuit(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            try
            {
                string userlist_str = Encoding.UTF8.GetString(sns.Detail);
                string[] userlist = userlist_str.Split('\0');
                System.Data.DataTable dt = IxvaVio.SeldeTra_DataBase_Class.ServerGetMsgGroupOnlineUserList(sns.Id);
                if (dt == null)
                    return;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["UserNo"].ToString().ToLower() == sns.UserNo.ToLower())
                        continue;
                    if (dt.Rows[i]["SubServerName"].ToString() == _SubServerName)
                    {
                        SendToUser(recvbyte, dt.Rows[i]["UserNo"].ToString());
                    }
                    else
                    {
                        UserSendToOtherServer(dt.Rows[i]["SubServerName"].ToString(), sns.DataHead, recvbyte, dt.Rows[i]["UserNo"].ToString(), sns.UserNo, sns.Id);
                    }
                    System.Threading.Thread.Sleep(1);
                }
                dt.Dispose();
                foreach (string userno in userlist)
                {
                    if (userno.ToLower() == sns.UserNo.ToLower())
                        continue;
                    string subServerName = IxvaVio.SeldeTra_DataBase_Class.ServerGetUserSubServerName(userno);
                    if (subServerName != null && subServerName != "")
                    {
                        UserSendToOtherServer(subServerName, sns.DataHead, recvbyte, userno, sns.UserNo, sns.Id);
                        System.Threading.Thread.Sleep(1);
                    }
                }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("群组用户退出转发异常:" + es.ToString());
            }
        }
        /// <summary>
        /// 群组删除
        /// </summary>
        public void MsgGroupDelete(SelnoRex_Msg_Sturct sns)
        {
            try
            {
                byte[] upByte = SelnoRex_Standard_Class.ObjectToBytes(new SelnoRex_Msg_Sturct
                {
                    Id = sns.Id,
                    DataHead = "UGDL",
                    Detail = null,
                    ToUserNo = "MsgGroup",
                    UserNo = sns.UserNo,
                });
                System.Data.DataTable dt = BelreRio.SelnoRex_Standard_Class.BytesToObject(sns.Detail) as System.Data.DataTable;
                if (dt == null)
                    return;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["UserNo"].ToString().ToLower() == sns.UserNo.ToLower())
                        continue;
                    if (dt.Rows[i]["SubServerName"].ToString() == _SubServerName)
                    {
                        SendToUser(upByte, dt.Rows[i]["UserNo"].ToString());
                    }
                    else
                    {
                        UserSendToOtherServer(dt.Rows[i]["SubServerName"].ToString(), sns.DataHead, upByte, dt.Rows[i]["UserNo"].ToString(), sns.UserNo, sns.Id);
                    }
                    System.Threading.Thread.Sleep(1);
                }
                dt.Dispose();
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("群组删除转发异常:" + es.ToString());
            }
        }
        /// <summary>
        /// 添加用户到群组
        /// </summary>
        private void MsgGroupAddUser(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            try
            {
                System.Data.DataTable dt = IxvaVio.SeldeTra_DataBase_Class.ServerGetMsgGroupOnlineUserList(sns.Id);
                if (dt == null)
                    return;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["UserNo"].ToString().ToLower() == sns.UserNo.ToLower())
                        continue;
                    if (dt.Rows[i]["SubServerName"].ToString() == _SubServerName)
                    {
                        SendToUser(recvbyte, dt.Rows[i]["UserNo"].ToString());
                    }
                    else
                    {
                        UserSendToOtherServer(dt.Rows[i]["SubServerName"].ToString(), sns.DataHead, recvbyte, dt.Rows[i]["UserNo"].ToString(), sns.UserNo, sns.Id);
                    }
                    System.Threading.Thread.Sleep(1);
                }
                dt.Dispose();
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户加入群组消息转发异常:" + es.ToString());
            }
        }
        /// <summary>
        /// 添加用户到群组申请
        /// </summary>
        private void MsgGroupAddUserRequest(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            try
            {
                System.Data.DataTable dt = IxvaVio.SeldeTra_DataBase_Class.ServerGetMsgGroupOnlineAdminUserList(sns.Id);
                if (dt == null)
                    return;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["SubServerName"].ToString() == _SubServerName)
                    {
                        SendToUser(recvbyte, dt.Rows[i]["UserNo"].ToString());
                    }
                    else
                    {
                        UserSendToOtherServer(dt.Rows[i]["SubServerName"].ToString(), sns.DataHead, recvbyte, dt.Rows[i]["UserNo"].ToString(), sns.UserNo, sns.Id);
                    }
                    System.Threading.Thread.Sleep(1);
                }
                dt.Dispose();
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户加入群组申请消息转发异常:" + es.ToString());
            }
        }
        /// <summary>
        /// Only UMSG and PISD are stored; any other head for an offline user is dropped. UMSG is
        /// saved with its message Id and full serialized bytes. PISD is saved under a new id, with
        /// sns.Id and only the Detail payload.
        /// </summary>
        private void UserOfflineDataFun(SelnoRex_Msg_Sturct sns, byte[] recvbyte)//离线数据存储处理
        {
            switch (sns.DataHead)
            {
                case "UMSG"://普通消息
                    SeldeTra_DataBase_Class.ServerSaveUserMsgToDatabase(sns.Id, sns.ToUserNo, sns.UserNo, recvbyte);
                    break;
                case "PISD"://插件消息
                    SeldeTra_DataBase_Class.ServerSaveUserPluginMsgToDatabase(Guid.NewGuid().ToString("N"), sns.Id, sns.Detail, sns.ToUserNo);
                    break;
            }
        }
        #endregion

        #region 插件消息
        /// <summary>
        /// 插件发送消息发出
        /// </summary>
        private void PlugInMsgDoFun(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            // OtherData must be a boxed CysabexSendtoType. Null or another type makes the cast
            // throw, which is logged, and values not listed are ignored.
            try
            {
                switch ((CysabexSendtoType)sns.OtherData)
                {
                    case CysabexSendtoType.SendToUser: PlugInMsgToUser(sns, recvbyte); break;
                    case CysabexSendtoType.SendToAll: PlugInMsgToAllUser(sns, recvbyte); break;
                    case CysabexSendtoType.SendToSevice: PlugInMsgToServer(sns); break;
                }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("插件通讯处理异常:" + es.ToString());
            }
        }
        /// <summary>
        /// 插件接续器向用户发送消息
        /// </summary>
        public void PlugInMsgToUser(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            //用户一对一消息
            try
            {
                //用户一对一消息
                if (sns.ToUserNo.IndexOf("\t") == -1)
                {
                    UserSendDataTo(sns, recvbyte);
                }
                else
                {
                    string[] userlist = sns.ToUserNo.Split(new char[] { '\t' });
                    foreach (string user in userlist)
                    {
                        if (user == "")
                            continue;
                        SelnoRex_Msg_Sturct sns2 = new SelnoRex_Msg_Sturct();
                        sns2.Id = sns.Id;
                        sns2.DataHead = sns.DataHead;
                        sns2.Detail = sns.Detail;
                        sns2.UserNo = sns.UserNo;
                        sns2.ToUserNo = user;
                        byte[] recvbyte2 = SelnoRex_Standard_Class.ObjectToBytes(sns2);
                        UserSendDataTo(sns2, recvbyte2);
                        System.Threading.Thread.Sleep(60);
                    }
                }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("插件消息异常1:" + es.ToString());
            }
        }
        /// <summary>
        /// 插件接续器向服务器所有在线用户发送消息
        /// </summary>
        public void PlugInMsgToAllUser(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            //向所有用户发送
            try
            {
                SendToAllUser(recvbyte);
                System.Data.DataTable dt = IxvaVio.SeldeTra_DataBase_Class.ServerGetSubServerList(_SubServerName);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    UserSendToOtherServer(dt.Rows[i]["SubServerName"].ToString(), "SALL",
                        recvbyte, null, sns.UserNo, sns.Id);
                    System.Threading.Thread.Sleep(500);
                }
                dt.Dispose();
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("插件发给所有用户的消息异常:" + es.ToString());
            }
        }
        /// <summary>
        /// sns.Id selects the server plugin, which receives only the Detail bytes; an unknown id is
        /// ignored.
        /// </summary>
        private void PlugInMsgToServer(SelnoRex_Msg_Sturct sns)
        {
            try
            {
                SelnoRex_Server_Inteface smi = ServerPluginClass._Server_Inteface_Get(sns.Id);
                if (smi == null)
                    return;
                smi._ReceiveData(sns.Detail);
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("客户端插件消息发到服务器异常:" + es.ToString());
            }
        }
        #endregion
        #region 公告功能
        /// <summary>
        /// OtherData's text picks the audience: "0" a user list, "1" work groups, and "2" everyone
        /// reached by the UDP service. Other values are ignored, and a null OtherData throws and is
        /// logged.
        /// </summary>
        private void UserNotify_Fun(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            try
            {
                switch ((sns.OtherData).ToString())
                {
                    case "0": UserNotify_Fun_User(sns, recvbyte); break;
                    case "1": UserNotify_Fun_WorkGroup(sns, recvbyte); break;
                    case "2": SubUDPService.SendDataToAll(recvbyte); break;
                }
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户公告异常:" + es.ToString());
            }
        }
        private void UserNotify_Fun_User(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            try
            {
                // ToUserNo uses braces around each id. Example: "{a}{b}" becomes "a}b}" and then
                // ["a","b",""], and the trailing empty entry stays in the list passed to the UDP
                // service.
                string tmp = sns.ToUserNo.Replace("{", "");
                string[] tmp_Array = tmp.Split('}');
                List<string> UserNoList = new List<string>();
                foreach (var item in tmp_Array)
                {
                    UserNoList.Add(item);
                }
                SubUDPService.SendDataTo(UserNoList, recvbyte);
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户公告异常_2:" + es.ToString());
            }
        }
        private void UserNotify_Fun_WorkGroup(SelnoRex_Msg_Sturct sns, byte[] recvbyte)
        {
            try
            {
                // Parsed the same way as UserNotify_Fun_User, but each id names a work group whose
                // online members are collected. The trailing empty id is queried too, and a user
                // in two groups appears twice.
                string tmp = sns.ToUserNo.Replace("{", "");
                string[] tmp_Array = tmp.Split('}');
                List<string> UserNoList = new List<string>();
                foreach (var item in tmp_Array)
                {
                    System.Data.DataTable dt = IxvaVio.SeldeTra_DataBase_Class.ServerGetWorkGroupOnlineUserList(item);
                    if (dt != null)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            UserNoList.Add(dt.Rows[i]["UserNo"].ToString());
                        }
                    }
                }
                SubUDPService.SendDataTo(UserNoList, recvbyte);
            }
            catch (Exception es)
            {
                IxvaVio.IxvaVio.Write_LogFile("用户公告异常_3:" + es.ToString());
            }
        }
        #endregion
        #endregion
        #endregion

        #region MAC控制
        /// <summary>
        /// Reads Allow.txt one entry per line. A missing file or a read error yields an empty list,
        /// which disables the allow check. Lines are kept verbatim, so matching in UserSetName is
        /// exact and case-sensitive.
        /// </summary>
        private List<string> GetMacAllowList()
        {
            List<string> macList = new List<string>();
            try
            {
                if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MAC_Constraint", "Allow.txt")))
                {
                    string[] macValueList_Tmp = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MAC_Constraint", "Allow.txt"), Encoding.UTF8);
                    macList.AddRange(macValueList_Tmp);
                }
            }
            catch { }
            return macList;
        }
        /// <summary>
        /// Reads ban.txt the same way; an empty result means no MAC is banned.
        /// </summary>
        private List<string> GetMacBanList()
        {
            List<string> macList = new List<string>();
            try
            {
                if (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MAC_Constraint", "ban.txt")))
                {
                    string[] macValueList_Tmp = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MAC_Constraint", "ban.txt"), Encoding.UTF8);
                    macList.AddRange(macValueList_Tmp);
                }
            }
            catch { }
            return macList;
        }
        #endregion
    }
}
