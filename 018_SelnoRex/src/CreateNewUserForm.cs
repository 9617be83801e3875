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
    /// 创建新用户：服务器不允许客户端注册时提示联系管理员
    /// </summary>
    public class CreateNewUserForm : Form
    {
        public MainHome MT;

        public CreateNewUserForm()
        {
            Text = "创建新用户";
            Size = new Size(340, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Label lab = new Label();
            lab.Dock = DockStyle.Fill;
            lab.TextAlign = ContentAlignment.MiddleCenter;
            Button ok = new Button();
            ok.Text = "确定";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            Controls.Add(lab);
            Controls.Add(ok);
            Load += delegate
            {
                bool allowed = false;
                try
                {
                    allowed = ClientServerDataClass.ClientIsCreateUser;
                }
                catch
                {
                }
                lab.Text = allowed ? "请在服务器的用户注册页面注册新用户。" : "服务器不允许客户端创建用户，请联系系统管理员。";
            };
        }
    }
}
