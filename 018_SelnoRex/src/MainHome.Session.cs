//程序集：MainHome类（会话部分）
//程序集目的：窗口构造、与辅助服务器的连接和消息分派、登录后各项数据的载入。

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using BelreRio;
using BririTo;
using CysabexStudioClass;
using ObvoNo;

namespace SelnoRex
{
    public partial class MainHome : SelnoRex_CysabexWindows
    {
        #region 委托与事件

        public delegate DialogResult MyShowMsgBox(string infos, MessageBoxButtons btn, MessageBoxIcon icon);
        public delegate void MyVoidStringFun(string str);
        public delegate void MyVoidDStringFun(string str1, string str2);
        public delegate void MyVoidTStringFun(string str1, string str2, string str3);
        public delegate void MyTreeNodeFun(CysabexUserTreeNode tn);
        public delegate void MyOtTreeNodeFun(CysabexUserTreeNode tn, int types);
        public delegate void MyTreeNodeDoFun(DataTable dt1, DataTable dt2);
        public delegate void MyTreeViewAddTreeNode(TreeView tv, CysabexUserTreeNode stn);
        public delegate void MyTreeViewAddTreeNodes(TreeView tv, CysabexUserTreeNode[] stn);
        public delegate void MyTreeNodeAddTreeNode(TreeNode tn, CysabexUserTreeNode stn);
        public delegate void MyTreeNodeAddTreeNodes(TreeNode tn, CysabexUserTreeNode[] stn);
        public delegate void MyTreeNodeRemove(CysabexUserTreeNode gtn, CysabexUserTreeNode renode);
        public delegate void MyControlAdd(Control parent, Control ct);
        public delegate void MyShowWorkGroupUserCount(CysabexUserTreeNode gtn);
        public delegate DialogResult MyInvokeVoid_DialogResult();
        public delegate void MyBoolFun(bool value);
        public delegate void MyVoid();
        public delegate void OnUserUpdateHandler(CysabexUserTreeNode utn);
        public delegate void OnSetLanguageHandler(object sender, EventArgs e);
        public delegate void OnSkinCHandler();

        /// <summary>
        /// 皮肤已更换事件
        /// </summary>
        public event OnSkinCHandler OnSkin;

        /// <summary>
        /// 托盘图标类型
        /// </summary>
        public enum CysabexMsgTypes
        {
            Msg_Normal,
            Msg_Outline
        }

        /// <summary>
        /// 服务器离线文件列表 SendType
        /// </summary>
        public enum CysabexSendFileTypes
        {
            UserToUser = 0,
            UserToRoom = 1
        }

        /// <summary>
        /// 文件提醒中的 SendIsFile
        /// </summary>
        public enum CysabexSendFileType
        {
            Folder = 1
        }

        #endregion

        #region 字段

        /// <summary>
        /// 登录窗口（登录前托盘图标点击时显示它）
        /// </summary>
        public static UserLoginFrom _UserLoginFrom;

        /// <summary>
        /// 与辅助服务器的 TCP 连接（9660）
        /// </summary>
        public ClientTCPConnectToServerClass STcpConn = new ClientTCPConnectToServerClass();
        /// <summary>
        /// 与辅助服务器的 UDP 保持（9660）
        /// </summary>
        public ClientUDPConnectToServerClass SUdpConn = new ClientUDPConnectToServerClass();

        public bool IsLogin;
        public volatile bool IsLoginCallback;
        public DateTime LastConnectedDateTime = DateTime.Now;

        public bool _OutInputIsReUserLogin;
        public string _OutInputUserNo;
        public string _OutInputPass;
        public string _OutInputOnline;
        public string _OutInputServerPath;

        public CysabexUserTreeNode MyFriend;
        public CysabexUserTreeNode MyOtherLinkUser;
        public CysabexUserTreeNode MyBlackUser;
        private CysabexUserTreeNode TempSelectNode;
        private CysabexUserTreeNode _LastShowUserTreeNode;
        private TreeNode treeCompanyList_tempNode;
        private TreeNode treeOnlineUserList_tempNode;

        private object userListObj = new object();
        private object objSetUserOnlineState_FunPro = new object();
        private object lockrecvfile = new object();

        private Thread SetOnlineThread_FunThread;
        private Thread GetNotifyList_Thread;
        private Thread _loadThread;
        private Thread _ReConnectThread;

        public Queue<CysabexUserTreeNode> UserIconUpdateList = new Queue<CysabexUserTreeNode>();
        public List<ClientTCPClient> _ClientTCPClientList = new List<ClientTCPClient>();
        public ClientTCPServer _ClientTCPServer;
        public List<Form> _OpenFormList = new List<Form>();
        /// <summary>
        /// 正在发送到服务器的消息
        /// </summary>
        private List<SelnoRex_Msg_Sturct> _SendMsgList = new List<SelnoRex_Msg_Sturct>();
        /// <summary>
        /// 有未读消息而尚未打开窗口的联系人
        /// </summary>
        private List<CysabexUserTreeNode> _MsgRsNodeList = new List<CysabexUserTreeNode>();

        private TempObjForm _TempObjForm = new TempObjForm();
        private SystemMsgForm _SystemMsgForm;
        private NotifyForm _NotifyForm;
        private UserShareFolderCenter _UserShareFolderCenter;
        private FindUserForm TempFindUserForm;
        private FindFriendPanel finduserform;

        public DataTable WorkGroupDataTable;
        public string _Skin_Name = "Default";
        /// <summary>
        /// 通告检查间隔（分钟）、透明度步长、短暂停顿毫秒数
        /// </summary>
        private const int VERTRES = 10;
        private int WindowsOpacity = 100;
        private int FormWidth = 268;
        private bool IsAutoReState = true;
        private bool IsLoadCompanyListFinish;
        private bool IsUpdateing;
        private CysabexImageFlatPanel Left_TempSelectedPanel;
        private bool _IsOpenWorkGroup;
        private bool _IsWorkGoupUserReviseUpdating;
        private int nohideLeftBtn = 0;
        private int onlineuser_show_index = 0;
        private bool _IsIconFlash;

        [DllImport("user32.dll")]
        private static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);

        #endregion

        #region 构造

