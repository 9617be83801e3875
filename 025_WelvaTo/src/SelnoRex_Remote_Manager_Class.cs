/*
 * Implements a tool plugin for a host that uses SelnoRex_Tools_Interface. It gives the host fixed
 * identity values, an icon and settable user-session fields, and opens a Remote_Manager_Client
 * window when asked. The host should set the user number and server address before calling _Show,
 * because those two values are copied into each new window only when it is created. Later changes
 * do not reach a window that is already open.
 */
using System.Drawing;
using PriteTix;
namespace WelvaTo
{
    public class SelnoRex_Remote_Manager_Class : SelnoRex_Tools_Interface
    {
        private string _userid;
        private string _userno;
        private string _username;
        private string _serverip;
        private string _userpass;
        private bool _islogined;
        /// <summary>
        /// Holds at most one window at a time. _Show reuses it until it has been disposed.
        /// </summary>
        private Remote_Manager_Client RClient;
        #region SelnoRex_Tools_Interface 成员
        public string _ID
        {
            get
            {
                // Returning a constant keeps the plugin's ID the same for every instance and every
                // run.
                return "e490c9d8-cabd-49da-9340-457d4fba9589";
            }
        }

        public string _Product
        {
            get 
            {
                return "远程维护";
            }
        }

        public string _Company
        {
            get 
            {
                return "ZenroTor";
            }
        }

        public void _Show()
        {
            // There are three cases: no window yet, a window that was closed and disposed, or a
            // window still open. The first two cases build a fresh window with the current user
            // number and server address. The third case only brings the existing window to the
            // front, so it keeps the values it was created with.
            if (RClient == null)
            {
                RClient = new Remote_Manager_Client();
                RClient._UserNo = _userno;
                RClient._ServerIp = _serverip; 
                RClient.Show();
            }
            else if (RClient.IsDisposed)
            {
                RClient = new Remote_Manager_Client();
                RClient._UserNo = _userno;
                RClient._ServerIp = _serverip; 
                RClient.Show();
            }
            else
            {
                RClient.Activate();
            }
        }

        public Image _Icon
        {
            get 
            {
                return Resource1._111;
            }
        }

        /// <summary>
        /// Only read by _Show when it creates a window. Setting it while a window is open does not
        /// change that window.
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
        /// <summary>
        /// Like _UserNo, only copied into a window when _Show creates one.
        /// </summary>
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

        #endregion
    }
}
