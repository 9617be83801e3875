/*
 * Shows a borderless contact card beside the main window MT for the tree node Stn. The caller sets
 * MT and Stn, then calls SetFormLocation to place the card and apply language and skin. It then
 * calls ShowUserInfo, which starts a background thread to fill the fields and photo, and adds one
 * button per user plugin. The fields come from MT's local data, and the server is asked first when
 * there is none. A 500 ms timer closes the card once the pointer is outside both the card and MT,
 * unless the lock button has stopped the timer.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using CysabexStudioClass.Drawing;
using BririTo;
using Plug_Ins;

namespace SelnoRex
{
    /// <summary>
    /// 用户信息面板 13.0.0.1 [20190406]
    /// </summary>
    public class UserShowInfoPanel : Form
    {
        /// <summary>
        /// Supplies user data, photos and the skin name, and its bounds are used both for placement
        /// and for the auto-close test; it must be set before SetFormLocation or ShowUserInfo,
        /// because a null here only surfaces as a swallowed exception.
        /// </summary>
        public MainHome MT;
        /// <summary>
        /// Tree node of the contact shown; its _UserNo keys every data and photo lookup, its Text
        /// becomes the link caption and its on-screen row anchors the card vertically.
        /// </summary>
        public CysabexUserTreeNode Stn;

        public UserShowInfoPanel()
        {
            //窗口缩放不闪
            try
            {
                InitializeComponent();//初始化控件
                this.DoubleBuffered = true;
                //打开双缓存  
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);//不理会WM_ERASEBKGND      
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);//DoubleBuffered双缓存  
                this.SetStyle(ControlStyles.UserPaint, true);
                // Started here, so the card can close itself on leaving even before any data
                // arrives; btn_Stop_MouseClick is the only shown code that turns it off.
                closerTimer.Enabled = true;
            }
            catch { }
        }

        private void UserShowInfoPanel_Load(object sender, EventArgs e)
        {
        }

        #region *** 拖动与避免闪烁 ***

        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "GetActiveWindow")]
        private static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Sending a non-client left-button-down on the caption to the form's own handle makes
        /// Windows run its normal window-move loop, which is how this captionless card is dragged.
        /// </summary>
        const int WM_NCLBUTTONDOWN = 0xA1;
        const int HTCAPTION = 2;
        /// <summary>
        /// Gate for picUserPhoto_MouseMove; only picUserPhoto_MouseDown sets it.
        /// </summary>
        bool IsMoveform = false;

        /// <summary>
        /// 用户信息面板的按钮——关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            this.Close();
        }

        /// <summary>
        /// 用户信息面板的按钮——停止自动移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Stop_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            // Only auto-close stops; the card then stays open until btn_Close or one of the link
            // handlers closes it.
            closerTimer.Enabled = false;
        }

        /// <summary>
        /// 用户信息面板上的图片控件——鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picUserPhoto_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                //判断鼠标是否可以移动这个窗口
                if (!IsMoveform || e.Button != System.Windows.Forms.MouseButtons.Left) return;
                // Capture held by the picture box after the press is released first, so the
                // following message can hand the drag to Windows as if the caption had been
                // pressed.
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);

            }
            catch { }
        }

        /// <summary>
        /// 判断是否可以移动主窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picUserPhoto_MouseDown(object sender, MouseEventArgs e)
        {
            IsMoveform = true;
        }

        #endregion

        /// <summary>
        /// 设置用户面板位置
        /// </summary>
        public void SetFormLocation()
        {
            try
            {
                if (this.Stn == null)
                {
                    return;
                }
                if (this.Stn.TreeView == null)
                {
                    return;
                }
                // Screen origin of the tree view; adding the node's Bounds.Y, which is relative to
                // the tree's client area, gives the node's screen top.
                Point y = this.Stn.TreeView.PointToScreen(new Point(0, 0));
                //判断显示在那一侧
                if (MT.Left - this.Width < 0)
                {
                    // Chosen when the card would start left of screen x 0. It sits against MT's
                    // right edge, one pixel inside it: with MT.Left 100, MT.Width 300 and card
                    // width 280, X = 100 + 300 − 1 = 399.
                    y.X = MT.Left + MT.Width - 1;//显示在右侧
                }
                else
                {
                    // Otherwise the card ends one pixel inside MT's left edge: MT.Left 500 gives X
                    // = 500 − 280 + 1 = 221.
                    y.X = MT.Left - this.Width + 1;//显示在左侧
                }
                y.Y += this.Stn.Bounds.Y;
                //判断显示的Y坐标是否超出桌面范围
                if (y.Y + this.Height > Screen.PrimaryScreen.WorkingArea.Height)
                {
                    // The card is shifted up so its bottom meets the node's bottom. Example: top
                    // 900, height 200, working-area height 1040 gives 1100 > 1040, so with node
                    // height 18, Y = 900 − 182 = 718.
                    y.Y -= this.Height - this.Stn.Bounds.Height;//超出，向上显示
                }
                this.Location = y;
                //设置语言
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    // Designer texts are Simplified Chinese, so translation runs only for other
                    // languages.
                    SetLanguage();
                }
                //设置皮肤
                if (MT._Skin_Name != "布谷鸟蓝色经典")
                {
                    // Button images are reloaded only for a skin other than the one named in the
                    // comparison; otherwise the designer's resource images stay.
                    LoadSkin();
                }
            }
            catch { }
        }

        /// <summary>
        /// 计时器显示用户信息面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void closerTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                //当计时器运行时
                Point pp = new Point(Control.MousePosition.X, Control.MousePosition.Y);//鼠标坐标
                // Both rectangles and MousePosition are in screen coordinates; the card stays open
                // while the pointer is on MT, so moving from the tree onto the card does not close
                // it.
                if (!this.Bounds.Contains(pp))
                {
                    if (!MT.Bounds.Contains(pp))//判断鼠标有没有移动到管理器窗口上了
                    {
                        Close();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 按照加载
        /// </summary>
        public void ShowUserInfo()
        {
            //开始线程
            try
            {
                // Loading runs once the card shows, on its thread: Mono's LinkLabel fails to paint
                // when it is laid out from another thread.
                BeginInvoke(new MethodInvoker(LoadUsrInfo));
            }
            catch { }
            //加载插件
            LoadUserDorpMenuPlugins();
        }

        /// <summary>
        /// 加载用户信息控件的函数
        /// </summary>
        private void LoadUsrInfo()
        {
            try
            {
                // The placement call and the caption have their own try, so a failure here still
                // lets the data and photo load.
                link_UserInfo.Text = Stn.Text;
                SetWindowPos(this.Handle, -1, 0, 0, 0, 0, 3);//智能置顶
            }
            catch { }
            // Data is loaded before the photo, because the server fallback in LoadUsrInfo_fun also
            // fetches the photo that LoadUserPhoto then reads locally.
            LoadUsrInfo_fun();
            LoadUserPhoto();//加载本地图片
        }

        /// <summary>
        /// 加载用户信息内容
        /// </summary>
        private void LoadUsrInfo_fun()
        {
            try
            {//核心代码段
                // A null table means no local record: the server is asked for the user's info and
                // photo, and the local lookup is repeated once.
                DataTable Dt = MT.GetUserLocalData(Stn._UserNo);
                if (Dt == null)
                {
                    //本地没有记录，从远程获取
                    MT.GetUserRemoteInfo(Stn._UserNo);
                    //从服务器端获取用户图像
                    MT.GetRemoteUserPhoto(Stn);
                    //再次获取用户
                    Dt = MT.GetUserLocalData(Stn._UserNo);
                }
                // Still null after the server attempt: every field keeps its current text.
                if (Dt == null)
                {
                    return;
                }
                // An empty table is disposed and nothing is filled.
                if (Dt.Rows.Count == 0)
                {
                    Dt.Dispose();
                    return;
                }
                // Only the first row is read. Each column must exist, or the outer catch stops
                // filling at the first missing one and keeps the fields already set.
                txt_Email.Text = Dt.Rows[0]["UserEmail"].ToString();

                /**
                 * 性别
                 * 0保密，1男，2女
                 */
                int iSex = 0;
                // Empty or non-numeric values leave iSex at 0.
                try
                {
                    iSex = int.Parse(Dt.Rows[0]["UserSex"].ToString());
                }
                catch { }
                string __0 = "保密";
                string __1 = "男";
                string __2 = "女";
                // Language strings 454, 455 and 456 replace the three defaults, in that order, for
                // any language other than Simplified Chinese.
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    __0 = CysabexSetLanguage.GetShowString(454);
                    __1 = CysabexSetLanguage.GetShowString(455);
                    __2 = CysabexSetLanguage.GetShowString(456);
                }
                // Any value other than 1 or 2, such as 3 or −1, shows the label for 0.
                switch (iSex)
                {
                    case 1: txt_Sex.Text = __1; break;
                    case 2: txt_Sex.Text = __2; break;
                    default: txt_Sex.Text = __0; break;
                }
                txtMobile.Text = Dt.Rows[0]["UserMobile"].ToString();
                UsZWTxt.Text = Dt.Rows[0]["UserZW"].ToString();
                txt_UserDetail.Text = Dt.Rows[0]["UserDetail"].ToString();
                UsTelTxt.Text = Dt.Rows[0]["UserTel"].ToString();
                Dt.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// 加载用户头像
        /// </summary>
        private void LoadUserPhoto()
        {
            try
            {
                // The old image is cleared first, so a contact without a photo leaves the box
                // empty instead of showing a previous one.
                picUserPhoto.Image = null;
                System.Drawing.Image I = MT.UserPhotoLoadLocal(Stn._UserNo);
                if (I == null)
                {
                    return;
                }
                //判断自动缩放
                if (I.Width < picUserPhoto.Width && I.Height < picUserPhoto.Height)
                {
                    // A photo smaller than the 132×163 box in both dimensions, such as 100×120, is
                    // shown centred at natural size; 140×120 is stretched to fill the box, which
                    // ignores its aspect ratio.
                    picUserPhoto.SizeMode = PictureBoxSizeMode.CenterImage;
                }
                else
                {
                    picUserPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
                }
                //显示
                picUserPhoto.Image = I;
            }
            catch { }
        }

        /// <summary>
        /// 控件上的连接器的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void link_UserInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Left) { return; }
                //打开用户信息窗口
                MT.ShowUserInfoWindows(Stn._UserNo);
                // The card closes only after handing over to MT's full info window, and it stays
                // open on a right click.
                this.Close();
            }
            catch { }
        }

        /// <summary>
        /// 给用户发邮件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_Email_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // A mailto: URI opens the system's default mail handler; the card closes whether
                // or not the start succeeded.
                System.Diagnostics.Process.Start("mailto:" + txt_Email.Text.Trim());//发送邮件
            }
            catch { }
            this.Close();
        }

        #region *** 加载用户信息面板插件 ***

        /// <summary>
        /// 加载用户信息面板插件
        /// </summary>
        private void LoadUserDorpMenuPlugins()
        {
            try
            {
                // Each registered entry gets a 22×22 button showing its plugin's icon at 20×20.
                // The entry goes in Tag and the plugin id in Name, and sif_MouseClick reads both
                // back from the button.
                foreach (PriteTix.SelnoRex_Tools_UserDropMenu_Interface _Dropmenu in Plug_Ins_Controls._Plug_UserDorpMenu_List)
                {
                    //加载插件模块界面
                    PriteTix.SelnoRex_Tools_Interface _Plug = Plug_Ins_Controls._Get_Plug_Ins(_Dropmenu._ID);
                    if (_Plug == null)
                    {
                        continue;
                    }
                    //初始化界面
                    CysabexImageFlatPanel si = new CysabexImageFlatPanel();
                    si.Name = _Plug._ID;
                    si.Width = 22;
                    si.Height = 22;
                    si.BackgroundImage = ImageConvert.ReSetImageSize(_Plug._Icon, 20, 20);
                    si.BackgroundImageLayout = ImageLayout.Center;
                    si.BackColor = Color.Transparent;
                    si.CysabexBorderColor = Color.CornflowerBlue;
                    si.Margin = new Padding(1, 0, 1, 0);
                    si.Tag = _Dropmenu;
                    si.MouseClick += new MouseEventHandler(sif_MouseClick);
                    //工具箱提示
                    toolTip1.SetToolTip(si, _Dropmenu._ShowText);
                    //添加到控件
                    MiditoolBar.Controls.Add(si);
                }
            }
            catch { }
        }


        /// <summary>
        /// 单击用户信息插件的右键功能菜单项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sif_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Every check below returns quietly, so a button without a matching entry or
                // plugin does nothing.
                CysabexImageFlatPanel si = sender as CysabexImageFlatPanel;
                if (si == null)
                {
                    return;
                }
                PriteTix.SelnoRex_Tools_UserDropMenu_Interface _MenuData = si.Tag as PriteTix.SelnoRex_Tools_UserDropMenu_Interface;
                if (_MenuData == null)
                {
                    return;
                }

                //加载插件模块界面
                PriteTix.SelnoRex_Tools_Interface _Plug = Plug_Ins_Controls._Get_Plug_Ins(si.Name);
                // The plugin is looked up again by the button's Name, which holds the plugin id
                // set at creation.
                if (_Plug == null)
                {
                    return;
                }
                //初始化用户唯一号
                _MenuData._SelectedUserId = Stn.Name;
                _MenuData._SelectedUserName = Stn._UserTName;
                _MenuData._SelectedUserNo = Stn._UserNo;
                //读取用户名片数据
                try
                {
                    // Local data comes first, with ClientServerDataClass.ClientGetMyInfo as
                    // fallback. A failure is swallowed so the plugin still opens, possibly without
                    // data. The table is handed to the plugin and not disposed here.
                    DataTable UserDt = MT.GetUserLocalData(Stn._UserNo);
                    if (UserDt == null)
                    {
                        UserDt = ClientServerDataClass.ClientGetMyInfo(Stn._UserNo);
                    }
                    _MenuData._SelectedUserData = UserDt;
                }
                catch { }
                //打开插件
                _Plug._Show();
            }
            catch { }
        }
        #endregion

        #region *** 设置用户面板语言 ***

        /// <summary>
        /// 设置用户面板语言
        /// </summary>
        public void SetLanguage()
        {
            // Each call swaps a label's text or a button's tooltip for the string with that id in
            // the current language; an exception stops the remaining swaps.
            try
            {
                //性别
                CysabexSetLanguage.SetControlText(label4, 479);
                //电话
                CysabexSetLanguage.SetControlText(label1, 460);
                //手机
                CysabexSetLanguage.SetControlText(label2, 461);
                //职位
                CysabexSetLanguage.SetControlText(label3, 459);
                //关闭
                CysabexSetLanguage.SetToolTipText(toolTip1, btn_Close, 223);
                //锁定
                CysabexSetLanguage.SetToolTipText(toolTip1, btn_Stop, 480);
            }
            catch { }
        }
        #endregion

        #region ***  设置皮肤 ***

        /// <summary>
        /// 加载皮肤
        /// </summary>
        private void LoadSkin()
        {
            // Images are read from ConfigSkin\<skin>\ButtonImage\UserInfo under the startup
            // folder. The method has no try of its own, and its only shown caller,
            // SetFormLocation, wraps the call.
            string Path1 = Application.StartupPath + "\\ConfigSkin\\" + MT._Skin_Name + "\\ButtonImage\\UserInfo\\";
            //窗口自动停靠按钮
            btn_Stop.CysabexBackImage = CysabexImageClass.SetButtonImage(btn_Stop.CysabexBackImage, Path1 + "DontMove.png");
            //关闭按钮
            btn_Close.CysabexBackImage = CysabexImageClass.SetButtonImage(btn_Close.CysabexBackImage, Path1 + "Close.png");
        }
        #endregion

        #region *** #### Win32 API功能函数声明 ####

        //声明运行时使用的API函数
        //指定大窗口出现的Z序
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern int SetWindowPos(IntPtr hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);

        //窗口事件
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        #endregion

        private delegate void MyInvokeFun();

        #region *** 窗体设计器生成的代码 ***

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposing the designer container also disposes the timer and tooltip it owns, before the
        /// form and its child controls are disposed.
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
        /// Four one-pixel SteelBlue panels docked to the edges draw the border of the 280×200
        /// captionless card, and the tooltip's AutoPopDelay of 5000000 ms keeps tips up practically
        /// until the pointer leaves.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserShowInfoPanel));
            this.b_right = new CysabexImagePanels();
            this.b_top = new CysabexImagePanels();
            this.b_bottom = new CysabexImagePanels();
            this.b_left = new CysabexImagePanels();
            this.btn_Stop = new CysabexImageFlatPanel();
            this.btn_Close = new CysabexImageFlatPanel();
            this.UsZWTxt = new TextBox();
            this.label3 = new Label();
            this.txtMobile = new TextBox();
            this.label2 = new Label();
            this.label4 = new Label();
            this.link_UserInfo = new LinkLabel();
            this.picUserPhoto = new PictureBox();
            this.MiditoolBar = new FlowLayoutPanel();
            this.txt_UserDetail = new TextBox();
            this.closerTimer = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new ToolTip(this.components);
            this.txt_Email = new LinkLabel();
            this.label5 = new Label();
            this.txt_Sex = new TextBox();
            this.label1 = new Label();
            this.UsTelTxt = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picUserPhoto)).BeginInit();
            this.SuspendLayout();
            // 
            // b_right
            // 
            this.b_right.BackColor = Color.SteelBlue;
            this.b_right.Dock = DockStyle.Right;
            this.b_right.IsFull = false;
            this.b_right.Location = new Point(279, 0);
            this.b_right.Name = "b_right";
            this.b_right.CysabexAutoSize = false;
            this.b_right.CysabexBackImage = null;
            this.b_right.Size = new Size(1, 200);
            this.b_right.TabIndex = 6;
            // 
            // b_top
            // 
            this.b_top.BackColor = Color.SteelBlue;
            this.b_top.Dock = DockStyle.Top;
            this.b_top.IsFull = false;
            this.b_top.Location = new Point(0, 0);
            this.b_top.Name = "b_top";
            this.b_top.CysabexAutoSize = false;
            this.b_top.CysabexBackImage = null;
            this.b_top.Size = new Size(279, 1);
            this.b_top.TabIndex = 7;
            // 
            // b_bottom
            // 
            this.b_bottom.BackColor = Color.SteelBlue;
            this.b_bottom.Dock = DockStyle.Bottom;
            this.b_bottom.IsFull = false;
            this.b_bottom.Location = new Point(0, 199);
            this.b_bottom.Name = "b_bottom";
            this.b_bottom.CysabexAutoSize = false;
            this.b_bottom.CysabexBackImage = null;
            this.b_bottom.Size = new Size(279, 1);
            this.b_bottom.TabIndex = 8;
            // 
            // b_left
            // 
            this.b_left.BackColor = Color.SteelBlue;
            this.b_left.Dock = DockStyle.Left;
            this.b_left.IsFull = false;
            this.b_left.Location = new Point(0, 1);
            this.b_left.Name = "b_left";
            this.b_left.CysabexAutoSize = false;
            this.b_left.CysabexBackImage = null;
            this.b_left.Size = new Size(1, 198);
            this.b_left.TabIndex = 9;
            // 
            // btn_Stop
            // 
            this.btn_Stop.BackColor_MouseLever = Color.Black;
            this.btn_Stop.BackColor_MouseMove = Color.Black;
            this.btn_Stop.Location = new Point(238, 2);
            this.btn_Stop.Name = "btn_Stop";
            this.btn_Stop.CysabexBackImage = ((Image)(resources.GetObject("btn_Stop.CysabexBackImage")));
            this.btn_Stop.CysabexBorderColor = Color.RoyalBlue;
            this.btn_Stop.Size = new Size(18, 18);
            this.btn_Stop.TabIndex = 20;
            this.toolTip1.SetToolTip(this.btn_Stop, "锁定窗口");
            this.btn_Stop.MouseClick += new MouseEventHandler(this.btn_Stop_MouseClick);
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor_MouseLever = Color.Black;
            this.btn_Close.BackColor_MouseMove = Color.Black;
            this.btn_Close.Location = new Point(258, 2);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Padding = new Padding(1);
            this.btn_Close.CysabexBackImage = ((Image)(resources.GetObject("btn_Close.CysabexBackImage")));
            this.btn_Close.CysabexBorderColor = Color.RoyalBlue;
            this.btn_Close.Size = new Size(20, 19);
            this.btn_Close.TabIndex = 19;
            this.toolTip1.SetToolTip(this.btn_Close, "关闭");
            this.btn_Close.MouseClick += new MouseEventHandler(this.btn_Close_MouseClick);
            // 
            // UsZWTxt
            // 
            this.UsZWTxt.BackColor = Color.WhiteSmoke;
            this.UsZWTxt.BorderStyle = BorderStyle.None;
            this.UsZWTxt.Location = new Point(177, 83);
            this.UsZWTxt.Name = "UsZWTxt";
            this.UsZWTxt.ReadOnly = true;
            this.UsZWTxt.Size = new Size(94, 14);
            this.UsZWTxt.TabIndex = 28;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(138, 83);
            this.label3.Name = "label3";
            this.label3.Size = new Size(35, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "职位:";
            // 
            // txtMobile
            // 
            this.txtMobile.BackColor = Color.WhiteSmoke;
            this.txtMobile.BorderStyle = BorderStyle.None;
            this.txtMobile.Location = new Point(177, 64);
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.ReadOnly = true;
            this.txtMobile.Size = new Size(94, 14);
            this.txtMobile.TabIndex = 26;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(138, 64);
            this.label2.Name = "label2";
            this.label2.Size = new Size(35, 13);
            this.label2.TabIndex = 25;
            this.label2.Text = "手机:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(138, 26);
            this.label4.Name = "label4";
            this.label4.Size = new Size(35, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "性别:";
            // 
            // link_UserInfo
            // 
            this.link_UserInfo.AutoSize = true;
            this.link_UserInfo.Location = new Point(138, 7);
            this.link_UserInfo.Name = "link_UserInfo";
            this.link_UserInfo.Size = new Size(31, 13);
            this.link_UserInfo.TabIndex = 21;
            this.link_UserInfo.TabStop = true;
            this.link_UserInfo.Text = "用户";
            this.link_UserInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.link_UserInfo_LinkClicked);
            // 
            // picUserPhoto
            // 
            this.picUserPhoto.BackColor = Color.White;
            this.picUserPhoto.BorderStyle = BorderStyle.FixedSingle;
            this.picUserPhoto.Location = new Point(4, 4);
            this.picUserPhoto.Name = "picUserPhoto";
            this.picUserPhoto.Size = new Size(132, 163);
            this.picUserPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picUserPhoto.TabIndex = 30;
            this.picUserPhoto.TabStop = false;
            this.picUserPhoto.MouseMove += new MouseEventHandler(this.picUserPhoto_MouseMove);
            this.picUserPhoto.MouseDown += new MouseEventHandler(this.picUserPhoto_MouseDown);
            // 
            // MiditoolBar
            // 
            this.MiditoolBar.Location = new Point(4, 171);
            this.MiditoolBar.Name = "MiditoolBar";
            this.MiditoolBar.Size = new Size(270, 26);
            this.MiditoolBar.TabIndex = 31;
            // 
            // txt_UserDetail
            // 
            this.txt_UserDetail.BackColor = Color.WhiteSmoke;
            this.txt_UserDetail.BorderStyle = BorderStyle.None;
            this.txt_UserDetail.ForeColor = Color.LimeGreen;
            this.txt_UserDetail.Location = new Point(140, 119);
            this.txt_UserDetail.Multiline = true;
            this.txt_UserDetail.Name = "txt_UserDetail";
            this.txt_UserDetail.ReadOnly = true;
            this.txt_UserDetail.Size = new Size(134, 49);
            this.txt_UserDetail.TabIndex = 32;
            // 
            // closerTimer
            // 
            this.closerTimer.Interval = 500;
            this.closerTimer.Tick += new EventHandler(this.closerTimer_Tick);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000000;
            this.toolTip1.InitialDelay = 50;
            this.toolTip1.ReshowDelay = 10;
            this.toolTip1.ShowAlways = true;
            // 
            // txt_Email
            // 
            this.txt_Email.AutoSize = true;
            this.txt_Email.Location = new Point(174, 101);
            this.txt_Email.Name = "txt_Email";
            this.txt_Email.Size = new Size(0, 13);
            this.txt_Email.TabIndex = 135;
            this.txt_Email.LinkClicked += new LinkLabelLinkClickedEventHandler(this.txt_Email_LinkClicked);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(138, 101);
            this.label5.Name = "label5";
            this.label5.Size = new Size(35, 13);
            this.label5.TabIndex = 134;
            this.label5.Text = "Email:";
            // 
            // txt_Sex
            // 
            this.txt_Sex.BackColor = Color.WhiteSmoke;
            this.txt_Sex.BorderStyle = BorderStyle.None;
            this.txt_Sex.Location = new Point(177, 26);
            this.txt_Sex.Name = "txt_Sex";
            this.txt_Sex.ReadOnly = true;
            this.txt_Sex.Size = new Size(90, 14);
            this.txt_Sex.TabIndex = 136;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(138, 45);
            this.label1.Name = "label1";
            this.label1.Size = new Size(35, 13);
            this.label1.TabIndex = 137;
            this.label1.Text = "电话:";
            // 
            // UsTelTxt
            // 
            this.UsTelTxt.BackColor = Color.WhiteSmoke;
            this.UsTelTxt.BorderStyle = BorderStyle.None;
            this.UsTelTxt.Location = new Point(177, 45);
            this.UsTelTxt.Name = "UsTelTxt";
            this.UsTelTxt.ReadOnly = true;
            this.UsTelTxt.Size = new Size(94, 14);
            this.UsTelTxt.TabIndex = 138;
            // 
            // UserShowInfoPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.WhiteSmoke;
            this.ClientSize = new Size(280, 200);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.UsTelTxt);
            this.Controls.Add(this.txt_UserDetail);
            this.Controls.Add(this.MiditoolBar);
            this.Controls.Add(this.picUserPhoto);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btn_Stop);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.b_left);
            this.Controls.Add(this.b_bottom);
            this.Controls.Add(this.b_top);
            this.Controls.Add(this.b_right);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txt_Sex);
            this.Controls.Add(this.UsZWTxt);
            this.Controls.Add(this.txtMobile);
            this.Controls.Add(this.txt_Email);
            this.Controls.Add(this.link_UserInfo);
            this.Font = new Font("Tahoma", 8.25F);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "UserShowInfoPanel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "UserShowInfoPanel";
            this.Load += new EventHandler(this.UserShowInfoPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picUserPhoto)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CysabexImagePanels b_right;
        private CysabexImagePanels b_top;
        private CysabexImagePanels b_bottom;
        private CysabexImagePanels b_left;
        private CysabexImageFlatPanel btn_Stop;
        private CysabexImageFlatPanel btn_Close;
        private TextBox UsZWTxt;
        private Label label3;
        private TextBox txtMobile;
        private Label label2;
        private Label label4;
        private LinkLabel link_UserInfo;
        private PictureBox picUserPhoto;
        /// <summary>
        /// Receives the plugin buttons in the order the plugins are registered.
        /// </summary>
        private FlowLayoutPanel MiditoolBar;
        private TextBox txt_UserDetail;
        /// <summary>
        /// Drives the auto-close check every 500 ms.
        /// </summary>
        private System.Windows.Forms.Timer closerTimer;
        private ToolTip toolTip1;
        private LinkLabel txt_Email;
        private Label label5;
        private TextBox txt_Sex;
        private Label label1;
        private TextBox UsTelTxt;

        #endregion
    }
}
