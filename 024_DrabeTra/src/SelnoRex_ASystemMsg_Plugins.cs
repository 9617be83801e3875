using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using PriteTix;

namespace DrabeTra
{
    /// <summary>
    /// 本机消息接口插件：登录后开启 SelnoRex_Msg_Class（MsgCommand\*.sisenmsg 文件与 http://127.0.0.1:49876/SelnoRex_MsgService/），
    /// 把收到的命令作为打开聊天窗口、发送消息、发送文件的请求交给主程序。没有界面。
    /// </summary>
    public class SelnoRex_ASystemMsg_Plugins : SelnoRex_Tools_Interface, SelnoRex_Tools_Msg_Interface, SelnoRex_Tools_SendFile_Interface
    {
        private string _userid;
        private string _userno;
        private string _username;
        private string _serverip;
        private string _userpass;
        private bool _islogined = false;
        private bool _isonline = false;
        private List<string> _sendedList = new List<string>();

        #region SelnoRex_Tools_Interface 成员
        public string _ID
        {
            get { return "5b3c0d2e-8a41-4f6c-9e27-d1f0a6b4c713"; }
        }
        public string _Product
        {
            get { return "消息接口"; }
        }
        public string _Company
        {
            get { return "示例软件组"; }
        }
        public void _Show()
        {
        }
        public Image _Icon
        {
            get { return null; }
        }
        public string _UserNo
        {
            get { return _userno; }
            set { _userno = value; }
        }
        public string _UserId
        {
            get { return _userid; }
            set { _userid = value; }
        }
        public string _UserName
        {
            get { return _username; }
            set { _username = value; }
        }
        public string _UserPassWord
        {
            get { return _userpass; }
            set { _userpass = value; }
        }
        public bool _IsLogined
        {
            get { return _islogined; }
            set
            {
                _islogined = value;
                // 登录后开始接收本机命令
                if (_islogined)
                {
                    SelnoRex_Msg_Class.MT = this;
                    SelnoRex_Msg_Class.Strat();
                }
            }
        }
        public string _ServerIp
        {
            get { return _serverip; }
            set { _serverip = value; }
        }
        public event OnRequestSetFormSizeEventArgsHandler OnSetFormSize;
        public event OnRequestSetFormLocationEventArgsHandler OnSetFormLocation;
        #endregion

        #region SelnoRex_Tools_Msg_Interface 成员
        public bool _IsOnline
        {
            get { return _isonline; }
            set { _isonline = value; }
        }
        public void _ReceiveData(object oj)
        {
        }
        public void _UpdateUserList(DataTable userlist_dt)
        {
        }
        public void _UpdateWorkGroup(DataTable workgroup_dt)
        {
        }
        public event OnSendEventArgsHandler OnSendDate;
        public event OnGetUserListHandler OnGetUserList;
        public event OnGetWorkGroupHandler OnGetWorkGroup;
        public event OnOpenUserMsgFormEventArgsHandler OnOpenUserMsgForm;
        public void _UserOnline(string userid, string user_online_type, string userip)
        {
        }
        public void _UserOutLine(string userid)
        {
        }
        #endregion

        #region SelnoRex_Tools_SendFile_Interface 成员
        public List<string> SendedList
        {
            get { return _sendedList; }
        }
        public event OnSendFileEventArgsHandler OnSendFile;
        public void _SendFileFinish(string filepath, bool IsFinish)
        {
            lock (_sendedList)
            {
                _sendedList.Remove(filepath);
            }
        }
        #endregion

        /// <summary>
        /// 命令文件所在的 SelnoRex 文件夹（我的文档\SelnoRex）
        /// </summary>
        public static string GetMsgFolder
        {
            get
            {
                string strdir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelnoRex");
                try
                {
                    if (!Directory.Exists(strdir))
                        Directory.CreateDirectory(strdir);
                }
                catch { }
                return strdir;
            }
        }

        public void OpenUserMsgForm(string userno)
        {
            OnOpenUserMsgForm(this, userno);
        }

        public void SendMsg(CysabexSendEventArgs e)
        {
            OnSendDate(this, e);
        }

        public void SendFile(string touserno, string file)
        {
            lock (_sendedList)
            {
                _sendedList.Add(file);
            }
            CysabexSendFileEventArgs e = new CysabexSendFileEventArgs();
            e.ToUserID = touserno;
            e.FilePath = file;
            OnSendFile(this, e);
        }
    }
}
