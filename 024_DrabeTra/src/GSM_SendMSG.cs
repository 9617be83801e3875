using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CysabexStudioClass;

namespace DrabeTra
{
    /// <summary>
    /// 发送手机短信：收件人先为菜单所选用户，可在 GSM_SelectUsers 中重新选择；发送时每个收件人交给 MTClass.SendMsgToServer
    /// </summary>
    public partial class GSM_SendMSG : Form
    {
        public GSM_Plugins_Class MTClass;
        public string _ToUserNo;
        public string _ToUserName;
        public string _ToUserMobile;
        private List<string> _UserNoList = new List<string>();
        private List<string> _UserNameList = new List<string>();
        private List<string> _UserMobileList = new List<string>();

        public GSM_SendMSG()
        {
            InitializeComponent();
        }

        private void GSM_SendMSG_Load(object sender, EventArgs e)
        {
            _UserNoList.Add(_ToUserNo);
            _UserNameList.Add(_ToUserName);
            _UserMobileList.Add(_ToUserMobile ?? "");
            ShowToUsers();
        }

        private void ShowToUsers()
        {
            txtToUsers.Text = string.Join(";", _UserNameList.ToArray());
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            GSM_SelectUsers _SelectUsers = new GSM_SelectUsers();
            _SelectUsers.MTClass = MTClass;
            _SelectUsers._DUserNo = string.Join(";", _UserNoList.ToArray());
            _SelectUsers._DUserName = string.Join(";", _UserNameList.ToArray());
            _SelectUsers._DUserMobile = string.Join(",", _UserMobileList.ToArray());
            if (_SelectUsers.ShowDialog(this) != DialogResult.OK) return;
            _UserNoList = _SelectUsers._SelectUserNoList;
            _UserNameList = _SelectUsers._SelectUserNameList;
            _UserMobileList = _SelectUsers._SelectUserMobileList;
            ShowToUsers();
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            if (txtMsg.Text.Trim() == "")
            {
                Dialog.ShowMsgBox("请输入短信内容!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            for (int i = 0; i < _UserNoList.Count; i++)
            {
                MTClass.SendMsgToServer(_UserNoList[i], _UserNameList[i], _UserMobileList[i], txtMsg.Text);
            }
            this.Close();
        }
    }
}
