using System.Windows.Forms;

namespace MiviLix
{
    /// <summary>
    /// 会议室列表项 (Name为会议室ID)
    /// </summary>
    public class RoomListViewItem : ListViewItem
    {
        public string _CreateUser;
        public string _RoomDetail;
        /// <summary>
        /// 0是视频 1是音频
        /// </summary>
        public int _RoomType;
        public RoomNetMeetingFrom _RNMF;
        public RoomNetClassMeetingForm _RNClassForm;
    }
}
