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
    /// 添加联系人：向对方（Name 为对方编号）发送好友请求（ClientUserFriendAddRequest + UADD）
    /// </summary>
    public class AddUserToFriend : Form
    {
        public MainHome MT;
        private TextBox _Detail = new TextBox();
        private TextBox _Remark = new TextBox();
        private ComboBox _Group = new ComboBox();

        public AddUserToFriend()
        {
            Size = new Size(340, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Label l1 = new Label();
            l1.Text = "验证信息:";
            l1.Location = new Point(10, 12);
            l1.AutoSize = true;
            _Detail.Location = new Point(90, 10);
            _Detail.Width = 220;
            Label l2 = new Label();
            l2.Text = "备注名称:";
            l2.Location = new Point(10, 44);
            l2.AutoSize = true;
            _Remark.Location = new Point(90, 42);
            _Remark.Width = 220;
            Label l3 = new Label();
            l3.Text = "分组:";
            l3.Location = new Point(10, 76);
            l3.AutoSize = true;
            _Group.Location = new Point(90, 74);
            _Group.Width = 220;
            _Group.DropDownStyle = ComboBoxStyle.DropDownList;
            Button ok = new Button();
            ok.Text = "发送";
            ok.Location = new Point(235, 150);
            ok.Click += new EventHandler(Ok_Click);
            Controls.AddRange(new Control[] { l1, _Detail, l2, _Remark, l3, _Group, ok });
            Load += new EventHandler(AddUserToFriend_Load);
        }

        private void AddUserToFriend_Load(object sender, EventArgs e)
        {
            DataTable dt = ClientServerDataClass.ClientUserFriendGetGroupList(ClientStaticDataClass.UserNo);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    string id = dr["FriendGroupId"].ToString();
                    if (id == "MyOtherLinkUser" + ClientStaticDataClass.UserNo || id == "MyBlackUser" + ClientStaticDataClass.UserNo)
                    {
                        continue;
                    }
                    _Group.Items.Add(new KeyValuePairItem(id, dr["FriendGroupName"].ToString()));
                }
            }
            if (_Group.Items.Count > 0)
            {
                _Group.SelectedIndex = 0;
            }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            if (Name == null || Name == "" || Name == ClientStaticDataClass.UserNo)
            {
                return;
            }
            string cid = Guid.NewGuid().ToString("N");
            string groupId = _Group.SelectedItem == null ? "MyFriend" + ClientStaticDataClass.UserNo : ((KeyValuePairItem)_Group.SelectedItem).Key;
            if (!ClientServerDataClass.ClientUserFriendAddRequest(cid, _Detail.Text.Trim(), _Remark.Text.Trim(), groupId, ClientStaticDataClass.UserNo, Name))
            {
                Dialog.ShowMsgBox("发送添加联系人请求失败!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
            sns.Id = cid;
            sns.DataHead = "UADD";
            sns.UserNo = ClientStaticDataClass.UserNo;
            sns.ToUserNo = Name;
            MT.SendDataToServer(sns);
            Close();
        }

        private class KeyValuePairItem
        {
            public string Key;
            public string Value;

            public KeyValuePairItem(string key, string value)
            {
                Key = key;
                Value = value;
            }

            public override string ToString()
            {
                return Value;
            }
        }
    }
}
