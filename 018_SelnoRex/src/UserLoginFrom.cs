//程序集：UserLoginFrom类
//程序集目的：登录窗口，输入服务器地址、用户编号、密码与登录状态，经 MainHome.UserLogin_Fun 登录。

using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CysabexStudioClass;

namespace SelnoRex
{
    public partial class UserLoginFrom : Form
    {
        public MainHome MT;
        /// <summary>
        /// 带有服务器、编号与密码参数启动时自动登录（切换帐号时为 false）
        /// </summary>
        public bool _IsAutoLogin;
        public string _OutInputUserNo;
        public string _OutInputPass;
        public string _OutInputOnline;
        public string _OutInputServerPath;

        private bool _IsLogining;

        public UserLoginFrom(MainHome mt)
        {
            MT = mt;
            InitializeComponent();
        }

        private string LoginHistoryPath
        {
            get { return Path.Combine(ClientStaticDataClass.GetSelnoRexDataFolder, "LoginHistory.xml"); }
        }

        private void UserLoginFrom_Load(object sender, EventArgs e)
        {
            try
            {
                Text = ClientCustomClass.GetSoftTitle() + " - 登录";
                cmbOnline.SelectedIndex = 0;
                //上次登录的服务器与用户编号
                try
                {
                    if (File.Exists(LoginHistoryPath))
                    {
                        DataTable dt = new DataTable("LoginHistory");
                        dt.ReadXml(LoginHistoryPath);
                        if (dt.Rows.Count > 0)
                        {
                            txtServer.Text = dt.Rows[0]["ServerIp"].ToString();
                            txtUserNo.Text = dt.Rows[0]["UserNo"].ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClientStaticDataClass.LogWrite("读取登录记录异常:" + ex.Message);
                }
                if (!string.IsNullOrEmpty(_OutInputServerPath))
                {
                    txtServer.Text = _OutInputServerPath;
                }
                if (!string.IsNullOrEmpty(_OutInputUserNo))
                {
                    txtUserNo.Text = _OutInputUserNo;
                }
                if (!string.IsNullOrEmpty(_OutInputPass))
                {
                    txtPass.Text = _OutInputPass;
                }
                int online;
                if (int.TryParse(_OutInputOnline, out online) && online >= 1 && online <= 3)
                {
                    cmbOnline.SelectedIndex = online - 1;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("登录窗口载入异常:" + ex.ToString());
            }
        }

        private void UserLoginFrom_Shown(object sender, EventArgs e)
        {
            if (_IsAutoLogin && !string.IsNullOrEmpty(_OutInputUserNo) && !string.IsNullOrEmpty(_OutInputPass))
            {
                btnLogin_Click(btnLogin, EventArgs.Empty);
            }
        }

        public DialogResult MyShowMsgBox_Fun(string infos, MessageBoxButtons btn, MessageBoxIcon icon)
        {
            return Dialog.ShowMsgBox(infos, btn, icon);
        }

        public void HideProssBar()
        {
            prossBar.Visible = false;
        }

        public void ShowProssBar()
        {
            prossBar.Visible = true;
        }

        private void SetLogining(bool logining)
        {
            _IsLogining = logining;
            prossBar.Visible = logining;
            txtServer.Enabled = !logining;
            txtUserNo.Enabled = !logining;
            txtPass.Enabled = !logining;
            cmbOnline.Enabled = !logining;
            btnLogin.Enabled = !logining;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (_IsLogining)
            {
                return;
            }
            labMsg.Text = "";
            SetLogining(true);
            string[] args = new string[] { txtServer.Text.Trim(), txtUserNo.Text.Trim(), txtPass.Text, (cmbOnline.SelectedIndex + 1).ToString() };
            Thread t = new Thread(Login_Fun);
            t.IsBackground = true;
            t.Start(args);
        }

        private void Login_Fun(object obj)
        {
            string[] args = (string[])obj;
            string msg;
            int errortype;
            bool ok = false;
            try
            {
                ok = MT.UserLogin_Fun(args[0], args[1], args[2], args[3], true, out msg, this, out errortype);
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            try
            {
                Invoke(new MainHome.MyVoid(delegate { LoginFinish(ok, msg, args); }));
            }
            catch
            {
            }
        }

        private void LoginFinish(bool ok, string msg, string[] args)
        {
            SetLogining(false);
            if (!ok)
            {
                labMsg.Text = msg;
                ClientStaticDataClass.LogWrite("登录失败:" + msg);
                return;
            }
            try
            {
                DataTable dt = new DataTable("LoginHistory");
                dt.Columns.Add("ServerIp");
                dt.Columns.Add("UserNo");
                dt.Rows.Add(args[0], args[1]);
                dt.WriteXml(LoginHistoryPath, XmlWriteMode.WriteSchema);
            }
            catch
            {
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void linkCreateUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MT.OpenCreateNewUserForm();
        }
    }
}
