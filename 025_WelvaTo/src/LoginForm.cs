using System;
using System.Windows.Forms;
using SelnoRex_Remote_Manager_Interface;
using CysabexStudioClass;

namespace WelvaTo
{
    /// <summary>
    /// 远程维护登录：连接服务器上的远程维护服务(tcp 9664/Remote_Manager_Class)，验证帐号后交给主窗体
    /// </summary>
    public class LoginForm : Form
    {
        public Remote_Manager_Client MT;

        private Label label1;
        private Label label2;
        private TextBox txtUserNo;
        private TextBox txtUserPass;
        private Button btnOK;
        private Button btnCancel;

        public LoginForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtUserNo = new TextBox();
            this.txtUserPass = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(20, 23);
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "用户名:";
            this.label2.Location = new System.Drawing.Point(20, 55);
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.Text = "密码:";
            this.txtUserNo.Location = new System.Drawing.Point(85, 20);
            this.txtUserNo.Name = "txtUserNo";
            this.txtUserNo.Size = new System.Drawing.Size(160, 21);
            this.txtUserPass.Location = new System.Drawing.Point(85, 52);
            this.txtUserPass.Name = "txtUserPass";
            this.txtUserPass.PasswordChar = '*';
            this.txtUserPass.Size = new System.Drawing.Size(160, 21);
            this.btnOK.Location = new System.Drawing.Point(89, 90);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "登录";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(170, 90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "取消";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(270, 130);
            this.Controls.AddRange(new Control[] { this.label1, this.label2, this.txtUserNo, this.txtUserPass, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "远程维护登录";
            this.Load += new EventHandler(this.LoginForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            this.txtUserNo.Text = MT._UserNo;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string workGroupId = null;
            Remote_Manager_Interface rm = null;
            try
            {
                rm = (Remote_Manager_Interface)Activator.GetObject(typeof(Remote_Manager_Interface), "tcp://" + MT._ServerIp + ":9664/Remote_Manager_Class");
                workGroupId = rm.Login(this.txtUserNo.Text.Trim(), this.txtUserPass.Text);
            }
            catch (Exception ex)
            {
                Dialog.ShowMsgBox("无法连接远程维护服务:" + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (workGroupId == null)
            {
                Dialog.ShowMsgBox("用户名或密码错误!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MT._RemoteManager = rm;
            MT._WorkGroupId = workGroupId;
            this.DialogResult = DialogResult.OK;
        }
    }
}
