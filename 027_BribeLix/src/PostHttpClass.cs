using System;
using System.Data;
using IxvaVio;
using Newtonsoft.Json;

namespace BribeLix
{
    /// <summary>
    /// HTTP POST接口：与远程数据接口同名的方法，参数和结果以文本传递
    /// （数据表、数组为JSON，字节流为Base64）
    /// </summary>
    public class PostHttpClass
    {
        private SelnoRex_Sub_Remoting_Class _RemotingData = new SelnoRex_Sub_Remoting_Class();

        private static string ToJson(object obj)
        {
            if (obj == null)
                return null;
            return JsonConvert.SerializeObject(obj);
        }
        private static string ToBase64(byte[] bytes)
        {
            if (bytes == null)
                return null;
            return Convert.ToBase64String(bytes);
        }
        private static byte[] FromBase64(string text)
        {
            return Convert.FromBase64String(text);
        }
        private static string[] FromJsonArray(string text)
        {
            return JsonConvert.DeserializeObject<string[]>(text);
        }

        #region 客户端注册
        public string ClientIsCreateUser() { return _RemotingData.ClientIsCreateUser.ToString(); }
        public string GetClientRegisterIsAccess() { return _RemotingData.GetClientRegisterIsAccess.ToString(); }
        #endregion

        #region 用户登陆，注册
        public int ClientUserLogin(string userNo, string userPass, string user_online, string user_mac, string computerName, string version) { return SeldeTra_DataBase_Class.ClientUserLogin(userNo, userPass, user_online, user_mac, computerName, version); }
        public string ClientGetUserNo(string userNo) { return SeldeTra_DataBase_Class.ClientGetUserNo(userNo); }
        public bool ClientSetUserOutline(string userNo) { return SeldeTra_DataBase_Class.ServerUserOutline(userNo); }
        public bool ClientUserSetIpAddress(string userNo, string ip) { return SeldeTra_DataBase_Class.ServerUserSetIpAddress(userNo, ip); }
        public bool ClientUserLogoff(string userNo, string userPass) { return SeldeTra_DataBase_Class.ClientUserLogoff(userNo, userPass); }
        public int ClientCreateNewUser(string userNo, string userPass, string UserTName, int UserSex, int UserAge, string UserZW, string WorkGroupId) { return SeldeTra_DataBase_Class.ClientCreateNewUser(userNo, userPass, UserTName, UserSex, UserAge, UserZW, WorkGroupId); }
        #endregion

