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
    /// 首次登录时的说明
    /// </summary>
    public class UserFirstLoginShowInfo : Form
    {
        public UserFirstLoginShowInfo()
        {
            Text = ClientCustomClass.GetSoftTitle();
            Size = new Size(360, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Label lab = new Label();
            lab.Dock = DockStyle.Fill;
            lab.Padding = new Padding(10);
            lab.Text = "欢迎使用 " + ClientCustomClass.GetSoftTitle() + "。" + Environment.NewLine + Environment.NewLine
                + "双击联系人打开聊天窗口；在“设置”菜单中可以修改系统设置与语言。";
            Button ok = new Button();
            ok.Text = "确定";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            Controls.Add(lab);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
