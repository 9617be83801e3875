/*
 * Provides a borderless Windows Forms window that draws its own skin: a caption strip with icon,
 * title text and image buttons, an image-tiled border, a resize grip and a clip region with
 * rounded top corners. The form's Padding is the shared layout state: its top is the caption's
 * bottom edge, and its sides and bottom are border widths. Setters that affect layout call
 * SetCaptionLocation, SetControlBoxSize or ClipWindow to rebuild from it. Caption dragging and
 * edge resizing are handed to the system through ReleaseCapture and SendMessage, with a manual
 * caption drag when those user32 calls can't be loaded. CysabexWindows_SizeChanged keeps the
 * visible restore or maximize button and the menu items in step with WindowState, and every close
 * request goes through form_Close, which either closes or defers to the overridable Close_Form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

namespace BririTo.CysabexForm
{
    [ComVisible(true)]
    public class CysabexWindows : Form
    {
        /// <summary>
        /// Both caption dragging and edge resizing call ReleaseCapture and then SendMessage on this
        /// window's own handle, so the system takes over the mouse and moves or sizes the window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// Used only by NoneBorder, which reads the window's style bits and writes them back with
        /// extra flags.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowLong(System.Runtime.InteropServices.HandleRef hWnd, int nIndex);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLong(System.Runtime.InteropServices.HandleRef hWnd, int nIndex, int dwNewLong);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("User32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("Kernel32.dll")]
        private static extern int GetLastError();

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Owns the caption context menu, so Dispose releases it through this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Sent with HTCAPTION from panCaption_MouseMove, so a press on the custom caption is
        /// treated like a press on a native title bar and the window moves.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 2;
        /// <summary>
        /// When true, Activated and Deactivate switch the title text between the active and
        /// inactive colours.
        /// </summary>
        private bool _IsActiveResetColor = true;
        /// <summary>
        /// When false, CysabexWindows_MouseMove returns at once, so there are no resize cursors and
        /// no resizing, and DrawMyWindows skips the grip image.
        /// </summary>
        private bool _Resize = true;
        /// <summary>
        /// Read by form_Close: true closes the form, false routes the request to the overridable
        /// Close_Form.
        /// </summary>
        private bool isclose = true;
        /// <summary>
        /// The caption strip. SetCaptionLocation derives its height and width from the form's
        /// Padding, so change Padding rather than its size.
        /// </summary>
        private BririTo.CysabexImagePanels panCaption;
        private BririTo.CysabexLable labText;
        private BririTo.CysabexImagePanels panlIcon;
        /// <summary>
        /// Holds the caption buttons laid out right to left. Its width is kept in step with the
        /// buttons by SetControlBoxSize.
        /// </summary>
        private BririTo.CysabexImageFlowLayoutPanel pan_ControlBox;
        private BririTo.CysabexImageButtons btnClose;
        private BririTo.CysabexImageButtons btnNormal;
        private BririTo.CysabexImageButtons btnMin;
        private BririTo.CysabexImageButtons btnMax;
        /// <summary>
        /// Diameter in pixels of the rounded top corners cut by ClipWindow; 0 gives square corners.
        /// </summary>
        private uint smooth = 5;
        private bool _IsShowCaptionText = true;
        private Color _CysabexCaptionTextColor = Color.White;
        /// <summary>
        /// Applied to the title text by CysabexWindows_Deactivate while colour switching is on.
        /// </summary>
        private Color _CysabexCaptionTextDeactivateColor = Color.FromArgb(230, 230, 230);
        private bool _IsIconIsShow = true;
        private ContextMenuStrip captionMenu;
        private ToolStripMenuItem 还原ToolStripMenuItem;
        private ToolStripMenuItem 移动MToolStripMenuItem;
        private ToolStripMenuItem 最小化ToolStripMenuItem;
        private ToolStripMenuItem 最大化ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 关闭ToolStripMenuItem;
        public bool Is_AutoHide = false;//窗体标题条可以将窗体拖动到小于0
        public bool IsMoving;//窗体是否被拖动
        public bool IsOpenSubForm = false;//子窗体，有用不需要关闭
        private Point _DragPoint;//按下标题条时鼠标的位置（无user32时拖动用）
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer-style setup. The form has no system border, and its 24-pixel top padding
        /// reserves the caption strip. labText is wired to the same mouse handlers as panCaption,
        /// so dragging or double-clicking the title text acts like doing it on the caption. btnMax
        /// starts hidden, and CysabexWindows_SizeChanged swaps it with btnNormal from then on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.captionMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.还原ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.移动MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.最小化ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.最大化ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.关闭ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panCaption = new BririTo.CysabexImagePanels();
            this.panlIcon = new BririTo.CysabexImagePanels();
            this.pan_ControlBox = new BririTo.CysabexImageFlowLayoutPanel();
            this.btnClose = new BririTo.CysabexImageButtons();
            this.btnMax = new BririTo.CysabexImageButtons();
            this.btnNormal = new BririTo.CysabexImageButtons();
            this.btnMin = new BririTo.CysabexImageButtons();
            this.labText = new BririTo.CysabexLable();
            this.captionMenu.SuspendLayout();
            this.panCaption.SuspendLayout();
            this.pan_ControlBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionMenu
            // 
            this.captionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.还原ToolStripMenuItem,
            this.移动MToolStripMenuItem,
            this.最小化ToolStripMenuItem,
            this.最大化ToolStripMenuItem,
            this.toolStripSeparator1,
            this.关闭ToolStripMenuItem});
            this.captionMenu.Name = "captionMenu";
            this.captionMenu.Size = new System.Drawing.Size(139, 120);
            this.captionMenu.Opened += new System.EventHandler(this.captionMenu_Opened);
            // 
            // 还原ToolStripMenuItem
            // 
            this.还原ToolStripMenuItem.Name = "还原ToolStripMenuItem";
            this.还原ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.还原ToolStripMenuItem.Text = "还原(&R)";
            this.还原ToolStripMenuItem.Click += new System.EventHandler(this.还原ToolStripMenuItem_Click);
            // 
            // 移动MToolStripMenuItem
            // 
            this.移动MToolStripMenuItem.Enabled = false;
            this.移动MToolStripMenuItem.Name = "移动MToolStripMenuItem";
            this.移动MToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.移动MToolStripMenuItem.Text = "移动(&M)";
            // 
            // 最小化ToolStripMenuItem
            // 
            this.最小化ToolStripMenuItem.Name = "最小化ToolStripMenuItem";
            this.最小化ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.最小化ToolStripMenuItem.Text = "最小化(&N)";
            this.最小化ToolStripMenuItem.Click += new System.EventHandler(this.最小化ToolStripMenuItem_Click);
            // 
            // 最大化ToolStripMenuItem
            // 
            this.最大化ToolStripMenuItem.Name = "最大化ToolStripMenuItem";
            this.最大化ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.最大化ToolStripMenuItem.Text = "最大化(&X)";
            this.最大化ToolStripMenuItem.Click += new System.EventHandler(this.最大化ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(135, 6);
            // 
            // 关闭ToolStripMenuItem
            // 
            this.关闭ToolStripMenuItem.Name = "关闭ToolStripMenuItem";
            this.关闭ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
            this.关闭ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.关闭ToolStripMenuItem.Text = "关闭";
            this.关闭ToolStripMenuItem.Click += new System.EventHandler(this.关闭ToolStripMenuItem_Click);
            // 
            // panCaption
            // 
            this.panCaption.BackColor = System.Drawing.Color.Transparent;
            this.panCaption.Controls.Add(this.panlIcon);
            this.panCaption.Controls.Add(this.pan_ControlBox);
            this.panCaption.Controls.Add(this.labText);
            this.panCaption.Cursor = System.Windows.Forms.Cursors.Default;
            this.panCaption.IsFull = false;
            this.panCaption.Location = new System.Drawing.Point(4, 2);
            this.panCaption.Name = "panCaption";
            this.panCaption.CysabexAutoSize = true;
            this.panCaption.CysabexBackImage = null;
            this.panCaption.Size = new System.Drawing.Size(289, 24);
            this.panCaption.TabIndex = 5;
            this.panCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panCaption_MouseMove);
            this.panCaption.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panCaption_MouseDown);
            this.panCaption.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panCaption_MouseDoubleClick);
            // 
            // panlIcon
            // 
            this.panlIcon.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.panlIcon.BackColor = System.Drawing.Color.Transparent;
            this.panlIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panlIcon.IsFull = false;
            this.panlIcon.Location = new System.Drawing.Point(3, 3);
            this.panlIcon.Name = "panlIcon";
            this.panlIcon.CysabexAutoSize = false;
            this.panlIcon.CysabexBackImage = null;
            this.panlIcon.Size = new System.Drawing.Size(16, 16);
            this.panlIcon.TabIndex = 0;
            this.panlIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panlIcon_MouseClick);
            this.panlIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panlIcon_MouseDoubleClick);
            // 
            // pan_ControlBox
            // 
            this.pan_ControlBox.Controls.Add(this.btnClose);
            this.pan_ControlBox.Controls.Add(this.btnMax);
            this.pan_ControlBox.Controls.Add(this.btnNormal);
            this.pan_ControlBox.Controls.Add(this.btnMin);
            this.pan_ControlBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.pan_ControlBox.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pan_ControlBox.Location = new System.Drawing.Point(167, 0);
            this.pan_ControlBox.Name = "pan_ControlBox";
            this.pan_ControlBox.CysabexBackImage = null;
            this.pan_ControlBox.Size = new System.Drawing.Size(122, 24);
            this.pan_ControlBox.TabIndex = 18;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Location = new System.Drawing.Point(105, 0);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.MouseLeaveImage = null;
            this.btnClose.MouseMoveImage = null;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(17, 15);
            this.btnClose.TabIndex = 16;
            this.btnClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseClick);
            // 
            // btnMax
            // 
            this.btnMax.BackColor = System.Drawing.Color.Transparent;
            this.btnMax.Location = new System.Drawing.Point(88, 0);
            this.btnMax.Margin = new System.Windows.Forms.Padding(0);
            this.btnMax.MouseLeaveImage = null;
            this.btnMax.MouseMoveImage = null;
            this.btnMax.Name = "btnMax";
            this.btnMax.Size = new System.Drawing.Size(17, 15);
            this.btnMax.TabIndex = 17;
            this.btnMax.Visible = false;
            this.btnMax.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnMax_MouseClick);
            // 
            // btnNormal
            // 
            this.btnNormal.BackColor = System.Drawing.Color.Transparent;
            this.btnNormal.Location = new System.Drawing.Point(71, 0);
            this.btnNormal.Margin = new System.Windows.Forms.Padding(0);
            this.btnNormal.MouseLeaveImage = null;
            this.btnNormal.MouseMoveImage = null;
            this.btnNormal.Name = "btnNormal";
            this.btnNormal.Size = new System.Drawing.Size(17, 15);
            this.btnNormal.TabIndex = 15;
            this.btnNormal.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnNormal_MouseClick);
            // 
            // btnMin
            // 
            this.btnMin.BackColor = System.Drawing.Color.Transparent;
            this.btnMin.Location = new System.Drawing.Point(54, 0);
            this.btnMin.Margin = new System.Windows.Forms.Padding(0);
            this.btnMin.MouseLeaveImage = null;
            this.btnMin.MouseMoveImage = null;
            this.btnMin.Name = "btnMin";
            this.btnMin.Size = new System.Drawing.Size(17, 15);
            this.btnMin.TabIndex = 5;
            this.btnMin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnMin_MouseClick);
            // 
            // labText
            // 
            this.labText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labText.AutoSize = true;
            this.labText.BackColor = System.Drawing.Color.Transparent;
            this.labText.Location = new System.Drawing.Point(25, 5);
            this.labText.Name = "labText";
            this.labText.Size = new System.Drawing.Size(53, 12);
            this.labText.TabIndex = 14;
            this.labText.Text = "窗体标题";
            this.labText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panCaption_MouseMove);
            this.labText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panCaption_MouseDown);
            this.labText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panCaption_MouseDoubleClick);
            // 
            // CysabexWindows
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 278);
            this.Controls.Add(this.panCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CysabexWindows";
            this.Padding = new System.Windows.Forms.Padding(2, 24, 2, 2);
            this.Text = "CysabexWindows";
            this.Deactivate += new System.EventHandler(this.CysabexWindows_Deactivate);
            this.Load += new System.EventHandler(this.CysabexWindows_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CysabexWindows_Paint);
            this.SizeChanged += new System.EventHandler(this.CysabexWindows_SizeChanged);
            this.Activated += new System.EventHandler(this.CysabexWindows_Activated);
            this.MouseLeave += new System.EventHandler(this.CysabexWindows_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CysabexWindows_MouseMove);
            this.TextChanged += new System.EventHandler(this.CysabexWindows_TextChanged);
            this.captionMenu.ResumeLayout(false);
            this.panCaption.ResumeLayout(false);
            this.panCaption.PerformLayout();
            this.pan_ControlBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        //使窗体不显示任何边框
        private void NoneBorder()
        {
            // ORs the system-menu and minimize-box flags into the existing style value instead of
            // replacing it, so styles already set are kept. Reading Handle creates the window
            // handle if it doesn't exist yet. Any failure is swallowed, so construction carries
            // on.
            try
            {
                int WS_SYSMENU = 0x00080000; //系统菜单
                int WS_MINIMIZEBOX = 0x00020000;
                int styles = GetWindowLong(new HandleRef(this, this.Handle), -16);
                SetWindowLong(new HandleRef(this, this.Handle), -16, styles | WS_SYSMENU | WS_MINIMIZEBOX);

            }
            catch { }
        }
        /// <summary>
        /// 窗体构造方法
        /// </summary>
        public CysabexWindows()
        {
            // Must run first, because everything below touches pan_ControlBox and the form's
            // styles.
            this.InitializeComponent();   //初始化控件
            try
            {
                // Mirrors the form's ControlBox flag onto the custom buttons; CysabexControlBox
                // keeps them in step afterwards.
                pan_ControlBox.Visible = this.ControlBox;//控制显示控制框
                this.DoubleBuffered = true;//使窗体工具平滑

                // UserPaint with AllPaintingInWmPaint lets CysabexWindows_Paint draw the whole
                // skin. ResizeRedraw repaints the border images on every size change, not only the
                // newly exposed strip.
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);//窗体重绘

                // Limits maximizing to the primary screen's working area, which leaves out the
                // taskbar. On several monitors the limit still comes from the primary screen.
                this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);//设计程序最大范围
                this.MinimumSize = new Size(168, 168);    //窗体最小尺寸
            }
            catch { }
            // Runs outside the try, so the style change is attempted even if the sizing above
            // threw.
            NoneBorder();//使窗体不显示任何边框
        }
        private void CysabexWindows_Load(object sender, EventArgs e)
        {
            // Lays out the caption once the form is loaded, using the Width and Padding it has at
            // that point.
            SetCaptionLocation();
        }

        /// <summary>
        /// 当子窗体关闭时将关闭派生自SisenWindows窗体
        /// </summary>
        public virtual void Close_Form() { }


        /// <summary>
        /// 关闭菜单
        /// </summary>
        public void CysabexCloseMenu() { captionMenu.Hide(); }


        #region 属性操作
        /// <summary>
        /// 当窗体不激活时将标题颜色变为暗色（两种颜色交换）
        /// </summary>
        public bool CysabexIsActiveFormResetColor
        {
            set { _IsActiveResetColor = value; }
            get { return _IsActiveResetColor; }
        }
        /// <summary>
        /// 窗体大小是否可调整
        /// </summary>
        public bool CysabexIsResize
        {
            set { _Resize = value; }
            get { return _Resize; }
        }
        /// <summary>
        /// 窗体是否可关闭
        /// </summary>
        public bool CysabexIsClose
        {
            set { isclose = value; }
            get { return isclose; }
        }
        /// <summary>
        /// 返回文字标题的坐标位置
        /// </summary>
        public Point GetTitleLocation
        {
            // The location is relative to panCaption, not to the form.
            get { return this.labText.Location; }
        }
        /// <summary>
        /// 返回文字标题大小
        /// </summary>
        public Size GetTitleSize
        {
            get { return this.labText.Size; }
        }

        private bool _minIsHide = false;
        /// <summary>
        /// 设置窗体最小化是隐藏窗体TRUE|最小化则为FALSE
        /// </summary>
        public bool CysabexFormMinIsHide
        {
            // Read by btnMin_MouseClick: true hides the form with Visible = false instead of
            // minimizing it. Only that button is affected; the menu's Minimize item still
            // minimizes.
            set { _minIsHide = value; }
            get { return _minIsHide; }
        }
        private Image _ReSizeImage = null;
        /// <summary>
        /// 窗体调整大小图片
        /// </summary>
        public Image CysabexReSizeImage
        {
            // Drawn near the bottom-right corner by DrawMyWindows, only while CysabexIsResize is
            // true and all eight border images are set. Setting it doesn't repaint.
            set { _ReSizeImage = value; }
            get { return _ReSizeImage; }
        }
        private int _CysabexReSizeBoxOfficeX = 0;
        /// <summary>
        /// 窗体调整大小图片X轴偏移
        /// </summary>
        public int CysabexReSizeBoxOfficeX
        {
            // Added to the grip's X position, so positive values move it right; the grip position
            // is worked through in DrawMyWindows.
            set { _CysabexReSizeBoxOfficeX = value; }
            get { return _CysabexReSizeBoxOfficeX; }
        }
        private int _CysabexReSizeBoxOfficeY = 0;
        /// <summary>
        /// 窗体调整大小图片Y轴偏移
        /// </summary>
        public int CysabexReSizeBoxOfficeY
        {
            set { _CysabexReSizeBoxOfficeY = value; }
            get { return _CysabexReSizeBoxOfficeY; }
        }
        /// <summary>
        /// 设置or获取透明遮罩圆角弧度
        /// </summary>
        public uint CysabexWindowsSmooth
        {
            set
            {
                // Re-clipping here shows the new corner radius at once instead of waiting for a
                // size change.
                smooth = value;
                ClipWindow();
            }
            get { return smooth; }
        }
        private int _CysabexIconTopOffset=0;
        /// <summary>
        /// 设置or获取图标标题高度偏移
        /// </summary>
        public int CysabexIconTopOffset
        {
            set
            {
                // Shifts both the icon and the title text vertically, because SetCaptionLocation
                // adds it to both tops.
                _CysabexIconTopOffset = value;
                SetCaptionLocation();
            }
            get { return _CysabexIconTopOffset; }
        }
        /// <summary>
        /// 设置窗体标题条图标
        /// </summary>
        public Image CysabexIcon
        {
            set
            {
                // The icon panel takes the image's size so the icon shows at its natural size. A
                // null image leaves the previous size in place.
                panlIcon.BackgroundImage = value;
                if (panlIcon.BackgroundImage != null)
                {
                    panlIcon.Size = panlIcon.BackgroundImage.Size;
                }
                SetCaptionLocation();
            }
            get { return panlIcon.BackgroundImage; }
        }
        /// <summary>
        /// 标题图标X轴坐标
        /// </summary>
        public int CysabexIconLeft
        {
            set
            {
                // SetCaptionLocation doesn't reset this X position, so it stays until it is set
                // again.
                panlIcon.Left = value;
            }
            get { return panlIcon.Left; }
        }
        /// <summary>
        /// 标题条Y轴坐标
        /// </summary>
        public int CysabexCaptionTop
        {
            set
            {
                // Moving the caption down also shrinks it, because SetCaptionLocation sets its
                // height to Padding.Top minus this top.
                panCaption.Top = value;
                SetCaptionLocation();
            }
            get { return panCaption.Top; }
        }
        /// <summary>
        /// 设置窗体标题条高度
        /// </summary>
        public int CysabexCaptionHeight
        {
            set
            {
                // The caption height is stored as the form's top padding, so docked child controls
                // start below it. SetCaptionLocation then derives panCaption's height from it.
                int caption = value;
                this.Padding = new System.Windows.Forms.Padding(this.Padding.Left, caption, this.Padding.Right, this.Padding.Bottom);
                SetCaptionLocation();
            }
            get { return this.Padding.Top; }
        }
        /// <summary>
        /// 显示窗体标题文字
        /// </summary>
        public bool CysabexCaptionTextShow
        {
            set
            {
                _IsShowCaptionText = value;
                // Hiding the label doesn't stop dragging, because panCaption has the same
                // handlers.
                labText.Visible = _IsShowCaptionText;
            }
            get { return _IsShowCaptionText; }
        }
        /// <summary>
        /// 窗体标题文字偏移
        /// </summary>
        public int CysabexCaptionTextOffset
        {
            set
            {
                try
                {
                    // Left is relative to panCaption. SetCaptionLocation never resets it, so the
                    // offset survives relayouts.
                    labText.Left = value;
                }
                catch { }
            }
            get { return labText.Left; }
        }
        /// <summary>
        /// 设置窗体标题条文字字体
        /// </summary>
        public Font CysabexCaptionTextFont
        {
            set
            {
                // Re-centring is needed because the auto-sized label takes a new height with the
                // new font.
                labText.Font = value;
                SetCaptionLocation();
            }
            get { return labText.Font; }
        }
        /// <summary>
        /// 设置窗体标题文字字体颜色
        /// </summary>
        public Color CysabexCaptionTextColor
        {
            set
            {
                _CysabexCaptionTextColor = value;
                // Applied at once even if the form is inactive. While colour switching is on, the
                // next Activated or Deactivate sets the colour again.
                labText.ForeColor = _CysabexCaptionTextColor;
                SetCaptionLocation();
            }
            get { return _CysabexCaptionTextColor; }
        }
        /// <summary>
        /// 设置窗体标题文字不活动时的颜色
        /// </summary>
        public Color CysabexCaptionTextDeactivateColor
        {
            set
            {
                // Only stored; it takes effect at the next Deactivate.
                _CysabexCaptionTextDeactivateColor = value;
            }
            get { return _CysabexCaptionTextDeactivateColor; }
        }
        /// <summary>
        /// 是否显示窗体标题条图标
        /// </summary>
        public bool CysabexIconIsShow
        {
            set
            {
                // A hidden icon keeps its place, so the title text doesn't move left.
                _IsIconIsShow = value;
                panlIcon.Visible = _IsIconIsShow;
            }
            get { return _IsIconIsShow; }
        }


        //---------------------------------------
        /// <summary>
        /// 是否显示控制框
        /// </summary>
        public bool CysabexControlBox
        {
            set
            {
                // The Form's own ControlBox is set too, so the getter and the button panel agree.
                this.ControlBox = value;
                pan_ControlBox.Visible = this.ControlBox;
            }
            get
            {
                return this.ControlBox;
            }
        }

        /// <summary>
        /// 控制框父容器最边右边的padding值
        /// </summary>
        public int CysabexControlBoxRight
        {
            set
            {
                int right = value;
                // The right padding is part of the width sum in SetControlBoxSize, so the buttons
                // move left by this amount instead of being squeezed.
                pan_ControlBox.Padding = new System.Windows.Forms.Padding(pan_ControlBox.Padding.Left, pan_ControlBox.Padding.Top, right, pan_ControlBox.Padding.Bottom);
                SetControlBoxSize();
            }
            get
            {
                return pan_ControlBox.Padding.Right;
            }
        }
        /// <summary>
        /// 控制框顶部位置 
        /// </summary>
        public int CysabexControlBoxTop
        {
            // Top padding pushes the buttons down inside the control box; the width that
            // SetControlBoxSize computes doesn't include it.
            set { int top = value; pan_ControlBox.Padding = new System.Windows.Forms.Padding(pan_ControlBox.Padding.Left, top, pan_ControlBox.Padding.Right, pan_ControlBox.Padding.Bottom); SetControlBoxSize(); }
            get { return pan_ControlBox.Padding.Top; }
        }
        /// <summary>
        /// 最小化按钮在鼠标移动上时的图片
        /// </summary>
        public Image CysabexWindowsMinMouseMoveImage
        {
            set
            {
                // The button is resized to the image's own size, so of a button's hover and normal
                // images, whichever is set last decides its size. SetControlBoxSize then widens or
                // narrows the control box to match. The other button-image setters below follow
                // the same pattern.
                btnMin.MouseMoveImage = value;
                try
                {
                    if (btnMin.MouseMoveImage != null)
                    {
                        btnMin.Width = btnMin.MouseMoveImage.Width;
                        btnMin.Height = btnMin.MouseMoveImage.Height;
                    }
                }
                catch { }
                SetControlBoxSize();
            }
            get { return btnMin.MouseMoveImage; }
        }
        /// <summary>
        /// 最小化按钮在鼠标离开时的图片
        /// </summary>
        public Image CysabexWindowsMinMouseLeaveImage
        {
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
                catch { }
                SetControlBoxSize();
            }
            get { return btnMin.MouseLeaveImage; }
        }
        /// <summary>
        /// 常态化按钮在鼠标离开时的图片
        /// </summary>
        public Image CysabexWindowsNormalMouseLeaveImage
        {
            set
            {
                btnNormal.MouseLeaveImage = value;
                try
                {
                    if (btnNormal.MouseLeaveImage != null)
                    {
                        btnNormal.Width = btnNormal.MouseLeaveImage.Width;
                        btnNormal.Height = btnNormal.MouseLeaveImage.Height;
                    }
                }
                catch { }
                SetControlBoxSize();
            }
            get { return btnNormal.MouseLeaveImage; }
        }
        /// <summary>
        /// 常态化按钮在鼠标移动上时的图片
        /// </summary>
        public Image CysabexWindowsNormalMouseMoveImage
        {
            set
            {
                btnNormal.MouseMoveImage = value;
                try
                {
                    if (btnNormal.MouseMoveImage != null)
                    {
                        btnNormal.Width = btnNormal.MouseMoveImage.Width;
                        btnNormal.Height = btnNormal.MouseMoveImage.Height;
                    }
                }
                catch { }
                SetControlBoxSize();
            }
            get { return btnNormal.MouseMoveImage; }
        }
        /// <summary>
        /// 最大化按钮在鼠标离开时的图片
        /// </summary>
        public Image CysabexWindowsMaxMouseLeaveImage
        {
            set
            {
                btnMax.MouseLeaveImage = value;
                try
                {
                    if (btnMax.MouseLeaveImage != null)
                    {
                        btnMax.Width = btnMax.MouseLeaveImage.Width;
                        btnMax.Height = btnMax.MouseLeaveImage.Height;
                    }
                }
                catch { }
                SetControlBoxSize();
            }
            get { return btnMax.MouseLeaveImage; }
        }
        /// <summary>
        /// 最大化按钮在鼠标移动上时的图片
        /// </summary>
        public Image CysabexWindowsMaxMouseMoveImage
        {
            set
            {
                btnMax.MouseMoveImage = value;
                try
                {
                    if (btnMax.MouseMoveImage != null)
                    {
                        btnMax.Width = btnMax.MouseMoveImage.Width;
                        btnMax.Height = btnMax.MouseMoveImage.Height;
                    }
                }
                catch { }
                SetControlBoxSize();
            }
            get { return btnMax.MouseMoveImage; }
        }

        /// <summary>
        /// 关闭按钮在鼠标离开时的图片
        /// </summary>
        public Image CysabexWindowsCloseMouseLeaveImage
        {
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
                catch { }
                SetControlBoxSize();
            }
            get { return btnClose.MouseLeaveImage; }
        }
        /// <summary>
        /// 关闭按钮在鼠标移动上时的图片
        /// </summary>
        public Image CysabexWindowsCloseMouseMoveImage
        {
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
                catch { }
                SetControlBoxSize();
            }
            get { return btnClose.MouseMoveImage; }
        }
        private Image _CysabexFormBackImage;
        /// <summary>
        /// 获取或设置窗体背后的图片
        /// </summary>
        public Image CysabexWindowsFormBackImage
        {
            set
            {
                // Refresh repaints at once. The image is drawn unscaled from the top-left corner,
                // and only when all eight border images are set.
                _CysabexFormBackImage = value;
                Refresh();
            }
            get { return _CysabexFormBackImage; }
        }
        /// <summary>
        /// 窗体边框宽度
        /// </summary>
        public int CysabexBorderWidth
        {
            set
            {
                // Sets the left and right padding together, so both side borders share one width;
                // the getter reports the left one.
                int t = value;
                this.Padding = new System.Windows.Forms.Padding(t, this.Padding.Top, t, this.Padding.Bottom);
                SetCaptionLocation();
            }
            get
            {
                return this.Padding.Left;
            }
        }
        /// <summary>
        /// 窗体底部边框宽度（如果为0应用padding边框不显示）
        /// </summary>
        public int CysabexBorderBottomWidth
        {
            set
            {
                // Bottom padding keeps docked controls clear of the bottom border, and it also
                // places the resize grip.
                int t = value;
                this.Padding = new System.Windows.Forms.Padding(this.Padding.Left, this.Padding.Top, this.Padding.Right, t);
                SetCaptionLocation();
            }
            get
            {
                return this.Padding.Bottom;
            }
        }
        /// <summary>
        /// DrawMyWindows tiles each edge image between the corner images, and painting is skipped
        /// unless all eight are non-null. These setters don't repaint, so set them before the form
        /// is shown or call Refresh afterwards.
        /// </summary>
        private Image _BorderLeftImage = null;
        private Image _BorderRightImage = null;
        private Image _BorderTopImage = null;
        private Image _BorderBottomImage = null;

        private Image _AngleTopLeftImage = null;
        private Image _AngleTopRightImage = null;
        private Image _AngleBottomLeftImage = null;
        private Image _AngleBottomRightImage = null;
        /// <summary>
        /// 边框左边图片
        /// </summary>
        public Image CysabexBorderLeftImage
        {
            set { _BorderLeftImage = value; }
            get { return _BorderLeftImage; }
        }
        /// <summary>
        /// 边框右边图片
        /// </summary>
        public Image CysabexBorderRightImage
        {
            set { _BorderRightImage = value; }
            get { return _BorderRightImage; }
        }
        /// <summary>
        /// 边框上边图片
        /// </summary>
        public Image CysabexBorderTopImage
        {
            set { _BorderTopImage = value; }
            get { return _BorderTopImage; }
        }
        /// <summary>
        /// 边框下边图片
        /// </summary>
        public Image CysabexBorderBottomImage
        {
            set { _BorderBottomImage = value; }
            get { return _BorderBottomImage; }
        }
        //----------------------
        /// <summary>
        /// 边框左上角图片
        /// </summary>
        public Image CysabexAngleTopLeftImage
        {
            set { _AngleTopLeftImage = value; }
            get { return _AngleTopLeftImage; }
        }
        /// <summary>
        /// 边框右上角图片
        /// </summary>
        public Image CysabexAngleTopRightImage
        {
            set { _AngleTopRightImage = value; }
            get { return _AngleTopRightImage; }
        }
        /// <summary>
        /// 边框左下角图片
        /// </summary>
        public Image CysabexAngleBottomLeftImage
        {
            set { _AngleBottomLeftImage = value; }
            get { return _AngleBottomLeftImage; }
        }
        /// <summary>
        /// 边框右下角图片
        /// </summary>
        public Image CysabexAngleBottomRightImage
        {
            set { _AngleBottomRightImage = value; }
            get { return _AngleBottomRightImage; }
        }
        #endregion

        //设置控制框尺寸大小
        public void SetControlBoxSize()
        {
            // btnMax is left out because btnNormal and btnMax are never visible at the same time.
            // Both swap in CysabexWindows_SizeChanged, so they are expected to have equal widths.
            // Example: three 17-pixel buttons and right padding 4 give 55.
            pan_ControlBox.Width = btnMin.Width + btnNormal.Width + btnClose.Width + CysabexControlBoxRight;
        }
        //绘制最小化关闭框按钮 关闭
        private void btnClose_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click closes. Any exception from closing, or from a derived Close_Form,
            // is swallowed here.
            try
            {
                if (e.Button != MouseButtons.Left) return;
                form_Close();
            }
            catch { }
        }
        //绘制最小化关闭框按钮 最小化
        private void btnMin_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks act, as with the other caption buttons.
            if (e.Button != MouseButtons.Left) return;
            // The form then stays hidden until code sets Visible again.
            if(_minIsHide)
            {
                this.Visible = false;
                return;
            }
            WindowState = FormWindowState.Minimized;
        }
        //绘制最小化关闭框按钮 常态
        private void btnNormal_MouseClick(object sender, MouseEventArgs e)
        {
            // Runs before the button check, so even a right click refreshes MaximumSize to the
            // current working area. The maximize that follows a left click then stops at the
            // working area.
            this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);//设计程序最大范围
            if (e.Button != MouseButtons.Left) return;
            // btnNormal is shown only in the Normal state (see CysabexWindows_SizeChanged), so
            // clicking it maximizes.
            WindowState = FormWindowState.Maximized;
        }
        //绘制最小化关闭框按钮 最大化
        private void btnMax_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // btnMax is shown only while maximized, so clicking it restores.
            WindowState = FormWindowState.Normal;
            // A restored window lying wholly left of the screen is moved to the right side.
            // Example: width 298 on a 1920-pixel-wide primary screen gives Left = 1920 - 298 - 10
            // = 1612.
            if (Left + Width < 0)
                Left = Screen.PrimaryScreen.Bounds.Width - Width - 10;
        }

        //窗体在移动中的边框效果
        private void CysabexWindows_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // The hit zones use panCaption.Height as the corner length and 3 to 8 pixels as
                // the edge thickness. Each later test that matches overrides the cursor and id of
                // an earlier one. Example with width 298 and caption height 22: point (290, 1)
                // first matches the top strip, then the top-right corner (290 > 276), so it ends
                // with SizeNESW.
                if (!_Resize) return;
                // Resizing is offered only in the Normal state; maximized or minimized windows get
                // the default cursor.
                if (WindowState != FormWindowState.Normal) { Cursor = Cursors.Default; return; }
                bool flag = false; int id = 0;
                if (e.X < 6 && e.Y > panCaption.Height && e.Y < this.Height - panCaption.Height)
                {
                    Cursor = Cursors.SizeWE;
                    flag = true;
                    id = 0xF001;
                }
                if (e.X < 3 && e.Y < panCaption.Height || e.X < panCaption.Height && e.Y < 3)
                {
                    Cursor = Cursors.SizeNWSE;
                    flag = true;
                    id = 0xF004;
                }
                if (e.X > panCaption.Height && e.Y < 3)
                {
                    Cursor = Cursors.SizeNS;
                    flag = true;
                    id = 0xF003;
                }
                if (e.X > this.Width - panCaption.Height && e.Y < 3 || e.X > this.Width - 3 && e.Y < panCaption.Height)
                {
                    Cursor = Cursors.SizeNESW;
                    flag = true;
                    id = 0xF005;
                }
                if (e.X > this.Width - 6 && e.Y > panCaption.Height && e.Y < this.Height - panCaption.Height)
                {
                    Cursor = Cursors.SizeWE;
                    flag = true;
                    id = 0xF002;
                }
                if (e.X > this.Width - 8 && e.Y > this.Height - panCaption.Height || e.X > this.Width - panCaption.Height && e.Y > this.Height - 8)
                {
                    Cursor = Cursors.SizeNWSE;
                    flag = true;
                    id = 0xF008;
                }
                if (e.X > panCaption.Height && e.X < this.Width - panCaption.Height && e.Y > this.Height - 6)
                {
                    Cursor = Cursors.SizeNS;
                    flag = true;
                    id = 0xF006;
                }
                if (e.X < 3 && e.Y > this.Height - panCaption.Height || e.X < panCaption.Height && e.Y > this.Height - 3)
                {
                    Cursor = Cursors.SizeNESW;
                    flag = true;
                    id = 0xF007;
                }
                if (!flag)
                {
                    Cursor = Cursors.Default;
                }
                // The system resize starts only when the left button is held while the pointer
                // moves over a zone. The id chosen above is what SendMessage passes, and it
                // differs for each edge and corner.
                if (flag && id != 0 && e.Button == MouseButtons.Left)
                {
                    //窗体在边框处移动
                    ReleaseCapture();
                    IsMoving = true;
                    SendMessage(this.Handle, 0x112, id, 0);
                }
            }
            catch { }
            // Cleared on every exit path, including after a swallowed exception, so IsMoving is
            // true only while SendMessage runs.
            IsMoving = false;
        }
        private void CysabexWindows_MouseLeave(object sender, EventArgs e)
        {
            // Restores the arrow when the pointer leaves, because MouseMove sets the cursor only
            // while the pointer is over the form.
            Cursor = Cursors.Default;
        }

        private void panCaption_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // A visible btnNormal means the form is in the Normal state, so a double-click
            // maximizes; in any other state it restores.
            if (btnNormal.Visible)
                WindowState = FormWindowState.Maximized;
            else
                WindowState = FormWindowState.Normal;
        }
        private void CysabexWindows_SizeChanged(object sender, EventArgs e)
        {
            // Runs on every size change, including those caused by WindowState changes. It keeps
            // the btnNormal/btnMax swap and the menu items' Enabled flags in step with the state.
            switch (WindowState)
            {
                case FormWindowState.Normal:
                    btnNormal.Visible = true;
                    btnMax.Visible = false;
                    还原ToolStripMenuItem.Enabled = false;
                    最大化ToolStripMenuItem.Enabled = true;
                    break;
                case FormWindowState.Maximized:
                    btnNormal.Visible = false;
                    btnMax.Visible = true;
                    还原ToolStripMenuItem.Enabled = true;
                    最大化ToolStripMenuItem.Enabled = false;
                    break;
                // Minimizing leaves the buttons as they were, so the form comes back showing the
                // pair from its previous state.
                case FormWindowState.Minimized:
                    还原ToolStripMenuItem.Enabled = false;
                    最大化ToolStripMenuItem.Enabled = true;
                    break;
            }
            // Both the layout and the clip region depend on the current Width and Height, so they
            // are rebuilt after every resize.
            SetCaptionLocation();
            ClipWindow();
        }
        private void panlIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // The first click of a double-click has already opened the menu through
            // panlIcon_MouseClick, so it is hidden before closing.
            captionMenu.Hide();
            form_Close();
        }

        private void panlIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Opens the menu just under the icon, in panCaption coordinates.
            captionMenu.Show(panCaption, panlIcon.Left, panlIcon.Height + panlIcon.Top);
        }

        //窗体在移动中的边框效果
        private void panCaption_MouseMove(object sender, MouseEventArgs e)
        {
            // Drags only with the left button and only in the Normal state.
            if (e.Button != MouseButtons.Left) return;
            if (WindowState != FormWindowState.Normal) return;
            try
            {
                // Releasing the capture lets the caption-press message below start the system's
                // own move. Nothing happens if the release fails.
                if (ReleaseCapture())
                {
                    IsMoving = true;//指定窗体已被拖动
                    SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
                    // After the system move returns, a window left within 3 pixels of the top, or
                    // above it, snaps to Top = 0. Example: Top = -40 becomes 0.
                    if (Is_AutoHide)//隐藏窗体将窗体推动到顶部
                    {
                        if (this.Top <= 3)
                        {
                            this.Top = 0;
                            IsMoving = false;//拖动结束
                            return;
                        }
                    }

                }
            }
            catch (TypeLoadException)
            {
                // user32 missing (Mono on X11: DllNotFound or EntryPointNotFound): the window
                // follows the pointer's travel from the press point, with the same snap to the top.
                IsMoving = true;
                // Example: pressed at (50, 10) and now at (62, 7), the form moves by (+12, -3).
                this.Location = new Point(this.Left + e.X - _DragPoint.X, this.Top + e.Y - _DragPoint.Y);
                if (Is_AutoHide && this.Top <= 3)
                {
                    this.Top = 0;
                }
            }
            catch
            {
            }
            // Reached after both drag paths and after a swallowed error; the early return above
            // clears the flag itself, so IsMoving never stays set after a move event.
            IsMoving = false;//拖动结束
        }
        private void panCaption_MouseDown(object sender, MouseEventArgs e)
        {
            // Read only by the fallback drag in panCaption_MouseMove. Presses on labText store
            // label coordinates, and the moves that follow come from the same label, so the
            // difference stays consistent.
            _DragPoint = e.Location;
        }

        private void CysabexWindows_TextChanged(object sender, EventArgs e)
        {
            // Keeps the drawn title equal to the form's Text, because a form with no border style
            // shows no native title bar.
            labText.Text = this.Text;
        }

        //设置窗体标题文字TESXT坐标
        private void SetCaptionLocation()
        {
            // Builds the caption strip from the form's Padding: it spans the width between the
            // side borders, and its bottom sits at Padding.Top. Example with the designer values
            // (Padding 2, 24, 2, 2; caption Top 2; width 298; 16-pixel icon): Left 2, height 24 -
            // 2 = 22, width 294, icon Top (22 - 16) / 2 - 1 = 2.
            panCaption.Left = this.Padding.Left;
            panCaption.Height = this.Padding.Top-panCaption.Top;
            panCaption.Width = this.Width - this.Padding.Left - this.Padding.Right;
            // Subtracting half the caption's own top centres the icon and text between the form's
            // top and the caption's bottom, not within the caption alone. The user offset is then
            // added.
            panlIcon.Top = (panCaption.Height - panlIcon.Height) / 2-panCaption.Top/2+_CysabexIconTopOffset;
            labText.Top=(panCaption.Height - labText.Height) / 2-panCaption.Top/2+_CysabexIconTopOffset;

            // The region leaves out the caption's top 2 pixels, except above the control box, so
            // what the form paints there shows through. With width 294 and a 122-pixel control
            // box, the step is at x = 172. Because the region is filled, the open outline closes
            // back to (0, 2).
            GraphicsPath gp = new GraphicsPath();
            try
            {
                gp.AddLine(0, 2, panCaption.Width - pan_ControlBox.Width, 2);
                gp.AddLine(panCaption.Width - pan_ControlBox.Width, 2, panCaption.Width - pan_ControlBox.Width, 0);
                gp.AddLine(panCaption.Width - pan_ControlBox.Width, 0, panCaption.Width, 0);
                gp.AddLine(panCaption.Width, 0, panCaption.Width, panCaption.Height);
                gp.AddLine(panCaption.Width, panCaption.Height, 0, panCaption.Height);
                panCaption.Region = new Region(gp);
            }
            catch { }
            gp.Dispose();

        }
        private void CysabexWindows_Paint(object sender, PaintEventArgs e)
        {
            // Painting is all or nothing: unless every corner and edge image is set, no border,
            // grip or background image is drawn.
            if (_AngleTopLeftImage == null || _AngleTopRightImage == null || _AngleBottomLeftImage == null || _AngleBottomRightImage == null) return;
            if (_BorderLeftImage == null || _BorderTopImage == null || _BorderRightImage == null || _BorderBottomImage == null) return;
            DrawMyWindows(e.Graphics);
        }
        //绘制窗体边框
        private void DrawMyWindows(System.Drawing.Graphics myg)
        {
            try
            {
                // The border pieces are composed on an off-screen bitmap the size of the whole
                // form, then copied to the screen in one DrawImage.
                Bitmap img = new Bitmap(this.Width, this.Height);

                Graphics g = Graphics.FromImage(img);

                // Tiles the left edge downward between the two left corners. When a full tile
                // would run past the bottom corner, the last one is scaled down to the remaining
                // height rather than cropped. Example: height 278, corner heights 10, tile height
                // 50: tiles at 10, 60, 110, 160 and 210 of height 50, then one at 260 of height 8.
                int leftmove_y = _AngleTopLeftImage.Height;
                int tbh_h = _BorderLeftImage.Height;
                while (leftmove_y < this.Height - _AngleBottomLeftImage.Height)
                {
                    g.DrawImage(_BorderLeftImage, 0, leftmove_y, _BorderLeftImage.Width, tbh_h);
                    leftmove_y = leftmove_y + _BorderLeftImage.Height;
                    if (leftmove_y + _BorderLeftImage.Height > this.Height - _AngleBottomLeftImage.Height)
                    {
                        tbh_h = this.Height - _AngleBottomLeftImage.Height - leftmove_y;
                    }
                }

                // The top edge is tiled left to right the same way, with the last tile squeezed
                // into the width left before the top-right corner.
                int topmove_x = _AngleTopLeftImage.Width;
                int tbw_w = _BorderTopImage.Width;
                while (topmove_x < this.Width - _AngleTopRightImage.Width)
                {
                    g.DrawImage(_BorderTopImage, topmove_x, 0, tbw_w, _BorderTopImage.Height);
                    topmove_x = topmove_x + _BorderTopImage.Width;
                    if (topmove_x + _BorderTopImage.Width > this.Width - _AngleTopRightImage.Width)
                    {
                        tbw_w = this.Width - _AngleTopRightImage.Width - topmove_x;
                    }
                }
                // Right edge: the same loop, with each tile right-aligned to the form's width.
                leftmove_y = _AngleTopRightImage.Height;
                tbh_h = _BorderRightImage.Height;
                while (leftmove_y < this.Height - _AngleBottomRightImage.Height)
                {
                    g.DrawImage(_BorderRightImage, this.Width - _BorderRightImage.Width, leftmove_y, _BorderRightImage.Width, tbh_h);
                    leftmove_y = leftmove_y + _BorderRightImage.Height;
                    if (leftmove_y + _BorderRightImage.Height > this.Height - _AngleBottomRightImage.Height)
                    {
                        tbh_h = this.Height - _AngleBottomRightImage.Height - leftmove_y;
                    }
                }
                // Bottom edge: the same loop, with the tiles bottom-aligned.
                topmove_x = _AngleBottomLeftImage.Width;
                tbw_w = _BorderBottomImage.Width;
                while (topmove_x < this.Width - _AngleBottomRightImage.Width)
                {
                    g.DrawImage(_BorderBottomImage, topmove_x, this.Height - _BorderBottomImage.Height, tbw_w, _BorderBottomImage.Height);
                    topmove_x = topmove_x + _BorderBottomImage.Width;
                    if (topmove_x + _BorderBottomImage.Width > this.Width - _AngleBottomRightImage.Width)
                    {
                        tbw_w = this.Width - _AngleBottomRightImage.Width - topmove_x;
                    }
                }
                // Corners are drawn after the edges, so they cover the ends of the edge tiles.
                g.DrawImage(_AngleTopLeftImage, 0, 0, _AngleTopLeftImage.Width, _AngleTopLeftImage.Height);
                g.DrawImage(_AngleTopRightImage, this.Width - _AngleTopRightImage.Width, 0, _AngleTopRightImage.Width, _AngleTopRightImage.Height);
                g.DrawImage(_AngleBottomLeftImage, 0, this.Height - _AngleBottomLeftImage.Height, _AngleBottomLeftImage.Width, _AngleBottomLeftImage.Height);
                g.DrawImage(_AngleBottomRightImage, this.Width - _AngleBottomRightImage.Width, this.Height - _AngleBottomRightImage.Height, _AngleBottomRightImage.Width, _AngleBottomRightImage.Height);
                if (_Resize && _ReSizeImage != null)
                {
                    // The grip sits inside the right and bottom padding, with its bottom-right
                    // corner at the padding corner before the offsets are added. Example: width
                    // 298, height 278, padding 2, 10x10 image, offsets 0: drawn at (286, 266).
                    g.DrawImage(_ReSizeImage, this.Width - this.Padding.Right - _ReSizeImage.Width + _CysabexReSizeBoxOfficeX, this.Height - this.Padding.Bottom - _ReSizeImage.Height + _CysabexReSizeBoxOfficeY);
                }

                g.Dispose();

                // The background image goes on first, so the border bitmap, transparent wherever
                // nothing was drawn, lies over it.
                if (_CysabexFormBackImage != null)//显示窗体背景
                    myg.DrawImage(_CysabexFormBackImage, 0, 0, _CysabexFormBackImage.Width, _CysabexFormBackImage.Height);

                myg.DrawImage(img, 0, 0);
                img.Dispose();
            }
            catch
            {
            }
        }


        //窗体遮罩效果
        private void ClipWindow()
        {
            // Builds the window's visible shape: rounded top corners of diameter smooth and square
            // bottom corners. The figure is filled as one polygon, so straight edges join the arcs
            // and the bottom line. Example: smooth 5 on a 298-wide form gives a 5x5 arc at the
            // top-left and a 6x6 arc starting at x = 292.
            GraphicsPath gp = new GraphicsPath();
            try
            {
                if (smooth > 0)
                {
                    gp.AddArc(0, 0, smooth, smooth, 180, 90);
                    gp.AddArc(this.Width - (int)smooth - 1, 0, smooth + 1, smooth + 1, 270, 90);
                }
                else

                    gp.AddLine(0, 0, this.Width, 0);
                // Width and Height are the outer size, so the region covers the area where the
                // border images are drawn.
                gp.AddLine(this.Width, this.Height, 0, this.Height);
                this.Region = new Region(gp);
            }
            catch { }
            gp.Dispose();

        }

        private void captionMenu_Opened(object sender, EventArgs e)
        {

        }

        private void 关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            form_Close();
        }

        /// <summary>
        /// The menu items set WindowState directly, and CysabexWindows_SizeChanged then updates the
        /// buttons and which items are enabled.
        /// </summary>
        private void 最大化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
        }

        private void 最小化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void 还原ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Normal;
        }

        //关闭窗体或交给派生窗体处理
        private void form_Close()
        {
            // Shared by the close button, the icon double-click and the Close menu item. When
            // closing is allowed, the form closes normally. Otherwise IsOpenSubForm is true only
            // during Close_Form, so an override can tell it was called from here.
            if (isclose) { Close(); return; }
            IsOpenSubForm = true;
            Close_Form();
            IsOpenSubForm = false;
        }

        private void CysabexWindows_Deactivate(object sender, EventArgs e)
        {
            if (!_IsActiveResetColor) return;
            // Inactive and active title colours swap only while CysabexIsActiveFormResetColor is
            // true. If it is false, the label keeps whatever colour it had last.
            labText.ForeColor = _CysabexCaptionTextDeactivateColor;
        }
        private void CysabexWindows_Activated(object sender, EventArgs e)
        {
            // Restores the active colour, under the same flag that Deactivate checks.
            if (!_IsActiveResetColor) return;
            labText.ForeColor = _CysabexCaptionTextColor;
        }
    }
}
