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
    /// 公告窗口：有 _Nid 时显示该公告并记为已读；否则发布新公告（全体、部门或指定用户）
    /// </summary>
    public class NotifyNew : Form
    {
        public MainHome MT;
        public string _Nid;
        public bool _AllUsers;
        public bool _WorkGroup;
        public bool _Users;
        public string _SendToUserName;
        public string _SendToUserNo;

        private TextBox _Title = new TextBox();
        private TextBox _To = new TextBox();
        private RichTextBox _Detail = new RichTextBox();
        private CheckBox _Force = new CheckBox();
        private Button _Send = new Button();

        public NotifyNew()
        {
            Text = "公告";
            Size = new Size(520, 400);
            _Title.Dock = DockStyle.Top;
            _To.Dock = DockStyle.Top;
            _Detail.Dock = DockStyle.Fill;
            Panel bottom = new Panel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 32;
            _Force.Text = "强制提醒";
            _Force.Location = new Point(8, 6);
            _Send.Text = "发布";
            _Send.Location = new Point(400, 4);
            _Send.Click += new EventHandler(Send_Click);
            bottom.Controls.Add(_Force);
            bottom.Controls.Add(_Send);
            Controls.Add(_Detail);
            Controls.Add(_To);
            Controls.Add(_Title);
            Controls.Add(bottom);
            Load += new EventHandler(NotifyNew_Load);
        }

        private void NotifyNew_Load(object sender, EventArgs e)
        {
            if (_Nid == null)
            {
                _To.Text = _SendToUserNo ?? "";
                _To.Enabled = _Users || _WorkGroup;
                return;
            }
            _Title.ReadOnly = true;
            _To.Visible = false;
            _Detail.ReadOnly = true;
            _Send.Visible = false;
            _Force.Visible = false;
            DataTable dt = ClientServerDataClass.ClientNotifyDetail(_Nid);
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            Text = dt.Rows[0]["NotifyTitle"].ToString();
            _Title.Text = Text + "  " + dt.Rows[0]["NotifySender"].ToString() + "  " + dt.Rows[0]["NotifyDateTime"].ToString();
            byte[] b = dt.Rows[0]["NotifyDetail"] as byte[];
            string detail = b == null ? "" : Encoding.UTF8.GetString(b);
            if (detail.StartsWith(@"{\rtf"))
            {
                _Detail.Rtf = detail;
            }
            else
            {
                _Detail.Text = detail;
            }
            ClientServerDataClass.ClientNotifySetReaded(_Nid, ClientStaticDataClass.UserNo);
        }

        /// <summary>
        /// 发布：NotifyType 0 全体，1 部门，2 用户；NotifyTo 为逗号分隔的编号
        /// </summary>
        private void Send_Click(object sender, EventArgs e)
        {
            if (_Title.Text.Trim() == "")
            {
                return;
            }
            int type = _Users && _To.Text.Trim() != "" ? 2 : (_WorkGroup && _To.Text.Trim() != "" ? 1 : 0);
            if (type == 0 && !_AllUsers)
            {
                SelnoRex_UserRole_Class.ShowFalseMsgBox();
                return;
            }
            bool ok = ClientServerDataClass.ClientNotifyAdd(Guid.NewGuid().ToString("N"), _Title.Text.Trim(), Encoding.UTF8.GetBytes(_Detail.Text), "",
                _To.Text.Trim(), type, "", _Force.Checked ? 1 : 0, ClientStaticDataClass.UserNo);
            if (ok)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
