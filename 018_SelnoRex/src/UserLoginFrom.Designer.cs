namespace SelnoRex
{
    partial class UserLoginFrom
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

        private void InitializeComponent()
        {
            this.labServer = new System.Windows.Forms.Label();
            this.txtServer = new System.Windows.Forms.TextBox();
            this.labUserNo = new System.Windows.Forms.Label();
            this.txtUserNo = new System.Windows.Forms.TextBox();
            this.labPass = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.labOnline = new System.Windows.Forms.Label();
            this.cmbOnline = new System.Windows.Forms.ComboBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.prossBar = new System.Windows.Forms.ProgressBar();
            this.labMsg = new System.Windows.Forms.Label();
            this.linkCreateUser = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // labServer
            this.labServer.AutoSize = true;
            this.labServer.Location = new System.Drawing.Point(16, 20);
            this.labServer.Name = "labServer";
            this.labServer.Text = "服务器:";
            // txtServer
            this.txtServer.Location = new System.Drawing.Point(96, 16);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(180, 21);
            this.txtServer.TabIndex = 0;
            // labUserNo
            this.labUserNo.AutoSize = true;
            this.labUserNo.Location = new System.Drawing.Point(16, 52);
            this.labUserNo.Name = "labUserNo";
            this.labUserNo.Text = "用户编号:";
            // txtUserNo
            this.txtUserNo.Location = new System.Drawing.Point(96, 48);
            this.txtUserNo.Name = "txtUserNo";
            this.txtUserNo.Size = new System.Drawing.Size(180, 21);
            this.txtUserNo.TabIndex = 1;
            // labPass
            this.labPass.AutoSize = true;
            this.labPass.Location = new System.Drawing.Point(16, 84);
            this.labPass.Name = "labPass";
            this.labPass.Text = "密码:";
            // txtPass
            this.txtPass.Location = new System.Drawing.Point(96, 80);
            this.txtPass.Name = "txtPass";
            this.txtPass.PasswordChar = '*';
            this.txtPass.Size = new System.Drawing.Size(180, 21);
            this.txtPass.TabIndex = 2;
            // labOnline
            this.labOnline.AutoSize = true;
            this.labOnline.Location = new System.Drawing.Point(16, 116);
            this.labOnline.Name = "labOnline";
            this.labOnline.Text = "状态:";
            // cmbOnline
            this.cmbOnline.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOnline.Items.AddRange(new object[] { "上线", "忙碌", "隐身" });
            this.cmbOnline.Location = new System.Drawing.Point(96, 112);
            this.cmbOnline.Name = "cmbOnline";
            this.cmbOnline.Size = new System.Drawing.Size(100, 21);
            this.cmbOnline.TabIndex = 3;
            // prossBar
            this.prossBar.Location = new System.Drawing.Point(16, 146);
            this.prossBar.Name = "prossBar";
            this.prossBar.Size = new System.Drawing.Size(260, 10);
            this.prossBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.prossBar.Visible = false;
            // labMsg
            this.labMsg.ForeColor = System.Drawing.Color.Red;
            this.labMsg.Location = new System.Drawing.Point(16, 160);
            this.labMsg.Name = "labMsg";
            this.labMsg.Size = new System.Drawing.Size(260, 44);
            // linkCreateUser
            this.linkCreateUser.AutoSize = true;
            this.linkCreateUser.Location = new System.Drawing.Point(16, 214);
            this.linkCreateUser.Name = "linkCreateUser";
            this.linkCreateUser.Text = "创建新用户";
            this.linkCreateUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCreateUser_LinkClicked);
            // btnLogin
            this.btnLogin.Location = new System.Drawing.Point(120, 208);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(75, 25);
            this.btnLogin.TabIndex = 4;
            this.btnLogin.Text = "登录";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // btnCancel
            this.btnCancel.Location = new System.Drawing.Point(201, 208);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // UserLoginFrom
            this.AcceptButton = this.btnLogin;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 246);
            this.Controls.Add(this.labServer);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.labUserNo);
            this.Controls.Add(this.txtUserNo);
            this.Controls.Add(this.labPass);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.labOnline);
            this.Controls.Add(this.cmbOnline);
            this.Controls.Add(this.prossBar);
            this.Controls.Add(this.labMsg);
            this.Controls.Add(this.linkCreateUser);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserLoginFrom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.Load += new System.EventHandler(this.UserLoginFrom_Load);
            this.Shown += new System.EventHandler(this.UserLoginFrom_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labServer;
        private System.Windows.Forms.TextBox txtServer;
        private System.Windows.Forms.Label labUserNo;
        private System.Windows.Forms.TextBox txtUserNo;
        private System.Windows.Forms.Label labPass;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.Label labOnline;
        private System.Windows.Forms.ComboBox cmbOnline;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ProgressBar prossBar;
        private System.Windows.Forms.Label labMsg;
        private System.Windows.Forms.LinkLabel linkCreateUser;
    }
}
