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
    /// 本人在群组中的名片
    /// </summary>
    public class MsgGroupSetUserName : Form
    {
        public string _UserName;
        public string _MsgGroupId;
        public string _UserNo;
        private TextBox _Name = new TextBox();

        public MsgGroupSetUserName()
        {
            Size = new Size(300, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            _Name.Location = new Point(10, 12);
            _Name.Width = 265;
            _Name.MaxLength = 50;
            Button ok = new Button();
            ok.Text = "确定";
            ok.Location = new Point(200, 44);
            ok.Click += delegate
            {
                if (ClientServerDataClass.ClientMsgGroupSetUserName(_MsgGroupId, _UserNo, _Name.Text.Trim()))
                {
                    _UserName = _Name.Text.Trim();
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };
            Controls.Add(_Name);
            Controls.Add(ok);
            AcceptButton = ok;
            Load += delegate { _Name.Text = _UserName ?? ""; };
        }
    }
}
