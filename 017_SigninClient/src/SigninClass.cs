/*
 * Runs a sign-in plugin that the host drives through three interfaces: the host fills in the user
 * and server fields, and the plugin talks to the server only through the OnSendDate event. When
 * the plugin is selected, it resets the Signin form and sends a "请求" line carrying the user
 * number. Replies arrive through _ReceiveData and are decoded as UTF-8. The first line of each
 * reply picks which method of the shared, lazily created Signin form handles it.
 */
using System;
using System.Text;
using PriteTix;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


namespace SigninClient
{
    public class SigninClass : PriteTix.SelnoRex_Tools_Interface, PriteTix.SelnoRex_Page_Interface, PriteTix.SelnoRex_Tools_Msg_Interface
    {
        #region 报文交换接口
        public event PriteTix.OnRequestSetFormLocationEventArgsHandler OnSetFormLocation;
        public event PriteTix.OnRequestSetFormSizeEventArgsHandler OnSetFormSize;

        public string _Company
        {
            get { return "quarotec"; }
        }

        public string _ID
        {
            get { return "6ce7876f-5a4e-4b59-8106-9940abe8b805"; }
        }

        public Image _Icon
        {
            get{return SigninClient.Resource1.dw;}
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

        public string _Product
        {
            get { return "打卡签到"; }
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

        public void _Show()
        {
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
                return _usertname;
            }
            set
            {
                _usertname = value;
            }
        }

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

        public string _UserPassWord
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }
        #endregion
        public bool _IsSelected
        {
            get { return _isselect; }
            set { _isselect = value; }
        } 
        
        /// <summary>
        /// Backing fields for the host-set properties. Each property reads and writes its field
        /// directly, with no checks.
        /// </summary>
        bool _islogined;
        string _serverip;
        string _userid;
        string _usertname;
        string _userno;
        string _password;
        bool _isselect = false;
        /// <summary>
        /// Cached form, created only through _ParentSigninForm so that a disposed instance is never
        /// handed out.
        /// </summary>
        Signin _Signin;
        
        #region 功能化
        public void _Load()
        {
        }

        /// <summary>
        /// Does nothing until _userno has been set, because only null is checked: an empty string
        /// still sends. Any exception from the form or the send is swallowed.
        /// </summary>
        public void _OnSelected()
        {
            try
            {
                if (_userno == null)
                {
                    return;
                }
                _ParentSigninForm.SetNormal();
                // For user number 1001 the payload is the two lines "请求" and "1001".
                SendDataToServer("请求\n" + _UserNo);
            }
            catch
            {
            }
        }
        public Form _ParentFrom
        {
            get { return _ParentSigninForm; }
        }
        /// <summary>
        /// Every form access goes through this getter. It builds a new Signin when none exists or
        /// the old one was disposed, and sets _SC so that the form can call back into this
        /// instance.
        /// </summary>
        public Signin _ParentSigninForm{
            get 
            {
                if (_Signin == null)
                {
                    _Signin = new Signin();
                    _Signin._SC = this;
                }
                if (_Signin.IsDisposed)
                {
                    _Signin = new Signin();
                    _Signin._SC = this;
                }
                return _Signin;
            }}
        #endregion
		#region 消息报文接口
        public event PriteTix.OnGetUserListHandler OnGetUserList;
        public event PriteTix.OnGetWorkGroupHandler OnGetWorkGroup;
        public event PriteTix.OnOpenUserMsgFormEventArgsHandler OnOpenUserMsgForm;
        public event PriteTix.OnSendEventArgsHandler OnSendDate;
        bool _isonline;
        public bool _IsOnline
        {
            get
            {
                return _isonline;
            }
            set { _isonline = value; }
        }

        #endregion

        /// <summary>
        /// Entry point the host uses to deliver server data, forwarded to RecvData.
        /// </summary>
        public void _ReceiveData(object oj)
        {
            RecvData(oj);
        }
        public void _UpdateUserList(System.Data.DataTable userlist_dt)
        {
            
        }
        public void _UpdateWorkGroup(System.Data.DataTable workgroup_dt)
        {
        }
        public void _UserOnline(string userid, string user_online_type, string userip)
        {
        }
        public void _UserOutLine(string userid)
        {
        }
        public void RecvData(object obj)
        {
            try
            {
                // If obj is not a byte[], the cast gives null, GetString throws, and the catch
                // drops the message.
                string str = System.Text.Encoding.UTF8.GetString((obj as byte[]));
                string s1 ;
                // The tag is the text before the first newline, or the whole string if there is
                // none. For example, "位置\nabc" yields "位置".
                s1 = str.Split('\n')[0];
                switch (s1)
                {
                    case "位置":
                        // The named handlers receive the full decoded text, tag line included.
                        _ParentSigninForm.SetInfo(str);
                        break;
                    case "打卡反馈":
                        _ParentSigninForm.SigninCallback(str);
                        break;
                    default:
                        // Unrecognised tags pass the raw bytes rather than the decoded string.
                        _ParentSigninForm.SetDataList((obj as byte[]));
                        break;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Wraps the text as a non-message, UTF-8 payload addressed to the service, with this user
        /// as sender and an empty target user. If no handler is attached to OnSendDate, the call
        /// throws and the catch drops the data.
        /// </summary>
        public  void SendDataToServer(string data)
        {
            try
            {
                PriteTix.CysabexSendEventArgs SisenSendEventArgs = new CysabexSendEventArgs();
                SisenSendEventArgs.SendBytes = System.Text.Encoding.UTF8.GetBytes(data);
                SisenSendEventArgs.IsMsg = false;
                SisenSendEventArgs.SenderID = _UserNo;
                SisenSendEventArgs.ToUserID = "";
                SisenSendEventArgs.SendToType = PriteTix.CysabexSendtoType.SendToSevice;
                OnSendDate(this, SisenSendEventArgs);
            }
            catch
            {

            }
        }
    }
}
