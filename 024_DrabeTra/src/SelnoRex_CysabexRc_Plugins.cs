/*
 * Adapts a separate reminder program to the toolbox plug-in interface. It supplies a fixed ID,
 * product name, company name and icon, and its show method only launches the external program. The
 * user number, ID, name, password, login flag and server address are plain stored values: setting
 * them triggers nothing, and the launch passes none of them to the program. It has no UI-thread
 * object, form or settings file, so it needs no call order beyond creating it and calling _Show.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Net.Sockets;
using PriteTix;

namespace DrabeTra
{
    //工具箱日程提醒
    public class SelnoRex_CysabexRc_Plugins : SelnoRex_Tools_Interface
    {
        #region CysabexRc成员
        private string _userid;
        private string _userno;
        private string _username;
        private string _serverip;
        private string _userpass;
        /// <summary>
        /// Starts false, so the plug-in reports not logged in until the setter is called.
        /// </summary>
        private bool _islogined = false;
        #endregion

        #region 实现接口的相关成员
        /// <summary>
        /// Returns the same fixed string on every read. Unlike the news plug-in, this plug-in reads
        /// no settings file keyed on the ID.
        /// </summary>
        public string _ID
        {
            get { return "39c9d566-c4b6-419d-b3fc-680b44fcb888"; }
        }
        public string _Product
        {
            get { return "日程提醒"; }
        }
        public string _Company
        {
            get { return "示例软件组"; }
        }

        public void _Show()
        {
            // Starts CysabexRc.exe from the CysabexRc folder under the client's startup
            // directory. A missing file or a failed start is swallowed, so the toolbox click then
            // does nothing visible.
            try
            {
                //启动SisenRc
                System.Diagnostics.Process.Start(System.IO.Path.Combine(Application.StartupPath, "CysabexRc", "CysabexRc.exe"));
            }
            catch
            {
            }
        }

        public System.Drawing.Image _Icon
        {
            get
            {
                // Returns the image from Labs on every read, with no caching or null check here.
                return Labs._25;
            }
        }
        public string _UserNo
        {
            get
            {
                return this._userno;
            }
            set
            {
                this._userno = value;
            }
        }
        public string _UserId
        {
            get
            {
                return this._userid;
            }
            set
            {
                this._userid = value;
            }
        }
        public string _UserName
        {
            get
            {
                return this._username;
            }
            set
            {
                this._username = value;
            }
        }
        public string _UserPassWord
        {
            get
            {
                return this._userpass;
            }
            set
            {
                this._userpass = value;
            }
        }
        /// <summary>
        /// Setting this only records the flag; a login does not start the reminder program, which
        /// runs only when _Show is called.
        /// </summary>
        public bool _IsLogined
        {
            get
            {
                return this._islogined;
            }
            set
            {
                this._islogined = value;
            }
        }
        public string _ServerIp
        {
            get
            {
                return this._serverip;
            }
            set
            {
                this._serverip = value;
            }
        }

        public event OnRequestSetFormSizeEventArgsHandler OnSetFormSize;
        public event OnRequestSetFormLocationEventArgsHandler OnSetFormLocation;

        #endregion
    }
}
