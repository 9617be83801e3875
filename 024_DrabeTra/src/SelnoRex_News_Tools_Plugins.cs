/*
 * Adds a news page to the toolbox and shows it in a NewsForm. The product name can be overridden
 * by an ini file named after the plug-in ID. The page address comes from a txt file with the same
 * name, or else is built from the server address and an optional port file. Setting the login flag
 * to true starts a background thread that waits ten seconds before opening the page, while a
 * toolbox click opens it at once. Forms are created and activated through a UI control that the
 * host must pass to _SetInvokeObj first. A form that is still open is brought forward instead of
 * being opened again.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Net;
using System.IO;
using PriteTix;

namespace DrabeTra
{
    //工具箱主题资讯
    public class SelnoRex_News_Tools_Plugins : SelnoRex_Tools_Interface, SelnoRex_Tools_Extend_Interface
    {
        #region 主题资讯成员
        private string _userid;
        private string _userno;
        private string _username;
        public string _serverip;
        private string _userpass;
        private bool _islogined=false;
        /// <summary>
        /// Static, so the control given to any instance is shared by every instance of this class.
        /// </summary>
        private static Control _InvokeObj = null;      //跨线程访问ui线程的对象
        /// <summary>
        /// Holds the last opened form. It is checked with IsDisposed, so a form the user closed is
        /// replaced on the next show.
        /// </summary>
        private NewsForm _newsForm = null;             //主题资讯界面
        #endregion

        #region 实现接口的相关成员
        public string _ID
        {
            get { return "4e355ee7-2289-401d-85ff-ca1d67035896"; }
        }
        public string _Product
        {
            get { return _GetProduct(); }
        }
        /// <summary>
        /// 当没有配置时，默认返回成员
        /// </summary>
        private string _GetProduct()
        {
            // The default name is used when the file is missing, blank or unreadable. Otherwise
            // the file text is used as it stands, untrimmed, read with the system default
            // encoding.
            string tmpString = "主题资讯";//默认
            try
            {
                if (File.Exists(Path.Combine(Application.StartupPath, "Plug_Ins", "Abet_File", this._ID + ".ini")))
                {
                    string strA = File.ReadAllText(Path.Combine(Application.StartupPath, "Plug_Ins", "Abet_File", this._ID + ".ini"), Encoding.Default);
                    if (strA.Trim() != "")
                    {
                        tmpString = strA;
                    }
                }
            }
            catch
            {
            }
            return tmpString;
        }
        public string _Company
        {
            get { return "示例软件组"; }
        }

        public void _Show()
        {
            Show_Fun("");
        }

        public System.Drawing.Image _Icon
        {
            get
            {
                return Labs.news20;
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
        public bool _IsLogined
        {
            get
            {
                return this._islogined;
            }
            set
            {
                this._islogined = value;
                // Only an assignment of true starts the popup, and each such assignment starts
                // another thread; a form that is already open is just activated.
                if (_islogined)//登录时自动启动主题弹出
                {
                    Thread thread = new Thread(new ParameterizedThreadStart(Show_Fun));
                    thread.IsBackground = true;
                    // The null argument is what makes Show_Fun wait before opening, which
                    // separates the login popup from a click.
                    thread.Start(null);

                }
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

        #region 资讯页面构造事件部分
        private void Show_Fun(object obj)
        {
            // A null argument marks the login popup, which waits ten seconds. _Show passes an
            // empty string, so a click opens the page immediately.
            if (obj == null) System.Threading.Thread.Sleep(10000);//登录时自动弹出，延时打开
  
            // A live form is raised on the UI thread rather than created again. Failures here,
            // such as no control having been set yet, are ignored.
            if (_newsForm != null && !_newsForm.IsDisposed)
            {
                try
                {
                    _InvokeObj.Invoke(new MethodInvoker(delegate
                    {
                        _newsForm.TopLevel = true;
                        _newsForm.Activate();
                    }));
                }
                catch
                {
                }
                return;
            }
            System.Net.WebClient web = new WebClient();
            try
            {
                string newpath = _GetAddress();
                // The address is probed before any form is created. The stream is only checked and
                // closed, and its content is not read.
                System.IO.Stream s = web.OpenRead(newpath);
                if (s.CanRead == false)
                {
                    // A manual show still opens the form, while the login popup stays silent when
                    // the stream cannot be read.
                    if (obj != null) _InvokeObj.Invoke(new MyInvoke(this.openform), newpath);
                    return;
                }
                s.Close();
                s.Dispose();
                _InvokeObj.Invoke(new MyInvoke(this.openform), newpath);
            }
            catch
            {
                // If the address cannot be reached, a manual show opens the form with an empty
                // address, so NewsForm shows its built-in notice; the login popup shows nothing.
                if (obj != null) _InvokeObj.Invoke(new MyInvoke(this.openform), "");
            }
            web.Dispose();
        }
        /// <summary>
        /// 生成打开的链接地址
        /// </summary>
        private string _GetAddress()
        {
            // The address is chosen in order: first the trimmed text of a non-blank ID-named txt
            // file plus the user number query, then the server address with the news path. For
            // example, file text X and user 7 give X?userno=7.
            string _returntmp = null;
            try
            {
                //检查是否有指定地址的文件
                //如果有就以此构造链接地址
                if (File.Exists(Path.Combine(Application.StartupPath, "Plug_Ins", "Abet_File", this._ID + ".txt")))
                {
                    string strA = File.ReadAllText(Path.Combine(Application.StartupPath, "Plug_Ins", "Abet_File", this._ID + ".txt"), Encoding.Default);
                    if (strA.Trim() != "")
                    {
                        _returntmp = strA.Trim() + "?userno=" + this._userno;
                    }
                }
            }
            catch
            {
            }
            if (_returntmp != null) return _returntmp;   //已经在插件代码中指定了

            // This is the fallback without a port. It is kept whenever the port file is absent or
            // cannot be read.
            _returntmp = "http://" + this._serverip + "/SelnoRex_News/?userno=" + this._userno;

            try
            {
                //检查是否有端口文件
                if (File.Exists(Path.Combine(GetSelnoRexFolder, "UpdatePort.ini")))
                {
                    // A port file that does not parse as an integer is ignored, keeping the
                    // address without a port. With port 8080 and user 7 the path becomes
                    // host:8080/SelnoRex_News/?userno=7.
                    int myport = int.Parse(File.ReadAllText(Path.Combine(GetSelnoRexFolder, "UpdatePort.ini"), Encoding.Default));
                    _returntmp = "http://" + this._serverip + ":" + myport.ToString() + "/SelnoRex_News/?userno=" + this._userno;
                }
            }
            catch
            {
            }
            return _returntmp;
        }
        /// <summary>
        /// Lets openform run on the UI thread via Control.Invoke with the address as its single
        /// argument.
        /// </summary>
        private delegate void MyInvoke(string newpath);    //跨线程访问ui线程的委托
        private void openform(string newpath)
        {
            try
            {
                // Replaces the stored form. Show_Fun reaches this point only after finding no live
                // form.
                _newsForm = new NewsForm();
                // _Product reads the ini file again, so a changed name takes effect the next time
                // a form opens.
                _newsForm.Text = this._Product;
                // Must be set before Show, because showing the form raises its Load event, which
                // reads ServerIP.
                _newsForm.ServerIP = newpath;
                _newsForm.Show();
                _newsForm.TopLevel = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取本机上SelnoRex的路径，并返回此路径
        /// </summary>
        private static string GetSelnoRexFolder
        {
            get
            {
                // The SelnoRex folder under Documents is created on first read. A failure to
                // create it is ignored, and the path is still returned.
                string filepath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "SelnoRex");
                try
                {
                    if (!(System.IO.Directory.Exists(filepath)))
                    {
                        System.IO.Directory.CreateDirectory(filepath);
                    }
                }
                catch
                {
                }
                return filepath;
            }
        }
        #endregion 资讯页面构造相关

        #region SelnoRex_Tools_Extend_Interface 成员

        public bool _IsShowIcon
        {
            get { return true; }
        }

        public void _SetInvokeObj(object obj)
        {
            try
            {
                // The as cast gives null for an argument that is not a Control, so such a call
                // clears the shared control for all instances.
                _InvokeObj = obj as Control;
            }
            catch
            {
            }
        }

        public object _SendObjToInterface(object obj)
        {
            // Ignores its argument and always returns null.
            return null;
        }

        #endregion
    }
}
