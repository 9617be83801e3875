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
    /// 设置联系人的备注名称
    /// </summary>
    public class UserSetRemarkName : Form
    {
        public MainHome MT;
        public CysabexUserTreeNode Stn;
        private TextBox _Name = new TextBox();

        public UserSetRemarkName()
        {
            Size = new Size(300, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            _Name.Location = new Point(10, 12);
            _Name.Width = 265;
            _Name.MaxLength = 50;
            Button ok = new Button();
            ok.Text = "确定";
            ok.Location = new Point(200, 44);
            ok.Click += new EventHandler(Ok_Click);
            Controls.Add(_Name);
            Controls.Add(ok);
            AcceptButton = ok;
            Load += delegate { _Name.Text = Stn == null || Stn.Text == Stn._UserTName ? "" : Stn.Text; };
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (Stn == null)
            {
                return;
            }
            if (ClientServerDataClass.ClientModifyFriendRemarkName(ClientStaticDataClass.UserNo, Stn._UserNo, _Name.Text.Trim()))
            {
                Stn.Text = _Name.Text.Trim() == "" ? Stn._UserTName : _Name.Text.Trim();
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
