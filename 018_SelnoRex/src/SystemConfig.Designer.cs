namespace SelnoRex
{
    partial class SystemConfig
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chk_AutoOutlineSendFile = new System.Windows.Forms.CheckBox();
            this.chk_RecvFile_CreateFolder = new System.Windows.Forms.CheckBox();
            this.chk_AutoRecvFile = new System.Windows.Forms.CheckBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.txtRecvFileSavePath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_Select = new System.Windows.Forms.LinkLabel();
            this.txtScanFilePath = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkAutoReState = new System.Windows.Forms.CheckBox();
            this.chkAutoHide = new System.Windows.Forms.CheckBox();
            this.chkCloseIsHide = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtHotKey = new System.Windows.Forms.TextBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.chkShift = new System.Windows.Forms.CheckBox();
            this.chkCtrl = new System.Windows.Forms.CheckBox();
            this.chkAlt = new System.Windows.Forms.CheckBox();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.BtnLogin = new BririTo.CysabexXPStyleButton();
            this.chk_ShowMainMenu = new System.Windows.Forms.CheckBox();
            this.chk_ShortMenu = new System.Windows.Forms.CheckBox();
            this.chk_Stract = new System.Windows.Forms.CheckBox();
            this.chk_ShowWorkGroupUserNum = new System.Windows.Forms.CheckBox();
            this.chk_TopWindow = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDesktopKeys = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.chkDesktopShift = new System.Windows.Forms.CheckBox();
            this.chkDesktopCtrl = new System.Windows.Forms.CheckBox();
            this.chkDesktopAlt = new System.Windows.Forms.CheckBox();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chk_AutoOutlineSendFile);
            this.groupBox3.Controls.Add(this.chk_RecvFile_CreateFolder);
            this.groupBox3.Controls.Add(this.chk_AutoRecvFile);
            this.groupBox3.Controls.Add(this.linkLabel1);
            this.groupBox3.Controls.Add(this.txtRecvFileSavePath);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.btn_Select);
            this.groupBox3.Controls.Add(this.txtScanFilePath);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Location = new System.Drawing.Point(10, 165);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(437, 159);
            this.groupBox3.TabIndex = 28;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "接收文件设置";
            // 
            // chk_AutoOutlineSendFile
            // 
            this.chk_AutoOutlineSendFile.AutoSize = true;
            this.chk_AutoOutlineSendFile.Location = new System.Drawing.Point(215, 60);
            this.chk_AutoOutlineSendFile.Name = "chk_AutoOutlineSendFile";
            this.chk_AutoOutlineSendFile.Size = new System.Drawing.Size(114, 21);
            this.chk_AutoOutlineSendFile.TabIndex = 28;
            this.chk_AutoOutlineSendFile.Text = "自动离线发送";
            this.chk_AutoOutlineSendFile.UseVisualStyleBackColor = true;
            // 
            // chk_RecvFile_CreateFolder
            // 
            this.chk_RecvFile_CreateFolder.AutoSize = true;
            this.chk_RecvFile_CreateFolder.Checked = true;
            this.chk_RecvFile_CreateFolder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_RecvFile_CreateFolder.Location = new System.Drawing.Point(19, 83);
            this.chk_RecvFile_CreateFolder.Name = "chk_RecvFile_CreateFolder";
            this.chk_RecvFile_CreateFolder.Size = new System.Drawing.Size(170, 21);
            this.chk_RecvFile_CreateFolder.TabIndex = 27;
            this.chk_RecvFile_CreateFolder.Text = "接收后自动创建文件夹";
            this.chk_RecvFile_CreateFolder.UseVisualStyleBackColor = true;
            // 
            // chk_AutoRecvFile
            // 
            this.chk_AutoRecvFile.AutoSize = true;
            this.chk_AutoRecvFile.Location = new System.Drawing.Point(19, 60);
            this.chk_AutoRecvFile.Name = "chk_AutoRecvFile";
            this.chk_AutoRecvFile.Size = new System.Drawing.Size(114, 21);
            this.chk_AutoRecvFile.TabIndex = 26;
            this.chk_AutoRecvFile.Text = "自动接收文件";
            this.chk_AutoRecvFile.UseVisualStyleBackColor = true;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(369, 36);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(36, 17);
            this.linkLabel1.TabIndex = 5;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "选择";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // txtRecvFileSavePath
            // 
            this.txtRecvFileSavePath.Location = new System.Drawing.Point(19, 33);
            this.txtRecvFileSavePath.Name = "txtRecvFileSavePath";
            this.txtRecvFileSavePath.ReadOnly = true;
            this.txtRecvFileSavePath.Size = new System.Drawing.Size(344, 24);
            this.txtRecvFileSavePath.TabIndex = 4;
            this.txtRecvFileSavePath.Text = "C:\\";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(125, 17);
            this.label3.TabIndex = 3;
            this.label3.Text = "文件接收默认路径:";
            // 
            // btn_Select
            // 
            this.btn_Select.AutoSize = true;
            this.btn_Select.Location = new System.Drawing.Point(369, 129);
            this.btn_Select.Name = "btn_Select";
            this.btn_Select.Size = new System.Drawing.Size(36, 17);
            this.btn_Select.TabIndex = 2;
            this.btn_Select.TabStop = true;
            this.btn_Select.Text = "选择";
            this.btn_Select.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btn_Select_LinkClicked);
            // 
            // txtScanFilePath
            // 
            this.txtScanFilePath.Location = new System.Drawing.Point(19, 126);
            this.txtScanFilePath.Name = "txtScanFilePath";
            this.txtScanFilePath.Size = new System.Drawing.Size(344, 24);
            this.txtScanFilePath.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 109);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(167, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "文件接收后使用杀毒软件:";
            // 
            // chkAutoReState
            // 
            this.chkAutoReState.AutoSize = true;
            this.chkAutoReState.Checked = true;
            this.chkAutoReState.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoReState.Location = new System.Drawing.Point(10, 376);
            this.chkAutoReState.Name = "chkAutoReState";
            this.chkAutoReState.Size = new System.Drawing.Size(142, 21);
            this.chkAutoReState.TabIndex = 26;
            this.chkAutoReState.Text = "自动转换在线状态";
            this.chkAutoReState.UseVisualStyleBackColor = true;
            // 
            // chkAutoHide
            // 
            this.chkAutoHide.AutoSize = true;
            this.chkAutoHide.Checked = true;
            this.chkAutoHide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoHide.Location = new System.Drawing.Point(10, 354);
            this.chkAutoHide.Name = "chkAutoHide";
            this.chkAutoHide.Size = new System.Drawing.Size(114, 21);
            this.chkAutoHide.TabIndex = 27;
            this.chkAutoHide.Text = "自动隐藏窗口";
            this.chkAutoHide.UseVisualStyleBackColor = true;
            // 
            // chkCloseIsHide
            // 
            this.chkCloseIsHide.AutoSize = true;
            this.chkCloseIsHide.Location = new System.Drawing.Point(10, 332);
            this.chkCloseIsHide.Name = "chkCloseIsHide";
            this.chkCloseIsHide.Size = new System.Drawing.Size(184, 21);
            this.chkCloseIsHide.TabIndex = 25;
            this.chkCloseIsHide.Text = "点击关闭按钮时窗口隐藏";
            this.chkCloseIsHide.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtHotKey);
            this.groupBox1.Controls.Add(this.btnClear);
            this.groupBox1.Controls.Add(this.chkShift);
            this.groupBox1.Controls.Add(this.chkCtrl);
            this.groupBox1.Controls.Add(this.chkAlt);
            this.groupBox1.Location = new System.Drawing.Point(10, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(437, 73);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "热键呼出";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(71, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "热键:";
            // 
            // txtHotKey
            // 
            this.txtHotKey.Location = new System.Drawing.Point(121, 20);
            this.txtHotKey.Name = "txtHotKey";
            this.txtHotKey.ReadOnly = true;
            this.txtHotKey.Size = new System.Drawing.Size(147, 24);
            this.txtHotKey.TabIndex = 14;
            this.txtHotKey.Text = "Z";
            this.txtHotKey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtHotKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtHotKey_KeyDown);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(274, 19);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(51, 23);
            this.btnClear.TabIndex = 11;
            this.btnClear.Text = "清空";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // chkShift
            // 
            this.chkShift.AutoSize = true;
            this.chkShift.Checked = true;
            this.chkShift.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShift.Location = new System.Drawing.Point(223, 47);
            this.chkShift.Name = "chkShift";
            this.chkShift.Size = new System.Drawing.Size(57, 21);
            this.chkShift.TabIndex = 12;
            this.chkShift.Text = "Shift";
            this.chkShift.UseVisualStyleBackColor = true;
            // 
            // chkCtrl
            // 
            this.chkCtrl.AutoSize = true;
            this.chkCtrl.Checked = true;
            this.chkCtrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCtrl.Location = new System.Drawing.Point(121, 47);
            this.chkCtrl.Name = "chkCtrl";
            this.chkCtrl.Size = new System.Drawing.Size(51, 21);
            this.chkCtrl.TabIndex = 12;
            this.chkCtrl.Text = "Ctrl";
            this.chkCtrl.UseVisualStyleBackColor = true;
            // 
            // chkAlt
            // 
            this.chkAlt.AutoSize = true;
            this.chkAlt.Location = new System.Drawing.Point(175, 47);
            this.chkAlt.Name = "chkAlt";
            this.chkAlt.Size = new System.Drawing.Size(45, 21);
            this.chkAlt.TabIndex = 12;
            this.chkAlt.Text = "Alt";
            this.chkAlt.UseVisualStyleBackColor = true;
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.Color.FromArgb(0, 240, 240, 240);
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new System.Drawing.Point(365, 403);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.Silver;
            this.BtnCancel.Size = new System.Drawing.Size(58, 24);
            this.BtnCancel.TabIndex = 21;
            this.BtnCancel.Text = "取消";
            // 
            // BtnLogin
            // 
            this.BtnLogin.BackColor = System.Drawing.Color.FromArgb(0, 240, 240, 240);
            this.BtnLogin.DefaultScheme = true;
            this.BtnLogin.DialogResult = System.Windows.Forms.DialogResult.None;
            this.BtnLogin.Hint = "";
            this.BtnLogin.Location = new System.Drawing.Point(304, 403);
            this.BtnLogin.Name = "BtnLogin";
            this.BtnLogin.Scheme = BririTo.CysabexXPStyleButton.Schemes.Silver;
            this.BtnLogin.Size = new System.Drawing.Size(58, 24);
            this.BtnLogin.TabIndex = 20;
            this.BtnLogin.Text = "确定";
            this.BtnLogin.Click += new System.EventHandler(this.BtnLogin_Click);
            // 
            // chk_ShowMainMenu
            // 
            this.chk_ShowMainMenu.AutoSize = true;
            this.chk_ShowMainMenu.Checked = true;
            this.chk_ShowMainMenu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_ShowMainMenu.Enabled = false;
            this.chk_ShowMainMenu.Location = new System.Drawing.Point(131, 399);
            this.chk_ShowMainMenu.Name = "chk_ShowMainMenu";
            this.chk_ShowMainMenu.Size = new System.Drawing.Size(100, 21);
            this.chk_ShowMainMenu.TabIndex = 29;
            this.chk_ShowMainMenu.Text = "显示主菜单";
            this.chk_ShowMainMenu.UseVisualStyleBackColor = true;
            this.chk_ShowMainMenu.Visible = false;
            // 
            // chk_ShortMenu
            // 
            this.chk_ShortMenu.AutoSize = true;
            this.chk_ShortMenu.Enabled = false;
            this.chk_ShortMenu.Location = new System.Drawing.Point(10, 399);
            this.chk_ShortMenu.Name = "chk_ShortMenu";
            this.chk_ShortMenu.Size = new System.Drawing.Size(114, 21);
            this.chk_ShortMenu.TabIndex = 30;
            this.chk_ShortMenu.Text = "显示快捷菜单";
            this.chk_ShortMenu.UseVisualStyleBackColor = true;
            this.chk_ShortMenu.Visible = false;
            // 
            // chk_Stract
            // 
            this.chk_Stract.AutoSize = true;
            this.chk_Stract.Location = new System.Drawing.Point(225, 332);
            this.chk_Stract.Name = "chk_Stract";
            this.chk_Stract.Size = new System.Drawing.Size(156, 21);
            this.chk_Stract.TabIndex = 31;
            this.chk_Stract.Text = "启动后显示部门分组";
            this.chk_Stract.UseVisualStyleBackColor = true;
            // 
            // chk_ShowWorkGroupUserNum
            // 
            this.chk_ShowWorkGroupUserNum.AutoSize = true;
            this.chk_ShowWorkGroupUserNum.Location = new System.Drawing.Point(225, 354);
            this.chk_ShowWorkGroupUserNum.Name = "chk_ShowWorkGroupUserNum";
            this.chk_ShowWorkGroupUserNum.Size = new System.Drawing.Size(222, 21);
            this.chk_ShowWorkGroupUserNum.TabIndex = 32;
            this.chk_ShowWorkGroupUserNum.Text = "显示部门用户数量(重启后生效)";
            this.chk_ShowWorkGroupUserNum.UseVisualStyleBackColor = true;
            // 
            // chk_TopWindow
            // 
            this.chk_TopWindow.AutoSize = true;
            this.chk_TopWindow.Checked = true;
            this.chk_TopWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_TopWindow.Location = new System.Drawing.Point(225, 376);
            this.chk_TopWindow.Name = "chk_TopWindow";
            this.chk_TopWindow.Size = new System.Drawing.Size(86, 21);
            this.chk_TopWindow.TabIndex = 33;
            this.chk_TopWindow.Text = "窗口置顶";
            this.chk_TopWindow.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.txtDesktopKeys);
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.chkDesktopShift);
            this.groupBox2.Controls.Add(this.chkDesktopCtrl);
            this.groupBox2.Controls.Add(this.chkDesktopAlt);
            this.groupBox2.Location = new System.Drawing.Point(10, 86);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(437, 73);
            this.groupBox2.TabIndex = 34;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "屏幕截图";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(71, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "热键:";
            // 
            // txtDesktopKeys
            // 
            this.txtDesktopKeys.Location = new System.Drawing.Point(121, 20);
            this.txtDesktopKeys.Name = "txtDesktopKeys";
            this.txtDesktopKeys.ReadOnly = true;
            this.txtDesktopKeys.Size = new System.Drawing.Size(147, 24);
            this.txtDesktopKeys.TabIndex = 14;
            this.txtDesktopKeys.Text = "D";
            this.txtDesktopKeys.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(274, 19);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(51, 23);
            this.button1.TabIndex = 11;
            this.button1.Text = "还原";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // chkDesktopShift
            // 
            this.chkDesktopShift.AutoSize = true;
            this.chkDesktopShift.Location = new System.Drawing.Point(223, 47);
            this.chkDesktopShift.Name = "chkDesktopShift";
            this.chkDesktopShift.Size = new System.Drawing.Size(57, 21);
            this.chkDesktopShift.TabIndex = 12;
            this.chkDesktopShift.Text = "Shift";
            this.chkDesktopShift.UseVisualStyleBackColor = true;
            // 
            // chkDesktopCtrl
            // 
            this.chkDesktopCtrl.AutoSize = true;
            this.chkDesktopCtrl.Checked = true;
            this.chkDesktopCtrl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDesktopCtrl.Location = new System.Drawing.Point(121, 47);
            this.chkDesktopCtrl.Name = "chkDesktopCtrl";
            this.chkDesktopCtrl.Size = new System.Drawing.Size(51, 21);
            this.chkDesktopCtrl.TabIndex = 12;
            this.chkDesktopCtrl.Text = "Ctrl";
            this.chkDesktopCtrl.UseVisualStyleBackColor = true;
            // 
            // chkDesktopAlt
            // 
            this.chkDesktopAlt.AutoSize = true;
            this.chkDesktopAlt.Checked = true;
            this.chkDesktopAlt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDesktopAlt.Location = new System.Drawing.Point(175, 47);
            this.chkDesktopAlt.Name = "chkDesktopAlt";
            this.chkDesktopAlt.Size = new System.Drawing.Size(45, 21);
            this.chkDesktopAlt.TabIndex = 12;
            this.chkDesktopAlt.Text = "Alt";
            this.chkDesktopAlt.UseVisualStyleBackColor = true;
            // 
            // SystemConfig
            // 
            this.AcceptButton = this.BtnLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(457, 437);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.chk_TopWindow);
            this.Controls.Add(this.chk_ShowWorkGroupUserNum);
            this.Controls.Add(this.chk_Stract);
            this.Controls.Add(this.chk_ShortMenu);
            this.Controls.Add(this.chk_ShowMainMenu);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.chkAutoReState);
            this.Controls.Add(this.chkAutoHide);
            this.Controls.Add(this.chkCloseIsHide);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnLogin);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统设置";
            this.Load += new System.EventHandler(this.SystemConfig_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.LinkLabel btn_Select;
        private System.Windows.Forms.TextBox txtScanFilePath;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkAutoReState;
        private System.Windows.Forms.CheckBox chkAutoHide;
        private System.Windows.Forms.CheckBox chkCloseIsHide;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtHotKey;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.CheckBox chkShift;
        private System.Windows.Forms.CheckBox chkCtrl;
        private System.Windows.Forms.CheckBox chkAlt;
        private BririTo.CysabexXPStyleButton BtnCancel;
        private BririTo.CysabexXPStyleButton BtnLogin;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtRecvFileSavePath;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.CheckBox chk_AutoRecvFile;
        private System.Windows.Forms.CheckBox chk_ShowMainMenu;
        private System.Windows.Forms.CheckBox chk_ShortMenu;
        private System.Windows.Forms.CheckBox chk_Stract;
        private System.Windows.Forms.CheckBox chk_ShowWorkGroupUserNum;
        private System.Windows.Forms.CheckBox chk_RecvFile_CreateFolder;
        private System.Windows.Forms.CheckBox chk_AutoOutlineSendFile;
        private System.Windows.Forms.CheckBox chk_TopWindow;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtDesktopKeys;
        private System.Windows.Forms.CheckBox chkDesktopShift;
        private System.Windows.Forms.CheckBox chkDesktopCtrl;
        private System.Windows.Forms.CheckBox chkDesktopAlt;
        private System.Windows.Forms.Button button1;
    }
}
