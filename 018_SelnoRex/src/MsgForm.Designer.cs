using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelnoRex;
using BririTo;
using BririTo.CysabexForm;

namespace SelnoRex
{
	public partial class MsgForm : CysabexWindows
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgForm));
			this.cysabexImagePanels1 = new BririTo.CysabexImagePanels();
			this.menuStrip1 = new BririTo.CysabexMainMeun();
			this.文件FToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.发送信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.传送文件ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.传送文件夹ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.多人通讯ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.查看聊天记录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.查看用户资料ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.关闭ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.编辑ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.撤消ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.还原ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.剪切ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.复制ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.粘贴ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.颜色ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.字体ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.功能GToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.语音ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.视频通讯ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.远程协助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.屏幕截图ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.隐藏当前窗口截图ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.扩展XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.设置SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.enter键发送ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.ctrlEnter键发送ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.自动离线发送ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.图片自动缩放ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.窗口WToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.最大化ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.最小化ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.还原ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.panlLine = new BririTo.CysabexImagePanels();
			this.palToolBar = new BririTo.CysabexImageFlowLayoutPanel();
			this.btn_Sendfile = new BririTo.CysabexImageFlatPanel();
			this.btn_Voice = new BririTo.CysabexImageFlatPanel();
			this.btn_Video = new BririTo.CysabexImageFlatPanel();
			this.btn_Remote = new BririTo.CysabexImageFlatPanel();
			this.btn_ShowMsgDetail = new BririTo.CysabexImageFlatPanel();
			this.btn_UserShareFolder = new BririTo.CysabexImageFlatPanel();
			this.btn_AddUser = new BririTo.CysabexImageFlatPanel();
			this.panl_Main = new System.Windows.Forms.Panel();
			this.cysabexImagePanels2 = new BririTo.CysabexImagePanels();
			this.panel2 = new System.Windows.Forms.Panel();
			this.ShowBox = new BririTo.CysabexSuperBoxPro();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.btn_Close = new BririTo.CysabexDropDownButton();
			this.btn_Send_Msg = new BririTo.CysabexDropDownButton();
			this.menu_Send = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.enter键发送ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.ctrlEnter键发送ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.自定义回复ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel14 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.InputBox = new BririTo.CysabexSuperBoxPro();
			this.panel1 = new System.Windows.Forms.Panel();
			this.MsgToolBar = new System.Windows.Forms.ToolStrip();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
			this.tool_FaceButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
			this.图片ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.绘图板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.屏幕截图ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.隐藏当前窗口截图ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.btn_SendFlashScreen = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
			this.清屏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.查看聊天记录ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.chk_Sign_Msg = new System.Windows.Forms.CheckBox();
			this.cysabexImagePanels3 = new BririTo.CysabexImagePanels();
			this.panl_Right = new System.Windows.Forms.FlowLayoutPanel();
			this.panl_UserInfo = new System.Windows.Forms.Panel();
			this.txt_WorkGroup = new System.Windows.Forms.TextBox();
			this.picUserPhoto = new System.Windows.Forms.PictureBox();
			this.label4 = new System.Windows.Forms.Label();
			this.UsZWTxt = new System.Windows.Forms.TextBox();
			this.txtUserName = new System.Windows.Forms.LinkLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_Email = new System.Windows.Forms.LinkLabel();
			this.txtMobile = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txt_Sex = new System.Windows.Forms.TextBox();
			this.UsTelTxt = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.PanelSendfile_Space = new System.Windows.Forms.FlowLayoutPanel();
			this.panl_usermsg = new SelnoRex.UserMsgShortShowControl();
			this.panl_remote = new SelnoRex.RemoteControl();
			this.remoteDesktop = new SelnoRex.RemoteDesktopPanel();
			this.panl_CheckMsg = new System.Windows.Forms.FlowLayoutPanel();
			this.userShareShowControls = new SelnoRex.UserShareShowControls();
			this.panl_voice = new SelnoRex.CysabexVoiceControl();
			this.panl_vedio = new SelnoRex.CysabexVedioControls();
			this.menu_sendFile = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.传文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.传送文件夹ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.showRigthPanl_NextButton = new System.Windows.Forms.Panel();
			this.btn_MySelectPanl_Up = new BririTo.CysabexImageFlatPanel();
			this.btn_MySelectPanl_Down = new BririTo.CysabexImageFlatPanel();
			this.pan_Top_ToolBar = new System.Windows.Forms.Panel();
			this.menu_Msg = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.删除消息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.撤回消息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.取消ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cysabexImagePanels1.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.palToolBar.SuspendLayout();
			this.panl_Main.SuspendLayout();
			this.cysabexImagePanels2.SuspendLayout();
			this.panel2.SuspendLayout();
			this.menu_Send.SuspendLayout();
			this.panel14.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.MsgToolBar.SuspendLayout();
			this.panl_Right.SuspendLayout();
			this.panl_UserInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picUserPhoto)).BeginInit();
			this.menu_sendFile.SuspendLayout();
			this.showRigthPanl_NextButton.SuspendLayout();
			this.pan_Top_ToolBar.SuspendLayout();
			this.menu_Msg.SuspendLayout();
			this.SuspendLayout();
			// 
			// cysabexImagePanels1
			// 
			this.cysabexImagePanels1.Controls.Add(this.menuStrip1);
			this.cysabexImagePanels1.Dock = System.Windows.Forms.DockStyle.Top;
			this.cysabexImagePanels1.IsFull = false;
			this.cysabexImagePanels1.Location = new System.Drawing.Point(2, 21);
			this.cysabexImagePanels1.Margin = new System.Windows.Forms.Padding(0);
			this.cysabexImagePanels1.Name = "cysabexImagePanels1";
			this.cysabexImagePanels1.CysabexAutoSize = false;
			this.cysabexImagePanels1.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("cysabexImagePanels1.CysabexBackImage")));
			this.cysabexImagePanels1.Size = new System.Drawing.Size(594, 25);
			this.cysabexImagePanels1.TabIndex = 121;
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("menuStrip1.BackgroundImage")));
			this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.menuStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.menuStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件FToolStripMenuItem,
            this.编辑ToolStripMenuItem,
            this.功能GToolStripMenuItem,
            this.扩展XToolStripMenuItem,
            this.设置SToolStripMenuItem,
            this.窗口WToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
			this.menuStrip1.CysabexBackImage = null;
			this.menuStrip1.Size = new System.Drawing.Size(594, 25);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// 文件FToolStripMenuItem
			// 
			this.文件FToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.发送信息ToolStripMenuItem,
            this.toolStripSeparator3,
            this.传送文件ToolStripMenuItem1,
            this.传送文件夹ToolStripMenuItem,
            this.toolStripSeparator11,
            this.多人通讯ToolStripMenuItem,
            this.toolStripSeparator10,
            this.查看聊天记录ToolStripMenuItem,
            this.查看用户资料ToolStripMenuItem,
            this.toolStripSeparator1,
            this.关闭ToolStripMenuItem});
			this.文件FToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.文件FToolStripMenuItem.Name = "文件FToolStripMenuItem";
			this.文件FToolStripMenuItem.Size = new System.Drawing.Size(65, 25);
			this.文件FToolStripMenuItem.Text = "文件(&F)";
			// 
			// 发送信息ToolStripMenuItem
			// 
			this.发送信息ToolStripMenuItem.Name = "发送信息ToolStripMenuItem";
			this.发送信息ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Alt)));
			this.发送信息ToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.发送信息ToolStripMenuItem.Text = "发送信息";
			this.发送信息ToolStripMenuItem.Click += new System.EventHandler(this.发送信息ToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(170, 6);
			// 
			// 传送文件ToolStripMenuItem1
			// 
			this.传送文件ToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("传送文件ToolStripMenuItem1.Image")));
			this.传送文件ToolStripMenuItem1.Name = "传送文件ToolStripMenuItem1";
			this.传送文件ToolStripMenuItem1.Size = new System.Drawing.Size(173, 22);
			this.传送文件ToolStripMenuItem1.Text = "传送文件";
			this.传送文件ToolStripMenuItem1.Click += new System.EventHandler(this.传送文件ToolStripMenuItem1_Click);
			// 
			// 传送文件夹ToolStripMenuItem
			// 
			this.传送文件夹ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("传送文件夹ToolStripMenuItem.Image")));
			this.传送文件夹ToolStripMenuItem.Name = "传送文件夹ToolStripMenuItem";
			this.传送文件夹ToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.传送文件夹ToolStripMenuItem.Text = "传送文件夹";
			this.传送文件夹ToolStripMenuItem.Click += new System.EventHandler(this.传送文件夹ToolStripMenuItem_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(170, 6);
			// 
			// 多人通讯ToolStripMenuItem
			// 
			this.多人通讯ToolStripMenuItem.Name = "多人通讯ToolStripMenuItem";
			this.多人通讯ToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.多人通讯ToolStripMenuItem.Text = "多人通讯";
			this.多人通讯ToolStripMenuItem.Click += new System.EventHandler(this.多人通讯ToolStripMenuItem_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(170, 6);
			// 
			// 查看聊天记录ToolStripMenuItem
			// 
			this.查看聊天记录ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("查看聊天记录ToolStripMenuItem.Image")));
			this.查看聊天记录ToolStripMenuItem.Name = "查看聊天记录ToolStripMenuItem";
			this.查看聊天记录ToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.查看聊天记录ToolStripMenuItem.Text = "查看通讯记录";
			this.查看聊天记录ToolStripMenuItem.Click += new System.EventHandler(this.查看聊天记录ToolStripMenuItem1_Click);
			// 
			// 查看用户资料ToolStripMenuItem
			// 
			this.查看用户资料ToolStripMenuItem.Name = "查看用户资料ToolStripMenuItem";
			this.查看用户资料ToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.查看用户资料ToolStripMenuItem.Text = "查看用户资料";
			this.查看用户资料ToolStripMenuItem.Click += new System.EventHandler(this.查看用户资料ToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
			// 
			// 关闭ToolStripMenuItem
			// 
			this.关闭ToolStripMenuItem.Name = "关闭ToolStripMenuItem";
			this.关闭ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control)));
			this.关闭ToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.关闭ToolStripMenuItem.Text = "关闭";
			this.关闭ToolStripMenuItem.Click += new System.EventHandler(this.关闭ToolStripMenuItem_Click);
			// 
			// 编辑ToolStripMenuItem
			// 
			this.编辑ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.撤消ToolStripMenuItem,
            this.还原ToolStripMenuItem,
            this.toolStripSeparator7,
            this.剪切ToolStripMenuItem,
            this.复制ToolStripMenuItem,
            this.粘贴ToolStripMenuItem,
            this.toolStripSeparator8,
            this.颜色ToolStripMenuItem,
            this.字体ToolStripMenuItem});
			this.编辑ToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.编辑ToolStripMenuItem.Name = "编辑ToolStripMenuItem";
			this.编辑ToolStripMenuItem.Size = new System.Drawing.Size(66, 25);
			this.编辑ToolStripMenuItem.Text = "编辑(&E)";
			// 
			// 撤消ToolStripMenuItem
			// 
			this.撤消ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("撤消ToolStripMenuItem.Image")));
			this.撤消ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.撤消ToolStripMenuItem.Name = "撤消ToolStripMenuItem";
			this.撤消ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
			this.撤消ToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.撤消ToolStripMenuItem.Text = "撤消";
			this.撤消ToolStripMenuItem.Click += new System.EventHandler(this.撤消ToolStripMenuItem_Click);
			// 
			// 还原ToolStripMenuItem
			// 
			this.还原ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("还原ToolStripMenuItem.Image")));
			this.还原ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.还原ToolStripMenuItem.Name = "还原ToolStripMenuItem";
			this.还原ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
			this.还原ToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.还原ToolStripMenuItem.Text = "还原";
			this.还原ToolStripMenuItem.Click += new System.EventHandler(this.还原ToolStripMenuItem_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(148, 6);
			// 
			// 剪切ToolStripMenuItem
			// 
			this.剪切ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("剪切ToolStripMenuItem.Image")));
			this.剪切ToolStripMenuItem.Name = "剪切ToolStripMenuItem";
			this.剪切ToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.剪切ToolStripMenuItem.Text = "剪切";
			this.剪切ToolStripMenuItem.Click += new System.EventHandler(this.剪切ToolStripMenuItem_Click);
			// 
			// 复制ToolStripMenuItem
			// 
			this.复制ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("复制ToolStripMenuItem.Image")));
			this.复制ToolStripMenuItem.Name = "复制ToolStripMenuItem";
			this.复制ToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.复制ToolStripMenuItem.Text = "复制";
			this.复制ToolStripMenuItem.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
			// 
			// 粘贴ToolStripMenuItem
			// 
			this.粘贴ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("粘贴ToolStripMenuItem.Image")));
			this.粘贴ToolStripMenuItem.Name = "粘贴ToolStripMenuItem";
			this.粘贴ToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.粘贴ToolStripMenuItem.Text = "粘贴";
			this.粘贴ToolStripMenuItem.Click += new System.EventHandler(this.粘贴ToolStripMenuItem_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(148, 6);
			// 
			// 颜色ToolStripMenuItem
			// 
			this.颜色ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("颜色ToolStripMenuItem.Image")));
			this.颜色ToolStripMenuItem.Name = "颜色ToolStripMenuItem";
			this.颜色ToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.颜色ToolStripMenuItem.Text = "颜色         ";
			this.颜色ToolStripMenuItem.Click += new System.EventHandler(this.颜色ToolStripMenuItem_Click);
			// 
			// 字体ToolStripMenuItem
			// 
			this.字体ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("字体ToolStripMenuItem.Image")));
			this.字体ToolStripMenuItem.Name = "字体ToolStripMenuItem";
			this.字体ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control;
			this.字体ToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.字体ToolStripMenuItem.Text = "字体";
			this.字体ToolStripMenuItem.Click += new System.EventHandler(this.字体ToolStripMenuItem_Click);
			// 
			// 功能GToolStripMenuItem
			// 
			this.功能GToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.语音ToolStripMenuItem,
            this.视频通讯ToolStripMenuItem,
            this.toolStripSeparator14,
            this.远程协助ToolStripMenuItem,
            this.toolStripSeparator2,
            this.屏幕截图ToolStripMenuItem1,
            this.隐藏当前窗口截图ToolStripMenuItem});
			this.功能GToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.功能GToolStripMenuItem.Name = "功能GToolStripMenuItem";
			this.功能GToolStripMenuItem.Size = new System.Drawing.Size(67, 25);
			this.功能GToolStripMenuItem.Text = "功能(&G)";
			// 
			// 语音ToolStripMenuItem
			// 
			this.语音ToolStripMenuItem.Name = "语音ToolStripMenuItem";
			this.语音ToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.语音ToolStripMenuItem.Text = "语音";
			this.语音ToolStripMenuItem.Click += new System.EventHandler(this.语音ToolStripMenuItem_Click);
			// 
			// 视频通讯ToolStripMenuItem
			// 
			this.视频通讯ToolStripMenuItem.Name = "视频通讯ToolStripMenuItem";
			this.视频通讯ToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.视频通讯ToolStripMenuItem.Text = "视频通讯";
			this.视频通讯ToolStripMenuItem.Click += new System.EventHandler(this.视频通讯ToolStripMenuItem_Click);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(185, 6);
			// 
			// 远程协助ToolStripMenuItem
			// 
			this.远程协助ToolStripMenuItem.Name = "远程协助ToolStripMenuItem";
			this.远程协助ToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.远程协助ToolStripMenuItem.Text = "远程协助";
			this.远程协助ToolStripMenuItem.Click += new System.EventHandler(this.远程协助ToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(185, 6);
			// 
			// 屏幕截图ToolStripMenuItem1
			// 
			this.屏幕截图ToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("屏幕截图ToolStripMenuItem1.Image")));
			this.屏幕截图ToolStripMenuItem1.Name = "屏幕截图ToolStripMenuItem1";
			this.屏幕截图ToolStripMenuItem1.Size = new System.Drawing.Size(188, 22);
			this.屏幕截图ToolStripMenuItem1.Text = "屏幕截图";
			this.屏幕截图ToolStripMenuItem1.Click += new System.EventHandler(this.屏幕截图ToolStripMenuItem_Click);
			// 
			// 隐藏当前窗口截图ToolStripMenuItem
			// 
			this.隐藏当前窗口截图ToolStripMenuItem.Name = "隐藏当前窗口截图ToolStripMenuItem";
			this.隐藏当前窗口截图ToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.隐藏当前窗口截图ToolStripMenuItem.Text = "隐藏当前窗口截图";
			this.隐藏当前窗口截图ToolStripMenuItem.Click += new System.EventHandler(this.隐藏当前窗口截图ToolStripMenuItem1_Click);
			// 
			// 扩展XToolStripMenuItem
			// 
			this.扩展XToolStripMenuItem.Name = "扩展XToolStripMenuItem";
			this.扩展XToolStripMenuItem.Size = new System.Drawing.Size(66, 25);
			this.扩展XToolStripMenuItem.Text = "扩展(&X)";
			// 
			// 设置SToolStripMenuItem
			// 
			this.设置SToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enter键发送ToolStripMenuItem1,
            this.ctrlEnter键发送ToolStripMenuItem1,
            this.toolStripSeparator12,
            this.自动离线发送ToolStripMenuItem,
            this.图片自动缩放ToolStripMenuItem});
			this.设置SToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.设置SToolStripMenuItem.Name = "设置SToolStripMenuItem";
			this.设置SToolStripMenuItem.Size = new System.Drawing.Size(66, 25);
			this.设置SToolStripMenuItem.Text = "设置(&S)";
			// 
			// enter键发送ToolStripMenuItem1
			// 
			this.enter键发送ToolStripMenuItem1.Name = "enter键发送ToolStripMenuItem1";
			this.enter键发送ToolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
			this.enter键发送ToolStripMenuItem1.Text = "Enter键发送";
			this.enter键发送ToolStripMenuItem1.Click += new System.EventHandler(this.enter键发送ToolStripMenuItem2_Click);
			// 
			// ctrlEnter键发送ToolStripMenuItem1
			// 
			this.ctrlEnter键发送ToolStripMenuItem1.Checked = true;
			this.ctrlEnter键发送ToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ctrlEnter键发送ToolStripMenuItem1.Name = "ctrlEnter键发送ToolStripMenuItem1";
			this.ctrlEnter键发送ToolStripMenuItem1.Size = new System.Drawing.Size(182, 22);
			this.ctrlEnter键发送ToolStripMenuItem1.Text = "Ctrl+Enter键发送";
			this.ctrlEnter键发送ToolStripMenuItem1.Click += new System.EventHandler(this.ctrlEnter键发送ToolStripMenuItem2_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(179, 6);
			// 
			// 自动离线发送ToolStripMenuItem
			// 
			this.自动离线发送ToolStripMenuItem.Name = "自动离线发送ToolStripMenuItem";
			this.自动离线发送ToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.自动离线发送ToolStripMenuItem.Text = "自动离线发送";
			this.自动离线发送ToolStripMenuItem.Click += new System.EventHandler(this.自动离线发送ToolStripMenuItem_Click);
			// 
			// 图片自动缩放ToolStripMenuItem
			// 
			this.图片自动缩放ToolStripMenuItem.Checked = true;
			this.图片自动缩放ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.图片自动缩放ToolStripMenuItem.Name = "图片自动缩放ToolStripMenuItem";
			this.图片自动缩放ToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.图片自动缩放ToolStripMenuItem.Text = "图片自动缩放";
			this.图片自动缩放ToolStripMenuItem.Click += new System.EventHandler(this.图片自动缩放ToolStripMenuItem_Click);
			// 
			// 窗口WToolStripMenuItem
			// 
			this.窗口WToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.最大化ToolStripMenuItem,
            this.最小化ToolStripMenuItem,
            this.还原ToolStripMenuItem1});
			this.窗口WToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.窗口WToolStripMenuItem.Name = "窗口WToolStripMenuItem";
			this.窗口WToolStripMenuItem.Size = new System.Drawing.Size(72, 25);
			this.窗口WToolStripMenuItem.Text = "窗口(&W)";
			// 
			// 最大化ToolStripMenuItem
			// 
			this.最大化ToolStripMenuItem.Name = "最大化ToolStripMenuItem";
			this.最大化ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
			this.最大化ToolStripMenuItem.Text = "最大化";
			this.最大化ToolStripMenuItem.Click += new System.EventHandler(this.最大化ToolStripMenuItem_Click);
			// 
			// 最小化ToolStripMenuItem
			// 
			this.最小化ToolStripMenuItem.Name = "最小化ToolStripMenuItem";
			this.最小化ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
			this.最小化ToolStripMenuItem.Text = "最小化";
			this.最小化ToolStripMenuItem.Click += new System.EventHandler(this.最小化ToolStripMenuItem_Click);
			// 
			// 还原ToolStripMenuItem1
			// 
			this.还原ToolStripMenuItem1.Name = "还原ToolStripMenuItem1";
			this.还原ToolStripMenuItem1.Size = new System.Drawing.Size(118, 22);
			this.还原ToolStripMenuItem1.Text = "还原";
			this.还原ToolStripMenuItem1.Click += new System.EventHandler(this.还原ToolStripMenuItem1_Click);
			// 
			// panlLine
			// 
			this.panlLine.Dock = System.Windows.Forms.DockStyle.Top;
			this.panlLine.IsFull = false;
			this.panlLine.Location = new System.Drawing.Point(2, 46);
			this.panlLine.Name = "panlLine";
			this.panlLine.CysabexAutoSize = false;
			this.panlLine.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("panlLine.CysabexBackImage")));
			this.panlLine.Size = new System.Drawing.Size(594, 2);
			this.panlLine.TabIndex = 122;
			// 
			// palToolBar
			// 
			this.palToolBar.BackColor = System.Drawing.Color.Transparent;
			this.palToolBar.Controls.Add(this.btn_Sendfile);
			this.palToolBar.Controls.Add(this.btn_Voice);
			this.palToolBar.Controls.Add(this.btn_Video);
			this.palToolBar.Controls.Add(this.btn_Remote);
			this.palToolBar.Controls.Add(this.btn_ShowMsgDetail);
			this.palToolBar.Controls.Add(this.btn_UserShareFolder);
			this.palToolBar.Controls.Add(this.btn_AddUser);
			this.palToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.palToolBar.Location = new System.Drawing.Point(0, 0);
			this.palToolBar.Name = "palToolBar";
			this.palToolBar.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.palToolBar.CysabexBackImage = null;
			this.palToolBar.Size = new System.Drawing.Size(550, 38);
			this.palToolBar.TabIndex = 123;
			// 
			// btn_Sendfile
			// 
			this.btn_Sendfile.BackColor = System.Drawing.Color.Transparent;
			this.btn_Sendfile.BackColor_MouseLever = System.Drawing.Color.Black;
			this.btn_Sendfile.BackColor_MouseMove = System.Drawing.Color.Black;
			this.btn_Sendfile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Sendfile.BackgroundImage")));
			this.btn_Sendfile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_Sendfile.Location = new System.Drawing.Point(8, 2);
			this.btn_Sendfile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
			this.btn_Sendfile.Name = "btn_Sendfile";
			this.btn_Sendfile.CysabexBackImage = null;
			this.btn_Sendfile.CysabexBorderColor = System.Drawing.Color.White;
			this.btn_Sendfile.Size = new System.Drawing.Size(40, 34);
			this.btn_Sendfile.TabIndex = 8;
			this.toolTip1.SetToolTip(this.btn_Sendfile, "发送文件");
			this.btn_Sendfile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Sendfile_MouseClick);
			// 
			// btn_Voice
			// 
			this.btn_Voice.BackColor = System.Drawing.Color.Transparent;
			this.btn_Voice.BackColor_MouseLever = System.Drawing.Color.Black;
			this.btn_Voice.BackColor_MouseMove = System.Drawing.Color.Black;
			this.btn_Voice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Voice.BackgroundImage")));
			this.btn_Voice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_Voice.Location = new System.Drawing.Point(54, 2);
			this.btn_Voice.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
			this.btn_Voice.Name = "btn_Voice";
			this.btn_Voice.CysabexBackImage = null;
			this.btn_Voice.CysabexBorderColor = System.Drawing.Color.White;
			this.btn_Voice.Size = new System.Drawing.Size(40, 34);
			this.btn_Voice.TabIndex = 11;
			this.toolTip1.SetToolTip(this.btn_Voice, "语音");
			this.btn_Voice.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Voice_MouseClick);
			// 
			// btn_Video
			// 
			this.btn_Video.BackColor = System.Drawing.Color.Transparent;
			this.btn_Video.BackColor_MouseLever = System.Drawing.Color.Black;
			this.btn_Video.BackColor_MouseMove = System.Drawing.Color.Black;
			this.btn_Video.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Video.BackgroundImage")));
			this.btn_Video.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_Video.Location = new System.Drawing.Point(100, 2);
			this.btn_Video.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
			this.btn_Video.Name = "btn_Video";
			this.btn_Video.CysabexBackImage = null;
			this.btn_Video.CysabexBorderColor = System.Drawing.Color.White;
			this.btn_Video.Size = new System.Drawing.Size(40, 34);
			this.btn_Video.TabIndex = 10;
			this.toolTip1.SetToolTip(this.btn_Video, "视频");
			this.btn_Video.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Video_MouseClick);
			// 
			// btn_Remote
			// 
			this.btn_Remote.BackColor = System.Drawing.Color.Transparent;
			this.btn_Remote.BackColor_MouseLever = System.Drawing.Color.Black;
			this.btn_Remote.BackColor_MouseMove = System.Drawing.Color.Black;
			this.btn_Remote.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Remote.BackgroundImage")));
			this.btn_Remote.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_Remote.Location = new System.Drawing.Point(146, 2);
			this.btn_Remote.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
			this.btn_Remote.Name = "btn_Remote";
			this.btn_Remote.CysabexBackImage = null;
			this.btn_Remote.CysabexBorderColor = System.Drawing.Color.White;
			this.btn_Remote.Size = new System.Drawing.Size(40, 34);
			this.btn_Remote.TabIndex = 7;
			this.toolTip1.SetToolTip(this.btn_Remote, "远程协助");
			this.btn_Remote.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Remote_MouseClick);
			// 
			// btn_ShowMsgDetail
			// 
			this.btn_ShowMsgDetail.BackColor = System.Drawing.Color.Transparent;
			this.btn_ShowMsgDetail.BackColor_MouseLever = System.Drawing.Color.Black;
			this.btn_ShowMsgDetail.BackColor_MouseMove = System.Drawing.Color.Black;
			this.btn_ShowMsgDetail.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_ShowMsgDetail.BackgroundImage")));
			this.btn_ShowMsgDetail.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_ShowMsgDetail.Location = new System.Drawing.Point(192, 2);
			this.btn_ShowMsgDetail.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
			this.btn_ShowMsgDetail.Name = "btn_ShowMsgDetail";
			this.btn_ShowMsgDetail.CysabexBackImage = null;
			this.btn_ShowMsgDetail.CysabexBorderColor = System.Drawing.Color.White;
			this.btn_ShowMsgDetail.Size = new System.Drawing.Size(40, 34);
			this.btn_ShowMsgDetail.TabIndex = 14;
			this.toolTip1.SetToolTip(this.btn_ShowMsgDetail, "查看通讯记录");
			this.btn_ShowMsgDetail.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_ShowMsgDetail_MouseClick);
			// 
			// btn_UserShareFolder
			// 
			this.btn_UserShareFolder.BackColor = System.Drawing.Color.Transparent;
			this.btn_UserShareFolder.BackColor_MouseLever = System.Drawing.Color.Black;
			this.btn_UserShareFolder.BackColor_MouseMove = System.Drawing.Color.Black;
			this.btn_UserShareFolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_UserShareFolder.BackgroundImage")));
			this.btn_UserShareFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_UserShareFolder.Location = new System.Drawing.Point(238, 2);
			this.btn_UserShareFolder.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
			this.btn_UserShareFolder.Name = "btn_UserShareFolder";
			this.btn_UserShareFolder.CysabexBackImage = null;
			this.btn_UserShareFolder.CysabexBorderColor = System.Drawing.Color.White;
			this.btn_UserShareFolder.Size = new System.Drawing.Size(40, 34);
			this.btn_UserShareFolder.TabIndex = 15;
			this.toolTip1.SetToolTip(this.btn_UserShareFolder, "共享目录");
			this.btn_UserShareFolder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_UserShareFolder_MouseClick);
			// 
			// btn_AddUser
			// 
			this.btn_AddUser.BackColor = System.Drawing.Color.Transparent;
			this.btn_AddUser.BackColor_MouseLever = System.Drawing.Color.Black;
			this.btn_AddUser.BackColor_MouseMove = System.Drawing.Color.Black;
			this.btn_AddUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_AddUser.BackgroundImage")));
			this.btn_AddUser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_AddUser.Location = new System.Drawing.Point(284, 2);
			this.btn_AddUser.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
			this.btn_AddUser.Name = "btn_AddUser";
			this.btn_AddUser.CysabexBackImage = null;
			this.btn_AddUser.CysabexBorderColor = System.Drawing.Color.White;
			this.btn_AddUser.Size = new System.Drawing.Size(40, 34);
			this.btn_AddUser.TabIndex = 9;
			this.toolTip1.SetToolTip(this.btn_AddUser, "多人通讯");
			this.btn_AddUser.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_AddUser_MouseClick);
			// 
			// panl_Main
			// 
			this.panl_Main.Controls.Add(this.cysabexImagePanels2);
			this.panl_Main.Controls.Add(this.cysabexImagePanels3);
			this.panl_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panl_Main.Location = new System.Drawing.Point(2, 86);
			this.panl_Main.Name = "panl_Main";
			this.panl_Main.Size = new System.Drawing.Size(438, 418);
			this.panl_Main.TabIndex = 125;
			// 
			// cysabexImagePanels2
			// 
			this.cysabexImagePanels2.Controls.Add(this.panel2);
			this.cysabexImagePanels2.Controls.Add(this.splitter1);
			this.cysabexImagePanels2.Controls.Add(this.btn_Close);
			this.cysabexImagePanels2.Controls.Add(this.btn_Send_Msg);
			this.cysabexImagePanels2.Controls.Add(this.panel14);
			this.cysabexImagePanels2.Controls.Add(this.chk_Sign_Msg);
			this.cysabexImagePanels2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cysabexImagePanels2.IsFull = false;
			this.cysabexImagePanels2.Location = new System.Drawing.Point(0, 0);
			this.cysabexImagePanels2.Name = "cysabexImagePanels2";
			this.cysabexImagePanels2.Padding = new System.Windows.Forms.Padding(4, 3, 1, 31);
			this.cysabexImagePanels2.CysabexAutoSize = false;
			this.cysabexImagePanels2.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("cysabexImagePanels2.CysabexBackImage")));
			this.cysabexImagePanels2.Size = new System.Drawing.Size(435, 418);
			this.cysabexImagePanels2.TabIndex = 124;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(171)))), ((int)(((byte)(211)))));
			this.panel2.Controls.Add(this.ShowBox);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(4, 3);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this.panel2.Size = new System.Drawing.Size(430, 263);
			this.panel2.TabIndex = 124;
			// 
			// ShowBox
			// 
			this.ShowBox.BodyColor = System.Drawing.Color.White;
			this.ShowBox.BodyFont = new System.Drawing.Font("宋体", 9F);
			this.ShowBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ShowBox.ImageAutoSize = true;
			this.ShowBox.IsWebBrowserContextMenuEnabled = false;
			this.ShowBox.Location = new System.Drawing.Point(1, 1);
			this.ShowBox.MinimumSize = new System.Drawing.Size(20, 20);
			this.ShowBox.Name = "ShowBox";
			this.ShowBox.ScriptErrorsSuppressed = true;
			this.ShowBox.CysabexImage = ((System.Drawing.Image)(resources.GetObject("ShowBox.CysabexImage")));
			this.ShowBox.CysabexImageCopy = ((System.Drawing.Image)(resources.GetObject("ShowBox.CysabexImageCopy")));
			this.ShowBox.CysabexImageCut = ((System.Drawing.Image)(resources.GetObject("ShowBox.CysabexImageCut")));
			this.ShowBox.CysabexImagePlaster = ((System.Drawing.Image)(resources.GetObject("ShowBox.CysabexImagePlaster")));
			this.ShowBox.CysabexIME = true;
			this.ShowBox.CysabexSN = "";
			this.ShowBox.Size = new System.Drawing.Size(428, 262);
			this.ShowBox.TabIndex = 119;
			this.ShowBox.TabStop = false;
			this.ShowBox.OnSelectImage += new BririTo.CysabexSuperBoxPro.OnSelectImageHandler(this.ShowBox_OnSelectImage);
			this.ShowBox.OnFileLoaded += new BririTo.CysabexSuperBoxPro.OnFileLoadedHandler(this.ShowBox_OnFileLoaded);
			this.ShowBox.OnSetFace += new BririTo.CysabexSuperBoxPro.OnSetFaceHandler(this.InputBox_OnSetFace);
			this.ShowBox.OnDrawingImage += new BririTo.CysabexSuperBoxPro.OnDrawingImageHandler(this.ShowBox_OnDrawingImage);
			this.ShowBox.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.ShowBox_DocumentCompleted);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(171)))), ((int)(((byte)(211)))));
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(4, 266);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(430, 1);
			this.splitter1.TabIndex = 122;
			this.splitter1.TabStop = false;
			// 
			// btn_Close
			// 
			this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btn_Close.BackColor = System.Drawing.Color.Transparent;
			this.btn_Close.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.btn_Close.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(69)))), ((int)(((byte)(108)))));
			this.btn_Close.Location = new System.Drawing.Point(271, 392);
			this.btn_Close.MouseLeaveImage = ((System.Drawing.Image)(resources.GetObject("btn_Close.MouseLeaveImage")));
			this.btn_Close.MouseMoveImage = ((System.Drawing.Image)(resources.GetObject("btn_Close.MouseMoveImage")));
			this.btn_Close.Name = "btn_Close";
			this.btn_Close.CysabexButtonWidth = 71;
			this.btn_Close.CysabexContextMenuStrip = null;
			this.btn_Close.CysabexText = "关闭(W)";
			this.btn_Close.CysabexTextOffset = 0;
			this.btn_Close.Size = new System.Drawing.Size(71, 22);
			this.btn_Close.TabIndex = 121;
			this.btn_Close.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Close_MouseClick);
			// 
			// btn_Send_Msg
			// 
			this.btn_Send_Msg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btn_Send_Msg.BackColor = System.Drawing.Color.Transparent;
			this.btn_Send_Msg.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.btn_Send_Msg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(69)))), ((int)(((byte)(108)))));
			this.btn_Send_Msg.Location = new System.Drawing.Point(351, 392);
			this.btn_Send_Msg.MouseLeaveImage = ((System.Drawing.Image)(resources.GetObject("btn_Send_Msg.MouseLeaveImage")));
			this.btn_Send_Msg.MouseMoveImage = ((System.Drawing.Image)(resources.GetObject("btn_Send_Msg.MouseMoveImage")));
			this.btn_Send_Msg.Name = "btn_Send_Msg";
			this.btn_Send_Msg.CysabexButtonWidth = 65;
			this.btn_Send_Msg.CysabexContextMenuStrip = this.menu_Send;
			this.btn_Send_Msg.CysabexText = "发送(S)";
			this.btn_Send_Msg.CysabexTextOffset = 0;
			this.btn_Send_Msg.Size = new System.Drawing.Size(83, 22);
			this.btn_Send_Msg.TabIndex = 120;
			this.btn_Send_Msg.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Send_Msg_MouseClick);
			// 
			// menu_Send
			// 
			this.menu_Send.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enter键发送ToolStripMenuItem2,
            this.ctrlEnter键发送ToolStripMenuItem2,
            this.toolStripSeparator13,
            this.自定义回复ToolStripMenuItem});
			this.menu_Send.Name = "menu_Send";
			this.menu_Send.Size = new System.Drawing.Size(199, 82);
			this.menu_Send.Opened += new System.EventHandler(this.menu_Send_Opened);
			// 
			// enter键发送ToolStripMenuItem2
			// 
			this.enter键发送ToolStripMenuItem2.Name = "enter键发送ToolStripMenuItem2";
			this.enter键发送ToolStripMenuItem2.Size = new System.Drawing.Size(198, 24);
			this.enter键发送ToolStripMenuItem2.Text = "Enter键发送";
			this.enter键发送ToolStripMenuItem2.Click += new System.EventHandler(this.enter键发送ToolStripMenuItem2_Click);
			// 
			// ctrlEnter键发送ToolStripMenuItem2
			// 
			this.ctrlEnter键发送ToolStripMenuItem2.Checked = true;
			this.ctrlEnter键发送ToolStripMenuItem2.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ctrlEnter键发送ToolStripMenuItem2.Name = "ctrlEnter键发送ToolStripMenuItem2";
			this.ctrlEnter键发送ToolStripMenuItem2.Size = new System.Drawing.Size(198, 24);
			this.ctrlEnter键发送ToolStripMenuItem2.Text = "Ctrl+Enter键发送";
			this.ctrlEnter键发送ToolStripMenuItem2.Click += new System.EventHandler(this.ctrlEnter键发送ToolStripMenuItem2_Click);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(195, 6);
			// 
			// 自定义回复ToolStripMenuItem
			// 
			this.自定义回复ToolStripMenuItem.Name = "自定义回复ToolStripMenuItem";
			this.自定义回复ToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
			this.自定义回复ToolStripMenuItem.Text = "自定义回复";
			this.自定义回复ToolStripMenuItem.Click += new System.EventHandler(this.自定义回复ToolStripMenuItem_Click);
			// 
			// panel14
			// 
			this.panel14.Controls.Add(this.panel3);
			this.panel14.Controls.Add(this.panel1);
			this.panel14.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel14.Location = new System.Drawing.Point(4, 267);
			this.panel14.Name = "panel14";
			this.panel14.Size = new System.Drawing.Size(430, 120);
			this.panel14.TabIndex = 107;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(171)))), ((int)(((byte)(211)))));
			this.panel3.Controls.Add(this.InputBox);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 24);
			this.panel3.Name = "panel3";
			this.panel3.Padding = new System.Windows.Forms.Padding(1);
			this.panel3.Size = new System.Drawing.Size(430, 96);
			this.panel3.TabIndex = 111;
			// 
			// InputBox
			// 
			this.InputBox.BodyColor = System.Drawing.Color.Black;
			this.InputBox.BodyFont = new System.Drawing.Font("宋体", 9F);
			this.InputBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.InputBox.ImageAutoSize = true;
			this.InputBox.IsWebBrowserContextMenuEnabled = false;
			this.InputBox.Location = new System.Drawing.Point(1, 1);
			this.InputBox.MinimumSize = new System.Drawing.Size(20, 20);
			this.InputBox.Name = "InputBox";
			this.InputBox.ReadOnly = false;
			this.InputBox.ScriptErrorsSuppressed = true;
			this.InputBox.CysabexImage = ((System.Drawing.Image)(resources.GetObject("InputBox.CysabexImage")));
			this.InputBox.CysabexImageCopy = ((System.Drawing.Image)(resources.GetObject("InputBox.CysabexImageCopy")));
			this.InputBox.CysabexImageCut = ((System.Drawing.Image)(resources.GetObject("InputBox.CysabexImageCut")));
			this.InputBox.CysabexImagePlaster = ((System.Drawing.Image)(resources.GetObject("InputBox.CysabexImagePlaster")));
			this.InputBox.CysabexIME = false;
			this.InputBox.CysabexSN = "";
			this.InputBox.Size = new System.Drawing.Size(428, 94);
			this.InputBox.TabIndex = 107;
			this.InputBox.TabStop = false;
			this.InputBox.OnFileLoaded += new BririTo.CysabexSuperBoxPro.OnFileLoadedHandler(this.ShowBox_OnFileLoaded);
			this.InputBox.OnSetFace += new BririTo.CysabexSuperBoxPro.OnSetFaceHandler(this.InputBox_OnSetFace);
			this.InputBox.OnDrawingImage += new BririTo.CysabexSuperBoxPro.OnDrawingImageHandler(this.InputBox_OnDrawingImage);
			this.InputBox.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.InputBox_DocumentCompleted);
			this.InputBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.InputBox_PreviewKeyDown);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.MsgToolBar);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(430, 24);
			this.panel1.TabIndex = 108;
			// 
			// MsgToolBar
			// 
			this.MsgToolBar.BackColor = System.Drawing.Color.Transparent;
			this.MsgToolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MsgToolBar.BackgroundImage")));
			this.MsgToolBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.MsgToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton5,
            this.toolStripButton7,
            this.tool_FaceButton,
            this.toolStripSeparator6,
            this.toolStripDropDownButton2,
            this.toolStripDropDownButton1,
            this.btn_SendFlashScreen,
            this.toolStripSeparator5,
            this.toolStripButton3,
            this.toolStripButton6,
            this.toolStripSeparator15,
            this.toolStripDropDownButton3,
            this.toolStripSeparator4,
            this.toolStripButton4});
			this.MsgToolBar.Location = new System.Drawing.Point(0, 0);
			this.MsgToolBar.Name = "MsgToolBar";
			this.MsgToolBar.Size = new System.Drawing.Size(430, 27);
			this.MsgToolBar.TabIndex = 103;
			this.MsgToolBar.Text = "toolStrip1";
			this.MsgToolBar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MsgToolBar_ItemClicked);
			// 
			// toolStripButton5
			// 
			this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
			this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton5.Name = "toolStripButton5";
			this.toolStripButton5.Size = new System.Drawing.Size(23, 24);
			this.toolStripButton5.Tag = "Font";
			this.toolStripButton5.Text = "字体";
			// 
			// toolStripButton7
			// 
			this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton7.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton7.Image")));
			this.toolStripButton7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton7.Name = "toolStripButton7";
			this.toolStripButton7.Size = new System.Drawing.Size(23, 24);
			this.toolStripButton7.Tag = "Color";
			this.toolStripButton7.Text = "颜色";
			// 
			// tool_FaceButton
			// 
			this.tool_FaceButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tool_FaceButton.Image = ((System.Drawing.Image)(resources.GetObject("tool_FaceButton.Image")));
			this.tool_FaceButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tool_FaceButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tool_FaceButton.Name = "tool_FaceButton";
			this.tool_FaceButton.Size = new System.Drawing.Size(23, 24);
			this.tool_FaceButton.Tag = "Face";
			this.tool_FaceButton.Text = "表情";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 27);
			this.toolStripSeparator6.Tag = "0";
			// 
			// toolStripDropDownButton2
			// 
			this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.图片ToolStripMenuItem1,
            this.绘图板ToolStripMenuItem});
			this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
			this.toolStripDropDownButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
			this.toolStripDropDownButton2.Size = new System.Drawing.Size(31, 24);
			this.toolStripDropDownButton2.Tag = "Image";
			this.toolStripDropDownButton2.Text = "图片";
			// 
			// 图片ToolStripMenuItem1
			// 
			this.图片ToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("图片ToolStripMenuItem1.Image")));
			this.图片ToolStripMenuItem1.Name = "图片ToolStripMenuItem1";
			this.图片ToolStripMenuItem1.Size = new System.Drawing.Size(123, 24);
			this.图片ToolStripMenuItem1.Text = "图片";
			this.图片ToolStripMenuItem1.Click += new System.EventHandler(this.图片ToolStripMenuItem1_Click);
			// 
			// 绘图板ToolStripMenuItem
			// 
			this.绘图板ToolStripMenuItem.Name = "绘图板ToolStripMenuItem";
			this.绘图板ToolStripMenuItem.Size = new System.Drawing.Size(123, 24);
			this.绘图板ToolStripMenuItem.Text = "绘图板";
			this.绘图板ToolStripMenuItem.Click += new System.EventHandler(this.绘图板ToolStripMenuItem_Click);
			// 
			// toolStripDropDownButton1
			// 
			this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.屏幕截图ToolStripMenuItem,
            this.隐藏当前窗口截图ToolStripMenuItem1});
			this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
			this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Size = new System.Drawing.Size(31, 24);
			this.toolStripDropDownButton1.Tag = "屏幕截图";
			this.toolStripDropDownButton1.Text = "屏幕截图";
			// 
			// 屏幕截图ToolStripMenuItem
			// 
			this.屏幕截图ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("屏幕截图ToolStripMenuItem.Image")));
			this.屏幕截图ToolStripMenuItem.Name = "屏幕截图ToolStripMenuItem";
			this.屏幕截图ToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
			this.屏幕截图ToolStripMenuItem.Text = "屏幕截图";
			this.屏幕截图ToolStripMenuItem.Click += new System.EventHandler(this.屏幕截图ToolStripMenuItem_Click);
			// 
			// 隐藏当前窗口截图ToolStripMenuItem1
			// 
			this.隐藏当前窗口截图ToolStripMenuItem1.Name = "隐藏当前窗口截图ToolStripMenuItem1";
			this.隐藏当前窗口截图ToolStripMenuItem1.Size = new System.Drawing.Size(198, 24);
			this.隐藏当前窗口截图ToolStripMenuItem1.Text = "隐藏当前窗口截图";
			this.隐藏当前窗口截图ToolStripMenuItem1.Click += new System.EventHandler(this.隐藏当前窗口截图ToolStripMenuItem1_Click);
			// 
			// btn_SendFlashScreen
			// 
			this.btn_SendFlashScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btn_SendFlashScreen.Image = ((System.Drawing.Image)(resources.GetObject("btn_SendFlashScreen.Image")));
			this.btn_SendFlashScreen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btn_SendFlashScreen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btn_SendFlashScreen.Name = "btn_SendFlashScreen";
			this.btn_SendFlashScreen.Size = new System.Drawing.Size(23, 24);
			this.btn_SendFlashScreen.Tag = "FlashScreen";
			this.btn_SendFlashScreen.Text = "闪屏";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 27);
			this.toolStripSeparator5.Tag = "0";
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
			this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(23, 24);
			this.toolStripButton3.Tag = "Leave Word";
			this.toolStripButton3.Text = "发送留言";
			this.toolStripButton3.Visible = false;
			// 
			// toolStripButton6
			// 
			this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
			this.toolStripButton6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton6.Name = "toolStripButton6";
			this.toolStripButton6.Size = new System.Drawing.Size(23, 24);
			this.toolStripButton6.Tag = "Show Leave Word";
			this.toolStripButton6.Text = "查看留言";
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(6, 27);
			this.toolStripSeparator15.Tag = "0";
			// 
			// toolStripDropDownButton3
			// 
			this.toolStripDropDownButton3.BackColor = System.Drawing.Color.Transparent;
			this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.清屏ToolStripMenuItem,
            this.toolStripSeparator9,
            this.查看聊天记录ToolStripMenuItem1});
			this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
			this.toolStripDropDownButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
			this.toolStripDropDownButton3.Size = new System.Drawing.Size(100, 24);
			this.toolStripDropDownButton3.Text = "通讯记录";
			this.toolStripDropDownButton3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripDropDownButton3_MouseDown);
			// 
			// 清屏ToolStripMenuItem
			// 
			this.清屏ToolStripMenuItem.Name = "清屏ToolStripMenuItem";
			this.清屏ToolStripMenuItem.Size = new System.Drawing.Size(168, 24);
			this.清屏ToolStripMenuItem.Text = "清屏";
			this.清屏ToolStripMenuItem.Click += new System.EventHandler(this.清屏ToolStripMenuItem_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(165, 6);
			// 
			// 查看聊天记录ToolStripMenuItem1
			// 
			this.查看聊天记录ToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("查看聊天记录ToolStripMenuItem1.Image")));
			this.查看聊天记录ToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.查看聊天记录ToolStripMenuItem1.Name = "查看聊天记录ToolStripMenuItem1";
			this.查看聊天记录ToolStripMenuItem1.Size = new System.Drawing.Size(168, 24);
			this.查看聊天记录ToolStripMenuItem1.Text = "查看通讯记录";
			this.查看聊天记录ToolStripMenuItem1.Click += new System.EventHandler(this.查看聊天记录ToolStripMenuItem1_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
			// 
			// toolStripButton4
			// 
			this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
			this.toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Size = new System.Drawing.Size(23, 24);
			this.toolStripButton4.Tag = "Close";
			this.toolStripButton4.Text = "关闭";
			// 
			// chk_Sign_Msg
			// 
			this.chk_Sign_Msg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.chk_Sign_Msg.AutoSize = true;
			this.chk_Sign_Msg.BackColor = System.Drawing.Color.Transparent;
			this.chk_Sign_Msg.Location = new System.Drawing.Point(11, 391);
			this.chk_Sign_Msg.Name = "chk_Sign_Msg";
			this.chk_Sign_Msg.Size = new System.Drawing.Size(128, 21);
			this.chk_Sign_Msg.TabIndex = 123;
			this.chk_Sign_Msg.Text = "以签收模式发送";
			this.chk_Sign_Msg.UseVisualStyleBackColor = false;
			// 
			// cysabexImagePanels3
			// 
			this.cysabexImagePanels3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.cysabexImagePanels3.Dock = System.Windows.Forms.DockStyle.Right;
			this.cysabexImagePanels3.IsFull = false;
			this.cysabexImagePanels3.Location = new System.Drawing.Point(435, 0);
			this.cysabexImagePanels3.Name = "cysabexImagePanels3";
			this.cysabexImagePanels3.CysabexAutoSize = false;
			this.cysabexImagePanels3.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("cysabexImagePanels3.CysabexBackImage")));
			this.cysabexImagePanels3.Size = new System.Drawing.Size(3, 418);
			this.cysabexImagePanels3.TabIndex = 125;
			// 
			// panl_Right
			// 
			this.panl_Right.AutoScroll = true;
			this.panl_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(171)))), ((int)(((byte)(211)))));
			this.panl_Right.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.panl_Right.Controls.Add(this.panl_UserInfo);
			this.panl_Right.Controls.Add(this.PanelSendfile_Space);
			this.panl_Right.Controls.Add(this.panl_usermsg);
			this.panl_Right.Controls.Add(this.panl_remote);
			this.panl_Right.Controls.Add(this.remoteDesktop);
			this.panl_Right.Controls.Add(this.panl_CheckMsg);
			this.panl_Right.Controls.Add(this.userShareShowControls);
			this.panl_Right.Controls.Add(this.panl_voice);
			this.panl_Right.Controls.Add(this.panl_vedio);
			this.panl_Right.Dock = System.Windows.Forms.DockStyle.Right;
			this.panl_Right.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.panl_Right.Location = new System.Drawing.Point(440, 86);
			this.panl_Right.Margin = new System.Windows.Forms.Padding(0);
			this.panl_Right.Name = "panl_Right";
			this.panl_Right.Padding = new System.Windows.Forms.Padding(1, 0, 0, 1);
			this.panl_Right.Size = new System.Drawing.Size(156, 418);
			this.panl_Right.TabIndex = 124;
			this.panl_Right.SizeChanged += new System.EventHandler(this.panl_Right_SizeChanged);
			// 
			// panl_UserInfo
			// 
			this.panl_UserInfo.AccessibleName = "Show";
			this.panl_UserInfo.AllowDrop = true;
			this.panl_UserInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(242)))), ((int)(((byte)(249)))));
			this.panl_UserInfo.Controls.Add(this.txt_WorkGroup);
			this.panl_UserInfo.Controls.Add(this.picUserPhoto);
			this.panl_UserInfo.Controls.Add(this.label4);
			this.panl_UserInfo.Controls.Add(this.UsZWTxt);
			this.panl_UserInfo.Controls.Add(this.txtUserName);
			this.panl_UserInfo.Controls.Add(this.label2);
			this.panl_UserInfo.Controls.Add(this.txt_Email);
			this.panl_UserInfo.Controls.Add(this.txtMobile);
			this.panl_UserInfo.Controls.Add(this.label5);
			this.panl_UserInfo.Controls.Add(this.label1);
			this.panl_UserInfo.Controls.Add(this.txt_Sex);
			this.panl_UserInfo.Controls.Add(this.UsTelTxt);
			this.panl_UserInfo.Controls.Add(this.label3);
			this.panl_UserInfo.Location = new System.Drawing.Point(1, 0);
			this.panl_UserInfo.Margin = new System.Windows.Forms.Padding(0);
			this.panl_UserInfo.Name = "panl_UserInfo";
			this.panl_UserInfo.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
			this.panl_UserInfo.Size = new System.Drawing.Size(156, 356);
			this.panl_UserInfo.TabIndex = 0;
			this.panl_UserInfo.Tag = "0";
			this.panl_UserInfo.DragDrop += new System.Windows.Forms.DragEventHandler(this.PanelSendfile_Space_DragDrop);
			this.panl_UserInfo.DragEnter += new System.Windows.Forms.DragEventHandler(this.PanelSendfile_Space_DragEnter);
			// 
			// txt_WorkGroup
			// 
			this.txt_WorkGroup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(242)))), ((int)(((byte)(249)))));
			this.txt_WorkGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txt_WorkGroup.ForeColor = System.Drawing.Color.Black;
			this.txt_WorkGroup.Location = new System.Drawing.Point(7, 308);
			this.txt_WorkGroup.Multiline = true;
			this.txt_WorkGroup.Name = "txt_WorkGroup";
			this.txt_WorkGroup.ReadOnly = true;
			this.txt_WorkGroup.Size = new System.Drawing.Size(144, 76);
			this.txt_WorkGroup.TabIndex = 135;
			// 
			// picUserPhoto
			// 
			this.picUserPhoto.BackColor = System.Drawing.Color.White;
			this.picUserPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picUserPhoto.Location = new System.Drawing.Point(11, 13);
			this.picUserPhoto.Name = "picUserPhoto";
			this.picUserPhoto.Size = new System.Drawing.Size(132, 163);
			this.picUserPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picUserPhoto.TabIndex = 123;
			this.picUserPhoto.TabStop = false;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 204);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 17);
			this.label4.TabIndex = 124;
			this.label4.Text = "性别:";
			// 
			// UsZWTxt
			// 
			this.UsZWTxt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(242)))), ((int)(((byte)(249)))));
			this.UsZWTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.UsZWTxt.Location = new System.Drawing.Point(47, 269);
			this.UsZWTxt.Name = "UsZWTxt";
			this.UsZWTxt.ReadOnly = true;
			this.UsZWTxt.Size = new System.Drawing.Size(100, 17);
			this.UsZWTxt.TabIndex = 130;
			// 
			// txtUserName
			// 
			this.txtUserName.AutoSize = true;
			this.txtUserName.Location = new System.Drawing.Point(8, 182);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(0, 17);
			this.txtUserName.TabIndex = 134;
			this.txtUserName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtUserName_MouseClick);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 248);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 17);
			this.label2.TabIndex = 127;
			this.label2.Text = "手机:";
			// 
			// txt_Email
			// 
			this.txt_Email.AutoSize = true;
			this.txt_Email.Location = new System.Drawing.Point(44, 289);
			this.txt_Email.Name = "txt_Email";
			this.txt_Email.Size = new System.Drawing.Size(0, 17);
			this.txt_Email.TabIndex = 133;
			this.txt_Email.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.txt_Email_LinkClicked);
			// 
			// txtMobile
			// 
			this.txtMobile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(242)))), ((int)(((byte)(249)))));
			this.txtMobile.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMobile.Location = new System.Drawing.Point(47, 248);
			this.txtMobile.Name = "txtMobile";
			this.txtMobile.ReadOnly = true;
			this.txtMobile.Size = new System.Drawing.Size(100, 17);
			this.txtMobile.TabIndex = 128;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 290);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(44, 17);
			this.label5.TabIndex = 132;
			this.label5.Text = "Email:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 226);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(41, 17);
			this.label1.TabIndex = 125;
			this.label1.Text = "电话:";
			// 
			// txt_Sex
			// 
			this.txt_Sex.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(242)))), ((int)(((byte)(249)))));
			this.txt_Sex.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txt_Sex.Location = new System.Drawing.Point(46, 204);
			this.txt_Sex.Name = "txt_Sex";
			this.txt_Sex.ReadOnly = true;
			this.txt_Sex.Size = new System.Drawing.Size(100, 17);
			this.txt_Sex.TabIndex = 126;
			// 
			// UsTelTxt
			// 
			this.UsTelTxt.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(242)))), ((int)(((byte)(249)))));
			this.UsTelTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.UsTelTxt.Location = new System.Drawing.Point(47, 226);
			this.UsTelTxt.Name = "UsTelTxt";
			this.UsTelTxt.ReadOnly = true;
			this.UsTelTxt.Size = new System.Drawing.Size(100, 17);
			this.UsTelTxt.TabIndex = 126;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 269);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(41, 17);
			this.label3.TabIndex = 129;
			this.label3.Text = "职位:";
			// 
			// PanelSendfile_Space
			// 
			this.PanelSendfile_Space.AllowDrop = true;
			this.PanelSendfile_Space.BackColor = System.Drawing.Color.White;
			this.PanelSendfile_Space.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.PanelSendfile_Space.Location = new System.Drawing.Point(157, 0);
			this.PanelSendfile_Space.Margin = new System.Windows.Forms.Padding(0);
			this.PanelSendfile_Space.Name = "PanelSendfile_Space";
			this.PanelSendfile_Space.Size = new System.Drawing.Size(152, 316);
			this.PanelSendfile_Space.TabIndex = 138;
			this.PanelSendfile_Space.Tag = "0";
			this.PanelSendfile_Space.DragDrop += new System.Windows.Forms.DragEventHandler(this.PanelSendfile_Space_DragDrop);
			this.PanelSendfile_Space.DragEnter += new System.Windows.Forms.DragEventHandler(this.PanelSendfile_Space_DragEnter);
			this.PanelSendfile_Space.SizeChanged += new System.EventHandler(this.PanelSendfile_Space_SizeChanged);
			// 
			// panl_usermsg
			// 
			this.panl_usermsg.BackColor = System.Drawing.Color.White;
			this.panl_usermsg.Location = new System.Drawing.Point(309, 0);
			this.panl_usermsg.Margin = new System.Windows.Forms.Padding(0);
			this.panl_usermsg.Name = "panl_usermsg";
			this.panl_usermsg.ShowAllMsbButton = true;
			this.panl_usermsg.Size = new System.Drawing.Size(211, 316);
			this.panl_usermsg.TabIndex = 139;
			this.panl_usermsg.Tag = "200";
			// 
			// panl_remote
			// 
			this.panl_remote.BackColor = System.Drawing.Color.White;
			this.panl_remote.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.panl_remote.Location = new System.Drawing.Point(520, 0);
			this.panl_remote.Margin = new System.Windows.Forms.Padding(0);
			this.panl_remote.Name = "panl_remote";
			this.panl_remote.Size = new System.Drawing.Size(152, 316);
			this.panl_remote.TabIndex = 141;
			this.panl_remote.Tag = "0";
			// 
			// remoteDesktop
			// 
			this.remoteDesktop.BackColor = System.Drawing.Color.White;
			this.remoteDesktop.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.remoteDesktop.Location = new System.Drawing.Point(672, 0);
			this.remoteDesktop.Margin = new System.Windows.Forms.Padding(0);
			this.remoteDesktop.Name = "remoteDesktop";
			this.remoteDesktop.Size = new System.Drawing.Size(152, 316);
			this.remoteDesktop.TabIndex = 142;
			this.remoteDesktop.Tag = "0";
			// 
			// panl_CheckMsg
			// 
			this.panl_CheckMsg.AllowDrop = true;
			this.panl_CheckMsg.BackColor = System.Drawing.Color.White;
			this.panl_CheckMsg.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.panl_CheckMsg.Location = new System.Drawing.Point(824, 0);
			this.panl_CheckMsg.Margin = new System.Windows.Forms.Padding(0);
			this.panl_CheckMsg.Name = "panl_CheckMsg";
			this.panl_CheckMsg.Size = new System.Drawing.Size(152, 316);
			this.panl_CheckMsg.TabIndex = 143;
			this.panl_CheckMsg.Tag = "0";
			// 
			// userShareShowControls
			// 
			this.userShareShowControls.BackColor = System.Drawing.Color.White;
			this.userShareShowControls.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.userShareShowControls.Location = new System.Drawing.Point(976, 0);
			this.userShareShowControls.Margin = new System.Windows.Forms.Padding(0);
			this.userShareShowControls.Name = "userShareShowControls";
			this.userShareShowControls.Size = new System.Drawing.Size(441, 353);
			this.userShareShowControls.TabIndex = 144;
			this.userShareShowControls.Tag = "284";
			// 
			// panl_voice
			// 
			this.panl_voice.BackColor = System.Drawing.Color.White;
			this.panl_voice.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.panl_voice.Location = new System.Drawing.Point(1417, 0);
			this.panl_voice.Margin = new System.Windows.Forms.Padding(0);
			this.panl_voice.Name = "panl_voice";
			this.panl_voice.Size = new System.Drawing.Size(152, 353);
			this.panl_voice.TabIndex = 145;
			this.panl_voice.Tag = "0";
			// 
			// panl_vedio
			// 
			this.panl_vedio.BackColor = System.Drawing.Color.White;
			this.panl_vedio.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.panl_vedio.Location = new System.Drawing.Point(1569, 0);
			this.panl_vedio.Margin = new System.Windows.Forms.Padding(0);
			this.panl_vedio.Name = "panl_vedio";
			this.panl_vedio.Size = new System.Drawing.Size(256, 353);
			this.panl_vedio.TabIndex = 147;
			this.panl_vedio.Tag = "152";
			// 
			// menu_sendFile
			// 
			this.menu_sendFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.传文件ToolStripMenuItem,
            this.传送文件夹ToolStripMenuItem1});
			this.menu_sendFile.Name = "contextMenuStrip1";
			this.menu_sendFile.Size = new System.Drawing.Size(154, 52);
			// 
			// 传文件ToolStripMenuItem
			// 
			this.传文件ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("传文件ToolStripMenuItem.Image")));
			this.传文件ToolStripMenuItem.Name = "传文件ToolStripMenuItem";
			this.传文件ToolStripMenuItem.Size = new System.Drawing.Size(153, 24);
			this.传文件ToolStripMenuItem.Text = "传送文件";
			this.传文件ToolStripMenuItem.Click += new System.EventHandler(this.传送文件ToolStripMenuItem1_Click);
			// 
			// 传送文件夹ToolStripMenuItem1
			// 
			this.传送文件夹ToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("传送文件夹ToolStripMenuItem1.Image")));
			this.传送文件夹ToolStripMenuItem1.Name = "传送文件夹ToolStripMenuItem1";
			this.传送文件夹ToolStripMenuItem1.Size = new System.Drawing.Size(153, 24);
			this.传送文件夹ToolStripMenuItem1.Text = "传送文件夹";
			this.传送文件夹ToolStripMenuItem1.Click += new System.EventHandler(this.传送文件夹ToolStripMenuItem_Click);
			// 
			// toolTip1
			// 
			this.toolTip1.AutomaticDelay = 1;
			this.toolTip1.AutoPopDelay = 50000;
			this.toolTip1.InitialDelay = 1;
			this.toolTip1.ReshowDelay = 1;
			this.toolTip1.ShowAlways = true;
			// 
			// showRigthPanl_NextButton
			// 
			this.showRigthPanl_NextButton.BackColor = System.Drawing.Color.Transparent;
			this.showRigthPanl_NextButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.showRigthPanl_NextButton.Controls.Add(this.btn_MySelectPanl_Up);
			this.showRigthPanl_NextButton.Controls.Add(this.btn_MySelectPanl_Down);
			this.showRigthPanl_NextButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.showRigthPanl_NextButton.Location = new System.Drawing.Point(550, 0);
			this.showRigthPanl_NextButton.Name = "showRigthPanl_NextButton";
			this.showRigthPanl_NextButton.Size = new System.Drawing.Size(44, 38);
			this.showRigthPanl_NextButton.TabIndex = 126;
			this.showRigthPanl_NextButton.Visible = false;
			// 
			// btn_MySelectPanl_Up
			// 
			this.btn_MySelectPanl_Up.BackColor = System.Drawing.Color.Transparent;
			this.btn_MySelectPanl_Up.BackColor_MouseLever = System.Drawing.Color.Black;
			this.btn_MySelectPanl_Up.BackColor_MouseMove = System.Drawing.Color.Black;
			this.btn_MySelectPanl_Up.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_MySelectPanl_Up.BackgroundImage")));
			this.btn_MySelectPanl_Up.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_MySelectPanl_Up.Location = new System.Drawing.Point(15, 22);
			this.btn_MySelectPanl_Up.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.btn_MySelectPanl_Up.Name = "btn_MySelectPanl_Up";
			this.btn_MySelectPanl_Up.CysabexBackImage = null;
			this.btn_MySelectPanl_Up.CysabexBorderColor = System.Drawing.Color.White;
			this.btn_MySelectPanl_Up.Size = new System.Drawing.Size(13, 13);
			this.btn_MySelectPanl_Up.TabIndex = 14;
			this.btn_MySelectPanl_Up.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_MySelectPanl_Up_MouseClick);
			// 
			// btn_MySelectPanl_Down
			// 
			this.btn_MySelectPanl_Down.BackColor = System.Drawing.Color.Transparent;
			this.btn_MySelectPanl_Down.BackColor_MouseLever = System.Drawing.Color.Black;
			this.btn_MySelectPanl_Down.BackColor_MouseMove = System.Drawing.Color.Black;
			this.btn_MySelectPanl_Down.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_MySelectPanl_Down.BackgroundImage")));
			this.btn_MySelectPanl_Down.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btn_MySelectPanl_Down.Location = new System.Drawing.Point(29, 22);
			this.btn_MySelectPanl_Down.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.btn_MySelectPanl_Down.Name = "btn_MySelectPanl_Down";
			this.btn_MySelectPanl_Down.CysabexBackImage = null;
			this.btn_MySelectPanl_Down.CysabexBorderColor = System.Drawing.Color.White;
			this.btn_MySelectPanl_Down.Size = new System.Drawing.Size(13, 13);
			this.btn_MySelectPanl_Down.TabIndex = 13;
			this.btn_MySelectPanl_Down.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_MySelectPanl_Down_MouseClick);
			// 
			// pan_Top_ToolBar
			// 
			this.pan_Top_ToolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pan_Top_ToolBar.BackgroundImage")));
			this.pan_Top_ToolBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pan_Top_ToolBar.Controls.Add(this.palToolBar);
			this.pan_Top_ToolBar.Controls.Add(this.showRigthPanl_NextButton);
			this.pan_Top_ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.pan_Top_ToolBar.Location = new System.Drawing.Point(2, 48);
			this.pan_Top_ToolBar.Name = "pan_Top_ToolBar";
			this.pan_Top_ToolBar.Size = new System.Drawing.Size(594, 38);
			this.pan_Top_ToolBar.TabIndex = 127;
			// 
			// menu_Msg
			// 
			this.menu_Msg.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除消息ToolStripMenuItem,
            this.撤回消息ToolStripMenuItem,
            this.toolStripSeparator16,
            this.取消ToolStripMenuItem});
			this.menu_Msg.Name = "menu_Msg";
			this.menu_Msg.Size = new System.Drawing.Size(139, 82);
			// 
			// 删除消息ToolStripMenuItem
			// 
			this.删除消息ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("删除消息ToolStripMenuItem.Image")));
			this.删除消息ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.删除消息ToolStripMenuItem.Name = "删除消息ToolStripMenuItem";
			this.删除消息ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
			this.删除消息ToolStripMenuItem.Text = "消息删除";
			this.删除消息ToolStripMenuItem.Click += new System.EventHandler(this.删除消息ToolStripMenuItem_Click);
			// 
			// 撤回消息ToolStripMenuItem
			// 
			this.撤回消息ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("撤回消息ToolStripMenuItem.Image")));
			this.撤回消息ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.撤回消息ToolStripMenuItem.Name = "撤回消息ToolStripMenuItem";
			this.撤回消息ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
			this.撤回消息ToolStripMenuItem.Text = "撤回";
			this.撤回消息ToolStripMenuItem.Click += new System.EventHandler(this.撤回消息ToolStripMenuItem_Click);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(135, 6);
			// 
			// 取消ToolStripMenuItem
			// 
			this.取消ToolStripMenuItem.Name = "取消ToolStripMenuItem";
			this.取消ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
			this.取消ToolStripMenuItem.Text = "取消";
			// 
			// MsgForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(598, 508);
			this.Controls.Add(this.panl_Main);
			this.Controls.Add(this.panl_Right);
			this.Controls.Add(this.pan_Top_ToolBar);
			this.Controls.Add(this.panlLine);
			this.Controls.Add(this.cysabexImagePanels1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximumSize = new System.Drawing.Size(1280, 834);
			this.MinimumSize = new System.Drawing.Size(168, 182);
			this.Name = "MsgForm";
			this.Padding = new System.Windows.Forms.Padding(2, 21, 2, 4);
			this.CysabexAngleBottomLeftImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexAngleBottomLeftImage")));
			this.CysabexAngleBottomRightImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexAngleBottomRightImage")));
			this.CysabexAngleTopLeftImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexAngleTopLeftImage")));
			this.CysabexAngleTopRightImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexAngleTopRightImage")));
			this.CysabexBorderBottomImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexBorderBottomImage")));
			this.CysabexBorderBottomWidth = 4;
			this.CysabexBorderLeftImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexBorderLeftImage")));
			this.CysabexBorderRightImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexBorderRightImage")));
			this.CysabexBorderTopImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexBorderTopImage")));
			this.CysabexBorderWidth = 2;
			this.CysabexCaptionHeight = 21;
			this.CysabexCaptionTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(7)))), ((int)(((byte)(107)))));
			this.CysabexCaptionTextDeactivateColor = System.Drawing.Color.DimGray;
			this.CysabexCaptionTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CysabexCaptionTextOffset = 24;
			this.CysabexCaptionTop = 1;
			this.CysabexControlBoxRight = 4;
			this.CysabexIconTopOffset = 1;
			this.CysabexIsActiveFormResetColor = false;
			this.CysabexReSizeImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexReSizeImage")));
			this.CysabexWindowsCloseMouseLeaveImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexWindowsCloseMouseLeaveImage")));
			this.CysabexWindowsCloseMouseMoveImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexWindowsCloseMouseMoveImage")));
			this.CysabexWindowsMaxMouseLeaveImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexWindowsMaxMouseLeaveImage")));
			this.CysabexWindowsMaxMouseMoveImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexWindowsMaxMouseMoveImage")));
			this.CysabexWindowsMinMouseLeaveImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexWindowsMinMouseLeaveImage")));
			this.CysabexWindowsMinMouseMoveImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexWindowsMinMouseMoveImage")));
			this.CysabexWindowsNormalMouseLeaveImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexWindowsNormalMouseLeaveImage")));
			this.CysabexWindowsNormalMouseMoveImage = ((System.Drawing.Image)(resources.GetObject("$this.CysabexWindowsNormalMouseMoveImage")));
			this.CysabexWindowsSmooth = ((uint)(10u));
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "私聊窗口";
			this.Deactivate += new System.EventHandler(this.MsgForm_Deactivate);
			this.Load += new System.EventHandler(this.MsgForm_Load);
			this.SizeChanged += new System.EventHandler(this.MsgForm_SizeChanged);
			this.Activated += new System.EventHandler(this.MsgForm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MsgForm_FormClosing);
			this.LocationChanged += new System.EventHandler(this.MsgForm_LocationChanged);
			this.Controls.SetChildIndex(this.cysabexImagePanels1, 0);
			this.Controls.SetChildIndex(this.panlLine, 0);
			this.Controls.SetChildIndex(this.pan_Top_ToolBar, 0);
			this.Controls.SetChildIndex(this.panl_Right, 0);
			this.Controls.SetChildIndex(this.panl_Main, 0);
			this.cysabexImagePanels1.ResumeLayout(false);
			this.cysabexImagePanels1.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.palToolBar.ResumeLayout(false);
			this.panl_Main.ResumeLayout(false);
			this.cysabexImagePanels2.ResumeLayout(false);
			this.cysabexImagePanels2.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.menu_Send.ResumeLayout(false);
			this.panel14.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.MsgToolBar.ResumeLayout(false);
			this.MsgToolBar.PerformLayout();
			this.panl_Right.ResumeLayout(false);
			this.panl_UserInfo.ResumeLayout(false);
			this.panl_UserInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picUserPhoto)).EndInit();
			this.menu_sendFile.ResumeLayout(false);
			this.showRigthPanl_NextButton.ResumeLayout(false);
			this.pan_Top_ToolBar.ResumeLayout(false);
			this.menu_Msg.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
