/*
 * Shows a tool's web page inside this panel or in the default browser. The constructor stores the
 * page and tool interfaces, builds a 28x28 icon button, copies IsNewWindow and subscribes to the
 * page's close request. _Selected chooses the path: when SUrl is set, GoAddress opens that URL;
 * otherwise the page is flagged and notified, and SetPage builds the browser, plus an optional
 * toolbar, for the page's Url. WBrowser is the shared state: both build paths do nothing while it
 * exists, and the close handler disposes and clears it so the next selection builds a fresh one.
 * GoNewWindow launches the default browser instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PriteTix;
using ObvoNo;
using BririTo;
using CysabexStudioClass.Drawing;

/// <summary>
/// MESS用户自定义Web页面面板类
/// 用于同时在界面中显示网页形式的用户自定义工具
/// 
/// 主要功能：
/// 1. 网页内容的嵌入式展示
/// 2. 控制按钮集成在界面左侧
/// 3. 支持自定义URL及新窗口的显示
/// </summary>

namespace SelnoRex
{
    /// <summary>
    /// 用户Web页面面板类
    /// 用于在MESS界面中嵌入和管理基于HTML的用户界面
    /// </summary>
    public class CysabexMulteWebBrowserPanls : Panel
    {
        /// <summary>
        /// MESS系统主导航页面对象
        /// </summary>
        public MainHome MT;

        /// <summary>
        /// 用户工具页面界面接口
        /// </summary>
        public PriteTix.SelnoRex_Tools_Interface _User_Tools_Interface;

        /// <summary>
        /// 用户Web页面界面接口
        /// </summary>
        public PriteTix.SelnoRex_Page_Web_Interface _User_Web_Interface;

        /// <summary>
        /// 用户界面的左侧按钮
        /// </summary>
        public CysabexImageFlatPanel CysabexBtns;

        /// <summary>
        /// 是否已经加载内容
        /// </summary>
        public bool IsLoad = false;

        /// <summary>
        /// 是否是使用新的窗体打开
        /// </summary>
        public bool IsNewWindow;

        /// <summary>
        /// 展示的URL地址
        /// </summary>
        public string SUrl;
        public System.Windows.Forms.WebBrowser WBrowser;
        private System.Windows.Forms.ToolBar toolbar;
        private System.Windows.Forms.TextBox TempText;
        /// <summary>
        /// 初始化用户Web页面面板
        /// 创建界面按钮并设置面板样式
        /// </summary>
        /// <param name="_wser_web_interface">用户Web页面接口</param>
        /// <param name="_user_tools_interface">用户工具接口</param>
        public CysabexMulteWebBrowserPanls(PriteTix.SelnoRex_Page_Web_Interface _wser_web_interface
            , PriteTix.SelnoRex_Tools_Interface _user_tools_interface)
        {
            this.Padding = new Padding(3, 3, 3, 3);
            this.Margin = new Padding(0, 0, 0, 0);

            // With either interface null the constructor stops here: Name, both interface fields
            // and CysabexBtns stay null, and SetPage returns at once.
            if (_wser_web_interface == null || _user_tools_interface == null) return;
            this.Name = _user_tools_interface._ID;
            _User_Web_Interface = _wser_web_interface;
            _User_Tools_Interface = _user_tools_interface;

            CysabexBtns = new CysabexImageFlatPanel();
            CysabexBtns.Name = "Left_" + this.Name;
            CysabexBtns.Width = 28;
            CysabexBtns.Height = 28;
            CysabexBtns.Padding = new Padding(0, 0, 0, 0);
            CysabexBtns.Margin = new Padding(0, 0, 0, 3);
            CysabexBtns.BackgroundImageLayout = ImageLayout.Center;
            CysabexBtns.BackgroundImage = ImageConvert.ReSetImageSize(_user_tools_interface._Icon, 20, 20);

            // Lets the page request that the embedded browser be removed.
            _wser_web_interface.OnCloseWebPage += _wser_web_interface_OnCloseWebPage;

            // Copied once; WBrowser_NewWindow reads the interface's live value instead of this
            // field.
            this.IsNewWindow = _wser_web_interface.IsNewWindow;

        }

        /// <summary>
        /// 设置页面内容显示
        /// 将Web内容嵌入到当前面板
        /// </summary>
        public void SetPage()
        {
            if (_User_Web_Interface == null || _User_Tools_Interface == null) return;

            // Controls must be created on the thread that owns the panel; Invoke blocks until
            // SetPage has run there.
            if (this.InvokeRequired == true)
            {
                this.Invoke(new ObvoNo.SelnoRex_CysabexWindows.MyInvokeVoid(SetPage));
                return;
            }
            // Only the first call builds the browser; later selections leave the loaded page as it
            // is, without navigating again.
            if (WBrowser == null)
            {
                if (TestUrl() == false)
                {
                    return;
                }
                // The toolbar is not removed on close, so this check keeps a rebuilt browser from
                // adding a second one.
                if (_User_Web_Interface.IsShowToolBar == true && toolbar == null)
                {
                    toolbar = new System.Windows.Forms.ToolBar();
                    toolbar.Dock = System.Windows.Forms.DockStyle.Top;
                    toolbar.Buttons.Add("◄");
                    toolbar.Buttons.Add("►");
                    toolbar.Buttons.Add("●");
                    toolbar.Name = "toolbar";
                    this.Controls.Add(toolbar);
                }
                WBrowser = new WebBrowser();
                WBrowser.Name = "WBrowser";
                WBrowser.NewWindow += WBrowser_NewWindow;//将所有的新窗口事件都重定位
                WBrowser.PreviewKeyDown += WBrowser_PreviewKeyDown;
                WBrowser.AllowWebBrowserDrop = false;
                WBrowser.IsWebBrowserContextMenuEnabled = _User_Web_Interface.IsWebBrowserContextMenuEnabled;
                // Script errors are suppressed on this path; GoAddress sets this to false.
                WBrowser.ScriptErrorsSuppressed = true;
                WBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
                // Navigate returns before the page loads, so IsLoad means navigation has started,
                // not finished.
                WBrowser.Navigate(_User_Web_Interface.Url);
                this.Controls.Add(WBrowser);
                // Docked controls are laid out from the back of the z-order, so bringing the Fill
                // browser to the front makes it take only the area left below the Top toolbar.
                WBrowser.BringToFront();

                TempText = new System.Windows.Forms.TextBox();
                TempText.Left = -10000;
                TempText.Top = -10000;
                this.Controls.Add(TempText);

                IsLoad = true;
            }
        }

        /// <summary>
        /// 使用自定义URL打开介入界面
        /// </summary>
        public void GoAddress()
        {
            // A null SUrl means no custom address; the page's own Url is then used only through
            // SetPage.
            if (SUrl == null) return;
            // An existing browser, from either path, blocks this one, so setting SUrl after a page
            // has loaded has no effect until the page is closed.
            if (WBrowser != null) return;
            WBrowser = new WebBrowser();
            WBrowser.Name = "WBrowser";
            WBrowser.NewWindow += WBrowser_NewWindow;//将所有的新窗口事件都重定位
            WBrowser.PreviewKeyDown += WBrowser_PreviewKeyDown;
            WBrowser.AllowWebBrowserDrop = false;
            WBrowser.ScriptErrorsSuppressed = false;
            WBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            WBrowser.Navigate(SUrl);
            this.Controls.Add(WBrowser);
            WBrowser.BringToFront();

            TempText = new System.Windows.Forms.TextBox();
            TempText.Left = -10000;
            TempText.Top = -10000;
            this.Controls.Add(TempText);

            IsLoad = true;
        }

        /// <summary>
        /// 新窗口展示Web内容
        /// </summary>
        public void GoNewWindow()
        {
            try
            {
                string surl = SUrl;
                // A null or empty SUrl falls back to the page's Url.
                if (surl == null || surl == "") surl = _User_Web_Interface.Url;
                // Any failure, such as a missing browser path or a bad URL, is swallowed and
                // nothing is shown.
                System.Diagnostics.Process.Start(ClientStaticDataClass.DefaultWebBrowserFilePath(), surl);
            }
            catch { }
        }

        /// <summary>
        /// 测试URL与界面接口信息是否可用
        /// </summary>
        /// <returns>检查结果</returns>
        private bool TestUrl()
        {
            if (_User_Web_Interface == null || _User_Tools_Interface == null) return false;
            // Only a null Url is rejected here.
            if (_User_Web_Interface.Url == null) return false;

            return true;
        }
        private void _wser_web_interface_OnCloseWebPage(object obj, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Re-runs this handler on the UI thread with the same arguments.
                this.Invoke(new OnCloseWebPageEventArgsHandler(_wser_web_interface_OnCloseWebPage), new object[] { obj, e });
                return;
            }
            if (WBrowser != null)
            {
                // Removed from Controls before Dispose, then cleared so that SetPage or GoAddress
                // builds a new browser on the next selection; the toolbar stays.
                this.Controls.Remove(WBrowser);
                WBrowser.Dispose();
                WBrowser = null;
                if (TempText != null)
                {
                    this.Controls.Remove(TempText);
                    TempText.Dispose();
                    TempText = null;
                }
            }
        }

        /// <summary>
        /// 选择界面展示Web内容
        /// </summary>
        /// <param name="IsSelected">是否开始加载Web内容</param>
        public void _Selected(bool IsSelected)
        {
            // SUrl takes priority on selection: the page is neither flagged nor notified.
            // Deselection with SUrl set falls through and clears the page's flag.
            if (IsSelected == true && SUrl != null)
            {
                GoAddress();
                return;
            }

            if (_User_Web_Interface == null || _User_Tools_Interface == null) return;
            _User_Web_Interface._IsSelected = IsSelected;
            if (IsSelected == true)
            {
                _User_Web_Interface._OnSelected();
                this.SetPage();
            }
        }

        private void WBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        private void WBrowser_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_User_Web_Interface == null || _User_Tools_Interface == null) return;
            // Pop-ups are cancelled unless the interface's current IsNewWindow allows them; when
            // either interface is null, Cancel is left unset and the pop-up goes ahead.
            e.Cancel = !_User_Web_Interface.IsNewWindow;
        }

    }
}
