/*
 * Lets the host send and receive SMS text messages. The host fills in the login and selection
 * properties and calls _Show, which opens or reuses one GSM_SendMSG window per selected recipient.
 * Those windows call SendMsgToServer, which logs each message as an XML file under the user's
 * documents folder and then raises OnSendDate with a tab-separated payload. Incoming bytes reach
 * _ReceiveData and are parsed on a pool thread; text messages are then marshalled to the control
 * given to _SetInvokeObj, where ShowRecvMsg opens a popup, plays a sound and logs the message.
 * Work-group and user lists are requested through events, arrive later through _UpdateWorkGroup
 * and _UpdateUserList, and are stored in static tables that GetWorkGroupList and GetUserListTable
 * poll.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading;
using PriteTix;
using CysabexStudioClass;

namespace DrabeTra
{
    public class GSM_Plugins_Class : SelnoRex_Tools_Interface, SelnoRex_Tools_UserDropMenu_Interface, SelnoRex_Tools_Msg_Interface, SelnoRex_Tools_Extend_Interface
    {
        /// <summary>
        /// Open send windows, at most one per recipient number; every access takes a lock on the
        /// list itself, and each window is removed from it when it is disposed.
        /// </summary>
        private List<GSM_SendMSG> _SendWindowsList = new List<GSM_SendMSG>();
        
        #region 接口
        public string _ID
        {
            get
            {
                return "780eb0f5-5a14-4286-ad9c-b5dd94a3d888";
            }
        }

        public string _Product
        {
            get
            {
                return "手机短信";
            }
        }

        public string _Company
        {
            get
            {
                return "示例开发团队";
            }

        }

        /// <summary>
        /// Every exception is swallowed here, so a failure to open the window leaves no trace.
        /// </summary>
        public void _Show()
        {
            try
            {
                OpenSendGsmMsgWindows();
            }
            catch { }
        }

        public Image _Icon
        {
            get { return Labs.gsmMSG_20; }
        }

        /// <summary>
        /// Writes the static _userno, so the number is shared by every instance and also names the
        /// log folder in GetAPPFolder.
        /// </summary>
        public string _UserNo
        {
            get
            {
                return _userno;
            }
            set
            {
                _userno = value;
            }
        }

        public string _UserId
        {
            get
            {
                return _userid;
            }
            set
            {
                _userid = value;
            }
        }

        public string _UserName
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }

        public string _UserPassWord
        {
            get
            {
                return _userpass;
            }
            set
            {
                _userpass = value;
            }
        }

        public bool _IsLogined
        {
            get
            {
                return _islogined;
            }
            set
            {
                _islogined = value;
            }
        }

        public string _ServerIp
        {
            get
            {
                return _serverip;
            }
            set
            {
                _serverip = value;
            }
        }

        public event OnRequestSetFormSizeEventArgsHandler OnSetFormSize;

        public event OnRequestSetFormLocationEventArgsHandler OnSetFormLocation;

        public string _ShowText
        {
            get { return this._Product; }
        }

        /// <summary>
        /// Reads and writes the same field as _SelectedUserNo, so setting either property changes
        /// both.
        /// </summary>
        public string _SelectedUserId
        {
            get
            {
                return _SelectUserNo;
            }
            set
            {
                _SelectUserNo = value;
            }
        }

        public string _SelectedUserNo
        {
            get
            {
                return _SelectUserNo;
            }
            set
            {
                _SelectUserNo = value;
            }
        }

        public string _SelectedUserName
        {
            get
            {
                return _SelectUserName;
            }
            set
            {
                _SelectUserName = value;
            }
        }

        public DataTable _SelectedUserData
        {
            get
            {
                return _SelectUserDataTable;
            }
            set
            {
                _SelectUserDataTable = value;
            }
        }

        public bool _IsShowIcon
        {
            get { return false; }
        }

        public bool _IsOnline
        {
            get
            { return _isOnline; }
            set
            { _isOnline = value; }
        }

        /// <summary>
        /// Returns at once; parsing runs on a thread-pool thread in RecvData_Fun, so the host's
        /// receive path does not wait for the UI work that follows.
        /// </summary>
        public void _ReceiveData(object oj)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(RecvData_Fun), oj);
        }

        /// <summary>
        /// Stores the reply that GetUserListTable is polling for; the table is static, so
        /// GSM_SelectUsers reads it directly.
        /// </summary>
        public void _UpdateUserList(DataTable userlist_dt)
        {
            try
            {
                _UserListTable = userlist_dt;
            }
            catch { }
        }

        public void _UpdateWorkGroup(DataTable workgroup_dt)
        {
            try
            {
                _WorkGroupTable = workgroup_dt;
            }
            catch { }
        }

        public void _UserOnline(string userid, string user_online_type, string userip)
        {

        }

        public void _UserOutLine(string userid)
        {

        }

        public event OnSendEventArgsHandler OnSendDate;
        public event OnGetUserListHandler OnGetUserList;
        public event OnGetWorkGroupHandler OnGetWorkGroup;
        public event OnOpenUserMsgFormEventArgsHandler OnOpenUserMsgForm;

        /// <summary>
        /// Raises the request and then polls for the reply 120 times at 500 ms, so it gives up
        /// after about 60 seconds and blocks the calling thread meanwhile. Once the table has
        /// arrived it is reused and no new request is raised. Any exception, including one from
        /// raising the event, yields false unless the table was already set.
        /// </summary>
        public bool GetWorkGroupList()
        {
            if (_WorkGroupTable != null) return true;
            try
            {
                OnGetWorkGroup(this, new EventArgs());
                for (int i = 0; i < 120; i++)
                {
                    if (_WorkGroupTable != null) return true;
                    Thread.Sleep(500);
                }
            }
            catch { }
            return (_WorkGroupTable != null);
        }

        public bool GetUserListTable(string workGroupId)
        {
            try
            {
                // Clearing the table first means the poll below only succeeds on the reply to this
                // request, not on a list left over from an earlier group.
                _UserListTable = null;
                CysabexGetWorkGroupUsersEventArgs getWorkGroupUsers_e = new CysabexGetWorkGroupUsersEventArgs();
                getWorkGroupUsers_e.WorkGroupId = workGroupId;
                OnGetUserList(this, getWorkGroupUsers_e);
                for (int i = 0; i < 120; i++)
                {
                    if (_UserListTable != null) return true;
                    System.Threading.Thread.Sleep(500);
                }
            }
            catch { }
            return (_UserListTable != null);
        }
        #endregion

        #region 开启GSM发送窗口

        /// <summary>
        /// 开启GSM发送窗口
        /// </summary>
        void OpenSendGsmMsgWindows()
        {
            try
            {
                // Both the number and the name of the selected user must be set; otherwise the
                // call does nothing.
                if ((_SelectUserNo == null) || (_SelectUserName == null))
                {
                    return;
                }
                // A window already open for the same recipient number is reused, so selecting that
                // user again brings it forward instead of opening a second one.
                GSM_SendMSG _Send = GetSendWindows();
                if (_Send == null)
                {
                    _Send = new GSM_SendMSG();
                    _Send._ToUserNo = _SelectUserNo;
                    _Send._ToUserName = _SelectUserName;
                    // The mobile number comes from the UserMobile column of the first row; if the
                    // table is null, empty or lacks that column, the number stays unset and the
                    // window still opens.
                    try { _Send._ToUserMobile = _SelectUserDataTable.Rows[0]["UserMobile"].ToString(); }
                    catch { }
                    _Send.MTClass = this;
                    // Removing the window from the list on disposal lets a later call for the same
                    // user create a fresh window.
                    _Send.Disposed += new EventHandler(send_Disposed);

                    lock (_SendWindowsList)
                    {
                        _SendWindowsList.Add(_Send);
                    }
                }
                // Show and Activate run for both new and reused windows.
                _Send.Show();
                _Send.Activate();
            }
            catch { }
        }

        void send_Disposed(object sender, EventArgs e)
        {
            try
            {
                lock (_SendWindowsList)
                {
                    _SendWindowsList.Remove(sender as GSM_SendMSG);
                }
            }
            catch { }
        }

        GSM_SendMSG GetSendWindows()
        {
            try
            {
                lock (_SendWindowsList)
                {
                    foreach (GSM_SendMSG l in _SendWindowsList)
                    {
                        if (l._ToUserNo == _SelectUserNo)
                            return l;
                    }
                }
            }
            catch { }
            return null;
        }

        public void OpenGSM_MsgList()
        {
            try
            {
                // A list window is created when none exists or when the previous one has been
                // disposed; in every case it is then restored from minimized and activated.
                if (_GSM_MSGList == null)
                {
                    _GSM_MSGList = new GSM_MSGList();
                    _GSM_MSGList.Show();
                }
                if (_GSM_MSGList.IsDisposed)
                {
                    _GSM_MSGList = new GSM_MSGList();
                    _GSM_MSGList.Show();
                }
                if (_GSM_MSGList.WindowState == FormWindowState.Minimized)
                {
                    _GSM_MSGList.WindowState = FormWindowState.Normal;
                }
                _GSM_MSGList.Activate();
            }
            catch { }
        }
        #endregion

        #region 接收数据处理

        /// <summary>
        /// The payload is UTF-8 text split on tabs, and the first field chooses the action. Code
        /// "0" sets the access flag from field 1 (True or False text) and stores field 2. Code "1"
        /// hands field 1 to ShowRecvMsg on the UI thread. Other codes are ignored; malformed input
        /// or an unset invoke control ends in the empty catch.
        /// </summary>
        void RecvData_Fun(object obj)
        {
            try
            {
                byte[] gsmmsg = obj as byte[];
                if (gsmmsg == null) return;
                string[] strArray = Encoding.UTF8.GetString(gsmmsg).Split('\t');
                switch (strArray[0])
                {
                    case "0":
                        _IsAccess = bool.Parse(strArray[1]);
                        _AuthCompany = strArray[2];
                        break;
                    case "1":
                        // ShowRecvMsg creates forms, so it must run on the thread that owns
                        // _InvokeObj; Invoke waits until it has finished.
                        _InvokeObj.Invoke(new MyInvokeFun(ShowRecvMsg), strArray[1]);
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// 发送短信給联系人
        /// </summary>
        public void SendMsgToServer(string toUserNo, string toUserName, string toUserMobile, string detailText)
        {
            try
            {
                // The message is logged before it is sent, so an error while writing the file goes
                // to the catch and nothing is sent; the user sees the error text in a message box.
                DataTable gsm_Table = new DataTable("GSM_Msg");
                gsm_Table.Columns.Add("UserNo");
                gsm_Table.Columns.Add("ToUserNo");
                gsm_Table.Columns.Add("ToUserNoName");
                gsm_Table.Columns.Add("ToMobile");
                gsm_Table.Columns.Add("Detail");
                gsm_Table.Columns.Add("DateTime");
                string WriteMsgDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                DataRow dr = gsm_Table.NewRow();
                dr["UserNo"] = _userno;
                dr["ToUserNo"] = toUserNo;
                dr["ToUserNoName"] = toUserName;
                dr["ToMobile"] = toUserMobile;
                dr["Detail"] = detailText;
                dr["DateTime"] = WriteMsgDate;
                gsm_Table.Rows.Add(dr);

                // The path is <Documents>\SelnoRex\<userno>\GSM_Msg\yyyy-MM-dd\yyyy-MM-dd
                // HH.mm.ss.xml. The file name uses dots because Windows file names cannot contain
                // ':'. Two messages logged in the same second get the same name, and the later
                // write replaces the earlier one.
                string filePath = Path.Combine(GetAPPFolder, DateTime.Now.ToString("yyyy-MM-dd"));
                Directory.CreateDirectory(filePath);
                gsm_Table.WriteXml(Path.Combine(filePath, DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss") + ".xml"), System.Data.XmlWriteMode.WriteSchema);
                gsm_Table.Dispose();

                // Fields follow the GSM-MSG tag in this order: sender number, sender name,
                // recipient number, recipient name, mobile and text, each ending in a tab. For
                // example, text hi to recipient 9 ends in "\t9\t<name>\t<mobile>\thi\t".
                StringBuilder _Sb = new StringBuilder();
                _Sb.Append("GSM-MSG\t");
                _Sb.Append(_userno + "\t");
                _Sb.Append(_username + "\t");
                _Sb.Append(toUserNo + "\t");
                _Sb.Append(toUserName + "\t");
                _Sb.Append(toUserMobile + "\t");
                _Sb.Append(detailText + "\t");

                CysabexSendEventArgs send_e = new CysabexSendEventArgs();
                send_e.SenderID = _userno;
                send_e.ToUserID = toUserNo;
                send_e.SendToType = CysabexSendtoType.SendToSevice;
                send_e.SendBytes = Encoding.UTF8.GetBytes(_Sb.ToString());
                OnSendDate(this, send_e);
            }
            catch (Exception err)
            {
                Dialog.ShowMsgBox("信息发送失败:" + err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// This is static and depends only on the static _userno; a null number becomes an empty
        /// string through the concatenation. Each read creates the folder if it is missing and
        /// ignores any failure, returning the path either way.
        /// </summary>
        public static string GetAPPFolder
        {
            get
            {
                string strdir = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "SelnoRex", "" + GSM_Plugins_Class._userno, "GSM_Msg");
                try
                {
                    if (!Directory.Exists(strdir))
                        Directory.CreateDirectory(strdir);
                }
                catch { }
                return strdir;
            }
        }

        /// <summary>
        /// The message is split on NUL characters. Fields 0 and 1 go to the popup and into the
        /// log's sender column as "1(0)", and field 2 is the body; for "a\0b\0hello" the logged
        /// sender is "b(a)". With fewer than three fields the empty catch is reached before any
        /// window opens.
        /// </summary>
        void ShowRecvMsg(string msg)
        {
            try
            {
                string[] strArray = msg.Split('\0');
                string msgdetail = strArray[2];
                GSM_MSGShow _MSGShow = new GSM_MSGShow();
                // The popup appears minimized and FlashWindow then highlights it once.
                _MSGShow.WindowState = FormWindowState.Minimized;
                _MSGShow.MTClass = this;
                _MSGShow.Show();
                _MSGShow.SetMsg(strArray[0], strArray[1], msgdetail);
                FlashWindow(_MSGShow.Handle, true);

                // The sound file is looked up relative to the application's startup folder.
                PlaySound.Play(Application.StartupPath + @"\Sound\systemmsg.wav");

                // The received-message log has no ToMobile column, unlike the sent log in
                // SendMsgToServer. The file naming is the same, so two messages logged in the same
                // second share one file name.
                DataTable gsm_Table = new DataTable("GSM_Msg");
                gsm_Table.Columns.Add("UserNo");
                gsm_Table.Columns.Add("ToUserNo");
                gsm_Table.Columns.Add("ToUserNoName");
                gsm_Table.Columns.Add("Detail");
                gsm_Table.Columns.Add("DateTime");
                string WriteMsgDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                DataRow dr = gsm_Table.NewRow();
                dr["UserNo"] = strArray[1] + "(" + strArray[0] + ")";
                dr["ToUserNo"] = _userno;
                dr["ToUserNoName"] = _username;
                dr["Detail"] = msgdetail;
                dr["DateTime"] = WriteMsgDate;
                gsm_Table.Rows.Add(dr);
                
                string filePath = Path.Combine(GetAPPFolder, DateTime.Now.ToString("yyyy-MM-dd"));
                Directory.CreateDirectory(filePath);
                gsm_Table.WriteXml(Path.Combine(filePath, DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss") + ".xml"), System.Data.XmlWriteMode.WriteSchema);
                gsm_Table.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Win32 call; with bInvert set to true it toggles the window's caption highlight once.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool FlashWindow(IntPtr hWnd, bool bInvert);
        #endregion
        /// <summary>
        /// Static; set by message code 0 in RecvData_Fun and shared by all instances.
        /// </summary>
        public static bool _IsAccess;
        public string _AuthCompany;
        /// <summary>
        /// Static and public, so GetAPPFolder and every instance read the same login number.
        /// </summary>
        public static string _userno;
        private string _userid;
        private string _username;
        private string _serverip;
        private string _userpass;
        private bool _islogined;
        private bool _isOnline = false;
        /// <summary>
        /// Static control whose thread runs ShowRecvMsg; it must be set through _SetInvokeObj
        /// before any incoming message with code 1 can be shown.
        /// </summary>
        private static Control _InvokeObj;
        private string _SelectUserNo;
        private string _SelectUserName;
        private DataTable _SelectUserDataTable;
        /// <summary>
        /// Static reply tables shared with GSM_SelectUsers, which reads them once the polling
        /// methods return true.
        /// </summary>
        public static DataTable _UserListTable;
        public static DataTable _WorkGroupTable;
        private GSM_MSGList _GSM_MSGList;
        
        public void _SetInvokeObj(object obj)
        {
            // A non-Control argument leaves the field null, because 'as' yields null instead of
            // throwing.
            try { _InvokeObj = obj as Control; }
            catch { }
        }

        public delegate void MyInvokeFun(string msg);

        /// <summary>
        /// Expects exactly four strings, in the order recipient number, recipient name, mobile and
        /// text; any other input returns null. A result of "OK" only means SendMsgToServer
        /// returned, because that method reports its own errors in a message box.
        /// </summary>
        public object _SendObjToInterface(object obj)
        {
            try
            {
                if (obj == null) return null;
                string[] strArray = obj as string[];
                if (strArray == null) return null;
                if (strArray.Length != 4) return null;
                SendMsgToServer(strArray[0], strArray[1], strArray[2], strArray[3]);
                return "OK";
            }
            catch { }
            return null;
        }
    }
}
