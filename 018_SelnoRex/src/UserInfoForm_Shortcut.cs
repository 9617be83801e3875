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
    /// 非联系人的资料（Name 为用户编号），可添加为联系人
    /// </summary>
    public class UserInfoForm_Shortcut : Form
    {
        public MainHome MT;
        private Label _Info = new Label();

        public UserInfoForm_Shortcut()
        {
            Size = new Size(320, 240);
            StartPosition = FormStartPosition.CenterScreen;
            _Info.Dock = DockStyle.Fill;
            _Info.Padding = new Padding(10);
            Button add = new Button();
            add.Text = "添加联系人";
            add.Dock = DockStyle.Bottom;
            add.Click += delegate
            {
                AddUserToFriend atf = new AddUserToFriend();
                atf.MT = MT;
                atf.Name = Name;
                atf.Text = Text;
                atf.Show();
            };
            Controls.Add(_Info);
            Controls.Add(add);
            Load += new EventHandler(UserInfoForm_Shortcut_Load);
        }

        private void UserInfoForm_Shortcut_Load(object sender, EventArgs e)
        {
            DataTable dt = ClientServerDataClass.ClientGetMyInfo(Name);
            if (dt == null || dt.Rows.Count == 0)
            {
                _Info.Text = Name;
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("编号: " + Name);
            sb.AppendLine("姓名: " + dt.Rows[0]["UserTName"].ToString());
            if (dt.Columns.Contains("UserEmail"))
            {
                sb.AppendLine("邮件: " + dt.Rows[0]["UserEmail"].ToString());
            }
            sb.AppendLine("签名: " + dt.Rows[0]["UserDetail"].ToString());
            string[] wg = ClientServerDataClass.ClientGetUserWorkGroup(Name);
            if (wg != null && wg.Length > 0)
            {
                sb.AppendLine("部门: " + string.Join(", ", wg));
            }
            _Info.Text = sb.ToString();
        }
    }
}
