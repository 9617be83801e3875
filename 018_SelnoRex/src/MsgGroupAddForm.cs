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
    /// 新建群组（本人为创建者）
    /// </summary>
    public class MsgGroupAddForm : Form
    {
        private TextBox _Name = new TextBox();
        private TextBox _Detail = new TextBox();

        public MsgGroupAddForm()
        {
            Text = "新建群组";
            Size = new Size(320, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Label l1 = new Label();
            l1.Text = "群组名称:";
            l1.Location = new Point(10, 14);
            l1.AutoSize = true;
            _Name.Location = new Point(80, 10);
            _Name.Width = 210;
            _Name.MaxLength = 100;
            Label l2 = new Label();
            l2.Text = "说明:";
            l2.Location = new Point(10, 46);
            l2.AutoSize = true;
            _Detail.Location = new Point(80, 42);
            _Detail.Size = new Size(210, 60);
            _Detail.Multiline = true;
            Button ok = new Button();
            ok.Text = "创建";
            ok.Location = new Point(215, 120);
            ok.Click += delegate
            {
                if (_Name.Text.Trim() == "")
                {
                    return;
                }
                if (ClientServerDataClass.ClientMsgGroupCreate(ClientStaticDataClass.GetNumId(), _Name.Text.Trim(), _Detail.Text.Trim(), 0, ClientStaticDataClass.UserNo))
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };
            Controls.AddRange(new Control[] { l1, _Name, l2, _Detail, ok });
        }
    }
}
