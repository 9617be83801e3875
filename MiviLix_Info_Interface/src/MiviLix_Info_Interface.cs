using System.Data;

namespace MiviLix_Info_Interface
{
    /// <summary>
    /// 会议信息服务器远程接口 (tcp://host:10999/MiviLixClass, TorbeMex.MiviLixClass实现)
    /// </summary>
    public interface MiviLix_Info_Interface
    {
        string TestConn();
        DataTable GetRoomList();
        bool CreateRoom(string RoomId, string RoomName, string RoomPass, string RoomDetail, string RoomType, string UserId);
        bool DeleteRoom(string RoomId, string RoomPass, string UserId);
        DataTable GetRoomUserList(string RoomId);
        bool LoginRoom(string UserId, string UserName, string RoomId, string RoomPass);
        void LogoutRoom(string RoomId, string UserId);
        void LogoutRoom(string UserId);
    }
}
