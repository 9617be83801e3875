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
    /// 群组资料：名称、说明与成员；非成员可申请加入
    /// </summary>
    public class MsgGroupShowInfo : Form
    {
        public MainHome MT;
        public string _MsgGroupId;
        private Label _Info = new Label();
        private ListBox _Users = new ListBox();
        private Button _Join = new Button();

        public MsgGroupShowInfo()
        {
            Size = new Size(360, 320);
            StartPosition = FormStartPosition.CenterScreen;
            _Info.Dock = DockStyle.Top;
            _Info.Height = 70;
            _Info.Padding = new Padding(6);
            _Users.Dock = DockStyle.Fill;
            _Join.Text = "申请加入";
            _Join.Dock = DockStyle.Bottom;
            _Join.Visible = false;
            _Join.Click += delegate
            {
                MsgGroupAddRequestForm f = new MsgGroupAddRequestForm();
                f.MT = MT;
                f.Name = _MsgGroupId;
                f.ShowDialog();
                f.Dispose();
            };
            Controls.Add(_Users);
            Controls.Add(_Info);
            Controls.Add(_Join);
            Load += new EventHandler(MsgGroupShowInfo_Load);
        }

        private void MsgGroupShowInfo_Load(object sender, EventArgs e)
        {
            DataTable dt = ClientServerDataClass.ClientMsgGroupInfo(_MsgGroupId);
            if (dt != null && dt.Rows.Count > 0)
            {
                _Info.Text = dt.Rows[0]["MsgGroupName"].ToString() + Environment.NewLine + dt.Rows[0]["MsgGroupDetail"].ToString();
            }
            DataTable users = ClientServerDataClass.ClientMsgGroupGetUserList(_MsgGroupId);
            bool member = false;
            if (users != null)
            {
                foreach (DataRow dr in users.Rows)
                {
                    _Users.Items.Add(dr["UserNo"].ToString());
                    member |= dr["UserNo"].ToString() == ClientStaticDataClass.UserNo;
                }
            }
            _Join.Visible = !member;
        }
    }
}
