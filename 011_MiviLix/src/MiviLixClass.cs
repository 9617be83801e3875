using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using CysabexStudioClass;
using PriteTix;

namespace MiviLix
{
    /// <summary>
    /// 网络会议客户端插件：宿主加载后打开会议室列表，经宿主收发会议消息
    /// </summary>
    public class MiviLixClass : SelnoRex_Tools_Interface, SelnoRex_Tools_Msg_Interface, SelnoRex_Tools_SendFile_Interface
    {
        public delegate void OnReceiveHandler(object sender, MiviLixMsgEvents e);
        public delegate void OnUserOnLineChangeHandler(string id, string state);

        /// <summary>
        /// 收到会议消息
        /// </summary>
        public event OnReceiveHandler OnReceive;
        /// <summary>
        /// 用户下线
        /// </summary>
        public event OnUserOnLineChangeHandler OnUserOnLineChange;

        public event OnRequestSetFormSizeEventArgsHandler OnSetFormSize;
        public event OnRequestSetFormLocationEventArgsHandler OnSetFormLocation;
        public event OnSendEventArgsHandler OnSendDate;
        public event OnGetUserListHandler OnGetUserList;
        public event OnGetWorkGroupHandler OnGetWorkGroup;
        public event OnOpenUserMsgFormEventArgsHandler OnOpenUserMsgForm;
        public event OnSendFileEventArgsHandler OnSendFile;

        private NetmeetingMainHome _MainHome;
        private List<string> _SendedList = new List<string>();

        #region 插件信息
        public string _ID
        {
            get { return "754c80ae-e095-461c-8e74-ddee12465cf6"; }
        }

        public string _Product
        {
            get { return "网络会议"; }
        }

        public string _Company
        {
            get { return "CysabexStudio"; }
        }

        /// <summary>
        /// 主程序左边按钮的图标（空白占位图）
        /// </summary>
        public Image _Icon
        {
            get { return new Bitmap(20, 20); }
        }
        #endregion

        #region 用户信息
        public string _UserNo { get; set; }
        public string _UserId { get; set; }
        public string _UserName { get; set; }
        public string _UserPassWord { get; set; }
        public bool _IsLogined { get; set; }
        public string _ServerIp { get; set; }
        public bool _IsOnline { get; set; }
        #endregion

        /// <summary>
        /// 打开会议室列表
        /// </summary>
        public void _Show()
        {
            if (_MainHome == null || _MainHome.IsDisposed)
            {
                _MainHome = new NetmeetingMainHome();
                _MainHome._SNC = this;
                _MainHome._ServerIP = _ServerIp;
            }
            _MainHome.Show();
            _MainHome.Activate();
        }

        /// <summary>
        /// 我的文档下的SelnoRex目录
        /// </summary>
        public static string GetSelnoRexFolder
        {
            get
            {
                string strDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelnoRex");
                try
                {
                    if (!Directory.Exists(strDir))
                    {
                        Directory.CreateDirectory(strDir);
                    }
                }
                catch { }
                return strDir;
            }
        }

        #region 发送
        /// <summary>
        /// 发送会议消息 [命令, 会议室ID, 用户ID, 用户名, ...]
        /// </summary>
        public void SendDate(string[] datas, CysabexSendtoType sendtype, string touserid)
        {
            if (OnSendDate == null) return;
            CysabexSendEventArgs e = new CysabexSendEventArgs();
            e.SenderID = _UserId;
            e.ToUserID = touserid;
            e.SendToType = sendtype;
            e.IsMsg = false;
            e.SendBytes = ObjectConvert.ObjectToBytes(datas);
            OnSendDate(this, e);
        }

        public void OpenUserMsgForm(string userid)
        {
            if (OnOpenUserMsgForm != null) OnOpenUserMsgForm(this, userid);
        }

        public void SendFile(CysabexSendFileEventArgs e)
        {
            if (OnSendFile != null) OnSendFile(this, e);
        }

        public List<string> SendedList
        {
            get { return _SendedList; }
        }

        public void _SendFileFinish(string filepath, bool IsFinish)
        {
            if (IsFinish) _SendedList.Add(filepath);
        }
        #endregion

        #region 接收
        /// <summary>
        /// 宿主转来的会议消息(SendDate发出的字节)
        /// </summary>
        public void _ReceiveData(object oj)
        {
            byte[] bytes = oj as byte[];
            if (bytes == null) return;
            string[] datas = ObjectConvert.BytesToObject(bytes) as string[];
            if (datas == null) return;
            MiviLixMsgEvents e = new MiviLixMsgEvents();
            e.Command = datas[0];
            e.DataObj = datas;
            if (OnReceive != null) OnReceive(this, e);
        }

        public void _UpdateUserList(DataTable userlist_dt)
        {
        }

        public void _UpdateWorkGroup(DataTable workgroup_dt)
        {
        }

        public void _UserOnline(string userid, string user_online_type, string userip)
        {
        }

        public void _UserOutLine(string userid)
        {
            if (OnUserOnLineChange != null) OnUserOnLineChange(userid, "0");
        }
        #endregion
    }
}
