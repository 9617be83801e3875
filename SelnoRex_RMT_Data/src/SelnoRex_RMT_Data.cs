using System;
using System.Data;

namespace SelnoRex_RMT_Data
{
    /// <summary>
    /// 子服务器数据服务的远程接口（客户端通过Remoting调用，BribeLix.SelnoRex_Sub_Remoting_Class实现）
    /// </summary>
    public interface SelnoRex_RMT_Data
    {
        string Company { get; }
        DateTime SubServerDateTime { get; }
        void Dispose();
        bool ClientIsCreateUser { get; }
        int ClientUserLogin(string userNo, string userPass, string user_online, string user_mac, string computerName, string version);
        string ClientGetUserNo(string userNo);
        bool ClientSetUserOutline(string userNo);
        bool ClientUserSetIpAddress(string userNo, string ip);
        bool ClientUserLogoff(string userNo, string userPass);
        bool ClientSetUserOnline(string userNo, string user_online, string user_mac);
        bool ClientSetUserOnline(string userNo, string user_online, string user_mac, string computerName, string version, string clientIp);
        DataTable ClientGetMyInfo(string userNo);
        bool ClientModifyUserDetail(string userNo, string userPass, string Detail);
        string ClientGetMyInfoModifyStr(string userNo);
        bool ClientModifyUserInfo(string userNo, string userPass, DataTable userdt);
        bool ClientModifyUserPassword(string userNo, string userPass, string newPass);
        DataTable ClientSearchUserList(string userNo, string userName, bool userOnline, int startNum, int endNum);
        DataTable ClientSearchUserList(string workGroup, int userSex, string userTel, string userMobile, string userZW, string userMail, bool userOnline, int startNum, int endNum);
        DataTable ClientSearchUserList(string workGroup, string userNo, string userName);
        DataTable ClientSearchUserList(string searchtxt);
        DataTable ClientGetAllUserList(string userNo, string pass);
        DataTable ClientGetOnlineUserList(int startNum, int endNum);
        DataTable ClientGetOnlineUserList();
        int ClientGetOnlineUserListCount();
        int ClientGetUserListCount();
        bool ClientUserFriendGetReset(string userNo);
        bool ClientModifyFriendRemarkName(string userNo, string FriendId, string RemarkName);
        bool ClientModifyFriendOtherSet(string userNo, string FriendId, string onlinePrompt, string stopMessage);
        DataTable ClientUserFriendGetList(string userNo);
        DataTable ClientUserFriendGetList(string userNo, string FriendGroupId);
        DataTable ClientUserFriendGetOnlineList(string userNo);
        DataTable ClientUserFriendGetSubList(string userNo, string FriendGroupId);
        DataTable ClientUserFriendGetGroupList(string userNo);
        bool ClientUserFriendAdd(string userNo, string FriendId, string FriendRemarkName, string FriendGroupId);
        bool ClientUserFriendDelete(string userNo, string FriendId);
        bool ClientUserFriendDelete(string userNo, string FriendId, bool IsOtherUser);
        bool ClientUserFriendGroupAdd(string userNo, string FriendGroupId, string PFriendGroupId, string FriendGroupName, string FriendGroupSort);
        bool ClientUserFriendGroupModify(string userNo, string FriendGroupId, string PFriendGroupId, string FriendGroupName, string FriendGroupSort);
        bool ClientUserFriendGroupDelete(string userNo, string FriendGroupId);
        DataTable ClientGetFriendInfo(string userNo, string FriendId);
        int ClientGetUserOnlineState(string userNo);
        bool ClientUserFriendAddRequest(string cid, string cDetail, string cRemarkName, string cFriendGroupId, string userNo, string toUserNo);
        bool ClientUserFriendSetRequest(string cid, string cstate);
        bool ClientUserFriendSetRequest(string cid, string cstate, string credetail);
        DataTable ClientUserFriendGetRequest(string cid, string userNo);
        DataTable ClientUserFriendGetRequest(string userNo, bool IsSender);
        bool ClientUserFriendSetRequestFinish(string cid);
        bool ClientUserFriendSetRequestFinish(string cid, string cstate);
        bool ClientUserFriendExist(string userNo, string FriendId);
        bool ClientModifyUserFriendGroup(string userNo, string FriendId, string FriendGroupId);
        string ClientGetUserServerName(string userNo);
        byte[] ClientGetUserIcon(string userNo);
        byte[] ClientGetUserPhoto(string userNo);
        bool ClientSetUserIcon(string userNo, string userPass, byte[] bytes);
        bool ClientSetUserPhoto(string userNo, string userPass, byte[] bytes);
        string[] ClientGetUserWorkGroup(string userNo);
        string[] ClientGetUserWorkGroupId(string userNo);
        string ClientGetUserWorkGroupRestrict(string workGroupId);
        string[] ClientGetUserWorkGroupInfo(string userNo);
        DataTable ClientGetWorkGroupList();
        DataTable ClientGetWorkGroupUserList(string workgroupid);
        DataTable ClientGetWorkGroupUserList();
        string ClientGetUserConfig(string userNo, string ConfigItem);
        bool ClientSetUserConfig(string userNo, string userPass, string[] ConfigItem, string[] ConfigItemValue);
        DataTable ClientGetMappingPortServerList();
        string[] ClientGetMsgIdList(string userNo, string userPass);
        byte[] ClientGetMsgDetail(string userNo, string CmdId);
        bool ClientDoBackMsg(string username, string pass, string msgid, bool isMsgGroup);
        DataTable ClientGetDocumentServerList();
        string ClientGetDocumentServerList(string userNo, bool IsUserOrMsgGroup);
        DataTable ClientGetNotifyServerList();
        bool ClientUserSendFileToUser(string sendid, string ShowText, int SendIsFile, int SendFileCount, string UserNo, string FromUserNo);
        bool ClientUserSendFileToGroupUser(string sendid, string ShowText, string[] UserNo, string FromUserNo);
        bool ClientUserSendFileRecv(string sendid, string UserNo);
        DataTable ClientUserSendFileGetList(string userNo);
        bool ClientMsgGroupCreate(string msgGroupId, string msgGroupName, string msgGroupDetail, int msgGroupType, string userNo);
        bool ClientMsgGroupModify(string msgGroupId, string msgGroupName, string msgGroupDetail, string msgGroupRemark, string userNo);
        bool ClientMsgGroupSetName(string msgGroupId, string msgGroupName, string userNo);
        bool ClientMsgGroupSetUserName(string msgGroupId, string userNo, string MsgGroupUserName);
        bool ClientMsgGroupDel(string msgGroupId, string userNo);
        bool ClientMsgGroupAddUserTo(string msgGroupId, string userNo, string[] userNolist, int isAdmin);
        bool ClientMsgGroupRemoveUser(string msgGroupId, string userNo, string[] userNolist);
        bool ClientMsgGroupSetUserIsAdmin(string msgGroupId, string userNo, string[] userNolist, int isAdmin);
        DataTable ClientMsgGroupSearchList(string GroupName);
        DataTable ClientMsgGroupGetList(int Grouptype);
        DataTable ClientMsgGroupGetList(string userNo);
        DataTable ClientMsgGroupGetMsgList(string msgGroupId, string userNo);
        bool ClientMsgGroupIsGroupUser(string msgGroupId, string userNo);
        DataTable ClientMsgGroupGetUserList(string msgGroupId);
        DataTable ClientMsgGroupGetOnlineUserList(string msgGroupId);
        string ClientMsgGroupAddMsgToPro(string msgGroupId, string msgId, string userNo, byte[] msgDetail, int msgType);
        DataTable ClientMsgGroupInfo(string msgGroupId);
        bool ClientMsgGroupSetMsgPrompt(string msgGroupId, string userNo, int ists);
        bool ClientMsgGroupAddRequest(string msgGroupId, string userNo, string Detail);
        bool ClientMsgGroupAddRequestSetState(string cid, string msgGroupId, string userNo, string detail, int cState);
        DataTable ClientMsgGroupAddRequestUserGet(string userNo);
        DataTable ClientMsgGroupAddRequestUserGet(string userNo, string cid);
        DataTable ClientMsgGroupAddRequestGet(string msgGroupId, string userNo);
        bool ClientRecordSoundSendTo(string userNo, string sendToUserNo, byte[] record);
        DataTable ClientRecordSoundGet(string userNo);
        DataTable ClientPluginMsgGet(string userNo);
        string[] GetSoftwareVersion { get; }
        int ClientGetUpdatePort { get; }
        DataTable ClientUserRoleGet(string userNo);
        DataTable ClinetNotifyGetNewList(string userNo);
        DataTable ClientNotifyGetList(string userNo);
        DataTable ClientNotifyGetList(string userNo, string title, int NotifyType, DateTime StartDate, DateTime EndDate);
        DataTable ClientNotifyGetMySendList(string userNo);
        DataTable ClientNotifyDetail(string notifyId);
        DataTable ClientNotifyGetReader(string notifyId);
        bool ClientNotifyAdd(string NotifyId, string NotifyTitle, byte[] NotifyDetail, string NotifyFiles, string NotifyTo, int NotifyType, string NotifyAddrss, int NotifyForce, string NotifySender);
        bool ClientNotifySetReaded(string notifyId, string userNo);
        bool ClientNotifyDelete(string notifyId);
        DataTable ClientLinkLabelGetList();
        byte[] ClientLicenseGetInfo();
        bool ClientLicenseGetWatchMsg();
        bool ClientLicenseGetIsHideTopUser();
        bool ClientLicenseGetRoamMsg();
        bool ClientSaveMsgToServerDatabase(string cmdid, string userNo, string sender, byte[] MsgByte, int msgType);
        string[] ClientLoadRoamMsgIdList(string userNo, string userPass, DateTime startDate, DateTime endDate);
        byte[] ClientGetRoamMsgDetail(string userNo, string CmdId);
        string[] ClientLoadRoamGroupMsgIdList(string msgGroupId, string userNo, string userPass, DateTime startDate, DateTime endDate);
        DataTable ClientGetRoamGroupMsgDetail(string userNo, string CmdId);
    }
}
