/*
 * Hosts a tool's own form inside this panel and keeps it filling the panel. The constructor stores
 * the tool and page interfaces and builds a 28x28 icon button. _Selected loads the page and then
 * calls SetPage, which on its first call turns the form into a borderless child control of the
 * panel and hooks its events, and on later calls only re-syncs it. IsLoad is shared state: it is
 * set on the first embed and cleared when the form closes or is disposed, so the next selection
 * embeds again. LocPoint, saved at that first embed, is the position that every panel and form
 * handler restores, together with the panel's width and height.
 */
using System;
using PriteTix;
using System.Windows.Forms;
using CysabexStudioClass.Drawing;
using System.Drawing;
using ObvoNo;
using System.Runtime.InteropServices;
using BririTo;

/// <summary>
/// MESS用户自定义工具面板类
/// 用于同时在界面中显示多个用户工具（支持用户本地自定义的工具调用）
/// 
/// 主要功能：
/// 1. 管理用户自定义工具和页面的显示
/// 2. 嵌入式窗口控制和布局管理
/// 3. 提供统一的界面控制按钮
/// </summary>

namespace SelnoRex
{
    /// <summary>
    /// 用户工具面板类
    /// 用于在MESS界面中嵌入和管理用户自定义工具
    /// </summary>
    public class CysabexMultePanls : Panel
    {
        /// <summary>
        /// 主窗体引用
        /// </summary>
        public MainHome MT;

        /// <summary>
        /// 用户工具界面接口
        /// </summary>
        public PriteTix.SelnoRex_Tools_Interface _User_Tools_Form;

        /// <summary>
        /// 用户本地自定义工具页
        /// </summary>
        public PriteTix.SelnoRex_Page_Interface _User_Multe_Form;

        /// <summary>
        /// 界面左侧面板
        /// </summary>
        public CysabexImageFlatPanel CysabexBtns;

        /// <summary>
        /// 调用所需的外部方法
        /// </summary>


        [DllImport("user32.dll")]
        private static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// 是否已加载
        /// </summary>
        public bool IsLoad = false;

        /// <summary>
        /// 控件的显示位置
        /// </summary>
        System.Drawing.Point LocPoint = new Point();

        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_DRAWFRAME = 0x0020;
        private const int SWP_NOMOVE = 0x0002;
        public CysabexMultePanls(PriteTix.SelnoRex_Tools_Interface usertools
            , PriteTix.SelnoRex_Page_Interface userpage)
        {
            // The panel takes its name from the tool's _ID, and the button is named from it below,
            // e.g. ID "T1" gives a button named "Left_T1".
            this.Name = usertools._ID;
            this.Padding = new Padding(3, 3, 3, 3);
            this.Margin = new Padding(0, 0, 0, 0);

            _User_Tools_Form = usertools;
            _User_Multe_Form = userpage;


            // The button is not added to this panel's Controls here; it is reachable only through
            // the public CysabexBtns field.
            CysabexBtns = new CysabexImageFlatPanel();
            CysabexBtns.Name = "Left_" + this.Name;
            CysabexBtns.Width = 28;
            CysabexBtns.Height = 28;
            CysabexBtns.Padding = new Padding(0, 0, 0, 0);
            CysabexBtns.Margin = new Padding(0, 0, 0, 3);
            CysabexBtns.BackgroundImageLayout = ImageLayout.Center;
            // The icon is scaled to 20x20 and centered on the 28x28 button, leaving (28-20)/2 = 4
            // pixels on each side.
            CysabexBtns.BackgroundImage = ImageConvert.ReSetImageSize(usertools._Icon, 20, 20);

            // Hooked once at construction; the handler does nothing until IsLoad becomes true.
            this.SizeChanged += new EventHandler(CysabexMultePanls_SizeChanged);

        }

        /// <summary>
        /// 设置页面显示
        /// 将用户工具页面作为子窗体嵌入到面板中
        /// </summary>
        private void SetPage()
        {
            try
            {
                if (_User_Multe_Form._ParentFrom == null || _User_Multe_Form._ParentFrom.IsDisposed) return;

                // Already embedded: only size and saved location are re-applied, and no events are
                // hooked again.
                if (IsLoad == true)
                {
                    _User_Multe_Form._ParentFrom.Width = this.Width;
                    _User_Multe_Form._ParentFrom.Height = this.Height;
                    _User_Multe_Form._ParentFrom.Location = LocPoint;
                }
                else
                {
                    IsLoad = true;
                    // Read before reparenting; once the form is a child control, Location is
                    // relative to this panel, so this value becomes the offset that all later
                    // handlers restore.
                    LocPoint = _User_Multe_Form._ParentFrom.Location;

                    // Manual start position keeps Show from placing the form at a default
                    // position.
                    _User_Multe_Form._ParentFrom.StartPosition = FormStartPosition.Manual;


                    _User_Multe_Form._ParentFrom.FormBorderStyle = FormBorderStyle.None;
                    _User_Multe_Form._ParentFrom.ShowInTaskbar = false;
                    _User_Multe_Form._ParentFrom.ShowIcon = false;
                    _User_Multe_Form._ParentFrom.TopMost = true;
                    _User_Multe_Form._ParentFrom.Width = this.Width;
                    _User_Multe_Form._ParentFrom.Height = this.Height;
                    // TopLevel must be false before Parent is set, since WinForms refuses to add a
                    // top-level form as a child control.
                    _User_Multe_Form._ParentFrom.TopLevel = false;
                    _User_Multe_Form._ParentFrom.ControlBox = false;
                    _User_Multe_Form._ParentFrom.FormBorderStyle = FormBorderStyle.None;
                    _User_Multe_Form._ParentFrom.Parent = this;
                    // Shown only after reparenting, so the form appears inside the panel.
                    _User_Multe_Form._ParentFrom.Show();

                    _User_Multe_Form._ParentFrom.LocationChanged += _ParentFrom_LocationChanged;
                    _User_Multe_Form._ParentFrom.VisibleChanged += _ParentFrom_VisibleChanged;
                    _User_Multe_Form._ParentFrom.FormClosed += _ParentFrom_FormClosed;
                    _User_Multe_Form._ParentFrom.Disposed += _ParentFrom_Disposed;
                    _User_Multe_Form._ParentFrom.SizeChanged += _ParentFrom_Resize;
                }
            }
            catch { }

            try
            {
                // Runs after both branches, so the saved location is applied again after Show on
                // the first embed.
                _User_Multe_Form._ParentFrom.Location = LocPoint;
            }
            catch { }


        }

