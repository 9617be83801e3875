using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MiviLix
{
    /// <summary>
    /// 课堂教室
    /// </summary>
    public partial class RoomNetClassMeetingForm : Form, RoomInterface
    {
        public string _RoomId { get; set; }
        public string _CreateUserId;
        public RoomListViewItem _RLV;
        public NetmeetingMainHome MT;
        /// <summary>
        /// 与会人员 UserId, UserName, UserPlayId
        /// </summary>
        public DataTable _UserPlayList;

        public RoomNetClassMeetingForm()
        {
            InitializeComponent();
            _UserPlayList = new DataTable("_UserList");
            _UserPlayList.Columns.Add("UserId");
            _UserPlayList.Columns.Add("UserName");
            _UserPlayList.Columns.Add("UserPlayId");
            dataUserList.DataSource = _UserPlayList;
        }

        private void RoomNetClassMeetingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                MT._SNCMeet.LogoutRoom(_RoomId, MT._SNC._UserId);
            }
            catch { }
        }

        public void OnUserLogin(string userid, string username, bool IsLogin)
        {
            DataRow[] drs = _UserPlayList.Select("UserId='" + (userid ?? "").Replace("'", "''") + "'");
            if (IsLogin)
            {
                if (drs.Length > 0) return;
                DataRow dr = _UserPlayList.NewRow();
                dr["UserId"] = userid;
                dr["UserName"] = username;
                dr["UserPlayId"] = (_UserPlayList.Rows.Count + 1).ToString();
                _UserPlayList.Rows.Add(dr);
                RecvMsg("系统提示:" + username + "进入教室。", Color.Green);
            }
            else if (drs.Length > 0)
            {
                RecvMsg("系统提示:" + drs[0]["UserName"].ToString() + "退出教室。", Color.Green);
                drs[0].Delete();
                _UserPlayList.AcceptChanges();
            }
        }

        public void RecvMsg(string msg, Color msgcolor)
        {
            showMsgInfoBox.SelectionStart = showMsgInfoBox.TextLength;
            showMsgInfoBox.SelectionColor = msgcolor;
            showMsgInfoBox.AppendText(msg + "\n");
            showMsgInfoBox.ScrollToCaret();
        }
    }
}