        #region 用户信息部分
        public int ClientUserTest(string userNo) { return SeldeTra_DataBase_Class.ClientUserTest(userNo); }
        public bool ClientSetUserOnline(string userNo, string user_online, string user_mac, string computerName, string version, string clientIp) { return SeldeTra_DataBase_Class.ClientSetUserOnline(userNo, user_online, user_mac, computerName, version, clientIp); }
        public string ClientGetMyInfo(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientGetMyInfo(userNo)); }
        public bool ClientModifyUserDetail(string userNo, string userPass, string Detail) { return SeldeTra_DataBase_Class.ClientModifyUserDetail(userNo, userPass, Detail); }
        public string ClientGetMyInfoModifyStr(string userNo) { return SeldeTra_DataBase_Class.ClientGetMyInfoModifyStr(userNo); }
        public bool ClientModifyUserInfo(string userNo, string userPass, string UserTName, string UserDetail, string UserTel, string UserMobile, string UserEmail, string UserSex, string UserZW, string UserRemark, string UserAddress, string UserWebSite, string UserAge)
        {
            DataTable userdt = new DataTable(userNo);
            string[] columns = { "UserTName", "UserDetail", "UserTel", "UserMobile", "UserEmail", "UserSex", "UserZW", "UserRemark", "UserAddress", "UserWebSite", "UserAge" };
            foreach (string column in columns)
            {
                userdt.Columns.Add(column);
            }
            userdt.Rows.Add(UserTName, UserDetail, UserTel, UserMobile, UserEmail, UserSex, UserZW, UserRemark, UserAddress, UserWebSite, UserAge);
            return SeldeTra_DataBase_Class.ClientModifyUserInfo(userNo, userPass, userdt);
        }
        public bool ClientModifyUserPassword(string userNo, string userPass, string newPass) { return SeldeTra_DataBase_Class.ClientModifyUserPassword(userNo, userPass, newPass); }
        public string ClientSearchUserList(string userNo, string userName, bool userOnline, int startNum, int endNum) { return ToJson(SeldeTra_DataBase_Class.ClientSearchUserList(userNo, userName, userOnline, startNum, endNum)); }
        public string ClientSearchUserList1(string workGroup, int userSex, string userTel, string userMobile, string userZW, string userMail, bool userOnline, int startNum, int endNum) { return ToJson(SeldeTra_DataBase_Class.ClientSearchUserList(workGroup, userSex, userTel, userMobile, userZW, userMail, userOnline, startNum, endNum)); }
        public string ClientSearchUserList2(string workGroup, string userNo, string userName) { return ToJson(SeldeTra_DataBase_Class.ClientSearchUserList(workGroup, userNo, userName)); }
        public string ClientSearchUserList3(string searchtxt) { return ToJson(SeldeTra_DataBase_Class.ClientSearchUserList(searchtxt)); }
        public string ClientGetAllUserList(string userNo, string pass) { return ToJson(SeldeTra_DataBase_Class.ClientGetAllUserList(userNo, pass)); }
        public string ClientGetOnlineUserList(int startNum, int endNum) { return ToJson(SeldeTra_DataBase_Class.ClientGetOnlineUserList(startNum, endNum)); }
        public string ClientGetOnlineUserList1() { return ToJson(SeldeTra_DataBase_Class.ClientGetOnlineUserList()); }
        public int ClientGetOnlineUserListCount() { return SeldeTra_DataBase_Class.ClientGetOnlineUserListCount(); }
        public int ClientGetUserListCount() { return SeldeTra_DataBase_Class.ClientGetUserListCount(); }
        #endregion