        /// <summary>
        /// 处理父窗体释放事件
        /// 重置加载状态
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void _ParentFrom_Disposed(object sender, EventArgs e)
        {
            // Clearing IsLoad sends the next _Selected through the full embed branch of SetPage.
            IsLoad = false;
        }

        /// <summary>
        /// 处理父窗体关闭事件
        /// 重置加载状态
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void _ParentFrom_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Same reset as on dispose, for a form that is closed without being disposed first.
            IsLoad = false;
        }

        /// <summary>
        /// 处理父窗体显示状态变化事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void _ParentFrom_VisibleChanged(object sender, EventArgs e)
        {
            if (_User_Multe_Form._ParentFrom == null || _User_Multe_Form._ParentFrom.IsDisposed == true) return;
            // Any visibility change, including a hide by the tool, is undone; setting true on a
            // form that is already visible raises no further event, so this does not loop.
            _User_Multe_Form._ParentFrom.Visible = true;
        }

        /// <summary>
        /// 处理父窗体大小变化事件
        /// 确保嵌入窗体大小与容器匹配
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void _ParentFrom_Resize(object sender, EventArgs e)
        {
            try
            {
                // Resizes before the first embed or after close/dispose are ignored.
                if (IsLoad == false) return;
                if (_User_Multe_Form._ParentFrom == null || _User_Multe_Form._ParentFrom.IsDisposed == true) return;
                _User_Multe_Form._ParentFrom.Width = this.Width;
                _User_Multe_Form._ParentFrom.Height = this.Height;
                _User_Multe_Form._ParentFrom.Location = LocPoint;
                // Only a maximized or minimized form is set back to Normal; that state change
                // raises SizeChanged again, which re-applies the panel's size.
                if (_User_Multe_Form._ParentFrom.WindowState == FormWindowState.Normal) return;
                _User_Multe_Form._ParentFrom.WindowState = FormWindowState.Normal;
            }
            catch { }
        }

        /// <summary>
        /// 处理父窗体位置变化事件
        /// 确保嵌入窗体位置正确
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void _ParentFrom_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                if (_User_Multe_Form._ParentFrom == null || _User_Multe_Form._ParentFrom.IsDisposed == true) return;
                _User_Multe_Form._ParentFrom.Width = this.Width;
                _User_Multe_Form._ParentFrom.Height = this.Height;
                // Any move snaps the form back to LocPoint; setting the same location again raises
                // no further LocationChanged.
                _User_Multe_Form._ParentFrom.Location = LocPoint;
            }
            catch { }
        }

        /// <summary>
        /// 外部触发工具的显示
        /// 主要用户MESS左侧导航到控制方法
        /// </summary>
        /// <param name="IsSelected">是否是选择当前项</param>
        public void _Selected(bool IsSelected)
        {
            // The flag reaches the page on deselection too, but deselection does nothing else: the
            // form stays embedded.
            _User_Multe_Form._IsSelected = IsSelected;
            if (IsSelected == true)
            {
                //这个是在Load之后调用
                _User_Multe_Form._Load();
                // _Load and _OnSelected run on every selection, before SetPage reads the page's
                // _ParentFrom.
                _User_Multe_Form._OnSelected();

                this.SetPage();
            }
        }

        /// <summary>
        /// 处理面板大小变化事件
        /// 调整工具窗体大小
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void CysabexMultePanls_SizeChanged(object sender, EventArgs e)
        {

            // Panel resizes before the first embed are ignored.
            if (IsLoad == false) return;

            try
            {
                if (_User_Multe_Form._ParentFrom == null || _User_Multe_Form._ParentFrom.IsDisposed == true) return;
                _User_Multe_Form._ParentFrom.FormBorderStyle = FormBorderStyle.None;
                // The form is reset to Normal before the explicit size is applied, e.g. a panel
                // resized to 800x600 leaves the form at 800x600 at LocPoint.
                _User_Multe_Form._ParentFrom.WindowState = FormWindowState.Normal;


                _User_Multe_Form._ParentFrom.Location = LocPoint;
                _User_Multe_Form._ParentFrom.Width = this.Width;
                _User_Multe_Form._ParentFrom.Height = this.Height;
            }
            catch { }
        }
    }
}
