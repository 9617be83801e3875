using System;
using System.Windows.Forms;
using CysabexStudioClass;

namespace MiviLix
{
    /// <summary>
    /// 创建会议室 (Name为新会议室ID)
    /// </summary>
    public partial class CreateRoom : Form
    {
        public NetmeetingMainHome MT;

        public CreateRoom()
        {
            InitializeComponent();
            cmbRoomType.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            //RoomType:0是视频 1是音频
            bool b = MT._SNCMeet.CreateRoom(this.Name, txtRoomName.Text.Trim(), txtPassword.Text, txtRoomDetail.Text, cmbRoomType.SelectedIndex.ToString(), MT._SNC._UserId);
            if (!b)
            {
                Dialog.ShowMsgBox("会议室创建失败!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
