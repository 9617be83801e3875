using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using CysabexStudioClass;

namespace SelnoRex
{
    /// <summary>
    /// 修改本人的个性签名（UserDetail）
    /// </summary>
    public class UserDetailForm : Form
    {
        public MainHome MT;
        private TextBox _Detail = new TextBox();

        public UserDetailForm()
        {
            Size = new Size(340, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            _Detail.Dock = DockStyle.Top;
            _Detail.Multiline = true;
            _Detail.Height = 70;
            _Detail.MaxLength = 200;
            Button ok = new Button();
            ok.Text = "确定";
            ok.Dock = DockStyle.Bottom;
            ok.Click += new EventHandler(Ok_Click);
            Controls.Add(_Detail);
            Controls.Add(ok);
            Load += delegate
            {
                DataTable dt = ClientServerDataClass.ClientGetMyInfo(ClientStaticDataClass.UserNo);
                if (dt != null && dt.Rows.Count > 0)
                {
                    _Detail.Text = dt.Rows[0]["UserDetail"].ToString();
                }
            };
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (ClientServerDataClass.ClientModifyUserDetail(ClientStaticDataClass.UserNo, ClientStaticDataClass.UserPass, _Detail.Text.Trim()))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
