using System;
using System.Windows.Forms;
using CysabexStudioClass;
using MiviLix_Info_Interface;

namespace MiviLix
{
    /// <summary>
    /// 登录会议服务器
    /// </summary>
    public partial class LoginForm : Form
    {
        public NetmeetingMainHome MT;
        /// <summary>
        /// 连接成功的会议服务器地址
        /// </summary>
        public string ServerIP;

        public LoginForm()
        {
            InitializeComponent();
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
            txtServerIP.Text = MT._ServerIP;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string ip = txtServerIP.Text.Trim();
            try
            {
                //连接会议信息服务器对象
                MiviLix_Info_Interface.MiviLix_Info_Interface meet = (MiviLix_Info_Interface.MiviLix_Info_Interface)Activator.GetObject(typeof(MiviLix_Info_Interface.MiviLix_Info_Interface), "tcp://" + ip + ":10999/MiviLixClass");
                meet.TestConn();
                MT._SNCMeet = meet;
                ServerIP = ip;
                this.DialogResult = DialogResult.OK;
            }
            catch
            {
                Dialog.ShowMsgBox("无法连接会议服务器!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