        #region 用户好友，用户列表
        public bool ClientUserFriendGetReset(string userNo) { return SeldeTra_DataBase_Class.ClientUserFriendGetReset(userNo); }
        public bool ClientModifyFriendRemarkName(string userNo, string FriendId, string RemarkName) { return SeldeTra_DataBase_Class.ClientModifyFriendRemarkName(userNo, FriendId, RemarkName); }
        public bool ClientModifyFriendOtherSet(string userNo, string FriendId, string onlinePrompt, string stopMessage) { return SeldeTra_DataBase_Class.ClientModifyFriendOtherSet(userNo, FriendId, onlinePrompt, stopMessage); }
        public string ClientUserFriendGetList(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientUserFriendGetList(userNo)); }
        public string ClientUserFriendGetList1(string userNo, string FriendGroupId) { return ToJson(SeldeTra_DataBase_Class.ClientUserFriendGetList(userNo, FriendGroupId)); }
        public string ClientUserFriendGetOnlineList(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientUserFriendGetOnlineList(userNo)); }
        public string ClientUserFriendGetSubList(string userNo, string FriendGroupId) { return ToJson(SeldeTra_DataBase_Class.ClientUserFriendGetSubList(userNo, FriendGroupId)); }
        public string ClientUserFriendGetGroupList(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientUserFriendGetGroupList(userNo)); }
        public bool ClientUserFriendAdd(string userNo, string FriendId, string FriendRemarkName, string FriendGroupId) { return SeldeTra_DataBase_Class.ClientUserFriendAdd(userNo, FriendId, FriendRemarkName, FriendGroupId); }
        public bool ClientUserFriendDelete(string userNo, string FriendId) { return SeldeTra_DataBase_Class.ClientUserFriendDelete(userNo, FriendId); }
        public bool ClientUserFriendDelete1(string userNo, string FriendId, bool IsOtherUser) { return SeldeTra_DataBase_Class.ClientUserFriendDelete(userNo, FriendId, IsOtherUser); }
        public bool ClientUserFriendGroupAdd(string userNo, string FriendGroupId, string PFriendGroupId, string FriendGroupName, string FriendGroupSort) { return SeldeTra_DataBase_Class.ClientUserFriendGroupAdd(userNo, FriendGroupId, PFriendGroupId, FriendGroupName, FriendGroupSort); }
        public bool ClientUserFriendGroupModify(string userNo, string FriendGroupId, string PFriendGroupId, string FriendGroupName, string FriendGroupSort) { return SeldeTra_DataBase_Class.ClientUserFriendGroupModify(userNo, FriendGroupId, PFriendGroupId, FriendGroupName, FriendGroupSort); }
        public bool ClientUserFriendGroupDelete(string userNo, string FriendGroupId) { return SeldeTra_DataBase_Class.ClientUserFriendGroupDelete(userNo, FriendGroupId); }
        public string ClientGetFriendInfo(string userNo, string FriendId) { return ToJson(SeldeTra_DataBase_Class.ClientGetFriendInfo(userNo, FriendId)); }
        public int ClientGetUserOnlineState(string userNo) { return SeldeTra_DataBase_Class.ClientGetUserOnlineState(userNo); }
        public bool ClientUserFriendAddRequest(string cid, string cDetail, string cRemarkName, string cFriendGroupId, string userNo, string toUserNo) { return SeldeTra_DataBase_Class.ClientUserFriendAddRequest(cid, cDetail, cRemarkName, cFriendGroupId, userNo, toUserNo); }
        public bool ClientUserFriendSetRequest(string cid, string cstate) { return SeldeTra_DataBase_Class.ClientUserFriendSetRequest(cid, cstate); }
        public bool ClientUserFriendSetRequest1(string cid, string cstate, string credetail) { return SeldeTra_DataBase_Class.ClientUserFriendSetRequest(cid, cstate, credetail); }
        public string ClientUserFriendGetRequest(string cid, string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientUserFriendGetRequest(cid, userNo)); }
        public string ClientUserFriendGetRequest1(string userNo, bool IsSender) { return ToJson(SeldeTra_DataBase_Class.ClientUserFriendGetRequest(userNo, IsSender)); }
        public bool ClientUserFriendSetRequestFinish(string cid) { return SeldeTra_DataBase_Class.ClientUserFriendSetRequestFinish(cid); }
        public bool ClientUserFriendSetRequestFinish1(string cid, string cstate) { return SeldeTra_DataBase_Class.ClientUserFriendSetRequestFinish(cid, cstate); }
        public bool ClientUserFriendExist(string userNo, string FriendId) { return SeldeTra_DataBase_Class.ClientUserFriendExist(userNo, FriendId); }
        public bool ClientModifyUserFriendGroup(string userNo, string FriendId, string FriendGroupId) { return SeldeTra_DataBase_Class.ClientModifyUserFriendGroup(userNo, FriendId, FriendGroupId); }
        public string ClientGetUserServerName(string userNo) { return SeldeTra_DataBase_Class.ClientGetUserServerName(userNo); }
        #endregion

        #region 用户头像，工作组，配置，消息
        public bool ClientSetUserIconToImage(string userNo) { return new GetHttpClass(null).ClientSetUserIcon(userNo); }
        public string ClientGetUserIcon(string userNo) { return ToBase64(SeldeTra_DataBase_Class.ClientGetUserIcon(userNo)); }
        public string ClientGetUserPhoto(string userNo) { return ToBase64(SeldeTra_DataBase_Class.ClientGetUserPhoto(userNo)); }
        public bool ClientSetUserIcon(string userNo, string userPass, string icon) { return SeldeTra_DataBase_Class.ClientSetUserIcon(userNo, userPass, FromBase64(icon)); }
        public bool ClientSetUserPhoto(string userNo, string userPass, string photo) { return SeldeTra_DataBase_Class.ClientSetUserPhoto(userNo, userPass, FromBase64(photo)); }
        public string ClientGetUserWorkGroup(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientGetUserWorkGroup(userNo)); }
        public string ClientGetUserWorkGroupId(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientGetUserWorkGroupId(userNo)); }
        public string ClientGetUserWorkGroupRestrict(string workGroupId) { return SeldeTra_DataBase_Class.ClientGetUserWorkGroupRestrict(workGroupId); }
        public string ClientGetUserWorkGroupInfo(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientGetUserWorkGroupInfo(userNo)); }
        public string ClientGetWorkGroupList() { return ToJson(SeldeTra_DataBase_Class.ClientGetWorkGroupList()); }
        public string ClientGetWorkGroupUserList(string workGroupId) { return ToJson(SeldeTra_DataBase_Class.ClientGetWorkGroupUserList(workGroupId)); }
        public string ClientGetWorkGroupUserListAll() { return ToJson(SeldeTra_DataBase_Class.ClientGetWorkGroupUserList()); }
        public string ClientGetWorkGroupOnlineUserCount(string workGroupId) { return ToJson(SeldeTra_DataBase_Class.ClientGetWorkGroupOnlineUserCount(workGroupId)); }
        public string ClientGetUserConfig(string userNo, string ConfigItem) { return SeldeTra_DataBase_Class.ClientGetUserConfig(userNo, ConfigItem); }
        public bool ClientSetUserConfig(string userNo, string userPass, string ConfigItem, string ConfigItemValue) { return SeldeTra_DataBase_Class.ClientSetUserConfig(userNo, userPass, FromJsonArray(ConfigItem), FromJsonArray(ConfigItemValue)); }
        public string ClientGetMappingPortServerList() { return ToJson(SeldeTra_DataBase_Class.ClientGetMappingPortServerList()); }
        public string ClientGetMsgIdList(string userNo, string userPass) { return ToJson(SeldeTra_DataBase_Class.ClientGetMsgIdList(userNo, userPass)); }
        public string ClientGetMsgDetail(string userNo, string CmdId) { return ToBase64(SeldeTra_DataBase_Class.ClientGetMsgDetail(userNo, CmdId)); }
        public bool ClientDoBackMsg(string username, string pass, string msgid, bool isMsgGroup) { return SeldeTra_DataBase_Class.ClientDoBackMsg(username, pass, msgid, isMsgGroup); }
        public string ClientGetDocumentServerListAll() { return ToJson(SeldeTra_DataBase_Class.ClientGetDocumentServerList()); }
        public string ClientGetDocumentServerList(string userNo, bool IsUserOrMsgGroup) { return SeldeTra_DataBase_Class.ClientGetDocumentServerList(userNo, IsUserOrMsgGroup); }
        public string ClientGetNotifyServerList() { return ToJson(SeldeTra_DataBase_Class.ClientGetNotifyServerList()); }
        #endregion

        #region 客户端文件传输
        public bool ClientUserSendFileToUser(string sendid, string ShowText, int SendIsFile, int SendFileCount, string UserNo, string FromUserNo) { return SeldeTra_DataBase_Class.ClientUserSendFileToUser(sendid, ShowText, SendIsFile, SendFileCount, UserNo, FromUserNo); }
        public bool ClientUserSendFileToGroupUser(string sendid, string ShowText, string UserNo, string FromUserNo) { return SeldeTra_DataBase_Class.ClientUserSendFileToGroupUser(sendid, ShowText, FromJsonArray(UserNo), FromUserNo); }
        public bool ClientUserSendFileRecv(string sendid, string UserNo) { return SeldeTra_DataBase_Class.ClientUserSendFileRecv(sendid, UserNo); }
        public string ClientUserSendFileGetList(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientUserSendFileGetList(userNo)); }
        #endregion

        #region 客户端群组部分
        public bool ClientMsgGroupCreate(string msgGroupId, string msgGroupName, string msgGroupDetail, int msgGroupType, string userNo) { return SeldeTra_DataBase_Class.ClientMsgGroupCreate(msgGroupId, msgGroupName, msgGroupDetail, msgGroupType, userNo); }
        public bool ClientMsgGroupModify(string msgGroupId, string msgGroupName, string msgGroupDetail, string msgGroupRemark, string userNo) { return SeldeTra_DataBase_Class.ClientMsgGroupModify(msgGroupId, msgGroupName, msgGroupDetail, msgGroupRemark, userNo); }
        public bool ClientMsgGroupSetName(string msgGroupId, string msgGroupName, string userNo) { return SeldeTra_DataBase_Class.ClientMsgGroupSetName(msgGroupId, msgGroupName, userNo); }
        public bool ClientMsgGroupDel(string msgGroupId, string userNo) { return SeldeTra_DataBase_Class.ClientMsgGroupDel(msgGroupId, userNo); }
        public bool ClientMsgGroupAddUserTo(string msgGroupId, string userNo, string userNolist, int isAdmin) { return SeldeTra_DataBase_Class.ClientMsgGroupAddUserTo(msgGroupId, userNo, FromJsonArray(userNolist), isAdmin); }
        public bool ClientMsgGroupRemoveUser(string msgGroupId, string userNo, string userNolist) { return SeldeTra_DataBase_Class.ClientMsgGroupRemoveUser(msgGroupId, userNo, FromJsonArray(userNolist)); }
        public bool ClientMsgGroupSetUserIsAdmin(string msgGroupId, string userNo, string userNolist, int isAdmin) { return SeldeTra_DataBase_Class.ClientMsgGroupSetUserIsAdmin(msgGroupId, userNo, FromJsonArray(userNolist), isAdmin); }
        public string ClientMsgGroupSearchList(string GroupName) { return ToJson(SeldeTra_DataBase_Class.ClientMsgGroupSearchList(GroupName)); }
        public string ClientMsgGroupGetListAll(int Grouptype) { return ToJson(SeldeTra_DataBase_Class.ClientMsgGroupGetList(Grouptype)); }
        public string ClientMsgGroupGetListPro(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientMsgGroupGetListPro(userNo)); }
        public string ClientMsgGroupGetMsgList(string msgGroupId, string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientMsgGroupGetMsgList(msgGroupId, userNo)); }
        public bool ClientMsgGroupIsGroupUser(string msgGroupId, string userNo) { return SeldeTra_DataBase_Class.ClientMsgGroupIsGroupUser(msgGroupId, userNo); }
        public string ClientMsgGroupGetUserList(string msgGroupId) { return ToJson(SeldeTra_DataBase_Class.ClientMsgGroupGetUserList(msgGroupId)); }
        public string ClientMsgGroupGetOnlineUserList(string msgGroupId) { return ToJson(SeldeTra_DataBase_Class.ClientMsgGroupGetOnlineUserList(msgGroupId)); }
        public bool ClientMsgGroupAddMsgTo(string msgGroupId, string msgId, string userNo, string msgDetail, int msgType) { return SeldeTra_DataBase_Class.ClientMsgGroupAddMsgTo(msgGroupId, msgId, userNo, FromBase64(msgDetail), msgType); }
        public string ClientMsgGroupAddMsgToPro(string msgGroupId, string msgId, string userNo, string msgDetail, int msgType) { return SeldeTra_DataBase_Class.ClientMsgGroupAddMsgToPro(msgGroupId, msgId, userNo, FromBase64(msgDetail), msgType); }
        public string ClientMsgGroupInfo(string msgGroupId) { return ToJson(SeldeTra_DataBase_Class.ClientMsgGroupInfo(msgGroupId)); }
        public bool ClientMsgGroupSetMsgPrompt(string msgGroupId, string userNo, int ists) { return SeldeTra_DataBase_Class.ClientMsgGroupSetMsgPrompt(msgGroupId, userNo, ists); }
        public bool ClientMsgGroupAddRequest(string msgGroupId, string userNo, string Detail) { return SeldeTra_DataBase_Class.ClientMsgGroupAddRequest(msgGroupId, userNo, Detail); }
        public bool ClientMsgGroupAddRequestSetState(string cid, string msgGroupId, string userNo, string detail, int cState) { return SeldeTra_DataBase_Class.ClientMsgGroupAddRequestSetState(cid, msgGroupId, userNo, detail, cState); }
        public string ClientMsgGroupAddRequestUserGet(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientMsgGroupAddRequestUserGet(userNo)); }
        public string ClientMsgGroupAddRequestUserGet1(string userNo, string cid) { return ToJson(SeldeTra_DataBase_Class.ClientMsgGroupAddRequestUserGet(userNo, cid)); }
        public string ClientMsgGroupAddRequestGet(string msgGroupId, string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientMsgGroupAddRequestGet(msgGroupId, userNo)); }
        public bool ClientRecordSoundSendTo(string userNo, string sendToUserNo, string record) { return SeldeTra_DataBase_Class.ClientRecordSoundSendTo(userNo, sendToUserNo, FromBase64(record)); }
        public string ClientRecordSoundGet(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientRecordSoundGet(userNo)); }
        public string ClientPluginMsgGet(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientPluginMsgGet(userNo)); }
        #endregion

        #region 版本 升级端口 角色
        public string GetSoftwareVersion() { return ToJson(SeldeTra_DataBase_Class.GetSoftwareVersion); }
        public int ClientGetUpdatePort() { return SeldeTra_DataBase_Class.GetUpdatePort(); }
        public string ClientUserRoleGet(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientUserRoleGet(userNo)); }
        #endregion

        #region 消息公告部分
        public string ClinetNotifyGetNewList(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClinetNotifyGetNewList(userNo)); }
        public string ClientNotifyUserGetList(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientNotifyGetList(userNo)); }
        public string ClientNotifyGetList(string userNo, string title, int NotifyType, DateTime StartDate, DateTime EndDate) { return ToJson(SeldeTra_DataBase_Class.ClientNotifyGetList(userNo, title, NotifyType, StartDate, EndDate)); }
        public string ClientNotifyGetMySendList(string userNo) { return ToJson(SeldeTra_DataBase_Class.ClientNotifyGetMySendList(userNo)); }
        public string ClientNotifyDetail(string notifyId) { return ToJson(SeldeTra_DataBase_Class.ClientNotifyDetail(notifyId)); }
        public string ClientNotifyGetReader(string notifyId) { return ToJson(SeldeTra_DataBase_Class.ClientNotifyGetReader(notifyId)); }
        public bool ClientNotifyAdd(string NotifyId, string NotifyTitle, string NotifyDetail, string NotifyFiles, string NotifyTo, int NotifyType, string NotifyAddrss, int NotifyForce, string NotifySender) { return SeldeTra_DataBase_Class.ClientNotifyAdd(NotifyId, NotifyTitle, FromBase64(NotifyDetail), NotifyFiles, NotifyTo, NotifyType, NotifyAddrss, NotifyForce, NotifySender); }
        public bool ClientNotifySetReaded(string notifyId, string userNo) { return SeldeTra_DataBase_Class.ClientNotifySetReaded(notifyId, userNo); }
        public bool ClientNotifyDelete(string notifyId) { return SeldeTra_DataBase_Class.ClientNotifyDelete(notifyId); }
        #endregion

        #region License
        public string ClientLicenseGetInfo() { return ToBase64(_RemotingData.ClientLicenseGetInfo()); }
        public bool ClientLicenseGetWatchMsg() { return _RemotingData.ClientLicenseGetWatchMsg(); }
        public bool ClientLicenseGetIsHideTopUser() { return _RemotingData.ClientLicenseGetIsHideTopUser(); }
        public bool ClientLicenseGetRoamMsg() { return _RemotingData.ClientLicenseGetRoamMsg(); }
        #endregion

        #region 消息的漫游
        public bool ClientSaveMsgToServerDatabase(string cmdid, string userNo, string sender, string MsgByte, int msgType) { return SeldeTra_DataBase_Class.ClientSaveMsgToServerDatabase(cmdid, userNo, sender, FromBase64(MsgByte), msgType); }
        public string ClientLoadRoamMsgIdList(string userNo, string userPass, DateTime startDate, DateTime endDate) { return ToJson(SeldeTra_DataBase_Class.ClientLoadRoamMsgIdList(userNo, userPass, startDate, endDate)); }
        public string ClientGetRoamMsgDetail(string userNo, string CmdId) { return ToBase64(SeldeTra_DataBase_Class.ClientGetRoamMsgDetail(userNo, CmdId)); }
        public string ClientLoadRoamGroupMsgIdList(string msgGroupId, string userNo, string userPass, DateTime startDate, DateTime endDate) { return ToJson(SeldeTra_DataBase_Class.ClientLoadRoamGroupMsgIdList(msgGroupId, userNo, userPass, startDate, endDate)); }
        public string ClientGetRoamGroupMsgDetail(string userNo, string CmdId) { return ToJson(SeldeTra_DataBase_Class.ClientGetRoamGroupMsgDetail(userNo, CmdId)); }
        #endregion
    }
}
