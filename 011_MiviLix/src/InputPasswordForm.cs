using System;
using System.Windows.Forms;

namespace MiviLix
{
    /// <summary>
    /// 输入会议室密码
    /// </summary>
    public partial class InputPasswordForm : Form
    {
        public string password;

        public InputPasswordForm()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            password = txtPassword.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