        public MainHome()
        {
            InitializeComponent();
            STcpConn.OnReceive += new ClientTCPConnectToServerClass.OnReceiveEventArgsHandler(STcpConn_OnReceive);
            STcpConn.OnConnectClose += new ClientTCPConnectToServerClass.OnConnectCloseEventArgsHandler(STcpConn_OnConnectClose);
            SUdpConn.OnRecvData += new ClientUDPConnectToServerClass.OnRecvDataEventArgsHandler(SUdpConn_OnRecvData);
            OnUserUpdate += new OnUserUpdateHandler(MainHome_OnUserUpdate);
            OnSetLanguage += new OnSetLanguageHandler(OnSetLanguage_fun);
            OnSkin += new OnSkinCHandler(MainHome_OnSkin);
            Opacity = 0;
            ShowInTaskbar = false;
        }

        void MainHome_OnSkin()
        {
        }

        /// <summary>
        /// 窗口载入：登录窗口在后台线程中打开（FormLoad_Fun）
        /// </summary>
        private void MainHome_Load(object sender, EventArgs e)
        {
            try
            {
                LoadLanguage();
                base.BeginInvoke(new MyVoid(delegate
                {
                    if (!IsLogin)
                    {
                        Visible = false;
                    }
                }));
                ThreadPool.QueueUserWorkItem(new WaitCallback(FormLoad_Fun));
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("主窗口载入异常:" + ex.ToString());
            }
        }

