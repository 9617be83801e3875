/*
 * A borderless window that draws its own frame, caption and control buttons from up to nine images
 * and hands dragging and resizing to Windows. Image properties store their bitmaps and adjust
 * Padding or button sizes as they are set. Paint lays out the caption strip and, once every frame
 * image is present, DrawMyWindows composites the frame off-screen and copies it to the form in one
 * step. Resize swaps the maximize/restore button images and rebuilds the rounded window region,
 * while the caption panel's own Resize places the buttons and clips the strip. Mouse moves over
 * the caption or the edges release capture and send window messages, so Windows itself runs the
 * move or size loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;

namespace BririTo.CysabexForm
{
    /// <summary>
    /// Exposes the form type to COM clients.
    /// </summary>
    [ComVisible(true)]
    public class CysabexForm : Form
    {
        /// <summary>
        /// Used synchronously to pass a caption press or a size command to Windows, which then runs
        /// its own modal move or size loop before the call returns.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Called with index -16, the Win32 window-style slot, to read the style bits that
        /// NoneBorder extends.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(HandleRef hWnd, int nIndex);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("User32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("Kernel32.dll")]
        private static extern int GetLastError();

        /// <summary>
        /// Used by HideAndClear with the Win32 show codes 6 (minimize) and 4 (show without
        /// activating).
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Sent together with HTCAPTION, this makes Windows treat a press on the custom caption as
        /// a press on a real title bar.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 0x2;

        private IContainer components;
        /// <summary>
        /// Hosts the icon, the title label and the three image buttons; its Resize handler lays
        /// them out and clips the strip.
        /// </summary>
        private CysabexImagePanels panCaption;
        private CysabexImagePanels panlIcon;
        private CysabexLable labText;
        private ContextMenuStrip captionMenu;
        private ToolStripMenuItem 还原ToolStripMenuItem;
        private ToolStripMenuItem 移动MToolStripMenuItem;
        private ToolStripMenuItem 最小化ToolStripMenuItem;
        private ToolStripMenuItem 最大化ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 关闭ToolStripMenuItem;
        private CysabexImageButtons btnMin;
        private CysabexImageButtons btnNormal;
        private CysabexImageButtons btnClose;

        /// <summary>
        /// captionMenu was created with components as its container, so disposing components
        /// disposes the menu; child controls go through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: no border, a top padding of 20 for the caption, and a
        /// caption panel anchored left, top and right. The title label forwards its MouseMove and
        /// MouseDoubleClick to the caption handlers, so dragging or double-clicking the title text
        /// acts like the panel itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.captionMenu = new ContextMenuStrip(this.components);
            this.还原ToolStripMenuItem = new ToolStripMenuItem();
            this.移动MToolStripMenuItem = new ToolStripMenuItem();
            this.最小化ToolStripMenuItem = new ToolStripMenuItem();
            this.最大化ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.关闭ToolStripMenuItem = new ToolStripMenuItem();
            this.panCaption = new CysabexImagePanels();
            this.panlIcon = new CysabexImagePanels();
            this.btnClose = new CysabexImageButtons();
            this.btnNormal = new CysabexImageButtons();
            this.btnMin = new CysabexImageButtons();
            this.labText = new CysabexLable();
            this.captionMenu.SuspendLayout();
            this.panCaption.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionMenu
            // 
            this.captionMenu.Items.AddRange(new ToolStripItem[] {
                this.还原ToolStripMenuItem,
                this.移动MToolStripMenuItem,
                this.最小化ToolStripMenuItem,
                this.最大化ToolStripMenuItem,
                this.toolStripSeparator1,
                this.关闭ToolStripMenuItem});
            this.captionMenu.Name = "captionMenu";
            this.captionMenu.Size = new Size(139, 120);
            this.captionMenu.Opened += new EventHandler(this.captionMenu_Opened);
            // 
            // 还原ToolStripMenuItem
            // 
            this.还原ToolStripMenuItem.Name = "还原ToolStripMenuItem";
            this.还原ToolStripMenuItem.Size = new Size(138, 22);
            this.还原ToolStripMenuItem.Text = "还原(&R)";
            this.还原ToolStripMenuItem.Click += new EventHandler(this.还原ToolStripMenuItem_Click);
            // 
            // 移动MToolStripMenuItem
            // 
            this.移动MToolStripMenuItem.Enabled = false;
            this.移动MToolStripMenuItem.Name = "移动MToolStripMenuItem";
            this.移动MToolStripMenuItem.Size = new Size(138, 22);
            this.移动MToolStripMenuItem.Text = "移动(&M)";
            // 
            // 最小化ToolStripMenuItem
            // 
            this.最小化ToolStripMenuItem.Name = "最小化ToolStripMenuItem";
            this.最小化ToolStripMenuItem.Size = new Size(138, 22);
            this.最小化ToolStripMenuItem.Text = "最小化(&N)";
            this.最小化ToolStripMenuItem.Click += new EventHandler(this.最小化ToolStripMenuItem_Click);
            // 
            // 最大化ToolStripMenuItem
            // 
            this.最大化ToolStripMenuItem.Name = "最大化ToolStripMenuItem";
            this.最大化ToolStripMenuItem.Size = new Size(138, 22);
            this.最大化ToolStripMenuItem.Text = "最大化(&X)";
            this.最大化ToolStripMenuItem.Click += new EventHandler(this.最大化ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(135, 6);
            // 
            // 关闭ToolStripMenuItem
            // 
            this.关闭ToolStripMenuItem.Name = "关闭ToolStripMenuItem";
            this.关闭ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.F4;
            this.关闭ToolStripMenuItem.Size = new Size(138, 22);
            this.关闭ToolStripMenuItem.Text = "关闭";
            this.关闭ToolStripMenuItem.Click += new EventHandler(this.关闭ToolStripMenuItem_Click);
            // 
            // panCaption
            // 
            this.panCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panCaption.BackColor = Color.Transparent;
            this.panCaption.ContextMenuStrip = this.captionMenu;
            this.panCaption.Controls.Add(this.panlIcon);
            this.panCaption.Controls.Add(this.btnClose);
            this.panCaption.Controls.Add(this.btnNormal);
            this.panCaption.Controls.Add(this.btnMin);
            this.panCaption.Controls.Add(this.labText);
            this.panCaption.Cursor = Cursors.Default;
            this.panCaption.Location = new Point(6, 1);
            this.panCaption.Name = "panCaption";
            this.panCaption.CysabexAutoSize = true;
            this.panCaption.CysabexBackImage = null;
            this.panCaption.Size = new Size(182, 24);
            this.panCaption.TabIndex = 4;
            this.panCaption.MouseMove += new MouseEventHandler(this.panCaption_MouseMove);
            this.panCaption.MouseDoubleClick += new MouseEventHandler(this.panCaption_MouseDoubleClick);
            this.panCaption.Resize += new EventHandler(this.panCaption_Resize);
            // 
            // panlIcon
            // 
            this.panlIcon.Anchor = AnchorStyles.Left;
            this.panlIcon.BackColor = Color.Transparent;
            this.panlIcon.BackgroundImageLayout = ImageLayout.Center;
            this.panlIcon.Location = new Point(2, 4);
            this.panlIcon.Name = "panlIcon";
            this.panlIcon.CysabexAutoSize = false;
            this.panlIcon.CysabexBackImage = null;
            this.panlIcon.Size = new Size(16, 16);
            this.panlIcon.TabIndex = 0;
            this.panlIcon.MouseDoubleClick += new MouseEventHandler(this.panlIcon_MouseDoubleClick);
            this.panlIcon.MouseClick += new MouseEventHandler(this.panlIcon_MouseClick);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = Color.Transparent;
            this.btnClose.Location = new Point(142, 4);
            this.btnClose.MouseLeaveImage = null;
            this.btnClose.MouseMoveImage = null;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(17, 15);
            this.btnClose.TabIndex = 16;
            this.btnClose.MouseClick += new MouseEventHandler(this.btnClose_MouseClick);
            // 
            // btnNormal
            // 
            this.btnNormal.BackColor = Color.Transparent;
            this.btnNormal.Location = new Point(114, 4);
            this.btnNormal.MouseLeaveImage = null;
            this.btnNormal.MouseMoveImage = null;
            this.btnNormal.Name = "btnNormal";
            this.btnNormal.Size = new Size(17, 15);
            this.btnNormal.TabIndex = 15;
            this.btnNormal.MouseClick += new MouseEventHandler(this.btnNormal_MouseClick);
            // 
            // btnMin
            // 
            this.btnMin.BackColor = Color.Transparent;
            this.btnMin.Location = new Point(82, 4);
            this.btnMin.MouseLeaveImage = null;
            this.btnMin.MouseMoveImage = null;
            this.btnMin.Name = "btnMin";
            this.btnMin.Size = new Size(17, 15);
            this.btnMin.TabIndex = 5;
            this.btnMin.MouseClick += new MouseEventHandler(this.btnMin_MouseClick);
            // 
            // labText
            // 
            this.labText.Anchor = AnchorStyles.Left;
            this.labText.AutoSize = true;
            this.labText.BackColor = Color.Transparent;
            this.labText.Location = new Point(21, 6);
            this.labText.Name = "labText";
            this.labText.Size = new Size(53, 12);
            this.labText.TabIndex = 14;
            this.labText.Text = "窗体标题";
            this.labText.MouseMove += new MouseEventHandler(this.panCaption_MouseMove);
            this.labText.MouseDoubleClick += new MouseEventHandler(this.panCaption_MouseDoubleClick);
            // 
            // CysabexForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(194, 160);
            this.Controls.Add(this.panCaption);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "CysabexForm";
            this.Padding = new Padding(3, 20, 3, 3);
            this.Text = "CysabexForm";
            this.Load += new EventHandler(this.CysabexForm_Load);
            this.Paint += new PaintEventHandler(this.CysabexForm_Paint);
            this.SizeChanged += new EventHandler(this.CysabexForm_SizeChanged);
            this.MouseLeave += new EventHandler(this.CysabexForm_MouseLeave);
            this.Resize += new EventHandler(this.CysabexForm_Resize);
            this.MouseMove += new MouseEventHandler(this.CysabexForm_MouseMove);
            this.TextChanged += new EventHandler(this.CysabexForm_TextChanged);
            this.captionMenu.ResumeLayout(false);
            this.panCaption.ResumeLayout(false);
            this.panCaption.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The styles make the form paint everything itself into a back buffer and repaint fully on
        /// each resize, since the tiled frame depends on the whole size. Capping MaximumSize at the
        /// primary screen's working area keeps a maximized borderless window within that area. Any
        /// failure here is swallowed, so the form still opens with designer defaults.
        /// </summary>
        public CysabexForm()
        {
            InitializeComponent();
            try
            {
                this.DoubleBuffered = true;
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);

                this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
                this.MinimumSize = new Size(100, 100);
            }
            catch { }
        }

        /// <summary>
        /// Held by HideAndClear for its whole hide sequence; other code that locks the same object
        /// is serialized with it.
        /// </summary>
        public object _lockObj = new object();

        /// <summary>
        /// Applies the visibility flags that may have been set before the handle existed, then
        /// extends the window style. The bottom padding is set from the bottom image only when a
        /// caption image is also present.
        /// </summary>
        private void CysabexForm_Load(object sender, EventArgs e)
        {
            try
            {
                labText.Visible = _IsShowCaptionText;
                panlIcon.Visible = _IsShowIcon;
                NoneBorder();
                if (_BottomImage != null && _CaptionImage != null)
                    this.Padding = new Padding(this.Padding.Left, this.Padding.Top,
                        this.Padding.Right, _BottomImage.Height);
            }
            catch { }
        }

        /// <summary>
        /// Reads the current style and ORs in the system-menu and minimize-box bits, which
        /// FormBorderStyle.None leaves off; reading Handle creates the window handle if it does not
        /// exist yet.
        /// </summary>
        private void NoneBorder()
        {
            try
            {
                const int WS_SYSMENU = 0x00080000;
                const int WS_MINIMIZEBOX = 0x00020000;
                int style = GetWindowLong(new HandleRef(this, this.Handle), -16);
                SetWindowLong(new HandleRef(this, this.Handle), -16, style | WS_SYSMENU | WS_MINIMIZEBOX);
            }
            catch { }
        }

        /// <summary>
        /// Gates both edge resizing in CysabexForm_MouseMove and drawing of the size grip in
        /// DrawMyWindows.
        /// </summary>
        private bool _Resize = true;

        /// <summary>
        /// When true, the minimize button calls HideAndClear instead of minimizing.
        /// </summary>
        private bool _minIsHide = false;

        public bool CysabexFormMinIsHide
        {
            get { return this._minIsHide; }
            set { this._minIsHide = value; }
        }

        /// <summary>
        /// When true, a drag that ends with the top at 3 pixels or less snaps the form to Top 0.
        /// </summary>
        private bool _IsAutoHide = false;

        public bool CysabexFormAutoSnapTop
        {
            get { return this._IsAutoHide; }
            set { this._IsAutoHide = value; }
        }

        private bool _IsShowCaptionText = true;

        public bool CysabexShowCaptionText
        {
            get { return this._IsShowCaptionText; }
            set
            {
                this._IsShowCaptionText = value;
                labText.Visible = _IsShowCaptionText;
            }
        }

        private bool _IsShowIcon = true;

        public bool CysabexShowIcon
        {
            get { return this._IsShowIcon; }
            set
            {
                this._IsShowIcon = value;
                panlIcon.Visible = _IsShowIcon;
            }
        }

        public bool CysabexWindowReSize
        {
            get { return this._Resize; }
            set { this._Resize = value; }
        }

        /// <summary>
        /// Vertical offset of the three buttons inside the caption panel, used by
        /// setButtonlocation.
        /// </summary>
        private int _ControlTopBox = 0;

        public int CysabexWindowsControlBoxTop
        {
            get { return this._ControlTopBox; }
            set { this._ControlTopBox = value; }
        }

        /// <summary>
        /// Size of the corner arcs in the window region; the setter rebuilds the region at once.
        /// </summary>
        private int smooth = 2;

        public int CysabexWindowsSmooth
        {
            get { return this.smooth; }
            set { this.smooth = value; _SetWindow(); }
        }

        /// <summary>
        /// When false, the close button calls Close_Form instead of closing the form.
        /// </summary>
        private bool isclose = true;

        public bool CysabexIsClose
        {
            get { return this.isclose; }
            set { this.isclose = value; }
        }

        /// <summary>
        /// Its height becomes the bottom padding, so docked children stop above the bottom strip.
        /// </summary>
        private Image _BottomImage;

        public Image CysabexWindowBottomImage
        {
            get { return this._BottomImage; }
            set
            {
                this._BottomImage = value;
                try
                {
                    if (_BottomImage != null)
                        this.Padding = new Padding(this.Padding.Left, this.Padding.Top,
                            this.Padding.Right, _BottomImage.Height);
                }
                catch { }
            }
        }

        private Image _BottomRightImage;

        public Image CysabexWindowBottomRightImage
        {
            get { return this._BottomRightImage; }
            set { this._BottomRightImage = value; }
        }

        private Image _BottomLeftImage;

        public Image CysabexWindowBottomLeftImage
        {
            get { return this._BottomLeftImage; }
            set { this._BottomLeftImage = value; }
        }

        /// <summary>
        /// Used while maximized; the setters only size btnNormal, and CysabexForm_Resize puts these
        /// images on the button when the state changes.
        /// </summary>
        private Image _WindowsMaxMouseLeaveImage;

        public Image CysabexWindowsMaxMouseLeaveImage
        {
            get { return this._WindowsMaxMouseLeaveImage; }
            set
            {
                this._WindowsMaxMouseLeaveImage = value;
                if (_WindowsMaxMouseLeaveImage != null)
                {
                    btnNormal.Width = _WindowsMaxMouseLeaveImage.Width;
                    btnNormal.Height = _WindowsMaxMouseLeaveImage.Height;
                }
            }
        }

        private Image _WindowsMaxMouseMoveImage;

        public Image CysabexWindowsMaxMouseMoveImage
        {
            get { return this._WindowsMaxMouseMoveImage; }
            set
            {
                this._WindowsMaxMouseMoveImage = value;
                if (_WindowsMaxMouseMoveImage != null)
                {
                    btnNormal.Width = _WindowsMaxMouseMoveImage.Width;
                    btnNormal.Height = _WindowsMaxMouseMoveImage.Height;
                }
            }
        }

        private void CysabexWindowsNormalLocation(int x, int y)
        {
            btnNormal.Left = x;
            btnNormal.Top = y;
        }

        /// <summary>
        /// Unlike the maximized images, the normal-state images are put on btnNormal as soon as
        /// they are set.
        /// </summary>
        private Image _WindowsNormalMouseLeaveImage;

        public Image CysabexWindowsNormalMouseLeaveImage
        {
            get { return this._WindowsNormalMouseLeaveImage; }
            set
            {
                this._WindowsNormalMouseLeaveImage = value;
                try
                {
                    if (_WindowsNormalMouseLeaveImage != null)
                    {
                        btnNormal.Width = _WindowsNormalMouseLeaveImage.Width;
                        btnNormal.Height = _WindowsNormalMouseLeaveImage.Height;
                    }
                    btnNormal.MouseLeaveImage = _WindowsNormalMouseLeaveImage;
                }
                catch { }
            }
        }

        private Image _WindowsNormalMouseMoveImage;

        public Image CysabexWindowsNormalMouseMoveImage
        {
            get { return this._WindowsNormalMouseMoveImage; }
            set
            {
                this._WindowsNormalMouseMoveImage = value;
                try
                {
                    if (_WindowsNormalMouseMoveImage != null)
                    {
                        btnNormal.Width = _WindowsNormalMouseMoveImage.Width;
                        btnNormal.Height = _WindowsNormalMouseMoveImage.Height;
                    }
                    btnNormal.MouseMoveImage = _WindowsNormalMouseMoveImage;
                }
                catch { }
            }
        }

        /// <summary>
        /// Stored straight on btnMin with no backing field; each setter sizes the button to a
        /// non-null image.
        /// </summary>
        public Image CysabexWindowsMinMouseMoveImage
        {
            get { return this.btnMin.MouseMoveImage; }
            set
            {
                this.btnMin.MouseMoveImage = value;
                try
                {
                    if (btnMin.MouseMoveImage != null)
                    {
                        btnMin.Width = btnMin.MouseMoveImage.Width;
                        btnMin.Height = btnMin.MouseMoveImage.Height;
                    }
                }
                catch { }
            }
        }

        public Image CysabexWindowsMinMouseLeaveImage
        {
            get { return this.btnMin.MouseLeaveImage; }
            set
            {
                this.btnMin.MouseLeaveImage = value;
                try
                {
                    if (btnMin.MouseLeaveImage != null)
                    {
                        btnMin.Width = btnMin.MouseLeaveImage.Width;
                        btnMin.Height = btnMin.MouseLeaveImage.Height;
                    }
                }
                catch { }
            }
        }

        private void CysabexWindowsMinLocation(int x, int y)
        {
            btnMin.Left = x;
            btnMin.Top = y;
        }

        public Image CysabexWindowsCloseMouseLeaveImage
        {
            get { return this.btnClose.MouseLeaveImage; }
            set
            {
                this.btnClose.MouseLeaveImage = value;
                try
                {
                    if (btnClose.MouseLeaveImage != null)
                    {
                        btnClose.Width = btnClose.MouseLeaveImage.Width;
                        btnClose.Height = btnClose.MouseLeaveImage.Height;
                    }
                }
                catch { }
            }
        }

        public Image CysabexWindowsCloseMouseMoveImage
        {
            get { return this.btnClose.MouseMoveImage; }
            set
            {
                this.btnClose.MouseMoveImage = value;
                try
                {
                    if (btnClose.MouseMoveImage != null)
                    {
                        btnClose.Width = btnClose.MouseMoveImage.Width;
                        btnClose.Height = btnClose.MouseMoveImage.Height;
                    }
                }
                catch { }
            }
        }

        private void CysabexWindowsCloseLocation(int x, int y)
        {
            btnClose.Left = x;
            btnClose.Top = y;
        }

        /// <summary>
        /// Keeps the Icon built from CysabexIcon so it can be disposed when it is replaced or
        /// cleared.
        /// </summary>
        private Icon _createdIcon = null;

        /// <summary>
        /// Sizes the icon panel to the image and moves the title to its right plus
        /// captionTextOffset, e.g. icon at X 2 and 16 wide with offset 4 puts the label at Left 22.
        /// The form icon is built from a clone, and the previous icon is disposed only after the
        /// new one is assigned, so the form never holds a disposed icon.
        /// </summary>
        public Image CysabexIcon
        {
            get { return this.panlIcon.BackgroundImage; }
            set
            {
                this.panlIcon.BackgroundImage = value;
                try
                {
                    if (panlIcon.BackgroundImage != null)
                    {
                        panlIcon.Size = panlIcon.BackgroundImage.Size;
                        labText.Left = panlIcon.Location.X + panlIcon.Width + captionTextOffset;
                        Bitmap bmp = (Bitmap)panlIcon.BackgroundImage.Clone();
                        Icon ico = CysabexStudioForm.IconFromBitmap(bmp);
                        Icon oldIcon = _createdIcon;
                        this.Icon = ico;
                        _createdIcon = ico;
                        if (oldIcon != null) oldIcon.Dispose();
                        bmp.Dispose();
                    }
                    else
                    {
                        this.Icon = null;
                        if (_createdIcon != null) _createdIcon.Dispose();
                        _createdIcon = null;
                    }
                    panlIcon.Invalidate();
                }
                catch { }
            }
        }

        /// <summary>
        /// Gap in pixels between the icon's right edge and the title label.
        /// </summary>
        private int captionTextOffset = 0;

        public int CysabexCaptionTextOffset
        {
            get { return this.captionTextOffset; }
            set
            {
                this.captionTextOffset = value;
                try
                {
                    labText.Left = panlIcon.Location.X + panlIcon.Width + captionTextOffset;
                }
                catch { }
            }
        }

        /// <summary>
        /// Another name for Padding, so setting it moves the client area that docked children use.
        /// </summary>
        public Padding CysabexBoder
        {
            get { return this.Padding; }
            set { this.Padding = value; }
        }

        private Image _CaptionLeftImage;

        public Image CysabexCaptionLeftImage
        {
            get { return this._CaptionLeftImage; }
            set { this._CaptionLeftImage = value; }
        }

        /// <summary>
        /// Its height becomes the top padding, and CysabexForm_MouseMove also uses it as the size
        /// of the corner zones for resizing.
        /// </summary>
        private Image _CaptionImage;

        public Image CysabexCaptionImage
        {
            get { return this._CaptionImage; }
            set
            {
                this._CaptionImage = value;
                try
                {
                    if (_CaptionImage != null)
                        this.Padding = new Padding(this.Padding.Left, _CaptionImage.Height,
                            this.Padding.Right, this.Padding.Bottom);
                }
                catch { }
            }
        }

        private Image _CaptionRightImage;

        public Image CysabexCaptionRightImage
        {
            get { return this._CaptionRightImage; }
            set { this._CaptionRightImage = value; }
        }

        private Image _BorderLeftImage;

        public Image CysabexBorderLeftImage
        {
            get { return this._BorderLeftImage; }
            set { this._BorderLeftImage = value; }
        }

        private Image _BorderRightImage;

        public Image CysabexBorderRightImage
        {
            get { return this._BorderRightImage; }
            set { this._BorderRightImage = value; }
        }

        private Image _ReSizeImage;

        public Image CysabexReSizeImage
        {
            get { return this._ReSizeImage; }
            set { this._ReSizeImage = value; }
        }

        public Font CysabexCaptionFont
        {
            get { return this.labText.Font; }
            set { this.labText.Font = value; }
        }

        public Color CysabexCaptionColor
        {
            get { return this.labText.ForeColor; }
            set { this.labText.ForeColor = value; }
        }

        public bool CysabexCaptionEnabled
        {
            get { return this.labText.Enabled; }
            set { this.labText.Enabled = value; }
        }

        /// <summary>
        /// Runs each time the menu opens, so the minimize and maximize items follow the current
        /// MinimizeBox and MaximizeBox values.
        /// </summary>
        private void captionMenu_Opened(object sender, EventArgs e)
        {
            if (!this.MaximizeBox)
                this.最大化ToolStripMenuItem.Enabled = false;
            else
                this.最大化ToolStripMenuItem.Enabled = true;

            if (!this.MinimizeBox)
                this.最小化ToolStripMenuItem.Enabled = false;
            else
                this.最小化ToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Lays out the caption on every paint: width is the form width minus twice its left
        /// offset, e.g. 194 − 2 × 6 = 182. Without MaximizeBox the restore button is greyed only
        /// while still enabled, so repeated paints do not convert the image again. The frame is
        /// drawn only when all nine frame images are set.
        /// </summary>
        private void CysabexForm_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                panCaption.Width = this.Width - panCaption.Left * 2;
                panCaption.Top = 1;
                if (!this.MaximizeBox)
                {
                    if (btnNormal.Enabled)
                        btnNormal.MouseLeaveImage = ColorToBlack(btnNormal.MouseLeaveImage);
                    btnNormal.Enabled = false;
                }
                else
                    btnNormal.Enabled = true;

                if (!this.MinimizeBox)
                    btnMin.Visible = false;
                else
                    btnMin.Visible = true;

                if (_CaptionLeftImage == null || _CaptionImage == null || _CaptionRightImage == null ||
                    _BorderLeftImage == null || _BorderRightImage == null ||
                    _ReSizeImage == null || _BottomRightImage == null ||
                    _BottomLeftImage == null || _BottomImage == null)
                    return;
            }
            catch { return; }
            DrawMyWindows(e.Graphics);
        }

        /// <summary>
        /// Draws in layers so later pieces cover the ends of earlier tiles: top-left corner,
        /// caption tiles, top-right corner, side tiles from the caption height down, then the
        /// bottom-left corner, bottom tiles and bottom-right corner. For example, Width 194, a
        /// 5-wide left corner and 10-wide caption tiles place tiles at 5, 15 … 185, and the right
        /// corner is then drawn over the overflow. The grip sits 3 pixels in from the bottom-right.
        /// Everything goes to an off-screen bitmap first and reaches the screen in one DrawImage.
        /// </summary>
        private void DrawMyWindows(Graphics myg)
        {
            try
            {
                Bitmap bmp = new Bitmap(this.Width, this.Height);
                Graphics g = Graphics.FromImage(bmp);

                g.DrawImage(_CaptionLeftImage, 0, 0, _CaptionLeftImage.Width, _CaptionLeftImage.Height);

                for (int i = _CaptionLeftImage.Width; i < this.Width - _CaptionLeftImage.Width; i += _CaptionImage.Width)
                    g.DrawImage(_CaptionImage, i, 0, _CaptionImage.Width, _CaptionImage.Height);

                g.DrawImage(_CaptionRightImage, this.Width - _CaptionRightImage.Width, 0,
                    _CaptionRightImage.Width, _CaptionRightImage.Height);

                for (int i = _CaptionLeftImage.Height; i < this.Height; i += _BorderLeftImage.Height)
                    g.DrawImage(_BorderLeftImage, 0, i, _BorderLeftImage.Width, _BorderLeftImage.Height);
                for (int i = _CaptionRightImage.Height; i < this.Height; i += _BorderRightImage.Height)
                    g.DrawImage(_BorderRightImage, this.Width - _BorderRightImage.Width, i, _BorderRightImage.Width,
                        _BorderRightImage.Height);

                g.DrawImage(_BottomLeftImage, 0, this.Height - _BottomLeftImage.Height, _BottomLeftImage.Width,
                    _BottomLeftImage.Height);

                for (int i = _BottomLeftImage.Width; i < this.Width; i += _BottomImage.Width)
                    g.DrawImage(_BottomImage, i, this.Height - _BottomImage.Height, _BottomImage.Width,
                        _BottomImage.Height);

                g.DrawImage(_BottomRightImage, this.Width - _BottomRightImage.Width, this.Height - _BottomRightImage.Height,
                    _BottomRightImage.Width, _BottomRightImage.Height);

                if (_Resize)
                    g.DrawImage(_ReSizeImage, this.Width - 3 - _ReSizeImage.Width, this.Height - 3 - _ReSizeImage.Height,
                        _ReSizeImage.Width, _ReSizeImage.Height);
                g.Dispose();
                myg.DrawImage(bmp, 0, 0);
                bmp.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Lets callers close the caption menu, for example before they open another window.
        /// </summary>
        public void CysabexCloseMenu()
        {
            this.captionMenu.Hide();
        }

        /// <summary>
        /// True only while Close_Form runs from the close button.
        /// </summary>
        public bool IsOpenSubForm = false;

        /// <summary>
        /// Set true around the SendMessage calls that run the Windows move and size loops, and
        /// reset once they return.
        /// </summary>
        public bool IsMoving = false;

        /// <summary>
        /// Acts only while the left button is held and the form is not maximized. ReleaseCapture
        /// must succeed so that Windows can take the mouse. SendMessage returns only when the drag
        /// ends, so the snap check sees the final position.
        /// </summary>
        private void panCaption_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (WindowState == FormWindowState.Maximized) return;
            try
            {
                if (ReleaseCapture())
                {
                    IsMoving = true;
                    SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
                    if (_IsAutoHide && this.Top <= 3)
                    {
                        this.Top = 0;
                        IsMoving = false;
                        return;
                    }
                }
            }
            catch { }
            IsMoving = false;
        }

        /// <summary>
        /// A left double-click on the caption or title toggles between maximized and normal.
        /// </summary>
        private void panCaption_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            if (e.Button != MouseButtons.Left) return;
            _WindowSet();

        }

        /// <summary>
        /// Resets the resize cursor chosen in CysabexForm_MouseMove once the pointer leaves the
        /// form's own surface.
        /// </summary>
        private void CysabexForm_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Hit-tests the pointer against edge bands of 3, 6 or 8 pixels and corner zones the size
        /// of the caption image height. The tests run in sequence and a later match overwrites an
        /// earlier one. Example: Width 194, Height 160, caption 20 high, point (190,150) matches
        /// only the bottom-right test, giving SizeNWSE and 0xF008. Without a caption image the
        /// first test throws and the catch leaves the cursor unchanged.
        /// </summary>
        private void CysabexForm_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (!_Resize) return;
                if (WindowState == FormWindowState.Maximized)
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                bool IsHaveBorder = false;
                int intMsg = 0;
                if (e.X < 6 && e.Y > _CaptionImage.Height && e.Y < this.Height - _CaptionImage.Height)
                {
                    this.Cursor = Cursors.SizeWE;
                    IsHaveBorder = true; intMsg = 0xF001;
                }
                if ((e.X < 3 && e.Y < _CaptionImage.Height) || (e.X < _CaptionImage.Height && e.Y < 3))
                {
                    this.Cursor = Cursors.SizeNWSE;
                    IsHaveBorder = true; intMsg = 0xF004;
                }
                if (e.X > _CaptionImage.Height && e.Y < 3)
                {
                    this.Cursor = Cursors.SizeNS;
                    IsHaveBorder = true; intMsg = 0xF003;
                }
                if ((e.X > this.Width - _CaptionImage.Height && e.Y < 3) || (e.X > this.Width - 3 && e.Y < _CaptionImage.Height))
                {
                    this.Cursor = Cursors.SizeNESW;
                    IsHaveBorder = true; intMsg = 0xF005;
                }
                if (e.X > this.Width - 6 && e.Y > _CaptionImage.Height && e.Y < this.Height - _CaptionImage.Height)
                {
                    this.Cursor = Cursors.SizeWE;
                    IsHaveBorder = true; intMsg = 0xF002;
                }
                if ((e.X > this.Width - 8 && e.Y > this.Height - _CaptionImage.Height) || (e.X > this.Width - _CaptionImage.Height && e.Y > this.Height - 8))
                {
                    this.Cursor = Cursors.SizeNWSE;
                    IsHaveBorder = true; intMsg = 0xF008;
                }
                if (e.X > _CaptionImage.Height && e.X < this.Width - _CaptionImage.Height && e.Y > this.Height - 6)
                {
                    this.Cursor = Cursors.SizeNS;
                    IsHaveBorder = true; intMsg = 0xF006;
                }
                if ((e.X < 3 && e.Y > this.Height - _CaptionImage.Height) || (e.X < _CaptionImage.Height && e.Y > this.Height - 3))
                {
                    this.Cursor = Cursors.SizeNESW;
                    IsHaveBorder = true; intMsg = 0xF007;
                }
                if (!IsHaveBorder) this.Cursor = Cursors.Default;
                // With the left button down, sends WM_SYSCOMMAND (0x112) with the size command
                // plus an edge code, so Windows runs its sizing loop from the matching edge or
                // corner.
                if (IsHaveBorder && intMsg != 0 && e.Button == MouseButtons.Left)
                {
                    ReleaseCapture();
                    IsMoving = true;
                    SendMessage(this.Handle, 0x112, intMsg, 0);
                }
            }
            catch { }
            IsMoving = false;
        }

        /// <summary>
        /// A double-click also raises a single click, which opens the menu, so the menu is hidden
        /// before the form closes.
        /// </summary>
        private void panlIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            captionMenu.Hide();
            this.Close();
        }

        private void btnMin_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (_minIsHide) { HideAndClear(); return; }
            WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Opacity 0 keeps the steps from being seen: the form is moved off-screen, minimized and
        /// hidden, shown again without activation, put back at its old location and hidden again.
        /// It ends hidden at its original position. Opacity is then set back, and WinForms clamps
        /// values above 1.0 to fully opaque.
        /// </summary>
        public void HideAndClear()
        {
            try
            {
                lock (_lockObj)
                {
                    this.Opacity = 0;
                    Point formLocal = this.Location;
                    this.Left = -10000;
                    ShowWindow(this.Handle, 6);
                    this.Visible = false;
                    ShowWindow(this.Handle, 4);
                    this.Location = formLocal;
                    this.Visible = false;
                    this.Opacity = 100;
                }
            }
            catch { }
        }

        /// <summary>
        /// The working-area cap is refreshed before the button check, so any click updates it, and
        /// a later maximize uses the current working area.
        /// </summary>
        private void btnNormal_MouseClick(object sender, MouseEventArgs e)
        {
            this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            if (e.Button != MouseButtons.Left) return;
            _WindowSet();
        }

        /// <summary>
        /// On restore, a form whose right edge lies left of the screen is moved back to the right
        /// side, e.g. screen 1920 wide and form 400 wide gives Left 1510. Maximizing happens only
        /// when MaximizeBox is true.
        /// </summary>
        private void _WindowSet()
        {
            try
            {
                if (WindowState == FormWindowState.Maximized)
                {
                    this.WindowState = FormWindowState.Normal;
                    if (this.Left + this.Width < 0)
                        this.Left = Screen.PrimaryScreen.Bounds.Width - this.Width - 10;
                }
                else
                {
                    if (MaximizeBox)
                        WindowState = FormWindowState.Maximized;
                }
            }
            catch { }
        }

        /// <summary>
        /// Only the left button acts.
        /// </summary>
        private void btnClose_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left) return;
                if (isclose)
                    this.Close();
                else
                {
                    IsOpenSubForm = true;
                    Close_Form();
                    IsOpenSubForm = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// This runs in place of closing when CysabexIsClose is false.
        /// </summary>
        public virtual void Close_Form()
        {
        }

        /// <summary>
        /// Keeps the drawn title in step with Text.
        /// </summary>
        private void CysabexForm_TextChanged(object sender, EventArgs e)
        {
            labText.Text = this.Text;
        }

        /// <summary>
        /// Puts the images for the new state on btnNormal only when they differ, which avoids
        /// reassigning them on every resize. Returning while minimized also skips the region
        /// rebuild, which is needed at each other size because the region is in absolute pixels.
        /// Re-enabling in the normal state lets Paint grey the button again when MaximizeBox is
        /// false.
        /// </summary>
        private void CysabexForm_Resize(object sender, EventArgs e)
        {
            try
            {
                if (WindowState == FormWindowState.Minimized) return;
                if (WindowState == FormWindowState.Maximized)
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
            catch { }
            _SetWindow();
        }

        /// <summary>
        /// Gap in pixels between the form's right edge and the close button.
        /// </summary>
        private int buttonbox_rigth = 12;

        /// <summary>
        /// Places min, restore and close side by side, ending buttonbox_rigth pixels short of the
        /// form width, using the widths of the three leave images. Example: Width 194, each image
        /// 17 wide, gap 12 gives Left 131, 148 and 165. All three leave images must be set; if any
        /// is null the width sum throws and the buttons stay where they were. The min slot is kept
        /// even when btnMin is hidden.
        /// </summary>
        private void setButtonlocation()
        {
            try
            {
                if (CysabexWindowsMinMouseLeaveImage != null || CysabexWindowsNormalMouseLeaveImage != null ||
                    CysabexWindowsCloseMouseLeaveImage != null)
                {
                    int buttonw = CysabexWindowsMinMouseLeaveImage.Width + CysabexWindowsNormalMouseLeaveImage.Width +
                        CysabexWindowsCloseMouseLeaveImage.Width;
                    CysabexWindowsMinLocation(this.Width - buttonbox_rigth - buttonw, _ControlTopBox);
                    CysabexWindowsNormalLocation(this.Width - buttonbox_rigth - buttonw + CysabexWindowsMinMouseLeaveImage.Width,
                        _ControlTopBox);
                    CysabexWindowsCloseLocation(this.Width - buttonbox_rigth - buttonw + CysabexWindowsMinMouseLeaveImage.Width +
                        CysabexWindowsNormalMouseLeaveImage.Width, _ControlTopBox);
                }
            }
            catch { }
        }

        public int CysabexControlBoxRigth
        {
            get { return this.buttonbox_rigth; }
            set
            {
                this.buttonbox_rigth = value;
                setButtonlocation();
            }
        }

        /// <summary>
        /// Rebuilds the window's clipping region from the current size; anything outside it is
        /// neither painted nor hit-tested.
        /// </summary>
        private void _SetWindow()
        {
            try
            {
                GraphicsPath path = new GraphicsPath();
                // The top-left corner is rounded by an arc of size smooth. The top-right arc is
                // smooth + 1 wide and high. Closing the path to the bottom leaves the bottom
                // corners square.
                path.AddArc(0, 0, smooth, smooth, 180, 90);
                path.AddArc(this.Width - smooth - 1, 0, smooth + 1, smooth + 1, 270, 90);
                path.AddLine(this.Width, this.Height, 0, this.Height);
                this.Region = new Region(path);
                path.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Centers the icon and title vertically in the top padding, e.g. padding 24 and a 16-high
        /// icon give Top 4. The region outline drops the top 2 pixels left of the button area,
        /// whose start is the panel width minus the three button widths minus 20, e.g. 182 − 51 −
        /// 20 = 111. GraphicsPath joins each line to the previous one, and the figure closes back
        /// at (0,2).
        /// </summary>
        private void panCaption_Resize(object sender, EventArgs e)
        {
            try
            {
                if (WindowState == FormWindowState.Minimized) return;
                setButtonlocation();
                panlIcon.Top = (this.Padding.Top - panlIcon.Height) / 2;
                labText.Top = (this.Padding.Top - labText.Height) / 2 + 1;
                GraphicsPath path = new GraphicsPath();
                path.AddLine(0, 2, panCaption.Width - btnMin.Width - btnNormal.Width - btnClose.Width - 20, 2);
                path.AddLine(panCaption.Width - btnMin.Width - btnNormal.Width - btnClose.Width - 20, 2,
                    panCaption.Width - btnMin.Width - btnNormal.Width - btnClose.Width - 20, 0);
                path.AddLine(panCaption.Width, 0, panCaption.Width, panCaption.Height);
                path.AddLine(panCaption.Width, panCaption.Height, 0, panCaption.Height);
                panCaption.Region = new Region(path);
                path.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Searches every nested control by Name and sets Enabled on each match; no match changes
        /// nothing.
        /// </summary>
        public void SetControlEnabled(string controlname, bool enabled)
        {
            try
            {
                Control[] control = this.Controls.Find(controlname, true);
                foreach (Control c in control)
                    c.Enabled = enabled;
            }
            catch { }
        }

        private void 还原ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Opens the menu just below the icon; the coordinates are relative to panCaption.
        /// </summary>
        private void panlIcon_MouseClick(object sender, MouseEventArgs e)
        {
            captionMenu.Show(panCaption, panlIcon.Left, panlIcon.Height + panlIcon.Top);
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
            Close();
        }

        /// <summary>
        /// Enables the items that fit the new state, but captionMenu_Opened later sets the maximize
        /// item from MaximizeBox alone, so that setting wins when the menu opens.
        /// </summary>
        private void CysabexForm_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.还原ToolStripMenuItem.Enabled = true;
                this.最大化ToolStripMenuItem.Enabled = false;
            }
            else
            {
                this.还原ToolStripMenuItem.Enabled = false;
                this.最大化ToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Returns a new grey bitmap in which each channel becomes 0.3 R + 0.59 G + 0.11 B, with
        /// alpha unchanged; e.g. pure red (255,0,0) becomes about 77 grey. The source image is left
        /// as it is. Any failure, such as a null image, returns null.
        /// </summary>
        private Image ColorToBlack(Image img)
        {
            try
            {
                float r, g, b;
                r = 0.3f;
                g = 0.59f;
                b = 0.11f;
                float[][] mat = {
                              new float[] {r, r, r, 0, 0},
                              new float[] {g, g, g, 0, 0},
                              new float[] {b, b, b, 0, 0},
                              new float[] {0, 0, 0, 1, 0},
                              new float[] {0, 0, 0, 0, 1}
                          };
                ColorMatrix cb = new ColorMatrix(mat);
                ImageAttributes attr = new ImageAttributes();
                attr.SetColorMatrix(cb, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                Bitmap b1 = new Bitmap(img.Width, img.Height);
                Graphics g1 = Graphics.FromImage(b1);
                g1.DrawImage(img, new Rectangle(0, 0, b1.Width, b1.Height), 0, 0, b1.Width, b1.Height, GraphicsUnit.Pixel, attr);
                g1.Dispose();
                return b1;
            }
            catch { }
            return null;
        }
    }
}
