/*
 * A borderless WinForms window that draws its own frame from nine skin images and builds its own
 * caption bar with an icon, a title and minimize, maximize/restore and close buttons. It also
 * reproduces window moving, edge resizing and the caption menu. Image properties store the skins,
 * and their setters also resize the matching buttons or set the form's Padding, which then acts as
 * caption height and frame width for docked children. Paint refits the caption panel, syncs the
 * buttons with MinimizeBox and MaximizeBox, and composes the frame off-screen only when all nine
 * frame images are set. Left-button moves on the caption or near an edge release mouse capture and
 * send a Win32 message so Windows carries out the drag or resize, and IsMoving is true while that
 * call runs. Resize swaps the restore button's images by window state and rebuilds the rounded-top
 * Region, and many handlers and setters swallow exceptions so a failing step leaves earlier state
 * in place.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BririTo.CysabexForm
{
    /// <summary>
    /// 无边框窗口
    /// </summary>
    [ComVisible(true)]
    public partial class CysabexStudioForm : System.Windows.Forms.Form
    {
        #region Win32 API's
        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HTCAPTION right after ReleaseCapture makes Windows treat a
        /// press on the custom caption panel as a press on a native title bar and run its own drag
        /// loop; panCaption_MouseMove relies on this pair.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int HTCAPTION = 0x0002;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(HandleRef hWnd, int nIndex);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLong(
           HandleRef hWnd,
           int nIndex,
           int dwNewLong
           );

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("User32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("Kernel32.dll")]
        private static extern int GetLastError();

        [DllImport("User32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        #endregion


        private Icon _createdIcon = null;//由小图标生成的窗口图标

        /// <summary>
        /// 位图转为窗口图标：图标是句柄图标的副本，句柄随即销毁
        /// </summary>
        internal static Icon IconFromBitmap(Bitmap bmp)
        {
            // Icon.FromHandle does not take ownership of hIcon, so disposing tmpIcon leaves the
            // native handle alive; only the DestroyIcon call frees it, and the clone taken first
            // is what the caller keeps.
            IntPtr hIcon = bmp.GetHicon();
            Icon tmpIcon = Icon.FromHandle(hIcon);
            Icon icon = (Icon)tmpIcon.Clone();
            tmpIcon.Dispose();
            try
            {
                DestroyIcon(hIcon);
            }
            catch (TypeLoadException)
            {
                // no user32 (Mono on X11: DllNotFound or EntryPointNotFound): the handle is left as before
            }
            return icon;
        }
        private bool _IsAutoHide = false;//是否自动靠上边
        private int captionTextOffset = 0;//标题文字偏移量
        /// <summary>
        /// Set true only while btnClose_MouseClick runs Close_Form, so an override can tell it was
        /// reached from the close button.
        /// </summary>
        public bool IsOpenSubForm = false;//是否打开了子窗口

        #region 字段与属性
        private bool _minIsHide = false;//最小化时是否消失(点最小化按钮时是否隐藏)

        #region Image
        /// <summary>
        /// Top padding in pixels that CysabexWindowsControlBoxTop applies to pan_ControlBox,
        /// pushing the three buttons down from the caption's top.
        /// </summary>
        private int _ControlTopBox = 0;
        /// <summary>
        /// Gates both the edge hit testing in CysabexForm_MouseMove and the drawing of the resize
        /// grip in DrawMyWindows; default true.
        /// </summary>
        private bool _Resize = true;

        /// <summary>
        /// The Max pair is only stored by its setters; CysabexForm_Resize hands it to btnNormal
        /// when the window becomes maximized, while the Normal pair is also put on the button at
        /// once by its setters.
        /// </summary>
        private Image _WindowsMaxMouseLeaveImage;//窗口按最大化时的鼠标离开图片
        private Image _WindowsMaxMouseMoveImage;//窗口按最大化时的鼠标移动图片
        private Image _WindowsNormalMouseLeaveImage;//窗口按最大化前的鼠标离开图片
        private Image _WindowsNormalMouseMoveImage;//窗口按最大化前的鼠标移动图片

        /// <summary>
        /// Together with the border and bottom images below, all nine must be non-null or
        /// CysabexForm_Paint skips frame drawing entirely and only the plain background shows.
        /// </summary>
        private Image _CaptionLeftImage = null;//标题栏左图片
        private Image _CaptionImage = null;//标题栏平铺图片
        private Image _CaptionRightImage = null;//标题栏右图片
        private Image _BorderLeftImage = null;//左边框图片
        private Image _BorderRightImage = null;//右边框图片
        private Image _ReSizeImage = null;//缩放图片

        private Image _BottomImage = null;//底边图片
        private Image _BottomLeftImage = null;//左下角图片
        private Image _BottomRightImage = null;//右下角图片

        #endregion


        //隐藏窗体时用到的锁
        public object _lockObj = new object();

        #endregion

        #region 构造方法
        /// <summary>
        /// 无边框窗体
        /// </summary>
        public CysabexStudioForm()
        {
            // InitializeComponent runs first so panCaption, the buttons and every designer-wired
            // handler exist before anything below can raise Resize or Paint.
            InitializeComponent();
            try
            {
                this.DoubleBuffered = true;
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);//减少控件闪烁
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);//绘制消息不擦除背景
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);// 调整大小时重绘
                // The maximum is the primary screen's working area, so a maximized borderless
                // window stops at the taskbar instead of covering the full screen; _WindowSet and
                // btnNormal_MouseClick reapply the same limit. If the screen query throws, the
                // minimum size below is skipped as well.
                this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                this.MinimumSize = new Size(100, 100);
            }
            catch
            {
            }
        }
        #endregion

        #region 窗体需要的方法
        /// <summary>
        /// Reapplies the caption-text and icon flags and patches the window style once the form is
        /// loading and its handle exists.
        /// </summary>
        private void CysabexForm_Load(object sender, EventArgs e)
        {
            try
            {
                labText.Visible = _IsShowCaptionText;
                panlIcon.Visible = _IsShowIcon;
                this.NoneBorder();//加上系统菜单与最小化框样式

                // Here the bottom padding follows the bottom image only when the caption image is
                // also set, while the CysabexWindowBottomImage setter applies it without that
                // condition. Example: a 5-pixel-high bottom image gives Padding.Bottom 5, so
                // docked children stop above the drawn bottom edge.
                if (_BottomImage != null && _CaptionImage != null)
                {
                    this.Padding = new Padding(this.Padding.Left, this.Padding.Top, this.Padding.Right, _BottomImage.Height);
                }
            }
            catch
            {
            }
        }

        private void NoneBorder()
        {
            try
            {
                // Reading the current style and OR-ing in WS_SYSMENU and WS_MINIMIZEBOX keeps
                // every other style bit; FormBorderStyle.None leaves these bits off, and with them
                // the window gets a system menu and can be minimized and restored through the
                // taskbar.
                int GWL_STYLE = (-16);
                const int WS_MINIMIZEBOX = 0x00020000; //最小化框
                const int WS_SYSMENU = 0x00080000;       //系统菜单
                int style = GetWindowLong(new HandleRef(this, this.Handle), GWL_STYLE);
                SetWindowLong(new HandleRef(this, this.Handle), GWL_STYLE, style | WS_SYSMENU | WS_MINIMIZEBOX);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 窗体点击最小化按钮时是否隐藏
        /// </summary>
        public bool CysabexFormMinIsHide
        {
            get
            {
                return _minIsHide;
            }
            set
            {
                _minIsHide = value;
            }
        }

        /// <summary>
        /// 窗体是否自动靠上边
        /// </summary>
        public bool CysabexFormAutoSnapTop
        {
            get
            {
                return _IsAutoHide;
            }
            set
            {
                _IsAutoHide = value;
            }
        }

        /// <summary>
        /// 是否显示标题
        /// </summary>
        public bool CysabexShowCaptionText
        {
            get
            {
                return _IsShowCaptionText;
            }
            set
            {
                _IsShowCaptionText = value;
                labText.Visible = _IsShowCaptionText;
            }
        }

        /// <summary>
        /// 是否显示小图标
        /// </summary>
        public bool CysabexShowIcon
        {
            get
            {
                return _IsShowIcon;
            }
            set
            {
                _IsShowIcon = value;
                panlIcon.Visible = _IsShowIcon;
            }
        }

        /// <summary>
        /// 窗口的缩放功能是否启用
        /// </summary>
        public bool CysabexWindowReSize
        {
            get { return _Resize; }
            set
            {
                _Resize = value;
            }
        }

        /// <summary>
        /// 窗口的按钮距窗体顶端的距离
        /// </summary>
        public int CysabexWindowsControlBoxTop
        {
            get
            {
                return _ControlTopBox;
            }
            // Example: a value of 4 gives pan_ControlBox a top padding of 4, so the buttons sit 4
            // pixels below the caption top.
            set
            {
                _ControlTopBox = value;
                pan_ControlBox.Padding = new Padding(0, _ControlTopBox, 0, 0);
            }
        }
        /// <summary>
        /// 设置窗口边角弧度，默认值为2
        /// </summary>
        public int CysabexWindowsSmooth
        {
            get
            {
                return smooth;
            }
            // Rebuilds the window Region at once, so a new corner size shows without waiting for a
            // resize.
            set
            {
                smooth = value;
                _SetWindow();
            }
        }

        /// <summary>
        /// 是否是关闭窗口
        /// true--关闭窗口。false--是打开窗口
        /// </summary>
        public bool CysabexIsClose
        {
            get
            {
                return isclose;
            }
            // False sends the close button to Close_Form instead of closing the form; see
            // btnClose_MouseClick.
            set
            {
                isclose = value;
            }
        }

        /// <summary>
        /// 窗口底边图片
        /// </summary>
        public Image CysabexWindowBottomImage
        {
            get
            {
                return _BottomImage;
            }
            // A non-null image also makes its height the form's bottom Padding; setting null keeps
            // the current padding.
            set
            {
                _BottomImage = value; try
                {
                    if (_BottomImage != null)
                    {
                        this.Padding = new Padding(this.Padding.Left, this.Padding.Top, this.Padding.Right, _BottomImage.Height);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// 窗口右下角图片
        /// </summary>
        public Image CysabexWindowBottomRightImage
        {
            get
            {
                return _BottomRightImage;
            }
            set
            {
                _BottomRightImage = value;
            }
        }
        /// <summary>
        /// 窗口左下角图片
        /// </summary>
        public Image CysabexWindowBottomLeftImage
        {
            get
            {
                return _BottomLeftImage;
            }
            set
            {
                _BottomLeftImage = value;
            }
        }

        /// <summary>
        /// 会话当窗口最大化时的样式(鼠标离开图片)
        /// </summary>
        public Image CysabexWindowsMaxMouseLeaveImage
        {
            get
            {
                return _WindowsMaxMouseLeaveImage;
            }
            // btnNormal takes this image's size immediately even while the window is in normal
            // state, so whichever restore-button image is set last decides the button's size.
            set
            {
                _WindowsMaxMouseLeaveImage = value;
                if (_WindowsMaxMouseLeaveImage != null)
                {
                    btnNormal.Width = _WindowsMaxMouseLeaveImage.Width;
                    btnNormal.Height = _WindowsMaxMouseLeaveImage.Height;
                }
            }
        }
        /// <summary>
        /// 会话当窗口最大化时的样式(鼠标移动图片)
        /// </summary>
        public Image CysabexWindowsMaxMouseMoveImage
        {
            get
            {
                return _WindowsMaxMouseMoveImage;
            }
            set
            {
                _WindowsMaxMouseMoveImage = value;
                if (_WindowsMaxMouseMoveImage != null)
                {
                    btnNormal.Width = _WindowsMaxMouseMoveImage.Width;
                    btnNormal.Height = _WindowsMaxMouseMoveImage.Height;
                }
            }
        }

        /// <summary>
        /// 会话当窗口最大化前的样式(鼠标离开图片)
        /// </summary>
        public Image CysabexWindowsNormalMouseLeaveImage
        {
            get
            {
                return _WindowsNormalMouseLeaveImage;
            }
            // Unlike the Max pair, this image goes onto btnNormal at once, matching the
            // non-maximized image that CysabexForm_Resize assigns.
            set
            {
                _WindowsNormalMouseLeaveImage = value; try
                {
                    if (_WindowsNormalMouseLeaveImage != null)
                    {
                        btnNormal.Width = _WindowsNormalMouseLeaveImage.Width;
                        btnNormal.Height = _WindowsNormalMouseLeaveImage.Height;
                    }
                    btnNormal.MouseLeaveImage = _WindowsNormalMouseLeaveImage;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// 会话当窗口最大化前的样式(鼠标移动图片)
        /// </summary>
        public Image CysabexWindowsNormalMouseMoveImage
        {
            get
            {
                return _WindowsNormalMouseMoveImage;
            }
            set
            {
                _WindowsNormalMouseMoveImage = value;
                try
                {
                    if (_WindowsNormalMouseMoveImage != null)
                    {
                        btnNormal.Width = _WindowsNormalMouseMoveImage.Width;
                        btnNormal.Height = _WindowsNormalMouseMoveImage.Height;
                    }
                    btnNormal.MouseMoveImage = _WindowsNormalMouseMoveImage;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 最小化按钮，最小化界面(鼠标移动图片)
        /// </summary>
        public Image CysabexWindowsMinMouseMoveImage
        {
            get
            {

                return btnMin.MouseMoveImage;
            }
            // The image lives on btnMin itself rather than in a field; a non-null image resizes
            // the button to match, and null leaves the current size.
            set
            {
                btnMin.MouseMoveImage = value;
                try
                {
                    if (btnMin.MouseMoveImage != null)
                    {
                        btnMin.Width = btnMin.MouseMoveImage.Width;
                        btnMin.Height = btnMin.MouseMoveImage.Height;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 最小化按钮，最小化界面(鼠标离开图片)
        /// </summary>
        public Image CysabexWindowsMinMouseLeaveImage
        {
            get
            {

                return btnMin.MouseLeaveImage;
            }
            set
            {
                btnMin.MouseLeaveImage = value;
                try
                {
                    if (btnMin.MouseLeaveImage != null)
                    {
                        btnMin.Width = btnMin.MouseLeaveImage.Width;
                        btnMin.Height = btnMin.MouseLeaveImage.Height;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 关闭按钮，关闭界面(鼠标离开图片)
        /// </summary>
        public Image CysabexWindowsCloseMouseLeaveImage
        {
            get
            {
                return btnClose.MouseLeaveImage;
            }
            // As with btnMin, the close button stores its own image and is resized to any non-null
            // image.
            set
            {
                btnClose.MouseLeaveImage = value;
                try
                {
                    if (btnClose.MouseLeaveImage != null)
                    {
                        btnClose.Width = btnClose.MouseLeaveImage.Width;
                        btnClose.Height = btnClose.MouseLeaveImage.Height;
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// 关闭按钮，关闭界面(鼠标移动图片)
        /// </summary>
        public Image CysabexWindowsCloseMouseMoveImage
        {
            get
            {
                return btnClose.MouseMoveImage;
            }
            set
            {
                btnClose.MouseMoveImage = value;
                try
                {
                    if (btnClose.MouseMoveImage != null)
                    {
                        btnClose.Width = btnClose.MouseMoveImage.Width;
                        btnClose.Height = btnClose.MouseMoveImage.Height;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 窗口左上角的小图标
        /// </summary>
        public Image CysabexIcon
        {
            get
            {
                return panlIcon.BackgroundImage;
            }
            // A non-null image resizes panlIcon to the image, moves labText to just past it plus
            // captionTextOffset, and turns a clone into the window Icon. Example: icon at X 3 with
            // a 16-pixel-wide image and offset 6 puts labText.Left at 25.
            set
            {
                panlIcon.BackgroundImage = value;
                try
                {
                    if (panlIcon.BackgroundImage != null)
                    {
                        panlIcon.Size = panlIcon.BackgroundImage.Size;
                        labText.Left = panlIcon.Location.X + panlIcon.Width + captionTextOffset;
                        Bitmap tp = (Bitmap)panlIcon.BackgroundImage.Clone();
                        Icon ic = IconFromBitmap(tp);
                        // The previous generated icon is disposed only after this.Icon points at
                        // the new one, so the form never holds a disposed Icon; icons assigned to
                        // Icon from elsewhere are not tracked here.
                        Icon oldIcon = _createdIcon;
                        this.Icon = ic;
                        _createdIcon = ic;
                        if (oldIcon != null) oldIcon.Dispose();
                        // The clone is needed only to build the icon, and IconFromBitmap returns
                        // its own copy, so the clone is released here.
                        tp.Dispose();
                    }
                    else
                    {
                        // Clearing the image also clears the form icon and disposes the icon
                        // generated earlier.
                        this.Icon = null;
                        if (_createdIcon != null) _createdIcon.Dispose();
                        _createdIcon = null;
                    }
                    panlIcon.Invalidate();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 窗口标题栏上标题文字距离小系统图标的距离
        /// </summary>
        public int CysabexCaptionTextOffset
        {
            get
            {
                return captionTextOffset;
            }
            // Repositions labText from panlIcon's current right edge; CysabexIcon applies the same
            // formula whenever the image changes, so both orders of setting give the same result.
            set
            {
                captionTextOffset = value;
                try
                {
                    labText.Left = panlIcon.Location.X + panlIcon.Width + captionTextOffset;
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// 窗体边框
        /// </summary>
        public Padding CysabexBoder
        {
            get
            {
                return this.Padding;
            }
            // Plain alias of Padding, whose sides act as frame widths and caption height for
            // docked children; the caption and bottom image setters overwrite Top and Bottom.
            set
            {
                this.Padding = value;
            }
        }

        /// <summary>
        /// 标题栏左图片
        /// </summary>
        public Image CysabexCaptionLeftImage
        {
            get
            {
                return _CaptionLeftImage;
            }
            set
            {
                _CaptionLeftImage = value;
            }
        }
        /// <summary>
        ///标题栏平铺图片
        /// </summary>
        public Image CysabexCaptionImage
        {
            get
            {
                return _CaptionImage;
            }
            // The caption height becomes the top Padding and is also the corner length used by
            // edge hit testing in CysabexForm_MouseMove. Example: a 24-pixel-high image sets
            // Padding.Top to 24.
            set
            {
                _CaptionImage = value; try
                {
                    if (_CaptionImage != null)
                    {
                        this.Padding = new Padding(this.Padding.Left, _CaptionImage.Height, this.Padding.Right, this.Padding.Bottom);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// 标题栏右图片
        /// </summary>
        public Image CysabexCaptionRightImage
        {
            get
            {
                return _CaptionRightImage;
            }
            set
            {
                _CaptionRightImage = value;
            }
        }

        /// <summary>
        /// 左边框图片
        /// </summary>
        public Image CysabexBorderLeftImage
        {
            get
            {
                return _BorderLeftImage;
            }
            set
            {
                _BorderLeftImage = value;
            }
        }
        /// <summary>
        /// 右边框图片
        /// </summary>
        public Image CysabexBorderRightImage
        {
            get
            {
                return _BorderRightImage;
            }
            set
            {
                _BorderRightImage = value;
            }
        }

        /// <summary>
        /// 缩放图片
        /// </summary>
        public Image CysabexReSizeImage
        {
            get
            {
                return _ReSizeImage;
            }
            set
            {
                _ReSizeImage = value;
            }
        }

        /// <summary>
        /// 标题文字字体
        /// </summary>
        public System.Drawing.Font CysabexCaptionFont
        {
            get
            {
                return labText.Font;
            }
            // Re-centres labText vertically in the caption after the font changes its height.
            // Example: Padding.Top 24 and a 12-pixel label give Top 6.
            set
            {
                labText.Font = value;
                labText.Top = (this.Padding.Top - labText.Height) / 2;
            }
        }
        /// <summary>
        /// 标题文字颜色
        /// </summary>
        public Color CysabexCaptionColor
        {
            get
            {
                return labText.ForeColor;
            }
            set
            {
                labText.ForeColor = value;
            }
        }
        /// <summary>
        /// 标题栏是否有效
        /// </summary>
        public bool CysabexCaptionEnabled
        {
            get
            {
                return labText.Enabled;
            }
            // Only labText is enabled or disabled; the caption panel, icon and buttons keep their
            // own state.
            set
            {
                labText.Enabled = value;
            }
        }



        #endregion

        #region 控件的事件
        //窗体菜单的菜单开启打开时
        private void captionMenu_Opened(object sender, EventArgs e)
        {
            // Syncs both items with MaximizeBox and MinimizeBox each time the menu opens. Because
            // this runs after CysabexForm_SizeChanged, the maximize item ends enabled whenever
            // MaximizeBox is true, whatever the window state.
            if (!this.MaximizeBox)
            {
                最大化ToolStripMenuItem.Enabled = false;
            }
            else
            {
                最大化ToolStripMenuItem.Enabled = true;
            }

            if (!this.MinimizeBox)
            {
                最小化ToolStripMenuItem.Enabled = false;
            }
            else
            {
                最小化ToolStripMenuItem.Enabled = true;
            }
        }

        private void CysabexForm_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The caption panel runs from its left offset to CysabexControlBoxRigth pixels
                // short of the right edge, and is recomputed on every paint.
                panCaption.Width = this.Width - panCaption.Left - buttonbox_rigth;
                panCaption.Top = 1;
                // With MaximizeBox off, btnNormal's idle image is grey-scaled once: the Enabled
                // check skips the conversion after the button is disabled. If CysabexForm_Resize
                // later puts the normal image back and re-enables the button, the next paint
                // converts it again.
                if (!this.MaximizeBox)
                {
                    if (btnNormal.Enabled)
                    {
                        btnNormal.MouseLeaveImage = ColorToBlack(btnNormal.MouseLeaveImage);
                    }
                    btnNormal.Enabled = false;
                }
                else
                {
                    btnNormal.Enabled = true;
                }
                // MinimizeBox hides btnMin rather than disabling it; pan_ControlBox flows right to
                // left, so the close and restore buttons keep their places.
                if (!MinimizeBox)
                {
                    btnMin.Visible = false;
                }
                else
                {
                    btnMin.Visible = true;
                }

                //缺少任一窗体图片则不绘制
                if (this._CaptionLeftImage == null || this._CaptionImage == null || this._CaptionRightImage == null || this._BorderLeftImage == null || this._BorderRightImage == null || this._ReSizeImage == null || this._BottomRightImage == null || this._BottomLeftImage == null || this._BottomImage == null)
                {
                    return;
                }
            }
            catch
            {
                return;
            }
            // Any exception in the state sync above also skips drawing, through the catch's
            // return.
            DrawMyWindows(e.Graphics);
        }

        /// <summary>
        /// Composes the frame on an off-screen bitmap the size of the window and copies it in one
        /// DrawImage. The order is caption left, caption tiles, caption right, side borders,
        /// bottom-left, bottom tiles, bottom-right, then the grip, and later pieces cover earlier
        /// ones where they overlap.
        /// </summary>
        private void DrawMyWindows(Graphics myg)
        {
            try
            {
                //需要绘制的窗体图片与分块
                Bitmap TempBit = new Bitmap(this.Width, this.Height);
                Graphics g = Graphics.FromImage(TempBit);
                //左边图片
                g.DrawImage(_CaptionLeftImage, 0, 0, _CaptionLeftImage.Width, _CaptionLeftImage.Height);
                //背景图片平铺
                int dw = _CaptionLeftImage.Width;
                // Caption tiles start after the left image and continue while x is below Width
                // minus the left image's width; the last tile may overshoot and is covered by the
                // right image. Example: Width 200, left 10, tile 30 draws tiles at 10, 40, 70,
                // 100, 130 and 160, and the loop stops at 190.
                while (dw < this.Width - _CaptionLeftImage.Width)
                {
                    g.DrawImage(_CaptionImage, dw, 0, _CaptionImage.Width, _CaptionImage.Height);
                    dw += _CaptionImage.Width;
                }
                //右边图片
                g.DrawImage(_CaptionRightImage, this.Width - _CaptionRightImage.Width, 0,
                     _CaptionRightImage.Width, _CaptionRightImage.Height);
                //左边框平铺
                int dh = _CaptionLeftImage.Height;
                // Side borders tile from the caption height down to the full window height; the
                // bottom pieces drawn afterward cover the overlap at the foot.
                while (dh < this.Height)
                {
                    g.DrawImage(_BorderLeftImage, 0, dh, _BorderLeftImage.Width, _BorderLeftImage.Height);
                    dh += _BorderLeftImage.Height;
                }
                //右边框平铺
                dh = _CaptionRightImage.Height;
                while (dh < this.Height)
                {
                    g.DrawImage(_BorderRightImage, this.Width - _BorderRightImage.Width, dh,
                         _BorderRightImage.Width, _BorderRightImage.Height);
                    dh += _BorderRightImage.Height;
                }
                //左下图片
                g.DrawImage(_BottomLeftImage, 0, this.Height - _BottomLeftImage.Height);
                //底边平铺
                dw = _BottomLeftImage.Width;
                // Bottom tiles run across the full width, and the bottom-right image drawn next
                // covers the overshoot.
                while (dw < this.Width)
                {
                    g.DrawImage(_BottomImage, dw, this.Height - _BottomImage.Height,
                    _BottomImage.Width, _BottomImage.Height);
                    dw += _BottomImage.Width;
                }
                //右下图片
                g.DrawImage(_BottomRightImage, this.Width - _BottomRightImage.Width,
                 this.Height - _BottomRightImage.Height, _BottomRightImage.Width,
                 _BottomRightImage.Height);
                //缩放图
                if (_Resize)
                {
                    // The grip sits 3 pixels in from the right and bottom edges.
                    g.DrawImage(_ReSizeImage, this.Width - 3 - _ReSizeImage.Width,
                         this.Height - 3 - _ReSizeImage.Height);
                }
                g.Dispose();
                //绘制窗体到myg上
                myg.DrawImage(TempBit, 0, 0);
                TempBit.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 关闭右键标题栏菜单
        /// </summary>
        public void CysabexCloseMenu()
        {
            // Lets outside code hide the caption menu, as panlIcon_MouseDoubleClick does before
            // closing.
            captionMenu.Hide();
        }
        /// <summary>
        /// 捕获鼠标的事件
        /// </summary>
        private void panCaption_MouseMove(object sender, MouseEventArgs e)
        {
            // The designer wires both panCaption and labText to this handler. Only a left-button
            // move on a window that is not maximized starts a drag.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if ((this.WindowState == System.Windows.Forms.FormWindowState.Maximized))
            {
                return;
            }
            try
            {
                // SendMessage returns only after Windows finishes the drag, so IsMoving stays true
                // for the whole drag and the snap test below sees the final position. Example with
                // CysabexFormAutoSnapTop on: a drop at Top 2 snaps to 0, while a drop at Top 4
                // stays where it is.
                if (ReleaseCapture())
                {
                    IsMoving = true;
                    SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
                    if (_IsAutoHide)
                    {
                        if (this.Top <= 3)
                        {
                            this.Top = 0;
                            IsMoving = false;
                            return;
                        }
                    }
                }
            }
            catch
            {
            }
            // Reached on every path except the snap return, which clears the flag itself.
            IsMoving = false;
        }
        /// <summary>
        /// 标题栏双击最大化或还原窗体
        /// </summary>
        private void panCaption_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // Double-clicking the caption or the title text toggles maximize and restore through
            // the same path as btnNormal.
            _WindowSet();
        }

        #region 使窗体鼠标无论何时都可以拉伸
        /// <summary>
        /// 窗体上鼠标离开事件
        /// </summary>
        private void CysabexForm_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;//鼠标到窗体的边框改为默认鼠标形状
        }
        /// <summary>
        /// True only while a drag or edge resize started by one of the mouse-move handlers is
        /// running; it is public so other code can check it.
        /// </summary>
        public bool IsMoving = false;
        /// <summary>
        /// 窗体上鼠标移动事件
        /// </summary>
        private void CysabexForm_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // With resizing off, the cursor is left as it is and edges get no special
                // handling.
                if (!_Resize)
                {
                    return;//如果不可缩放，返回
                }
                if ((this.WindowState == System.Windows.Forms.FormWindowState.Maximized))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                // The zone tests run in sequence, and each match overwrites the cursor and etype,
                // so the last matching test wins where zones overlap. The caption image height is
                // the corner length, so a null caption image throws here and the catch leaves the
                // cursor unchanged. Example with Width 300, Height 200 and caption height 24:
                // (299, 199) misses the right band but matches the bottom-right test, giving
                // 0xF008, and (2, 2) matches only the top-left test, giving 0xF004.
                bool test = false;//标识鼠标是否在边界
                int etype = 0;
                //鼠标在左边界
                if (e.X < 6 && (e.Y > _CaptionImage.Height && e.Y < this.Height - _CaptionImage.Height))
                {
                    this.Cursor = Cursors.SizeWE;
                    test = true;
                    etype = 0xF001;
                }
                //鼠标在标题栏左边界
                if ((e.X < 3 && e.Y < _CaptionImage.Height) ||
                         (e.X < _CaptionImage.Height && e.Y < 3))
                {
                    this.Cursor = Cursors.SizeNWSE;
                    test = true;
                    etype = 0xF004;
                }
                //鼠标在上边界
                if (e.X > _CaptionImage.Height && e.Y < 3)
                {
                    this.Cursor = Cursors.SizeNS;
                    test = true;
                    etype = 0xF003;
                }
                //鼠标在标题栏右边界
                if ((e.X > this.Width - _CaptionImage.Height && e.Y < 3) ||
                         (e.X > this.Width - 3 && e.Y < _CaptionImage.Height))
                {
                    this.Cursor = Cursors.SizeNESW;
                    test = true;
                    etype = 0xF005;
                }
                //鼠标在右边界
                if (e.X > this.Width - 6 && (e.Y > _CaptionImage.Height && e.Y < this.Height - _CaptionImage.Height))
                {
                    this.Cursor = Cursors.SizeWE;
                    test = true;
                    etype = 0xF002;
                }
                //鼠标在右下边界
                if ((e.X > this.Width - 8 && e.Y > this.Height - _CaptionImage.Height) ||
                         (e.X > this.Width - _CaptionImage.Height && e.Y > this.Height - 8))
                {
                    this.Cursor = Cursors.SizeNWSE;
                    test = true;
                    etype = 0xF008;
                }
                //鼠标在下边界
                if (e.X > _CaptionImage.Height && e.X < this.Width - _CaptionImage.Height && e.Y > this.Height - 6)
                {
                    this.Cursor = Cursors.SizeNS;
                    test = true;
                    etype = 0xF006;
                }
                //鼠标在左下边界
                if ((e.X < 3 && e.Y > this.Height - _CaptionImage.Height) ||
                         (e.X < _CaptionImage.Height && e.Y > this.Height - 3))
                {
                    this.Cursor = Cursors.SizeNESW;
                    test = true;
                    etype = 0xF007;
                }
                //鼠标不在边界
                if (!test)
                {
                    this.Cursor = Cursors.Default;
                }
                //点下鼠标，发送消息使窗口缩放
                if (test && etype != 0)
                {
                    // Only a left-button move over an edge acts: capture is released and etype
                    // goes out as the wParam of message 0x112, with IsMoving true while
                    // SendMessage runs.
                    if (e.Button == MouseButtons.Left)
                    {
                        ReleaseCapture();
                        IsMoving = true;
                        SendMessage(this.Handle, 0x112, etype, 0);
                    }
                }
            }
            catch
            {
            }
            IsMoving = false;
        }
        #endregion

        //小图标双击窗体关闭
        private void panlIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A left double-click on the icon first hides the caption menu that
            // panlIcon_MouseClick may have opened, then closes the form.
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            captionMenu.Hide();
            this.Close();
        }

        private void btnMin_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // With CysabexFormMinIsHide on, the window is hidden instead of minimized.
            if (_minIsHide)
            {
                HideAndClear();
            }
            else
            {
                this.WindowState = FormWindowState.Minimized;
            }
        }
        public void HideAndClear()
        {
            try
            {
                lock (_lockObj)
                {
                    // The lock serializes concurrent calls. Opacity 0 and the far-left position
                    // keep the minimize and show steps off screen, and the original location is
                    // restored before the final hide, so the form ends invisible at its old place.
                    this.Opacity = 0;
                    Point p = this.Location;

                    this.Left = -10000;

                    ShowWindow(this.Handle, 6/*SW_MINIMIZE*/);
                    this.Visible = false;
                    ShowWindow(this.Handle, 4/*SW_SHOWNOACTIVATE*/);
                    this.Location = p;
                    this.Visible = false;
                    this.Opacity = 100;
                }
            }
            catch
            {
            }
        }

        private void btnNormal_MouseClick(object sender, MouseEventArgs e)
        {
            // The size limit is refreshed before the button check, so any mouse button updates it,
            // while only the left button toggles the window state.
            this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            _WindowSet();
        }

        private void _WindowSet()
        {
            try
            {
                // Restoring a window whose right edge lies left of the screen, such as Left -500
                // with Width 300, moves it so its right edge sits 10 pixels short of the primary
                // screen's right edge. Maximizing happens only when MaximizeBox is set, and both
                // size limits are reset first.
                if (this.WindowState == FormWindowState.Maximized)
                {
                    this.WindowState = FormWindowState.Normal;
                    if (this.Left + this.Width < 0)
                    {
                        this.Left = Screen.PrimaryScreen.Bounds.Width - this.Width - 10;
                    }
                }
                else
                {
                    if (this.MaximizeBox)
                    {
                        this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                        this.MinimumSize = new Size(100, 100);
                        this.WindowState = FormWindowState.Maximized;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Exceptions from Close_Form are swallowed, and in that case IsOpenSubForm stays true
        /// because the line that resets it is skipped.
        /// </summary>
        private void btnClose_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                if (isclose)//如果是关闭窗口
                {
                    this.Close();

                }
                else//是打开窗口
                {
                    this.IsOpenSubForm = true;//打开了子窗口
                    this.Close_Form();//开启窗口
                    this.IsOpenSubForm = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public virtual void Close_Form()
        {
        }

        /// <summary>
        /// The title is shown only through labText, since the borderless form has no native title
        /// bar, so every Text change is copied to it.
        /// </summary>
        private void CysabexForm_TextChanged(object sender, EventArgs e)
        {
            labText.Text = this.Text;
        }

        /// <summary>
        /// Minimized resizes return early inside the try, which also skips the Region rebuild at
        /// the end. The reference checks reassign btnNormal's images only when the pair in use must
        /// change, and a return to normal state also re-enables the button, undoing the grey
        /// disabled state Paint may have set.
        /// </summary>
        private void CysabexForm_Resize(object sender, EventArgs e)
        {
            try
            {
                if ((this.WindowState == System.Windows.Forms.FormWindowState.Minimized))
                {
                    return;
                }
                if ((this.WindowState == System.Windows.Forms.FormWindowState.Maximized))
                {
                    if (btnNormal.MouseLeaveImage != _WindowsMaxMouseLeaveImage)
                    {
                        btnNormal.MouseLeaveImage = _WindowsMaxMouseLeaveImage;
                        btnNormal.MouseMoveImage = _WindowsMaxMouseMoveImage;
                    }
                }
                else
                {
                    if (btnNormal.MouseLeaveImage != _WindowsNormalMouseLeaveImage)
                    {
                        btnNormal.MouseLeaveImage = _WindowsNormalMouseLeaveImage;
                        btnNormal.MouseMoveImage = _WindowsNormalMouseMoveImage;
                        btnNormal.Enabled = true;
                    }
                }
            }
            catch
            {
            }
            // The Region path is built from the current Width and Height, so it must be rebuilt
            // after every size change or the window would be clipped to its old size.
            _SetWindow();
        }
        #region 按钮的布局自动排版
        /// <summary>
        /// Sizes pan_ControlBox to fit the three buttons exactly, and a hidden btnMin still counts.
        /// Example: three 17-pixel buttons give a width of 51.
        /// </summary>
        private void setButtonlocation()
        {
            pan_ControlBox.Width = btnMin.Width + btnNormal.Width + btnClose.Width;
        }
        /// <summary>
        /// Gap on the right between the caption panel and the form edge, applied by
        /// CysabexForm_Paint; the setter also refits pan_ControlBox but does not move it.
        /// </summary>
        int buttonbox_rigth = 3;
        public int CysabexControlBoxRigth
        {
            get
            {
                return buttonbox_rigth;
            }
            set
            {

                buttonbox_rigth = value;
                setButtonlocation();
            }
        }
        #endregion

        private void _SetWindow()
        {
            try
            {
                //smooth
                System.Drawing.Drawing2D.GraphicsPath objPath = null;
                objPath = new GraphicsPath();
                // Only the top corners are rounded: a smooth-sized arc on the left, a smooth+1 by
                // smooth+1 arc on the right, then a straight bottom edge, and the figure closes
                // back to the first arc. With smooth 2 and Width 200 the right arc's box spans x
                // 197 to 200 and y 0 to 3. If building the path throws, the catch keeps the
                // previous Region.
                objPath.AddArc(0, 0, smooth, smooth, 180, 90);//增加弧形
                objPath.AddArc(this.Width - smooth - 1, 0, smooth + 1, smooth + 1, 270, 90);
                objPath.AddLine(this.Width, this.Height, 0, this.Height);
                this.Region = new Region(objPath);
                objPath.Dispose();
            }
            catch
            {
            }
        }
        private void panCaption_Resize(object sender, EventArgs e)
        {
            try
            {
                if ((this.WindowState == System.Windows.Forms.FormWindowState.Minimized))
                {
                    return;
                }
                // Refits the button box and centres the icon and title within the top Padding.
                // Example: Padding.Top 20 with a 16-pixel icon gives Top (20 - 16) / 2 - 1 = 1,
                // and a 12-pixel label gives Top 4.
                setButtonlocation();
                panlIcon.Top = (this.Padding.Top - panlIcon.Height) / 2 - 1;
                labText.Top = (this.Padding.Top - labText.Height) / 2;
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置窗体控件是否可用
        /// </summary>
        public void SetControlEnabled(string controlname, bool enabled)
        {
            try
            {
                // Searches all descendants by Name, so every control with that name is changed;
                // when nothing matches, nothing changes.
                Control[] C = Controls.Find(controlname, true);
                foreach (Control c in C)
                {
                    c.Enabled = enabled;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Corner size for the top arcs that _SetWindow builds.
        /// </summary>
        private int smooth = 2;
        /// <summary>
        /// The default true makes the close button close the form.
        /// </summary>
        private bool isclose = true;
        private bool _IsShowCaptionText = true;
        private bool _IsShowIcon = true;
        #region 弹出菜单的事件
        /// <summary>
        /// The menu items set WindowState directly, so they skip _WindowSet's MaximizeBox check and
        /// size-limit refresh; captionMenu_Opened disables the items instead.
        /// </summary>
        private void 还原ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Any mouse button on the icon opens the caption menu just below it, positioned relative
        /// to panCaption.
        /// </summary>
        private void panlIcon_MouseClick(object sender, MouseEventArgs e)
        {
            captionMenu.Show(this.panCaption, this.panlIcon.Left, this.panlIcon.Height + this.panlIcon.Top);
        }

        private void 最小化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void 最大化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
        }

        private void 关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        /// <summary>
        /// Keeps the restore and maximize items opposite each other by window state;
        /// captionMenu_Opened later sets the maximize item again from MaximizeBox.
        /// </summary>
        private void CysabexForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
            {
                还原ToolStripMenuItem.Enabled = true;
                最大化ToolStripMenuItem.Enabled = false;
            }
            else
            {
                还原ToolStripMenuItem.Enabled = false;
                最大化ToolStripMenuItem.Enabled = true;
            }
        }

        private System.Drawing.Image ColorToBlack(System.Drawing.Image img)
        {
            try
            {
                // Every output colour channel gets 0.3 of red plus 0.59 of green plus 0.11 of
                // blue, so each pixel becomes a grey of its luminance while alpha passes through.
                // Example: pure red 255,0,0 becomes about 77,77,77.
                float faRed = 0.3f;
                float faGreen = 0.59f;
                float faBlue = 0.11f;
                float[][] matrixItems ={
   new float[]{faRed, faRed,faRed, 0, 0},
   new float[]{faGreen, faGreen,faGreen, 0, 0},
   new float[]{ faBlue,faBlue, faBlue, 0, 0},
   new float[]{0, 0, 0, 1, 0},
   new float[]{0, 0, 0, 0, 1}};
                ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
                ImageAttributes imageAttributes = new ImageAttributes();
                imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default,
                 ColorAdjustType.Bitmap);

                // Draws into a new bitmap, so the input image is only read and the caller owns the
                // result.
                Bitmap outputImage = new Bitmap(img.Width, img.Height);
                Graphics graphics = Graphics.FromImage(outputImage);
                graphics.DrawImage(img, new Rectangle(0, 0, outputImage.Width, outputImage.Height), 0, 0, outputImage.Width, outputImage.Height, GraphicsUnit.Pixel, imageAttributes);
                graphics.Dispose();
                return outputImage;
            }
            catch
            {
            }
            // A null or failing input yields null, which CysabexForm_Paint then stores as
            // btnNormal's image.
            return null;
        }

        #endregion
    }
}
