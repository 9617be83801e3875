using System;
using System.Data;
using System.Windows.Forms;
using CysabexStudioClass;

namespace WelvaTo
{
    /// <summary>
    /// 添加/修改用户：_UserNo 为空时在 _WorkGroupId 部门下添加用户，否则修改该用户的资料
    /// </summary>
    public class AddUser : Form
    {
        public Remote_Manager_Client MT;
        public string _WorkGroupId;
        public string _UserNo;

        private TextBox txtUserNo;
        private TextBox txtUserPass;
        private TextBox txtUserTName;
        private ComboBox cmbUserSex;
        private TextBox txtUserZW;
        private TextBox txtUserLevel;
        private TextBox txtUserTel;
        private TextBox txtUserMobile;
        private TextBox txtUserEmail;
        private Button btnOK;
        private Button btnCancel;
        private DataRow _UserInfo;

        public AddUser()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtUserNo = new TextBox();
            this.txtUserPass = new TextBox();
            this.txtUserTName = new TextBox();
            this.cmbUserSex = new ComboBox();
            this.txtUserZW = new TextBox();
            this.txtUserLevel = new TextBox();
            this.txtUserTel = new TextBox();
            this.txtUserMobile = new TextBox();
            this.txtUserEmail = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.txtUserPass.PasswordChar = '*';
            this.cmbUserSex.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUserSex.Items.AddRange(new object[] { "保密", "男", "女" });
            this.cmbUserSex.SelectedIndex = 0;
            this.txtUserLevel.Text = "5";
            AddField("用户名:", this.txtUserNo, "txtUserNo", 0);
            AddField("密码:", this.txtUserPass, "txtUserPass", 1);
            AddField("姓名:", this.txtUserTName, "txtUserTName", 2);
            AddField("性别:", this.cmbUserSex, "cmbUserSex", 3);
            AddField("职位:", this.txtUserZW, "txtUserZW", 4);
            AddField("级别:", this.txtUserLevel, "txtUserLevel", 5);
            AddField("电话:", this.txtUserTel, "txtUserTel", 6);
            AddField("手机:", this.txtUserMobile, "txtUserMobile", 7);
            AddField("邮箱:", this.txtUserEmail, "txtUserEmail", 8);
            this.btnOK.Location = new System.Drawing.Point(129, 310);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(210, 310);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "取消";
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(310, 350);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddUser";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "用户";
            this.Load += new EventHandler(this.AddUser_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void AddField(string text, Control c, string name, int row)
        {
            Label l = new Label();
            l.Location = new System.Drawing.Point(20, 23 + row * 32);
            l.Size = new System.Drawing.Size(60, 20);
            l.Text = text;
            c.Location = new System.Drawing.Point(85, 20 + row * 32);
            c.Name = name;
            c.Size = new System.Drawing.Size(200, 21);
            this.Controls.Add(l);
            this.Controls.Add(c);
        }

        private void AddUser_Load(object sender, EventArgs e)
        {
            if (_UserNo == null) return;
            // 修改：帐号与密码不在此修改，其余未显示的资料(年龄、备注、网站、地址)原样保存
            this.Text = "修改用户";
            this.txtUserNo.Text = _UserNo;
            this.txtUserNo.ReadOnly = true;
            this.txtUserPass.Enabled = false;
            DataTable dt = MT._RemoteManager.UserGetInfo(_UserNo);
            if (dt == null || dt.Rows.Count == 0) return;
            _UserInfo = dt.Rows[0];
            this.txtUserTName.Text = _UserInfo["UserTName"].ToString();
            int sex;
            if (int.TryParse(_UserInfo["UserSex"].ToString(), out sex) && sex >= 0 && sex <= 2) this.cmbUserSex.SelectedIndex = sex;
            this.txtUserZW.Text = _UserInfo["UserZW"].ToString();
            this.txtUserLevel.Text = _UserInfo["UserLevel"].ToString();
            this.txtUserTel.Text = _UserInfo["UserTel"].ToString();
            this.txtUserMobile.Text = _UserInfo["UserMobile"].ToString();
            this.txtUserEmail.Text = _UserInfo["UserEmail"].ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.txtUserNo.Text.Trim() == "" || this.txtUserTName.Text.Trim() == "")
            {
                Dialog.ShowMsgBox("请输入用户名和姓名!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            bool OK;
            if (_UserNo == null)
            {
                OK = MT._RemoteManager.UserAdd(this.txtUserNo.Text.Trim(), this.txtUserPass.Text, this.txtUserTName.Text.Trim(), this.cmbUserSex.SelectedIndex, 0,
                    this.txtUserZW.Text, this.txtUserLevel.Text, "", this.txtUserTel.Text, this.txtUserMobile.Text, this.txtUserEmail.Text, "", "", "", new string[] { _WorkGroupId });
            }
            else
            {
                int age = 0;
                if (_UserInfo != null) int.TryParse(_UserInfo["UserAge"].ToString(), out age);
                OK = MT._RemoteManager.UserModify(_UserNo, this.txtUserTName.Text.Trim(), this.cmbUserSex.SelectedIndex, age, this.txtUserZW.Text, this.txtUserLevel.Text,
                    _UserInfo == null ? "" : _UserInfo["UserRemark"].ToString(), this.txtUserTel.Text, this.txtUserMobile.Text, this.txtUserEmail.Text,
                    _UserInfo == null ? "" : _UserInfo["UserWebSite"].ToString(), _UserInfo == null ? "" : _UserInfo["UserAddress"].ToString());
            }
            if (!OK)
            {
                Dialog.ShowMsgBox("保存失败!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
