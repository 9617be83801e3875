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
    /// 关于：软件名称、版本与版权
    /// </summary>
    public class AboutForm : Form
    {
        public MainHome MT;

        public AboutForm()
        {
            Text = "关于";
            Size = new Size(320, 180);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Label lab = new Label();
            lab.Dock = DockStyle.Fill;
            lab.TextAlign = ContentAlignment.MiddleCenter;
            lab.Text = ClientCustomClass.GetSoftTitle() + Environment.NewLine + "V" + SelnoRex_Standard_Class.ClientVesion + Environment.NewLine + ClientCustomClass.Company();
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
