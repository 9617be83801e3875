using System.Drawing;

namespace MiviLix
{
    /// <summary>
    /// 会议室窗口接口
    /// </summary>
    public interface RoomInterface
    {
        string Name { get; set; }
        string _RoomId { get; }
        void Close();
        void Activate();
        void OnUserLogin(string userid, string username, bool IsLogin);
        void RecvMsg(string msg, Color msgcolor);
    }
}