        private void MainHome_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (IsLogin)
                {
                    UserLogout_fun();
                    ClientStaticDataClass.ServerOnline = false;
                }
                STcpConn.Close();
                SUdpConn.Stop();
                MainMdiIcon.Visible = false;
            }
            catch
            {
            }
        }

        void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            //系统恢复时立即检查连接
            if (e.Mode == PowerModes.Resume && ClientStaticDataClass.ServerOnline)
            {
                LastConnectedDateTime = DateTime.MinValue;
            }
        }

        #endregion

        #region 在窗口线程上的 BeginInvoke/EndInvoke

        /// <summary>
        /// 已在窗口线程上执行完的调用
        /// </summary>
        private sealed class InvokedResult : IAsyncResult
        {
            public object Result;
            private ManualResetEvent _Done = new ManualResetEvent(true);

            public object AsyncState { get { return null; } }
            public WaitHandle AsyncWaitHandle { get { return _Done; } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        /// <summary>
        /// 窗口线程上调用时立即执行（.NET 的 EndInvoke 在窗口线程上会自行执行排队的调用，
        /// Mono 的 EndInvoke 只等待，窗口线程上成对的 BeginInvoke/EndInvoke 因而会卡死）
        /// </summary>
        public new IAsyncResult BeginInvoke(Delegate method, params object[] args)
        {
            if (InvokeRequired)
            {
                return base.BeginInvoke(method, args);
            }
            InvokedResult r = new InvokedResult();
            r.Result = method.DynamicInvoke(args);
            return r;
        }

        public new IAsyncResult BeginInvoke(Delegate method)
        {
            return BeginInvoke(method, null);
        }

        public new object EndInvoke(IAsyncResult asyncResult)
        {
            InvokedResult r = asyncResult as InvokedResult;
            if (r != null)
            {
                return r.Result;
            }
            return base.EndInvoke(asyncResult);
        }

        #endregion

        #region 与服务器的连接

        /// <summary>
        /// 发送到辅助服务器（由服务器转发给 ToUserNo）
        /// </summary>
        public bool SendDataToServer(SelnoRex_Msg_Sturct sns)
        {
            lock (_SendMsgList)
            {
                _SendMsgList.Add(sns);
            }
            try
            {
                if (sns.UserNo == null)
                {
                    sns.UserNo = ClientStaticDataClass.UserNo;
                }
                if (sns.Id == null)
                {
                    sns.Id = Guid.NewGuid().ToString("N");
                }
                return STcpConn.SendData(sns);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("发送数据到服务器异常:" + ex.ToString());
            }
            finally
            {
                lock (_SendMsgList)
                {
                    _SendMsgList.Remove(sns);
                }
            }
            return false;
        }

        /// <summary>
        /// 发送给联系人：有点对点连接时直接发送，否则经服务器转发
        /// </summary>
        public bool SendDataToUser(SelnoRex_Msg_Sturct sns, CysabexUserTreeNode stn)
        {
            try
            {
                if (stn != null && stn.SendData(sns))
                {
                    return true;
                }
            }
            catch
            {
            }
            return SendDataToServer(sns);
        }

        /// <summary>
        /// 以消息格式发送一段带命令前缀的文字给联系人
        /// </summary>
        public void SendOtherMsgToUser(string text, CysabexUserTreeNode stn)
        {
            try
            {
                SelnoRex_UserMsg_Sturct um = new SelnoRex_UserMsg_Sturct();
                um.ID = Guid.NewGuid().ToString("N");
                um.UserNo = ClientStaticDataClass.UserNo;
                um.ToUserNo = stn._UserNo;
                um.Detail = text;
                um.MsgDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                um.OtherData = text;
                SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
                sns.Id = um.ID;
                sns.DataHead = "UMSG";
                sns.UserNo = ClientStaticDataClass.UserNo;
                sns.ToUserNo = stn._UserNo;
                sns.Detail = SelnoRex_Standard_Class.ObjectToBytes(um);
                SendDataToUser(sns, stn);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("发送附加消息异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 对方无点对点连接地址时，请求对方回告其地址（UTCI）
        /// </summary>
        public void SendUserTCPSendCommand(CysabexUserTreeNode stn)
        {
            try
            {
                if (stn == null || stn._IsConnectedToUser || _ClientTCPServer == null)
                {
                    return;
                }
                SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
                sns.Id = Guid.NewGuid().ToString("N");
                sns.DataHead = "UTCI";
                sns.UserNo = ClientStaticDataClass.UserNo;
                sns.ToUserNo = stn._UserNo;
                sns.Detail = Encoding.UTF8.GetBytes(ClientStaticDataClass.LocalIpAddress + ":" + _ClientTCPServer.Port.ToString());
                SendDataToServer(sns);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 登录成功后：启动 UDP 保持，重置连接状态
        /// </summary>
        private void ResetBugFun()
        {
            try
            {
                LastConnectedDateTime = DateTime.Now;
                SUdpConn.Stop();
                SUdpConn.Start();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("重置连接异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 窗口初始化后确认 TCP 连接可用
        /// </summary>
        private void TCPConnectToServer_Set()
        {
            if (!STcpConn.IsConnected && ClientStaticDataClass.ServerOnline)
            {
                STcpConn_OnConnectClose(null, new EventArgs());
            }
        }

        /// <summary>
        /// 与服务器的连接中断：转为离线并开始重连
        /// </summary>
        public void STcpConn_OnConnectClose(object sender, EventArgs e)
        {
            try
            {
                if (!IsLogin || !ClientStaticDataClass.ServerOnline)
                {
                    return;
                }
                ClientStaticDataClass.ServerOnline = false;
                IsLoginCallback = false;
                STcpConn.Close();
                ClientStaticDataClass.LogWrite("与服务器的连接已断开，开始重新连接。");
                if (_ReConnectThread == null || !_ReConnectThread.IsAlive)
                {
                    _ReConnectThread = new Thread(ReConnectToServer);
                    _ReConnectThread.IsBackground = true;
                    _ReConnectThread.Start();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// UDP：UURP 为保持连接的回复，其它（如公告 NOTI）与 TCP 消息同样分派
        /// </summary>
        void SUdpConn_OnRecvData(object sender, SelnoRex_Msg_Sturct sns)
        {
            if (sns.DataHead == "UURP")
            {
                LastConnectedDateTime = DateTime.Now;
                return;
            }
            STcpConn_OnReceive(sender, sns);
        }

        /// <summary>
        /// 服务器消息分派：按消息头交给各处理方法
        /// </summary>
        public void STcpConn_OnReceive(object sender, SelnoRex_Msg_Sturct sns)
        {
            try
            {
                switch (sns.DataHead)
                {
                    case "USNA":
                        if (sns.ToUserNo != null && ClientStaticDataClass.UserNo != null && sns.ToUserNo.ToLower() == ClientStaticDataClass.UserNo.ToLower())
                        {
                            LastConnectedDateTime = DateTime.Now;
                            IsLoginCallback = true;
                        }
                        break;
                    case "UTCT":
                        LastConnectedDateTime = DateTime.Now;
                        break;
                    case "URTL":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UserReLoginElsewhere), sns);
                        break;
                    case "USOL":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(SetUserOnlineState), sns);
                        break;
                    case "UMSG":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UserRecvMsg_Online), sns);
                        break;
                    case "UBAM":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UserRecvMsg_DoBack), sns);
                        break;
                    case "URDM":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UserMsgCallBack), sns);
                        break;
                    case "UINP":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UserRecvInputing), sns);
                        break;
                    case "USFL":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UserRecvFile_Fun), sns);
                        break;
                    case "UUSF":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UserUndoSendFile_Fun), sns);
                        break;
                    case "UOSF":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UserOnlineSendFile_Fun), sns);
                        break;
                    case "UADD":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(CmdAddSetFriend), sns);
                        break;
                    case "UAAD":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(CmdAddAcceptFriend), sns);
                        break;
                    case "URRT":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(DoRemoteCmd), sns);
                        break;
                    case "UVIC":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(DoVoiceCmd), sns);
                        break;
                    case "UVDI":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(DoVideoCmd), sns);
                        break;
                    case "PISD":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(PlugInRecvMsg), sns);
                        break;
                    case "SMSG":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(SystemMsgRecv), sns);
                        break;
                    case "USFD":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(DoUserShareFun), sns);
                        break;
                    case "NOTI":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(GetNotifyList_OtherFun), sns);
                        break;
                    case "FLSH":
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UserRecvFlashScreen), sns);
                        break;
                    case "UGMS":
                        ThreadPool.QueueUserWorkItem(delegate { msgGroupControl.ReadMsgGroupMsgList(sns.Id); });
                        break;
                    case "UGAD":
                        ThreadPool.QueueUserWorkItem(delegate { msgGroupControl.MsgGroupAddUser(sns.Id); });
                        break;
                    case "UGDL":
                        msgGroupControl.BeginInvoke(new MyVoidStringFun(msgGroupControl.RemoveMsgGroup), sns.Id);
                        break;
                    case "UGAQ":
                        ThreadPool.QueueUserWorkItem(delegate { msgGroupControl.GetUserAddGroupRequest(sns.Id); });
                        break;
                    case "UGAA":
                        ThreadPool.QueueUserWorkItem(delegate
                        {
                            DataTable dt = ClientServerDataClass.ClientMsgGroupAddRequestUserGet(ClientStaticDataClass.UserNo, sns.Id);
                            for (int i = 0; dt != null && i < dt.Rows.Count; i++)
                            {
                                MsgGroupAddRequestAccept_fun(dt.Rows[i]["MsgGroupId"].ToString(), sns.Id, dt.Rows[i]["CDetail"].ToString(), dt.Rows[i]["AdminUserNo"].ToString(), int.Parse(dt.Rows[i]["CState"].ToString()));
                            }
                        });
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("处理服务器消息异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 收到闪屏（FLSH）：打开与对方的聊天窗口并抖动
        /// </summary>
        private void UserRecvFlashScreen(object obj)
        {
            SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;
            CysabexUserTreeNode stn = FindTreeNode(sns.UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);
            if (stn == null || UserIsBlackUser(stn))
            {
                return;
            }
            OpenUserMsgForm(stn);
            stn._UserMsg_Form.FlashScreen();
        }

        /// <summary>
        /// 同一帐号在别处登录（URTL）：不再通知服务器，直接结束本程序
        /// </summary>
        private void UserReLoginElsewhere(object obj)
        {
            SelnoRex_Msg_Sturct sns = (SelnoRex_Msg_Sturct)obj;
            ClientStaticDataClass.LogWrite("帐号已在 " + sns.Id + " 登录，本机退出。");
            ClientStaticDataClass.ServerOnline = false;
            BeginInvoke(new MyVoid(UserLogout));
        }

        #endregion

        #region 窗口与托盘

        private void MyControlAdd_Fun(Control parent, Control ct)
        {
            try
            {
                parent.Controls.Add(ct);
            }
            catch
            {
            }
        }

        private void SetFormToTop(object obj)
        {
            try
            {
                Thread.Sleep(500);
                this.Invoke(new MyVoid(delegate
                {
                    TopMost = true;
                    Activate();
                    TopMost = SystemConfig.GetConfig("TopWindow") == "True";
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// 窗口标题：软件名与当前用户
        /// </summary>
        private void SetFormText()
        {
            try
            {
                string t = ClientCustomClass.GetSoftTitle() + " - " + (ClientStaticDataClass.UserNode == null ? ClientStaticDataClass.UserNo : ClientStaticDataClass.UserNode.Text);
                if (InvokeRequired)
                {
                    Invoke(new MyVoidStringFun(delegate(string s) { Text = s; MainMdiIcon.Text = s.Length > 63 ? s.Substring(0, 63) : s; }), t);
                }
                else
                {
                    Text = t;
                    MainMdiIcon.Text = t.Length > 63 ? t.Substring(0, 63) : t;
                }
            }
            catch
            {
            }
        }

        private Icon ImageToIcon(Image img)
        {
            using (Bitmap b = new Bitmap(img, 16, 16))
            {
                return CysabexImageClass.ImageToIcon(b);
            }
        }

        /// <summary>
        /// 托盘图标换为状态图标列表中的指定图标，并释放换下的图标
        /// </summary>
        private void SetTrayIcon(string key)
        {
            Icon old = MainMdiIcon.Icon;
            MainMdiIcon.Icon = ImageToIcon(UsFaceSmallList.Images[key]);
            old?.Dispose();
        }

        /// <summary>
        /// 托盘图标：正常时为当前状态图标，离线时为离线图标
        /// </summary>
        private void SetMainMdiIcon(CysabexMsgTypes type)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MyVoid(delegate { SetMainMdiIcon(type); }));
                    return;
                }
                if (type == CysabexMsgTypes.Msg_Outline)
                {
                    SetTrayIcon("下线");
                }
                else
                {
                    SetMainMdiIconByUserOnline();
                }
                MainMdiIcon.Visible = true;
            }
            catch
            {
            }
        }

        private void SetMainMdiIconByUserOnline()
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MyVoid(SetMainMdiIconByUserOnline));
                    return;
                }
                string key = "在线";
                switch (ClientStaticDataClass.UserOnline)
                {
                    case UserOnlineState.Busy:
                        key = "正忙";
                        break;
                    case UserOnlineState.Hide:
                    case UserOnlineState.None:
                        key = "下线";
                        break;
                }
                SetTrayIcon(key);
                MainMdiIcon.Visible = true;
                SetFormText();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 断线期间托盘图标闪烁一次
        /// </summary>
        private void reconnectflashicon()
        {
            SetMainMdiIcon(CysabexMsgTypes.Msg_Outline);
        }

        private void FlashMdiIcon_Stop()
        {
            _IsIconFlash = false;
        }

        /// <summary>
        /// 有新消息：托盘图标在消息图标与状态图标之间闪烁，直到消息被查看
        /// </summary>
        private void FlashMdiIcon_Start()
        {
            if (_IsIconFlash)
            {
                return;
            }
            _IsIconFlash = true;
            ThreadPool.QueueUserWorkItem(delegate
            {
                bool on = false;
                while (_IsIconFlash)
                {
                    on = !on;
                    try
                    {
                        bool show = on;
                        Invoke(new MyVoid(delegate { SetTrayIcon(show ? "消息" : "在线"); }));
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
                SetMainMdiIconByUserOnline();
            });
        }

        /// <summary>
        /// 显示收到消息的提示窗口并闪烁托盘图标
        /// </summary>
        private void ShowMsgRsWindows(CysabexUserTreeNode stn, Image ico, int msgType)
        {
            try
            {
                lock (_MsgRsNodeList)
                {
                    if (!_MsgRsNodeList.Contains(stn))
                    {
                        _MsgRsNodeList.Add(stn);
                    }
                }
                FlashMdiIcon_Start();
                if (!使用提示小窗口ToolStripMenuItem.Checked)
                {
                    return;
                }
                Invoke(new MyVoid(delegate
                {
                    MsgRsMidiWindows mw = new MsgRsMidiWindows();
                    mw.MT = this;
                    mw._Stn = stn;
                    mw.AddShowItems(stn, ico, msgType, stn.Text);
                    mw.StartToShow();
                }));
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("显示消息提示异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 托盘单击：有未读消息时打开消息窗口（联系人请求打开请求窗口），否则显示主窗口
        /// </summary>
        private void ShowFormOrShowMsg()
        {
            CysabexUserTreeNode stn = null;
            lock (_MsgRsNodeList)
            {
                if (_MsgRsNodeList.Count > 0)
                {
                    stn = _MsgRsNodeList[0];
                    _MsgRsNodeList.RemoveAt(0);
                }
                if (_MsgRsNodeList.Count == 0)
                {
                    FlashMdiIcon_Stop();
                }
            }
            if (stn != null && stn._TreeType == 4)
            {
                // 联系人请求及其回复：与提示窗口中的一行相同（3 请求 / 4 回复）
                MsgRsItem item = new MsgRsItem();
                item.MT = this;
                item._SuTreeNode = stn;
                item._ShowText = stn.Text;
                item._MsgType = ((SelnoRex_Msg_Sturct)stn._OtherData1).DataHead == "UADD" ? 3 : 4;
                item.ShowMsg();
                return;
            }
            if (stn != null)
            {
                OpenUserMsgForm(stn);
                return;
            }
            Visible = true;
            WindowState = FormWindowState.Normal;
            Activate();
        }

        /// <summary>
        /// 联系人上线提示窗口
        /// </summary>
        private void OpenUserTsMidiForm_Fun(int type, CysabexUserTreeNode stn, string showtext)
        {
            try
            {
                if (!使用提示小窗口ToolStripMenuItem.Checked)
                {
                    return;
                }
                Image img = GetUserIcon(stn._UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);
                Invoke(new MyVoid(delegate { stn.OpenUserOnlineTsWindow(this, img, showtext); }));
            }
            catch
            {
            }
        }

        #endregion

        #region 菜单

        void 系统设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SystemConfig sc = new SystemConfig();
                sc.MT = this;
                if (sc.ShowDialog() == DialogResult.OK)
                {
                    LoadSystemConfig();
                }
                sc.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("系统设置异常:" + ex.ToString());
            }
        }

        void 自动接收文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SystemConfig.SaveConfig("AutoRecvFiles", (!ClientStaticDataClass.AutoRecvFiles).ToString());
            LoadSystemConfig();
        }

        void 个人资料ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowUserInfoWindows(ClientStaticDataClass.UserNode);
        }

        void 修改密码ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 资料窗口的第 3 页为修改密码
            ShowUserInfoWindows(ClientStaticDataClass.UserNode, 2);
        }

        void 查看未读信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowFormOrShowMsg();
        }

        /// <summary>
        /// 设置菜单与分组菜单中的同一选项保持一致
        /// </summary>
        void 使用小图标ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            使用小图标ToolStripMenuItem.Checked = toolStripMenuItem1.Checked = ((ToolStripMenuItem)sender).Checked;
            SetFreeFriendListUserIcon();
        }

        void 显示用户形象面板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            显示用户形象面板ToolStripMenuItem.Checked = toolStripMenuItem3.Checked = ((ToolStripMenuItem)sender).Checked;
        }

        void 注销登录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogOut();
        }

        void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        void 打开窗口ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Visible = true;
            WindowState = FormWindowState.Normal;
            Activate();
        }

        /// <summary>
        /// 部门节点展开时载入其成员
        /// </summary>
        void treeCompanyList_AfterExpand(object sender, TreeViewEventArgs e)
        {
            CysabexUserTreeNode gtn = e.Node as CysabexUserTreeNode;
            if (gtn == null || gtn._TreeType != 0 || gtn._GroupIsLoaded)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(new WaitCallback(LoadWorkGoupUserList), gtn);
        }

        #endregion

        #region 语言

        /// <summary>
        /// 读取程序 Language 目录中的语言，选中保存的默认语言，并列到“语言”菜单
        /// </summary>
        private void LoadLanguage()
        {
            try
            {
                DataTable dt = CysabexSetLanguage.LoadLanguage();
                if (dt == null)
                {
                    return;
                }
                语言ToolStripMenuItem.DropDownItems.Clear();
                foreach (DataRow dr in dt.Select("", "LanguageName"))
                {
                    ToolStripMenuItem ti = new ToolStripMenuItem(dr["LanguageName"].ToString());
                    ti.Name = dr["LanguageName"].ToString();
                    ti.Tag = dr["LanguagePath"].ToString();
                    ti.Checked = dr["IsSelected"].ToString() == "True";
                    ti.Click += new EventHandler(LanguageMenu_Click);
                    语言ToolStripMenuItem.DropDownItems.Add(ti);
                    if (ti.Checked)
                    {
                        CysabexSetLanguage.SelectLanguage(ti.Tag.ToString(), ti.Name);
                    }
                }
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    ShowWindowsFromSetLanguage();
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("读取语言异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 选择语言：保存为默认语言并刷新界面文字
        /// </summary>
        private void LanguageMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem ti = sender as ToolStripMenuItem;
            if (ti == null)
            {
                return;
            }
            try
            {
                foreach (ToolStripMenuItem t in 语言ToolStripMenuItem.DropDownItems)
                {
                    t.Checked = t == ti;
                }
                CysabexSetLanguage.SelectLanguage(ti.Tag.ToString(), ti.Name);
                File.WriteAllText(ClientStaticDataClass.GetSelnoRexDataFolder + @"\CysabexDefaultLanguage.inf", ti.Name, Encoding.UTF8);
                ShowWindowsFromSetLanguage();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("切换语言异常:" + ex.ToString());
            }
        }

        #endregion

        #region 登录后载入

        /// <summary>
        /// 读取系统设置（CysabexSystemConfig.xml）到运行选项
        /// </summary>
        private void LoadSystemConfig()
        {
            try
            {
                ClientStaticDataClass.AutoRecvFiles = SystemConfig.GetConfig("AutoRecvFiles") == "True";
                string path = SystemConfig.GetConfig("AutoRecvFile_Path");
                if (path != "")
                {
                    ClientStaticDataClass.AutoRecvFiles_Path = path;
                }
                ClientStaticDataClass.AutoCreateFolderRecvFiles = SystemConfig.GetConfig("RecvFileCreateFolder") == "True";
                ClientStaticDataClass.IsShowWorkGroupUserNum = SystemConfig.GetConfig("ShowWorkGroupUserNum") != "False";
                path = SystemConfig.GetConfig("LastSaveFilePath");
                if (path != "")
                {
                    ClientStaticDataClass.LastSaveFilePath = path;
                }
                bool topWindow = SystemConfig.GetConfig("TopWindow") == "True";
                bool autoHide = SystemConfig.GetConfig("AutoHide") == "True";
                IsAutoReState = SystemConfig.GetConfig("AutoState") != "False";
                ClientCustomClass.ShowMainMenu = SystemConfig.GetConfig("ShowMainMeun") != "False";
                ClientCustomClass.ShowShortMenu = SystemConfig.GetConfig("ShowShortMeun") != "False";
                Invoke(new MyVoid(delegate
                {
                    TopMost = topWindow;
                    Is_AutoHide = autoHide;
                    MainMeun.Visible = ClientCustomClass.ShowMainMenu;
                    btn_MainMenu.Visible = ClientCustomClass.ShowShortMenu;
                    自动接收文件ToolStripMenuItem.Checked = ClientStaticDataClass.AutoRecvFiles;
                }));
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("读取系统设置异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 读取服务器许可中的隐藏高层用户设置
        /// </summary>
        private void LoadReLicense()
        {
            try
            {
                ClientStaticDataClass.IsHideTopUser = ClientServerDataClass.ClientLicenseGetIsHideTopUser();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("读取许可异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 载入皮肤（程序目录 ConfigSkin\皮肤名\）
        /// </summary>
        private void LoadSkin()
        {
            try
            {
                string skin = SystemConfig.GetConfig("SkinName");
                if (skin != "")
                {
                    _Skin_Name = skin;
                }
                string path = Path.Combine(Path.Combine(Application.StartupPath, "ConfigSkin"), _Skin_Name) + Path.DirectorySeparatorChar;
                LoadButtonImage(path);
                if (OnSkin != null)
                {
                    OnSkin();
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("载入皮肤异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 载入组织机构表与本人所在部门
        /// </summary>
        private void LoadUserWorkGoupDocument()
        {
            try
            {
                WorkGroupDataTable = ClientServerDataClass.ClientGetWorkGroupList();
                string[] wids = ClientServerDataClass.ClientGetUserWorkGroupId(ClientStaticDataClass.UserNo);
                if (wids != null)
                {
                    ClientStaticDataClass.UserWorkGroupId = wids;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("载入组织机构异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 按组织机构表建立部门树（PWorkGroupId 为 "1" 的是顶层部门）
        /// </summary>
        private void LoadCompanyList()
        {
            try
            {
                DataTable dt = WorkGroupDataTable;
                if (dt == null)
                {
                    return;
                }
                List<CysabexUserTreeNode> roots = new List<CysabexUserTreeNode>();
                Dictionary<string, CysabexUserTreeNode> nodes = new Dictionary<string, CysabexUserTreeNode>();
                DataRow[] rows = dt.Select("", dt.Columns.Contains("SortNum") ? "SortNum" : "");
                foreach (DataRow dr in rows)
                {
                    string wid = dr["WorkGroupId"].ToString();
                    CysabexUserTreeNode gtn = CreateNewGroupTreeNode(wid, dr["WorkGroupName"].ToString(), dr["WorkGroupName"].ToString(), 0);
                    gtn.ContextMenuStrip = WorkGroupMenu;
                    //展开前的占位节点（展开时换成部门成员）
                    gtn.Nodes.Add(new CysabexUserTreeNode() { MT = this, _TreeType = -1 });
                    nodes[wid] = gtn;
                }
                foreach (DataRow dr in rows)
                {
                    CysabexUserTreeNode gtn = nodes[dr["WorkGroupId"].ToString()];
                    CysabexUserTreeNode ptn;
                    if (nodes.TryGetValue(dr["PWorkGroupId"].ToString(), out ptn) && ptn != gtn)
                    {
                        ptn.Nodes.Add(gtn);
                    }
                    else
                    {
                        roots.Add(gtn);
                    }
                }
                Invoke(new MyVoid(delegate
                {
                    lock (userListObj)
                    {
                        treeCompanyList.Nodes.Clear();
                        treeCompanyList.ImageList = UsFaceSmallList;
                        treeCompanyList.Nodes.AddRange(roots.ToArray());
                    }
                }));
                IsLoadCompanyListFinish = true;
                WorkGroupShowUserNum();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("载入部门树异常:" + ex.ToString());
            }
        }

        private void LoadWorkGoupUserList(object gtn)
        {
            LoadWorkGoupUserList(gtn as CysabexUserTreeNode);
        }

        /// <summary>
        /// 载入部门成员（在子部门之前列出）
        /// </summary>
        private void LoadWorkGoupUserList(CysabexUserTreeNode gtn)
        {
            try
            {
                if (gtn == null || gtn._TreeType != 0 || gtn._GroupIsLoaded)
                {
                    return;
                }
                DataTable dt = ClientServerDataClass.ClientGetWorkGroupUserList(gtn.Name);
                if (dt == null)
                {
                    return;
                }
                List<CysabexUserTreeNode> users = new List<CysabexUserTreeNode>();
                foreach (DataRow dr in dt.Rows)
                {
                    int online = 0;
                    if (dt.Columns.Contains("UserOnline"))
                    {
                        int.TryParse(dr["UserOnline"].ToString(), out online);
                    }
                    if (online == 6)
                    {
                        online = 3;
                    }
                    CysabexUserTreeNode utn = CreateNewUserTreeNode(dr["UserNo"].ToString(), dr["UserTName"].ToString(), (UserOnlineState)online);
                    utn._WorkGroupId = new string[] { gtn.Name };
                    utn.ContextMenuStrip = WorkGroupUserMenu;
                    users.Add(utn);
                }
                gtn._GroupIsLoaded = true;
                Invoke(new MyVoid(delegate
                {
                    lock (userListObj)
                    {
                        for (int i = gtn.Nodes.Count - 1; i >= 0; i--)
                        {
                            CysabexUserTreeNode old = gtn.Nodes[i] as CysabexUserTreeNode;
                            if (old == null || old._TreeType != 0)
                            {
                                gtn.Nodes.RemoveAt(i);
                            }
                        }
                        for (int i = 0; i < users.Count; i++)
                        {
                            gtn.Nodes.Insert(i, users[i]);
                        }
                    }
                }));
                ShowWorkGroupUserCount(gtn);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("载入部门成员异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 部门树中某用户的状态改变
        /// </summary>
        private void WorkGroupUserOnlineSet(string userNo, int online)
        {
            try
            {
                ClientServerDataClass.ClientGetWorkGroupUserList_SetUserOnline(userNo, online);
                Invoke(new MyVoid(delegate
                {
                    lock (userListObj)
                    {
                        foreach (TreeNode tn in treeCompanyList.Nodes.Find(userNo, true))
                        {
                            CysabexUserTreeNode utn = tn as CysabexUserTreeNode;
                            if (utn == null || utn._TreeType != 1)
                            {
                                continue;
                            }
                            utn._UserOnline = (UserOnlineState)online;
                            string key = online == 1 ? "在线" : online == 2 ? "正忙" : online == 4 ? "Web" : online == 5 ? "手机" : "下线";
                            utn.ImageKey = key;
                            utn.SelectedImageKey = key;
                        }
                    }
                }));
            }
            catch
            {
            }
        }

        /// <summary>
        /// 载入本人所在的群组与多人通讯
        /// </summary>
        private void LoadMsgGroupList()
        {
            try
            {
                Invoke(new MyVoid(delegate { msgGroupControl.MT = this; }));
                msgGroupControl.LoadMsgGroupList();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("载入群组异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 群组的离线消息
        /// </summary>
        private void LoadMsgGroupMsg()
        {
            try
            {
                msgGroupControl.LoadMsgGroupMsg();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("载入群组消息异常:" + ex.ToString());
            }
        }

        private void LoadRecordSound()
        {
            LoadRecordSound(0);
        }

        /// <summary>
        /// 服务器上给本人的语音留言：存入本人语音目录，并提示发送人
        /// </summary>
        private void LoadRecordSound(int type)
        {
            try
            {
                DataTable dt = ClientServerDataClass.ClientRecordSoundGet(ClientStaticDataClass.UserNo);
                if (dt == null)
                {
                    return;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    string sender = dt.Columns.Contains("RecordSender") ? dr["RecordSender"].ToString() : "";
                    byte[] bytes = dt.Columns.Contains("Record") ? dr["Record"] as byte[] : null;
                    if (bytes == null)
                    {
                        continue;
                    }
                    // the inbox (RecordSoundControls) lists new messages as <sound folder>\<sender>\*.nscd
                    string file = Path.Combine(Directory.CreateDirectory(Path.Combine(ClientStaticDataClass.GetUserRecordSoundFolder, sender)).FullName, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".nscd");
                    File.WriteAllBytes(file, bytes);
                    CysabexUserTreeNode stn = FindTreeNode(sender, (int)ClientStaticDataClass.TreeTypes.UserNode);
                    if (stn != null)
                    {
                        ShowMsgRsWindows(stn, GetUserIcon(sender, (int)ClientStaticDataClass.TreeTypes.UserNode), (int)ClientStaticDataClass.MsgShowWindowTypes.NormalMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("载入语音留言异常:" + ex.ToString());
            }
        }

        #endregion

        #region 联系人

        /// <summary>
        /// 把非联系人加入“临时联系人”
        /// </summary>
        public CysabexUserTreeNode MyOtherUserAdd(string userNo)
        {
            int online = 0;
            string name = userNo;
            try
            {
                online = ClientServerDataClass.ClientGetUserOnlineState(userNo);
                DataTable dt = ClientServerDataClass.ClientGetMyInfo(userNo);
                if (dt != null && dt.Rows.Count > 0)
                {
                    name = dt.Rows[0]["UserTName"].ToString();
                }
            }
            catch
            {
            }
            return MyOtherUserAdd(userNo, name, online);
        }

        public CysabexUserTreeNode MyOtherUserAdd(string userNo, string name, int online)
        {
            try
            {
                CysabexUserTreeNode stn = FindTreeNode(userNo, (int)ClientStaticDataClass.TreeTypes.UserNode);
                if (stn != null)
                {
                    return stn;
                }
                if (online == 6)
                {
                    online = 3;
                }
                stn = CreateNewUserTreeNode(userNo, name, (UserOnlineState)online);
                stn.ContextMenuStrip = UserDorpdownMenu;
                ClientServerDataClass.ClientUserFriendAdd(ClientStaticDataClass.UserNo, userNo, "", MyOtherLinkUser.Name);
                Invoke(new MyTreeNodeAddTreeNode(MyTreeViewAddTreeNode_Fun), MyOtherLinkUser, stn);
                SetFriendNumCount(MyOtherLinkUser);
                return stn;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("加入临时联系人异常:" + ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// 保存一条聊天记录到本地数据库
        /// </summary>
        public void UserMsgSaveToLocal(string msgId, string fromUserNo, string toUserNo, string detail, string msgDateTime, ClientUserDataBaseClass.UserMsgType msgType, int isRead)
        {
            try
            {
                ClientUserDataBaseClass.UserMsgInsert(msgId, fromUserNo, toUserNo, detail, msgDateTime, (int)msgType);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("保存聊天记录异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 打开与联系人的聊天窗口并显示其记录
        /// </summary>
        public void OpenShowMsgForm(CysabexUserTreeNode stn)
        {
            if (stn == null)
            {
                return;
            }
            OpenUserMsgForm(stn);
            // 消息记录: the chat window's message-record panel, as its own record button shows it
            CysabexUserTreeNode n = FindTreeNode(stn._UserNo, 1);
            if (n != null && n._UserMsg_Form != null) n._UserMsg_Form.showmsg_fun();
        }

        #endregion
        #region 聊天窗口的辅助操作

        /// <summary>
        /// 截取屏幕，截图存入临时目录并插入窗口的输入框（同 MsgGroupForm.CopyScreens）
        /// </summary>
        public void CopyScreens(Form owner)
        {
            try
            {
                CopyScreen cs = new CopyScreen();
                if (cs.ShowDialog(owner) == DialogResult.OK && cs.myimg != null)
                {
                    string strpath = Path.Combine(ClientStaticDataClass.GetUserTempFileFolder, Guid.NewGuid().ToString("N") + ".jpg");
                    cs.myimg.Save(strpath, System.Drawing.Imaging.ImageFormat.Jpeg);
                    if (owner is MsgForm) ((MsgForm)owner).InsImage(strpath);
                    if (owner is MsgGroupForm) ((MsgGroupForm)owner).InsImage(strpath);
                }
                cs.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("截屏异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 把收到的文件转发给选定的联系人
        /// </summary>
        public void ForwardingFile(string filePath)
        {
            try
            {
                if (!File.Exists(filePath) && !Directory.Exists(filePath))
                {
                    return;
                }
                SelectUserForm suf = new SelectUserForm();
                suf.MT = this;
                suf.IsSelectMine = false;
                if (suf.ShowDialog() == DialogResult.OK && suf._SelectUserNodeList != null)
                {
                    foreach (CysabexUserTreeNode stn in suf._SelectUserNodeList)
                    {
                        SendFileToUser(stn, new string[] { filePath });
                    }
                }
                suf.Dispose();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("转发文件异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 打开与联系人的聊天窗口并发送文件
        /// </summary>
        public void SendFileToUser(CysabexUserTreeNode stn, string[] files)
        {
            try
            {
                if (stn == null || files == null || files.Length == 0)
                {
                    return;
                }
                if (InvokeRequired)
                {
                    Invoke(new MyVoid(delegate { SendFileToUser(stn, files); }));
                    return;
                }
                OpenUserMsgForm(stn);
                stn._UserMsg_Form.SendFile(files);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("发送文件异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 打开录音窗口，录制语音留言发给联系人
        /// </summary>
        public void OpenSendRecordSoundForm(CysabexUserTreeNode stn)
        {
            try
            {
                if (stn == null)
                {
                    return;
                }
                SendRecordSoundForm srf = new SendRecordSoundForm();
                srf._Utn = stn;
                srf.Show();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("打开语音留言异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 打开网络硬盘（个人文档）
        /// </summary>
        public void OpenUserDocument()
        {
            try
            {
                UserDocumentForm df = new UserDocumentForm();
                df.MT = this;
                df.Show();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("打开网络硬盘异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 入群申请的处理结果（CState 1 同意，2 拒绝）：同意时重新载入群组
        /// </summary>
        public void MsgGroupAddRequestAccept_fun(string msgGroupId, string cid, string detail, string adminUserNo, int state)
        {
            try
            {
                string title = state == 1 ? "加入群组申请已通过" : "加入群组申请被拒绝";
                Invoke(new MyVoidTStringFun(SystemMsgForm.AddSystemMsg), title, msgGroupId + " " + detail, adminUserNo);
                if (state == 1)
                {
                    msgGroupControl.LoadMsgGroupList();
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("入群申请结果异常:" + ex.ToString());
            }
        }

        #endregion

        #region 自动回复

        private string _AutoReTalkText;

        /// <summary>
        /// 选择自动回复内容；“取消回复”关闭自动回复，“自定义”编辑回复内容
        /// </summary>
        private void AutoReTalkMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem ti = sender as ToolStripMenuItem;
            if (ti == null)
            {
                return;
            }
            string text = ti.Text;
            if (ti == 取消回复ToolStripMenuItem || ti == 取消回复ToolStripMenuItem1)
            {
                text = null;
            }
            else if (ti == 自定义ToolStripMenuItem || ti == 自定ToolStripMenuItem)
            {
                DefineReTalkForm.OpenConfig();
                text = DefineReTalkForm.GetReTalkText();
                if (text == "")
                {
                    return;
                }
            }
            _AutoReTalkText = text;
            foreach (ToolStripMenuItem t in new ToolStripMenuItem[] { 取消回复ToolStripMenuItem1, 工作中请勿打搅ToolStripMenuItem1, 事务繁忙不便回复ToolStripMenuItem1, 哈哈正在吃饭ToolStripMenuItem1, 在休息请稍候ToolStripMenuItem1, 自定义ToolStripMenuItem,
                取消回复ToolStripMenuItem, 工作中请勿打搅ToolStripMenuItem, 事务繁忙不便回复ToolStripMenuItem, 哈哈正在吃饭ToolStripMenuItem, 在休息请稍候ToolStripMenuItem, 自定ToolStripMenuItem })
            {
                t.Checked = t.Text == ti.Text && text != null;
            }
        }

        /// <summary>
        /// 设置了自动回复时，把回复内容发给来信人
        /// </summary>
        private void AutoReTalk_Fun(string showtext, SelnoRex_Msg_Sturct sns)
        {
            try
            {
                string text = _AutoReTalkText;
                if (string.IsNullOrEmpty(text) || showtext == null || sns.UserNo == ClientStaticDataClass.UserNo)
                {
                    return;
                }
                CysabexUserTreeNode stn = FindTreeNode(sns.UserNo, (int)ClientStaticDataClass.TreeTypes.UserNode);
                SelnoRex_UserMsg_Sturct um = new SelnoRex_UserMsg_Sturct();
                um.ID = Guid.NewGuid().ToString("N");
                um.UserNo = ClientStaticDataClass.UserNo;
                um.ToUserNo = sns.UserNo;
                um.Detail = "[自动回复] " + System.Web.HttpUtility.HtmlEncode(text);
                um.MsgDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                SelnoRex_Msg_Sturct reply = new SelnoRex_Msg_Sturct();
                reply.Id = um.ID;
                reply.DataHead = "UMSG";
                reply.UserNo = ClientStaticDataClass.UserNo;
                reply.ToUserNo = sns.UserNo;
                reply.Detail = SelnoRex_Standard_Class.ObjectToBytes(um);
                SendDataToUser(reply, stn);
                UserMsgSaveToLocal(um.ID, ClientStaticDataClass.UserNo, sns.UserNo, um.Detail, um.MsgDateTime, ClientUserDataBaseClass.UserMsgType.Msg, 0);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("自动回复异常:" + ex.ToString());
            }
        }

        #endregion

        #region 服务器链接

        /// <summary>
        /// 服务器链接（LType 不为 1）：放到底部工具条，单击用浏览器打开
        /// </summary>
        private void addServerBottomPage(DataRow dr)
        {
            try
            {
                Image img = CysabexStudioClass.Drawing.ImageConvert.ByteToImage(dr["LIcon"] as byte[]);
                if (img == null)
                {
                    return;
                }
                string url = dr["LLinkAddress"].ToString().Replace("{userno}", ClientStaticDataClass.UserNo).Replace("{password}", ClientStaticDataClass.UserPass).Replace("{server}", ClientStaticDataClass.ServerIp).Replace("{username}", ClientStaticDataClass.UserNode._UserTName);
                if (url.IndexOf("{workgroup}") != -1)
                {
                    string[] groups = ClientServerDataClass.ClientGetUserWorkGroup(ClientStaticDataClass.UserNo);
                    url = url.Replace("{workgroup}", groups == null || groups.Length == 0 ? "" : groups[0]).Replace(@"\", "/");
                }
                string title = dr["LTitle"].ToString();
                Invoke(new MyVoid(delegate
                {
                    CysabexImageFlatPanel btn = new CysabexImageFlatPanel();
                    btn.Name = "Bottom_" + dr["LId"].ToString();
                    btn.Size = new Size(20, 20);
                    btn.BackgroundImageLayout = ImageLayout.Center;
                    btn.BackgroundImage = CysabexStudioClass.Drawing.ImageConvert.ReSetImageSize(img, 16, 16);
                    btn.Tag = url;
                    btn.MouseClick += delegate
                    {
                        try
                        {
                            Process.Start(ClientStaticDataClass.DefaultWebBrowserFilePath(), url);
                        }
                        catch
                        {
                        }
                    };
                    ButtomToolBarAddItem(btn, title);
                }));
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("加入服务器链接异常:" + ex.ToString());
            }
        }

        #endregion
    }
}
