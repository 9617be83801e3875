using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

using MineVo;
using CysabexStudioClass;
using CysabexStudioClass.Drawing;

namespace IxvaVio
{
    /// <summary>
    /// 数据库类
    /// </summary>
    public class SeldeTra_DataBase_Class
    {
        /// <summary>
        /// Backing cache for SubServerName. It is public, so other code may assign it before the
        /// first read; the getter only calls IxvaVio.GetServerName while the field is still null.
        /// </summary>
        public static string _SubServerName = null;
        /// <summary>
        /// 服务器名称
        /// </summary>
        public static string SubServerName
        {
            get
            {
                // The lookup runs once and is then reused; if GetServerName returns null, the next
                // access asks again because the field stays null.
                if (_SubServerName == null)
                {
                    // The value fetched here is used in two ways below: as the second argument to
                    // CysabexJM.JMin for every connection string, and as the server name written
                    // into UserOnlineList rows by ClientSetUserOnline.
                    _SubServerName = IxvaVio.GetServerName();
                }
                return _SubServerName;
            }
        }
        /// <summary>
        /// Holds the raw first line of ConfigDataBaseType.ini once read, so the file is opened at
        /// most once while a non-null line is cached.
        /// </summary>
        public static string _DataBaseTypeStr = null;
        /// <summary>
        /// 数据库类型
        /// </summary>
        public static MineVo.DataBaseType _DataBaseType
        {
            get
            {
                if (_DataBaseTypeStr == null)
                {
                    // The default is set before the file is touched, so a missing SubConfig
                    // folder, a missing file or any exception while opening it still ends with SQL
                    // Server.
                    _DataBaseTypeStr = "SQL";
                    StreamReader mysr = null;
                    try
                    {
                        // The file is found relative to the application base directory, not the
                        // current directory, and is read as UTF-8; only its first line matters.
                        mysr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigDataBaseType.ini"), System.Text.Encoding.UTF8);
                        _DataBaseTypeStr = mysr.ReadLine();
                    }
                    catch { }
                    // The reader is closed outside the try, so the handle is released whether
                    // ReadLine succeeded or threw.
                    if (mysr != null)
                    {
                        mysr.Close();
                        mysr.Dispose();
                    }
                }
                // The comparison is made case-insensitive by ToUpper: a line of "mysql" or "MySQL"
                // selects MySql, while "SQL" and any unrecognised text both select SQLServer.
                switch (_DataBaseTypeStr.ToUpper())
                {
                    case "SQL":
                        return MineVo.DataBaseType.SQLServer;
                    case "MYSQL":
                        return MineVo.DataBaseType.MySql;
                    default:
                        return MineVo.DataBaseType.SQLServer;
                }
            }
        }

        /// <summary>
        /// Cached connection string for the user-data database (UserList, UserOnlineList, contacts,
        /// work groups, chat-group membership, user configuration). Every UserDataServer wrapper
        /// returns null or false while it is null.
        /// </summary>
        public static string _SqlConnStr_UserData = null;
        /// <summary>
        /// 用户数据库连接串
        /// </summary>
        public static string SqlConnStr_UserData
        {
            get
            {
                // The file is read only while the cache is null; because the catch leaves the
                // field null, a failed read is retried on every later access instead of being
                // remembered.
                if (_SqlConnStr_UserData == null)
                {
                    StreamReader mysr = null;
                    try
                    {
                        mysr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserData.ini"), System.Text.Encoding.UTF8);
                        // The stored line and SubServerName both go to CysabexJM.JMin, and its
                        // result, not the raw line, becomes the cached connection string; the same
                        // file therefore yields a different value if the server name differs.
                        _SqlConnStr_UserData = CysabexJM.JMin(mysr.ReadLine(), SubServerName);//读入数据库连接串
                    }
                    catch { }
                    if (mysr != null)
                    {
                        mysr.Close();
                        mysr.Dispose();
                    }
                }
                return _SqlConnStr_UserData;
            }
        }

        /// <summary>
        /// Cached connection string for the icon database that holds UserIconList (icon and photo
        /// bytes); read from ConfigUserIcon.ini with the same lazy, retry-on-failure pattern as the
        /// user-data string.
        /// </summary>
        public static string _SqlConnStr_UserIcon = null;
        /// <summary>
        /// 用户数据库连接串
        /// </summary>
        public static string SqlConnStr_UserIcon
        {
            get
            {
                // Only a null cache triggers a read, so a successfully loaded value stays for the
                // life of the process.
                if (_SqlConnStr_UserIcon == null)
                {
                    StreamReader mysr = null;
                    try
                    {
                        mysr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserIcon.ini"), System.Text.Encoding.UTF8);
                        // As for the user-data string, the first line is transformed by
                        // CysabexJM.JMin with SubServerName before caching.
                        _SqlConnStr_UserIcon = CysabexJM.JMin(mysr.ReadLine(), SubServerName);//读入数据库连接串
                    }
                    catch { }
                    if (mysr != null)
                    {
                        mysr.Close();
                        mysr.Dispose();
                    }
                }
                return _SqlConnStr_UserIcon;
            }
        }
        /// <summary>
        /// Cached connection string for the message database: offline and roaming messages, friend
        /// and group requests, file-send notices, group messages, voice clips, plugin messages and
        /// notices.
        /// </summary>
        public static string _SqlConnStr_UserMsg = null;
        /// <summary>
        /// 用户数据库连接串
        /// </summary>
        public static string SqlConnStr_UserMsg
        {
            get
            {
                // Read once from ConfigUserMsg.ini; a failure leaves the field null so the
                // UserMsgServer wrappers return null or false until a later read works.
                if (_SqlConnStr_UserMsg == null)
                {
                    StreamReader mysr = null;
                    try
                    {
                        mysr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserMsg.ini"), System.Text.Encoding.UTF8);
                        // The cached value is the output of CysabexJM.JMin, keyed with
                        // SubServerName like the other connection strings.
                        _SqlConnStr_UserMsg = CysabexJM.JMin(mysr.ReadLine(), SubServerName);//读入数据库连接串
                    }
                    catch { }
                    if (mysr != null)
                    {
                        mysr.Close();
                        mysr.Dispose();
                    }
                }
                return _SqlConnStr_UserMsg;
            }
        }
        /// <summary>
        /// Cached connection string for the main server database, which holds the sub-server list,
        /// system messages, mapping-port servers, document servers and link labels.
        /// </summary>
        public static string _SqlConnStr_MainServer = null;
        /// <summary>
        /// 主服务器
        /// </summary>
        public static string SqlConnStr_MainServer
        {
            get
            {
                // Lazy load from ConfigMainServer.ini; stays null and is retried on the next
                // access if the read fails.
                if (_SqlConnStr_MainServer == null)
                {
                    StreamReader mysr = null;
                    try
                    {
                        mysr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigMainServer.ini"), System.Text.Encoding.UTF8);
                        // Transformed with CysabexJM.JMin and SubServerName before caching, as for
                        // the other three databases.
                        _SqlConnStr_MainServer = CysabexJM.JMin(mysr.ReadLine(), SubServerName);//读入数据库连接串
                    }
                    catch { }
                    if (mysr != null)
                    {
                        mysr.Close();
                        mysr.Dispose();
                    }
                }
                return _SqlConnStr_MainServer;
            }
        }

        #region 子服务器部分
        /// <summary>
        /// 服务器所有用户离线
        /// </summary>
        /// <param name="ServerName">服务器名称</param>
        public static bool ServerAllUserOutline(string ServerName)
        {
            // Removes every presence row registered under the given sub-server name, whatever its
            // online state. The SQL matches ServerClearUserOnline; this variant adds its own catch
            // so any exception becomes false.
            try
            {
                return UserDataServerModifyDataBase("Delete From UserOnlineList Where SubServerName =@SubServerName", new string[] { "SubServerName" }, new object[] { ServerName }, "ServerAllUserOutline");
            }
            catch { }
            return false;
        }

        /// <summary>
        /// 得到同支行服务器的下属服务器列表
        /// </summary>
        /// <param name="SubServerName"></param>
        /// <returns></returns>
        public static DataTable ServerGetSubServerList(string ServerName)
        {
            try
            {
                // Queried against the main database: lists the other sub-servers whose
                // SubServerState is 1, excluding the caller's own name, with their network
                // address. Null means the query or connection string failed.
                string cmdstr = "Select SubServerName,SubServerNetAddress From SubServerList Where SubServerName <>@SubServerName And SubServerState =1";
                string[] Items = { "SubServerName" };
                string[] Values = { ServerName };
                return MainServerGetDataTable(cmdstr, Items, Values, "ServerGetSubServerList");
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// 服务器使指定用户下线
        /// </summary>
        /// <param name="userno"></param>
        public static bool ServerUserOutline(string userno)
        {
            try
            {
                // First attempt only deletes the row when its state is neither 5 nor 6, so a
                // presence row in one of those states, which the code elsewhere labels as mobile,
                // survives a desktop logout.
                string cmdstr = "Delete From UserOnlineList Where UserNo =@UserNo And (UserOnline <> 5 And UserOnline <> 6)";
                string[] Items = { "UserNo" };
                string[] Values = { userno };
                bool tbool = UserDataServerModifyDataBase(cmdstr, Items, Values, "ServerUserOutline");
                // Success of the delete ends the logout here.
                if (tbool)
                {
                    return tbool;
                }
                else
                {
                    // When the delete did not report success, typically because the row is in
                    // state 5 or 6, the MAC is blanked instead. ClientUserLogin never compares
                    // against an empty MAC (it substitutes userNo plus computer name), so a blank
                    // UserMAC can no longer yield its result 2.
                    cmdstr = "Update UserOnlineList Set UserMAC='' Where UserNo =@UserNo";
                    tbool = UserDataServerModifyDataBase(cmdstr, Items, Values, "ServerUserOutline");
                    return tbool;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 服务器使指定用户（手机）下线
        /// </summary>
        /// <param name="userno"></param>
        public static bool ServerUserOutlinePro(string userno)
        {
            try
            {
                // Mobile variant: deletes the user's presence row whatever its state, so it also
                // ends a desktop session sharing that row.
                string cmdstr = "Delete From UserOnlineList Where UserNo =@UserNo";
                string[] Items = { "UserNo" };
                string[] Values = { userno };
                return UserDataServerModifyDataBase(cmdstr, Items, Values, "ServerUserOutlinePro");
            }
            catch { }
            return false;
        }

        /// <summary>
        /// 服务器提升用户在线状态
        /// </summary>
        /// <param name="userno"></param>
        /// <param name="user_online"></param>
        public static bool ServerSetUserOnline(string userNo, string user_online, string clientIp)
        {
            // An empty or null client IP is replaced by the placeholder 未知 so the UserTcpAddress
            // column is never written empty by this method.
            if (clientIp == null || clientIp == "")
            {
                clientIp = "未知";
            }

            // Only updates an existing row; unlike ClientSetUserOnline it never inserts, so a user
            // with no presence row stays absent and the call reports the wrapper's result.
            string cmdstr = "UPDATE UserOnlineList SET UserOnline =@UserOnline,UserLastDateTime =@UserLastDateTime,UserTcpAddress=@UserTcpAddress WHERE UserNo =@UserNo";
            string[] Items = { "UserOnline", "UserLastDateTime", "UserTcpAddress", "UserNo" };
            // Timestamps are written as "yyyy-MM-dd HH:mm:ss" text, the same format used
            // throughout this class for date columns other than the group-message bookmarks.
            object[] Values = { user_online, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), clientIp, userNo };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ServerSetUserOnline(IP版本)");
        }

        /// <summary>
        /// 服务器修改在线用户IP地址
        /// </summary>
        /// <param name="userno"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static bool ServerUserSetIpAddress(string userno, string ip)
        {
            try
            {
                // The address is only replaced for rows whose state is not 4, 5 or 6; rows in
                // those states keep whatever address they already had.
                string cmdstr = "UPDATE UserOnlineList Set UserTcpAddress = @UserTcpAddress Where UserNo =@UserNo And (UserOnlineList.UserOnline <> 4 And UserOnlineList.UserOnline <> 5 And UserOnlineList.UserOnline <> 6)";
                string[] Items = { "UserTcpAddress", "UserNo" };
                object[] Values = { ip, userno };
                return UserDataServerModifyDataBase(cmdstr, Items, Values, "ServerUserSetIpAddress");
            }
            catch { }
            return false;
        }

        /// <summary>
        /// 服务器得到指定的用户的联系人的列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static DataTable ServerUserFriendGetList(string userNo)
        {//UserFriendList:UserNo,UserNo,FriendId,FriendGroupId
            //FriendGroupId:MyFriend(@userNo),MyOtherLinkUser(@userNo),MyBlackUser(@userNo)
            try
            {
                // Reverse lookup: returns owners who hold the given user as a FriendId, joined to
                // the owners' presence rows. The INNER JOIN drops owners with no presence row and
                // state 4 is filtered out, leaving those who can be told about this user.
                string cmdstr = "SELECT UserFriendList.UserNo, UserFriendList.FriendId, UserOnlineList.UserOnline, UserOnlineList.SubServerName FROM UserFriendList INNER JOIN UserOnlineList ON UserFriendList.UserNo = UserOnlineList.UserNo Where UserFriendList.FriendId =@FriendId And UserOnlineList.UserOnline <> 4";
                string[] Items = { "FriendId" };
                object[] Values = { userNo };
                return UserDataServerGetDataTable(cmdstr, Items, Values, "ServerUserFriendGetList");
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// 得到所有在线用户
        /// </summary>
        /// <returns></returns>
        public static DataTable ServerGetOnlineUserList()
        {
            // Returns every presence row with its sub-server name, without any state filter.
            return UserDataServerGetDataTable("Select SubServerName,UserNo From UserOnlineList", "ServerGetOnlineUserList");
        }

        /// <summary>
        /// 得到指定用户连接的服务器名称
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <returns></returns>
        public static string ServerGetUserSubServerName(string userNo)
        {
            string rv = null;
            try
            {
                // Excludes states 4, 5 and 6, so this returns null both for offline users and for
                // users present only in those states.
                string cmdstr = "Select SubServerName From UserOnlineList Where UserNo =@UserNo And (UserOnline <>4 And UserOnline <>5 And UserOnline <>6)";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ServerGetUserSubServerName");
                if (dt == null) { return rv; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return rv; }
                // Only the first row is used; UserOnlineList is written with UId equal to UserNo
                // by ClientSetUserOnline, so one row per user is expected.
                rv = dt.Rows[0]["SubServerName"].ToString();
                dt.Dispose();
            }
            catch
            { }
            return rv;
        }

        /// <summary>
        /// 服务器端得到用户是否在线
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <returns></returns>
        public static bool ServerGetUserIsOnline(string userNo)
        {
            try
            {
                // The same state filter as ServerGetUserSubServerName; a query failure is reported
                // as offline rather than as an error.
                string cmdstr = "Select UserNo,UserOnline From UserOnlineList Where UserNo =@UserNo And (UserOnline <> 4 And UserOnline <> 5 And UserOnline <> 6)";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ServerGetUserIsOnline");
                if (dt == null) { return false; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return false; }
                dt.Dispose();
                return true;
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// 服务器端保存离线消息
        /// </summary>
        /// <param name="cmdid">命令编号</param>
        /// <param name="userNo">用户编号</param>
        /// <param name="sender">发送者编号</param>
        /// <param name="detail">内容</param>
        /// <returns></returns>
        public static bool ServerSaveUserMsgToDatabase(string cmdid, string userNo, string sender, byte[]MsgByte)
        {
            // Items and Values are parallel arrays: the n-th name is the column for the n-th
            // value. The row goes to MsgTempTable, from which ClientGetMsgIdList lists ids and
            // ClientGetMsgDetail reads and then deletes each message.
            string[] Items = new string[] {
                "MsgId","UserNo","MsgDetail","Sender","MsgCreateTime"
            };
            object[] Values = new object[]{
                cmdid,userNo,MsgByte,sender,DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
            };
            // UserMsgServerInsertData deliberately skips logging when FunctionName is
            // "ServerSaveUserMsgToDatabase", so failures from this call leave no log entry.
            return UserMsgServerInsertData("MsgTempTable", Items, Values, "ServerSaveUserMsgToDatabase");
        }

        /// <summary>
        /// 服务器端得到在线的工作组成员列表
        /// </summary>
        /// <param name="worgGroupId">工作组编号</param>
        /// <returns></returns>
        public static DataTable ServerGetWorkGroupOnlineUserList(string worgGroupId)
        {
            // INNER JOIN with UserOnlineList, so work-group members with no presence row are
            // omitted; state 4 rows are omitted too. Each row carries the sub-server the member is
            // attached to.
            string cmdstr = "SELECT WorkGroupUserList.UserNo, UserOnlineList.SubServerName FROM WorkGroupUserList INNER JOIN UserOnlineList ON WorkGroupUserList.UserNo = UserOnlineList.UserNo WHERE WorkGroupUserList.WorkGroupId = @WorkGroupId And UserOnlineList.UserOnline <> 4";
            string[] Items = { "WorkGroupId" };
            object[] Values = { worgGroupId };
            return UserDataServerGetDataTable(cmdstr, Items, Values, "ServerGetWorkGroupOnlineUserList");
        }

        /// <summary>
        /// 服务器端得到在线的聊天群组成员列表
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <returns></returns>
        public static DataTable ServerGetMsgGroupOnlineUserList(string msgGroupId)
        {
            // Same shape as the work-group query, but membership comes from MsgGroupUserList for
            // the given chat group.
            string cmdstr = "SELECT MsgGroupUserList.UserNo, UserOnlineList.SubServerName FROM MsgGroupUserList INNER JOIN UserOnlineList ON MsgGroupUserList.UserNo = UserOnlineList.UserNo WHERE MsgGroupUserList.MsgGroupId = @MsgGroupId And UserOnlineList.UserOnline <> 4";
            string[] Items = { "MsgGroupId" };
            object[] Values = { msgGroupId };
            return UserDataServerGetDataTable(cmdstr, Items, Values, "ServerGetMsgGroupOnlineUserList");
        }

        /// <summary>
        /// 服务器端得到在线的聊天群组成员列表------仅手机
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <returns></returns>
        public static DataTable ServerGetMsgGroupOnlineUserListPro(string msgGroupId)
        {
            // Keeps only members in state 5 or 6. It logs under the same FunctionName as
            // ServerGetMsgGroupOnlineUserList, so log entries from the two cannot be told apart.
            string cmdstr = "SELECT MsgGroupUserList.UserNo, UserOnlineList.SubServerName FROM MsgGroupUserList INNER JOIN UserOnlineList ON MsgGroupUserList.UserNo = UserOnlineList.UserNo WHERE MsgGroupUserList.MsgGroupId = @MsgGroupId And (UserOnlineList.UserOnline = 5 Or UserOnlineList.UserOnline = 6)";
            string[] Items = { "MsgGroupId" };
            object[] Values = { msgGroupId };
            return UserDataServerGetDataTable(cmdstr, Items, Values, "ServerGetMsgGroupOnlineUserList");
        }

        /// <summary>
        /// 服务器端得到在线的聊天群组管理员列表
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <returns></returns>
        public static DataTable ServerGetMsgGroupOnlineAdminUserList(string msgGroupId)
        {
            // IsAdmin greater than 1 counts as administrator; this includes level 3, which
            // ClientMsgGroupCreate gives the creator.
            string cmdstr = "SELECT UserOnlineList.UserNo,UserOnlineList.SubServerName FROM MsgGroupUserList INNER JOIN UserOnlineList ON MsgGroupUserList.UserNo = UserOnlineList.UserNo WHERE MsgGroupUserList.IsAdmin > 1 And MsgGroupUserList.MsgGroupId =@MsgGroupId And UserOnlineList.UserOnline <> 4";
            string[] Items = { "MsgGroupId" };
            object[] Values = { msgGroupId };
            return UserDataServerGetDataTable(cmdstr, Items, Values, "ServerGetMsgGroupOnlineAdminUserList");
        }

        public static DataTable ServerGetMsgGroupOnlineUserListByUserNo(string userNo)
        {
            // Finds every other member, still present and not in state 4, of any chat group the
            // user belongs to. DISTINCT collapses a member shared by several groups into one row,
            // and the user is excluded by UserNo<>@UserNo.
            string cmdstr = "SELECT DISTINCT UserOnlineList.UserNo,UserOnlineList.SubServerName FROM MsgGroupUserList  INNER JOIN UserOnlineList ON MsgGroupUserList.UserNo = UserOnlineList.UserNo WHERE MsgGroupUserList.MsgGroupId IN (SELECT MsgGroupUserList.MsgGroupId FROM MsgGroupUserList WHERE MsgGroupUserList.UserNo = @UserNo) AND MsgGroupUserList.UserNo<>@UserNo And UserOnlineList.UserOnline <> 4";

            string[] Items = { "UserNo" };
            object[] Values = { userNo };
            return UserDataServerGetDataTable(cmdstr, Items, Values, "ServerGetMsgGroupOnlineUserListByUserNo");
        }

        /// <summary>
        /// 服务器端保存用户插件客户端离线消息
        /// </summary>
        /// <param name="cmdid">命令编号</param>
        /// <param name="plugid">插件编号</param>
        /// <param name="detail">内容</param>
        /// <param name="toUserNo">发送对象</param>
        /// <returns></returns>
        public static bool ServerSaveUserPluginMsgToDatabase(string cmdid, string plugid, byte[] detail, string toUserNo)
        {
            // Stored in PlugInMsgTable, which ClientPluginMsgGet reads for the target user and
            // then clears.
            string[] Items = new string[] {
                "PlugMsgId","PlugId","PlugMsgDetail","PlugMsgDateTime","PlugMsgToUserNo"
            };
            object[] Values = new object[]{
                cmdid,plugid,detail,DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),toUserNo
            };
            return UserMsgServerInsertData("PlugInMsgTable", Items, Values, "ServerSaveUserPluginMsgToDatabase");
        }

        /// <summary>
        /// 服务器端得到系统消息
        /// </summary>
        /// <param name="ServerName">服务器名称</param>
        /// <returns></returns>
        public static DataTable ServerGetSystemMsg(string ServerName)
        {
            try
            {
                // Type 1 messages are restricted to this sub-server, type 0 messages are for all
                // servers. The window runs from five minutes ago to now at minute precision:
                // called at 10:07:40 it covers 10:02 to 10:07, so a caller polling every five
                // minutes sees each message roughly once.
                string cmdstr = "Select MsgTitle,MsgDetail,MsgDateTime From SystemMsgTable Where (SubServerName =@SubServerName And MsgType =1 And MsgDateTime between @MsgDateTime1 and @MsgDateTime2) Or (MsgType =0 And MsgDateTime between  @MsgDateTime1 and  @MsgDateTime2) Order By MsgDateTime";
                string[] Items = { "SubServerName", "MsgDateTime1", "MsgDateTime2" };
                // Both bounds are formatted without seconds, so the upper bound is the start of
                // the current minute.
                object[] Values = { ServerName, DateTime.Now.AddMinutes(-5).ToString("yyyy-MM-dd HH:mm"), DateTime.Now.ToString("yyyy-MM-dd HH:mm") };
                return MainServerGetDataTable(cmdstr, Items, Values, "ServerGetSystemMsg");
            }
            catch { }
            return null;
        }

        /// <summary>
        /// 服务器端清除当前服务器的所有在线用户
        /// </summary>
        /// <param name="subServerNo">服务器编号</param>
        /// <returns></returns>
        public static bool ServerClearUserOnline(string ServerName)
        {
            // No try block here; the wrapper already catches database exceptions and returns
            // false.
            string cmdstr = "Delete From UserOnlineList Where SubServerName =@SubServerName";//UserNo,SubServerName
            string[] Items = { "SubServerName" };
            object[] Values = { ServerName };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ServerClearUserOnline");
        }
        #endregion

        #region 客户端部分

        /// <summary>
        /// 验证用户登录信息
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="userPass">密码</param>
        /// <returns></returns>
        public static bool UserAccess(string userNo, string userPass)
        {
            try
            {
                // The stored UserPass is compared with CysabexJM.MD5String(userPass, true), the
                // same transformation used when accounts are created and passwords changed. Many
                // client methods call this first as their password check.
                string cmdstr = "Select UserNo From UserList Where UserNo =@UserNo And UserPass =@UserPass";
                string[] Items = { "UserNo", "UserPass" };
                object[] Values = { userNo, CysabexJM.MD5String(userPass, true) };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "UserAccess");
                // A null table means the query itself failed; this is reported the same as a wrong
                // password.
                if (dt == null) { return false; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return false; }
                dt.Dispose();
                return true;
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// 客户端登录
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="userPass">用户密码</param>
        /// <returns></returns>
        public static int ClientUserLogin(string userNo, string userPass, string user_online, string user_mac, string computerName, string version)
        {
            // Return codes: 0 login accepted, 1 no active user with that number and password, 2
            // the stored MAC equals the one presented, 3 input too long or the query failed, 4 an
            // exception such as a null userNo or userPass.
            try
            {
                //长度可能溢出
                if (userNo.Length > 100 || userPass.Length > 100)
                {
                    // Inputs longer than 100 characters are rejected before any query and share
                    // code 3 with a database failure.
                    return 3;
                }
                // Requires UserState '1'. The LEFT OUTER JOIN keeps users with no presence row,
                // whose UserMAC then comes back as DBNull and turns into "" below.
                string cmdstr = "SELECT UserList.UserNo,UserList.UserNo,UserList.UserPass,UserList.UserState, UserOnlineList.UserMAC FROM UserList LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo Where UserList.UserNo =@UserNo And UserList.UserPass =@UserPass And UserList.UserState ='1'";
                string[] Items = { "UserNo", "UserPass" };
                object[] Values = { userNo, CysabexJM.MD5String(userPass, true) };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserLogin");
                if (dt == null) { return 3; }
                // No matching active user: wrong number, wrong password or inactive account.
                if (dt.Rows.Count == 0) { dt.Dispose(); return 1; }
                if (user_mac == "" || user_mac == null)
                {
                    // An empty MAC is replaced by userNo followed by computerName, for example
                    // "u1" and "PC-A" give "u1PC-A", so the comparison below never uses an empty
                    // string.
                    user_mac = userNo + computerName;
                }
                if (user_mac.Length > 50)
                {
                    // Values over 50 characters are cut to their first 49 characters, for example
                    // a 60-character value keeps 49.
                    user_mac = user_mac.Substring(0, 49);
                }
                // A stored MAC equal to the presented one returns 2 and skips the contact-group
                // setup below.
                if (dt.Rows[0]["UserMAC"].ToString() == user_mac)
                {
                    dt.Dispose();
                    return 2;
                }
                else
                {
                    dt.Dispose();
                    // Before reporting success the user's default contact groups and department
                    // contacts are ensured; errors inside are logged there and do not change the
                    // result.
                    SetUserDefaltFriendGroup(userNo);
                    return 0;
                }
            }
            catch { }
            return 4;
        }


        /// <summary>
        /// 客户端退出
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="userPass">用户密码</param>
        public static bool ClientUserLogoff(string userNo, string userPass)
        {
            // Logout requires the password; the presence change itself is ServerUserOutline, which
            // spares rows in state 5 or 6.
            if (!UserAccess(userNo, userPass)) { return false; }
            return ServerUserOutline(userNo);
        }

        /// <summary>
        /// 得到指定的用户编号
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static string ClientGetUserNo(string userNo)
        {
            string rv = null;
            try
            {
                // Only active users (UserState '1') are found; the returned number is the one
                // stored in the database, not the argument.
                string cmdstr = "Select UserNo From UserList Where UserNo =@UserNo And UserState ='1'";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetUserNo");
                // Null covers both a failed query and an unknown or inactive user.
                if (dt == null) { return rv; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return rv; }
                rv = dt.Rows[0]["UserNo"].ToString();
                dt.Dispose();
            }
            catch
            { }
            return rv;
        }

        /// <summary>
        /// 设置用户联系人分组
        /// </summary>
        /// <param name="userNo"></param>
        private static void SetUserDefaltFriendGroup(string userNo)
        {
            // Builds the user's contact groups: the three default groups if missing, then one
            // group per department containing that department's other members. Called from
            // ClientUserLogin on each successful login, so it must tolerate groups and contacts
            // that already exist.
            try
            {
                //是否存在指定的用户联系人分组
                if (!ClientUserFriendGroupExist(userNo, "MyFriend" + userNo))
                {
                    //添加用户默认的联系人分组
                    ClientUserFriendGroupAdd(userNo, "MyFriend" + userNo, "1", "联系人", "-1");
                    // Sort values place the temporary-contacts group at 9999 and the blacklist at
                    // 10001, after the main group (-1) and after department groups (9990). The
                    // parent id "1" marks a top-level group.
                    ClientUserFriendGroupAdd(userNo, "MyOtherLinkUser" + userNo, "1", "临时联系人", "9999");
                    ClientUserFriendGroupAdd(userNo, "MyBlackUser" + userNo, "1", "黑名单", "10001");
                }
                // The current contact list is loaded once and used below to avoid re-adding anyone
                // already present in any group.
                DataTable dt = ClientUserFriendGetList(userNo);//得到联系人列表
                // Without the contact list nothing further can be checked, so the method stops
                // after the default groups.
                if (dt == null)
                {
                    return;
                }

                // Each entry has the form "id\nname" as built by ClientGetUserWorkGroupInfo; the
                // newline separates department id from department name.
                string[] workGroup = ClientGetUserWorkGroupInfo(userNo);//部门
                if (workGroup == null)
                {
                    // A user without a department is logged and only keeps the default groups.
                    IxvaVio.Write_LogFile("用户:[" + userNo + "]未设置部门。");
                    return;
                }
                foreach (string tstr in workGroup)
                {
                    // t1[0] is the department id and t1[1] its name.
                    string[] t1 = tstr.Split(new char[] { '\n' });
                    //根据部门编号设置用户联系人的分组编号
                    string FriendGroupId = userNo + t1[0];
                    // The group id is userNo followed by the department id; over 50 characters it
                    // is cut to its first 49, for example a 55-character id keeps 49.
                    if (FriendGroupId.Length > 50)
                    {
                        FriendGroupId = FriendGroupId.Substring(0, 49);
                    }
                    //尝试添加分组
                    DataTable uList = ClientGetWorkGroupUserList(t1[0]);//得到部门人员列表
                    // A null member list (query failure) skips this department silently.
                    if (uList != null)
                    {
                        // The filter text is built by concatenation, so the user number is placed
                        // inside quotes in a DataTable expression; only the first matching row is
                        // removed.
                        DataRow[] rows = uList.Select("UserNo ='" + userNo + "'");//过滤当前用户
                        if (rows.Length != 0)
                        {
                            rows[0].Delete();//删除当前行
                        }
                        // AcceptChanges turns the Delete into a real removal, so Rows.Count below
                        // counts only the remaining members.
                        uList.AcceptChanges();
                        // A department whose only member is the user gets no contact group.
                        if (uList.Rows.Count == 0)
                        {
                            uList.Dispose();
                            continue;
                        }
                        //当部门编号重复，不会覆盖原来的部门名称
                        if (ClientUserFriendGroupExist(userNo, FriendGroupId) || ClientUserFriendGroupAdd(userNo, FriendGroupId, "1", t1[1], "9990"))
                        {
                            // Reached when the department group already existed or was just added;
                            // existing groups keep their original name, so a department renamed
                            // later keeps the old label.
                            for (int i = 0; i < uList.Rows.Count; i++)
                            {
                                // A row whose lower-cased number equals userNo is skipped as the
                                // user themself.
                                if (uList.Rows[i]["UserNo"].ToString().ToLower() == userNo)//过滤本用户
                                {
                                    continue;
                                }
                                // Someone already in any of the user's groups is left where they
                                // are; only people missing from the list are added to the
                                // department group.
                                if (dt.Select("FriendId ='" + uList.Rows[i]["UserNo"].ToString() + "'").Length == 0)
                                {
                                    // Added with an empty remark name through ClientUserFriendAdd,
                                    // which also refuses self-contacts.
                                    ClientUserFriendAdd(userNo, uList.Rows[i]["UserNo"].ToString(),
                                        "", FriendGroupId);
                                }
                            }
                            uList.Dispose();
                        }
                    }
                }
                dt.Dispose();
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining departments; the failure is only logged and
                // login continues.
                IxvaVio.Write_LogFile("加入默认联系人分组异常,用户(" + userNo + "):" + ex.ToString());
            }
        }

        /// <summary>
        /// Initial state for newly registered accounts: "0" until configuration says registrations
        /// are active.
        /// </summary>
        private static string _userState = "0";
        private static string _UserState
        {
            // Re-read on every access. Once ClientRegisterUserIsAccess parses as true the field
            // becomes "1" and nothing sets it back, so later changes of the setting to false have
            // no effect in this process.
            get
            {
                try
                {
                    // A missing or non-boolean setting makes bool.Parse throw; the catch keeps the
                    // current value.
                    if (bool.Parse(IxvaVio.GetConfig("ClientRegisterUserIsAccess")))
                    {
                        _userState = "1";
                    }
                }
                catch
                { }
                return _userState;
            }
        }
        /// <summary>
        /// 客户端生成新用户
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="UserTName"></param>
        /// <returns></returns>
        public static int ClientCreateNewUser(string userNo, string userPass, string UserTName,
            int UserSex, int UserAge, string UserZW, string WorkGroupId)
        {
            //长度可能溢出
            if (userNo.Length > 100 || userPass.Length > 100)
            {
                // Ids or passwords over 100 characters give 0 before anything is written; a null
                // userNo or userPass throws out of this method since there is no try here.
                return 0;
            }
            // Return codes: 0 failure, 1 created as active, 2 created with state "0" and needing
            // activation elsewhere.
            string cmdstr;
            cmdstr = "INSERT INTO UserList(UserId,UserNo,UserPass,UserTName,UserSex,UserAge,UserZW,UserState)" +
                " VALUES (@UserId,@UserNo,@UserPass,@UserTName,@UserSex,@UserAge,@UserZW,@UserState)";
            string[] Items = { "UserId", "UserNo", "UserPass", "UserTName", "UserSex", "UserAge", "UserZW", "UserState" };
            // UserId is the same as UserNo. The password is stored as
            // CysabexJM.MD5String(userPass, true), matching UserAccess and ClientUserLogin.
            // _UserState is read here and again below, each time consulting configuration.
            object[] Values = { userNo, userNo, CysabexJM.MD5String(userPass, true), UserTName, UserSex, UserAge, UserZW, _UserState };
            if (!UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientCreateNewUser_UserList"))
            {
                // Nothing has been written when the UserList insert fails.
                return 0;
            }
            cmdstr = "INSERT INTO WorkGroupUserList(WId,UserNo,WorkGroupId) VALUES (@WId,@UserNo,@WorkGroupId)";
            string[] Items_Work = { "WId", "UserNo", "WorkGroupId" };
            // WId is a new GUID in "N" format, 32 hex digits without hyphens.
            object[] Values_Work = { Guid.NewGuid().ToString("N"), userNo, WorkGroupId };
            if (!UserDataServerModifyDataBase(cmdstr, Items_Work, Values_Work, "ClientCreateNewUser_WorkGroupUserList"))
            {
                return 0;
            }
            // The result only distinguishes active from pending accounts; both mean the two
            // inserts succeeded.
            if (_UserState == "1")
            {
                return 1;
            }
            return 2;
        }

        /// <summary>
        /// 客户端测试是否存在指定的用户
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static int ClientUserTest(string userNo)
        {
            // Returns -1 for an over-length or null number, a failed query or an exception;
            // otherwise the count of UserList rows with that number, so 0 means free and 1 means
            // taken.
            int rv = -1;
            try
            {
                //长度可能溢出
                if (userNo.Length > 100)
                {
                    return -1;
                }
                string cmdstr = "Select UserNo From UserList Where UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserTest");
                if (dt != null)
                {
                    rv = dt.Rows.Count;
                    dt.Dispose();
                }
            }
            catch
            { }
            return rv;
        }
        /// <summary>
        /// 客户端上线(IP版本)
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static bool ClientSetUserOnline(string userNo, string user_online, string user_mac)
        {
            // Shorthand that fills computer name, version and IP with the placeholder 未知.
            return ClientSetUserOnline(userNo, user_online, user_mac, "未知", "未知", "未知");
        }

        /// <summary>
        /// 客户端上线(IP版本)
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static bool ClientSetUserOnline(string userNo, string user_online, string user_mac, string computerName, string version)
        {
            // Shorthand that only leaves the IP as the placeholder 未知.
            return ClientSetUserOnline(userNo, user_online, user_mac, computerName, version, "未知");
        }
        /// <summary>
        /// 客户端上线(IP版本)
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static bool ClientSetUserOnline(string userNo, string user_online,
            string user_mac, string computerName, string version, string clientIp)
        {
            // Each text input is normalised: null, empty or too long (IP over 25 characters, MAC
            // and computer name over 30) becomes 未知 rather than being truncated.
            if (clientIp == null || clientIp == "")
            {
                clientIp = "未知";
            }
            if (clientIp.Length > 25)
            {
                clientIp = "未知";
            }
            if (user_mac == null || user_mac == "")
            {
                user_mac = "未知";
            }
            if (user_mac.Length > 30)
            {
                user_mac = "未知";
            }
            if (computerName == null || computerName == "")
            {
                computerName = "未知";
            }
            if (computerName.Length > 30)
            {
                computerName = "未知";
            }
            string cmdstr = "";
            string[] Items = null;
            object[] Values = null;
            // States 5 and 6 take the mobile path: the update leaves UserMAC untouched and matches
            // the row whatever its current state.
            if (user_online == "5" || user_online == "6")//手机
            {
                // UserAtServerName and SubServerName are both set to this server's SubServerName.
                cmdstr = "UPDATE UserOnlineList SET UserOnline =@UserOnline,UserLastDateTime =@UserLastDateTime,UserClientVesion =@UserClientVesion,UserComputerName =@UserComputerName,UserTcpAddress=@UserTcpAddress,UserAtServerName=@UserAtServerName,SubServerName=@SubServerName WHERE UserNo =@UserNo";
                Items = new string[] { "UserOnline", "UserLastDateTime", "UserClientVesion", 
                "UserComputerName", "UserTcpAddress", "UserAtServerName", "SubServerName", "UserNo" };
                Values = new object[] { user_online, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), version,
                computerName, clientIp, SubServerName, SubServerName, userNo };
            }
            else
            {
                // The desktop update only matches rows not in state 5 or 6, so a desktop login
                // never overwrites a row held in those states.
                cmdstr = "UPDATE UserOnlineList SET UserOnline =@UserOnline,UserMAC =@UserMAC,UserLastDateTime =@UserLastDateTime,UserClientVesion =@UserClientVesion,UserComputerName =@UserComputerName,UserTcpAddress=@UserTcpAddress,UserAtServerName=@UserAtServerName,SubServerName=@SubServerName WHERE UserNo =@UserNo And UserOnline <> 5 And UserOnline <> 6";
                Items = new string[] { "UserOnline", "UserMAC", "UserLastDateTime", "UserClientVesion", 
                "UserComputerName", "UserTcpAddress", "UserAtServerName", "SubServerName", "UserNo" };
                Values = new object[] { user_online, user_mac, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), version,
                computerName, clientIp, SubServerName, SubServerName, userNo };
            }
            // An update reported as successful ends here; otherwise the row is either missing or
            // held in state 5 or 6.
            if (UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientSetUserOnline(IP版本)"))
            {
                return true;
            }
            // Looks for a row in state 5 or 6 to decide between refreshing it and inserting a new
            // one.
            DataTable dt = UserDataServerGetDataTable("Select UserNo From UserOnlineList Where UserNo=@UserNo And (UserOnline = 5 Or UserOnline = 6)",
                new string[] { "UserNo" }, new object[] { userNo }, "ClientSetUserOnline(IP版本)");
            // A row in state 5 or 6 keeps its state; only MAC, last time and server are refreshed,
            // and true is returned whatever that update reports.
            if (dt != null && dt.Rows.Count > 0)//已存在手机或者PDA用户
            {
                dt.Dispose();
                cmdstr = "UPDATE UserOnlineList SET UserMAC =@UserMAC,UserLastDateTime =@UserLastDateTime,UserAtServerName=@UserAtServerName,SubServerName=@SubServerName WHERE UserNo =@UserNo";
                Items = new string[] { "UserMAC", "UserLastDateTime", "UserAtServerName", "SubServerName", "UserNo" };
                Values = new object[] { user_mac, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SubServerName, SubServerName, userNo };
                UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientSetUserOnline(IP版本)");
                return true;
            }
            // No usable row exists, so a new one is inserted with UId equal to userNo, which keeps
            // one presence row per user.
            string[] Items2 = null;
            object[] Values2 = null;
            if (user_online == "5" || user_online == "6")//手机
            {
                cmdstr = "INSERT INTO UserOnlineList(UId,UserNo,UserOnline,UserLoginDateTime,UserLastDateTime,UserAtServerName,SubServerName,UserClientVesion,UserComputerName,UserTcpAddress) VALUES (@UId,@UserNo,@UserOnline,@UserLoginDateTime,@UserLastDateTime,@UserAtServerName,@SubServerName,@UserClientVesion,@UserComputerName,@UserTcpAddress)";
                Items2 = new string[] { "UId", "UserNo", "UserOnline", "UserLoginDateTime", "UserLastDateTime",
                "UserAtServerName", "SubServerName",  "UserClientVesion", "UserComputerName", "UserTcpAddress"};
                // Login time and last time are both set to now for the new row.
                Values2 = new object[]{userNo,userNo,user_online,DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                SubServerName,SubServerName,version,computerName, clientIp};
            }
            else
            {
                cmdstr = "INSERT INTO UserOnlineList(UId,UserNo,UserOnline,UserMAC,UserLoginDateTime,UserLastDateTime,UserAtServerName,SubServerName,UserClientVesion,UserComputerName,UserTcpAddress) VALUES (@UId,@UserNo,@UserOnline,@UserMAC,@UserLoginDateTime,@UserLastDateTime,@UserAtServerName,@SubServerName,@UserClientVesion,@UserComputerName,@UserTcpAddress)";
                Items2 = new string[] { "UId", "UserNo", "UserOnline", "UserMAC", "UserLoginDateTime", "UserLastDateTime",
                "UserAtServerName", "SubServerName",  "UserClientVesion", "UserComputerName", "UserTcpAddress"};
                // The desktop insert also records the MAC, which ClientUserLogin later compares.
                Values2 = new object[]{userNo,userNo,user_online,user_mac,DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                SubServerName,SubServerName,version,computerName, clientIp};
            }
            return UserDataServerModifyDataBase(cmdstr, Items2, Values2, "ClientSetUserOnline(IP版本)");
        }

        /// <summary>
        /// 客户端设置手机用户上线
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <returns></returns>
        public static bool ClientSetUserOnlinePro(string userNo, string user_online)
        {
            // Mobile heartbeat: updates only state and time of the existing row, regardless of its
            // current state.
            string cmdstr = "UPDATE UserOnlineList SET UserOnline =@UserOnline,UserLastDateTime =@UserLastDateTime WHERE UserNo =@UserNo";
            string[] Items = { "UserOnline", "UserLastDateTime", "UserNo" };
            object[] Values = { user_online, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), userNo };
            bool tbool = UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientSetUserOnlinePro");
            if (!tbool)
            {
                // When that update does not report success, the full ClientSetUserOnline path runs
                // with 手机 as MAC and computer name and version "1.0", which inserts the row if
                // needed.
                return ClientSetUserOnline(userNo, user_online, "手机", "手机", "1.0");
            }
            return tbool;
        }

        /// <summary>
        /// 客户端得到我的个人资料表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static DataTable ClientGetMyInfo(string userNo)
        {
            try
            {
                // LEFT OUTER JOIN, so a user with no presence row is still returned with a null
                // UserOnline.
                string cmdstr = "SELECT UserList.UserNo,UserList.UserTName,UserList.UserDetail,UserList.UserTel,UserList.UserIcon,UserList.UserMobile,UserList.UserEmail,UserList.UserSex,UserList.UserZW,UserList.UserRemark,UserList.UserAddress,UserList.UserWebSite,UserList.UserLevel,UserList.UserAge,UserList.UserRole,UserList.UserRestrict,UserOnlineList.UserOnline FROM  UserList LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo WHERE UserList.UserNo = @UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetMyInfo");
                if (dt == null) { return null; }
                // Adds an empty FriendRemarkName column so this table has the same column as the
                // one ClientGetFriendInfo returns.
                if (!dt.Columns.Contains("FriendRemarkName"))
                {
                    dt.Columns.Add("FriendRemarkName");
                }
                // The table is named after the user, as ClientGetFriendInfo names its table after
                // the friend.
                dt.TableName = userNo;
                return dt;
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// 客户端得到指定用户的头像编号
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static string ClientGetMyInfoModifyStr(string userNo)
        {
            try
            {
                // Returns the UserIcon column of UserList, which the profile, signature, icon and
                // photo update methods set to a new GUID on every change; comparing this text with
                // an earlier one shows whether the profile changed.
                string cmdstr = "Select UserNo,UserIcon From UserList Where UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetMyInfoModifyStr");
                // Every failure, including an unknown user, returns "" rather than null.
                if (dt == null) { return ""; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return ""; }
                string rstr = dt.Rows[0]["UserIcon"].ToString();
                dt.Dispose();
                return rstr;
            }
            catch
            { }
            return "";
        }
        /// <summary>
        /// 客户端保存用户资料
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userdt"></param>
        /// <returns></returns>
        public static bool ClientModifyUserInfo(string userNo, string userPass, DataTable userdt)
        {
            try
            {
                // The WHERE clause includes the password hash, so a wrong password updates no row;
                // the wrapper's result is returned either way.
                string cmdstr = "UPDATE UserList SET " +
                    "UserTName =@UserTName,UserDetail =@UserDetail,UserTel =@UserTel,UserMobile =@UserMobile,UserEmail =@UserEmail," +
                    "UserSex =@UserSex,UserZW =@UserZW,UserRemark =@UserRemark,UserAddress =@UserAddress,UserWebSite =@UserWebSite,UserIcon =@UserIcon,UserAge =@UserAge Where UserNo =@UserNo And UserPass =@UserPass";
                string[] cmdItems = {"UserTName","UserDetail","UserTel","UserMobile","UserEmail","UserSex","UserZW","UserRemark",
                        "UserAddress","UserWebSite","UserIcon","UserAge","UserNo","UserPass"};
                // Values come from the first row of userdt; a missing column or an empty table
                // throws and is turned into false.
                object[] cmdValues = { userdt.Rows[0]["UserTName"].ToString(), userdt.Rows[0]["UserDetail"].ToString(),userdt.Rows[0]["UserTel"].ToString(), userdt.Rows[0]["UserMobile"].ToString(),
                userdt.Rows[0]["UserEmail"].ToString(),userdt.Rows[0]["UserSex"].ToString(),userdt.Rows[0]["UserZW"].ToString(),userdt.Rows[0]["UserRemark"].ToString(),
                userdt.Rows[0]["UserAddress"].ToString(),userdt.Rows[0]["UserWebSite"].ToString(),Guid.NewGuid().ToString("N"),userdt.Rows[0]["UserAge"].ToString(),userNo,CysabexJM.MD5String(userPass, true)};
                return UserDataServerModifyDataBase(cmdstr, cmdItems, cmdValues, "ClientModifyUserInfo");
            }
            catch
            { }
            return false;

        }
        /// <summary>
        /// 客户端保存用户签名
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userdt"></param>
        /// <returns></returns>
        public static bool ClientModifyUserDetail(string userNo, string userPass, string Detail)
        {
            try
            {
                // Updates the signature and refreshes the UserIcon change marker in one statement,
                // gated by the password hash.
                string cmdstr = "UPDATE UserList SET UserDetail =@UserDetail,UserIcon =@UserIcon Where UserNo =@UserNo And UserPass =@UserPass";
                string[] cmdItems = { "UserDetail", "UserIcon", "UserNo", "UserPass" };
                object[] cmdValues = { Detail, Guid.NewGuid().ToString("N"), userNo, CysabexJM.MD5String(userPass, true) };
                return UserDataServerModifyDataBase(cmdstr, cmdItems, cmdValues, "ClientModifyUserDetail");
            }
            catch
            { }
            return false;
        }
        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="newPass"></param>
        /// <returns></returns>
        public static bool ClientModifyUserPassword(string userNo, string userPass, string newPass)
        {
            try
            {
                // Both the old and the new password are hashed with MD5String(..., true); the old
                // hash must match the stored one for any row to change.
                string cmdstr = "UPDATE UserList SET UserPass =@newUserPass Where UserNo =@UserNo And UserPass =@UserPass";
                string[] cmdItems = { "newUserPass", "UserNo", "UserPass" };
                object[] cmdValues = { CysabexJM.MD5String(newPass, true), userNo, CysabexJM.MD5String(userPass, true) };
                return UserDataServerModifyDataBase(cmdstr, cmdItems, cmdValues, "ClientModifyUserPassword");
            }
            catch { }
            return false;
        }

        /// <summary>
        /// 初始化联系人分组的父编号
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static bool ClientUserFriendGetReset(string userNo)
        {
            // Sets the parent of every contact group of the user to '1', the top-level parent
            // value, flattening any nesting.
            string cmdstr = "UPDATE UserFriendGroupList SET PFriendGroupId ='1' WHERE UserNo =@UserNo";
            string[] Items = { "UserNo" };
            object[] Values = { userNo };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientUserFriendGetReset");
        }

        /// <summary>
        /// 客户端得到联系人列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static DataTable ClientUserFriendGetList(string userNo)
        {//UserFriendList:UserNo,CId,UserNo,FriendId,FriendGroupId
            try
            {
                // FriendUserNo is an alias for the owner's number. INNER JOIN with UserList drops
                // contacts whose user row no longer exists; the LEFT OUTER JOIN keeps contacts
                // with no presence row, with a null UserOnline.
                string cmdstr = "SELECT UserFriendList.UserNo As FriendUserNo,UserFriendList.FriendId,UserFriendList.FriendGroupId,UserFriendList.OnlinePrompt,UserFriendList.StopMessage,UserList.UserNo,UserList.UserIcon, UserList.UserLevel, UserOnlineList.UserOnline FROM UserFriendList INNER JOIN UserList ON UserFriendList.FriendId = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo Where UserFriendList.UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                return UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendGetList");
            }
            catch
            { }
            return null;
        }
        /// <summary>
        /// 客户端得到联系人列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static DataTable ClientUserFriendGetListPro(string userNo)
        {//UserFriendList:UserNo,CId,UserNo,FriendId,FriendGroupId
            try
            {
                // Adds FriendRemarkName, UserTName and UserDetail to the columns of
                // ClientUserFriendGetList; it logs under the same FunctionName as that method.
                string cmdstr = "SELECT UserFriendList.UserNo As FriendUserNo,UserFriendList.FriendId,UserFriendList.FriendGroupId,UserFriendList.FriendRemarkName,UserFriendList.OnlinePrompt,UserFriendList.StopMessage,UserList.UserNo,UserList.UserTName,UserList.UserDetail, UserList.UserIcon, UserList.UserLevel, UserOnlineList.UserOnline FROM UserFriendList INNER JOIN UserList ON UserFriendList.FriendId = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo Where UserFriendList.UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                return UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendGetList");
            }
            catch
            { }
            return null;
        }
        /// <summary>
        /// 客户端得到联系人列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static DataTable ClientUserFriendGetList(string userNo, string FriendGroupId)
        {//UserFriendList:UserNo,CId,UserNo,FriendId,FriendGroupId
            try
            {
                // Restricted to one group and ordered by CreateDateTime, newest first.
                string cmdstr = "SELECT UserFriendList.UserNo As FriendUserNo,UserFriendList.FriendId,UserFriendList.FriendGroupId,UserFriendList.OnlinePrompt,UserFriendList.StopMessage,UserList.UserNo, UserList.UserIcon, UserList.UserLevel, UserOnlineList.UserOnline FROM UserFriendList INNER JOIN UserList ON UserFriendList.FriendId = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo Where UserFriendList.UserNo =@UserNo And UserFriendList.FriendGroupId =@FriendGroupId Order By UserFriendList.CreateDateTime DESC";
                string[] Items = { "UserNo", "FriendGroupId" };
                object[] Values = { userNo, FriendGroupId };
                return UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendGetList(按聊天组)");
            }
            catch
            { }
            return null;
        }

        public static DataTable ClientUserFriendGetListForWeb(string userNo, string FriendGroupId)
        {//UserFriendList:UserNo,CId,UserNo,FriendId,FriendGroupId
            try
            {
                // Same as the per-group list but also returns UserTName and UserDetail.
                string cmdstr = "SELECT UserFriendList.UserNo As FriendUserNo,UserFriendList.FriendId,UserFriendList.FriendGroupId,UserFriendList.OnlinePrompt,UserFriendList.StopMessage,UserList.UserNo, UserList.UserTName,UserList.UserDetail, UserList.UserIcon, UserList.UserLevel, UserOnlineList.UserOnline FROM UserFriendList INNER JOIN UserList ON UserFriendList.FriendId = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo Where UserFriendList.UserNo =@UserNo And UserFriendList.FriendGroupId =@FriendGroupId Order By UserFriendList.CreateDateTime DESC";
                string[] Items = { "UserNo", "FriendGroupId" };
                object[] Values = { userNo, FriendGroupId };
                return UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendGetList(按聊天组)");
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// 客户端得到在线的联系人
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static DataTable ClientUserFriendGetOnlineList(string userNo)
        {
            try
            {
                // Always returns null; no query is run.
                return null;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// 客户端得到联系人分组列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static DataTable ClientUserFriendGetGroupList(string userNo)
        {//UserFriendGroupList:UserNo,FriendGroupId,FriendGroupName,FriendGroupSort,PFriendGroupId
            try
            {
                // Returns all columns of every group the user owns, including nested ones.
                string cmdstr = "Select * From UserFriendGroupList Where UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                return UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendGetGroupList");
            }
            catch
            { }
            return null;
        }
        /// <summary>
        /// 客户端得到联系人分组列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static DataTable ClientUserFriendGetSubList(string userNo, string FriendGroupId)
        {//UserFriendGroupList:UserNo,FriendGroupId,FriendGroupName,FriendGroupSort,PFriendGroupId
            try
            {
                // Only the direct children of the given parent group.
                string cmdstr = "Select * From UserFriendGroupList Where UserNo =@UserNo And PFriendGroupId = @PFriendGroupId";
                string[] Items = { "UserNo", "PFriendGroupId" };
                object[] Values = { userNo, FriendGroupId };
                return UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendGetSubList");
            }
            catch
            { }
            return null;
        }
        /// <summary>
        /// 客户端添加联系人
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <param name="FriendGroupId"></param>
        /// <returns></returns>
        public static bool ClientUserFriendAdd(string
            userNo, string FriendId, string FriendRemarkName, string FriendGroupId)
        {//UserFriendList:UserNo,CId,UserNo,FriendId,FriendGroupId
            // A user can never add themself; the comparison ignores letter case.
            if (userNo.ToLower() == FriendId.ToLower())
            {
                return false;
            }
            //检查是否存在
            string cmdstr = "Select UserNo,FriendId From UserFriendList Where UserNo =@UserNo And FriendId =@FriendId";
            string[] Items = { "UserNo", "FriendId" };
            object[] Values = { userNo, FriendId };
            // Existing-entry check before inserting; an existing entry is updated instead of
            // duplicated.
            DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendAdd");
            // For an existing contact the remark name is overwritten and the contact moved to the
            // requested group; only the move's result is returned.
            if (dt.Rows.Count > 0)
            {
                dt.Dispose();
                ClientModifyFriendRemarkName(userNo, FriendId, FriendRemarkName);
                return ClientModifyUserFriendGroup(userNo, FriendId, FriendGroupId);
            }
            dt.Dispose();
            // New entries get CreateDateTime now, which orders the per-group lists.
            cmdstr = "INSERT INTO UserFriendList(CId,UserNo,FriendId,FriendRemarkName,FriendGroupId,CreateDateTime) VALUES (@CId,@UserNo,@FriendId,@FriendRemarkName,@FriendGroupId,@CreateDateTime)";
            string[] Items2 = { "CId", "UserNo", "FriendId", "FriendRemarkName", "FriendGroupId", "CreateDateTime" };
            // CId is the two numbers joined, for example "u1" and "u2" give "u1u2".
            object[] Values2 = { userNo + FriendId, userNo, FriendId, FriendRemarkName, FriendGroupId, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            return UserDataServerModifyDataBase(cmdstr, Items2, Values2, "ClientUserFriendAdd");
        }

        /// <summary>
        /// 客户端得到其他类型的用户
        /// 被添加为联系人，但未加对方为联系人的用户
        /// 从未添加为联系人的用户
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <returns></returns>
        public static string[] ClientUserOtherFrientReset(string userNo)
        {
            // Always returns null; no query is run.
            return null;
        }
        /// <summary>
        /// 客户端删除联系人
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <returns></returns>
        public static bool ClientUserFriendDelete(string userNo, string FriendId)
        {
            // Removes only the caller's entry for the friend; the friend's entry for the caller
            // stays.
            string cmdstr = "Delete From UserFriendList WHERE UserNo =@UserNo And FriendId =@FriendId";
            string[] Items = { "UserNo", "FriendId" };
            object[] Values = { userNo, FriendId };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientUserFriendDelete");
        }
        /// <summary>
        /// 客户端删除联系人
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <returns></returns>
        public static bool ClientUserFriendDelete(string userNo, string FriendId, bool IsOtherUser)
        {
            // With IsOtherUser true only the caller's own entry is removed, and not if it sits in
            // the caller's blacklist group.
            string cmdstr = "Delete From UserFriendList WHERE UserNo =@UserNo And FriendId =@FriendId And FriendGroupId <>@FriendGroupId";
            string[] Items = { "UserNo", "FriendId", "FriendGroupId" };
            object[] Values = { userNo, FriendId, ("MyBlackUser" + userNo) };
            if (!IsOtherUser)
            {
                // With IsOtherUser false both directions go: the caller's entry unconditionally,
                // and the friend's entry for the caller unless it is in the friend's blacklist
                // group.
                cmdstr = "Delete From UserFriendList WHERE (UserNo =@UserNo And FriendId =@FriendId) Or (UserNo =@UserNo1 And FriendId =@FriendId1 And FriendGroupId <>@FriendGroupId)";
                Items = new string[] { "UserNo", "FriendId", "UserNo1", "FriendId1", "FriendGroupId" };
                Values = new object[] { userNo, FriendId, FriendId, userNo, ("MyBlackUser" + FriendId) };
            }
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientUserFriendDelete(Other)");
        }
        /// <summary>
        /// 客户端指定用户是否为当前用户的联系人
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="friendid"></param>
        /// <returns></returns>
        public static bool ClientUserFriendExist(string userNo, string FriendId)
        {
            try
            {
                // Entries in the temporary-contacts group or the blacklist group do not count as
                // contacts here.
                string cmdstr = "Select UserNo,FriendId From UserFriendList Where UserNo =@UserNo And FriendId =@FriendId And FriendGroupId <>@FriendGroupId1 And FriendGroupId <>@FriendGroupId2";
                string[] Items = { "UserNo", "FriendId", "FriendGroupId1", "FriendGroupId2" };
                object[] Values = { userNo, FriendId, ("MyOtherLinkUser" + userNo), ("MyBlackUser" + userNo) };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendExist");
                if (dt == null) { return false; }
                if (dt.Rows.Count > 0)
                {
                    dt.Dispose();
                    return true;
                }
                dt.Dispose();
            }
            catch { }
            return false;
        }
        /// <summary>
        /// 客户端指定的联系人分组是否存在
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendGroupId"></param>
        /// <returns></returns>
        private static bool ClientUserFriendGroupExist(string userNo, string FriendGroupId)
        {
            try
            {
                // Private check used before creating default and department groups, so a login
                // does not create the same group twice.
                string cmdstr = "Select FriendGroupId From UserFriendGroupList Where UserNo =@UserNo And FriendGroupId =@FriendGroupId";
                string[] Items = { "UserNo", "FriendGroupId" };
                object[] Values = { userNo, FriendGroupId };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendGroupExist");
                if (dt == null) { return false; }
                if (dt.Rows.Count > 0)
                {
                    dt.Dispose();
                    return true;
                }
                dt.Dispose();
            }
            catch { }
            return false;
        }
        /// <summary>
        /// 添加分组
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendGroupId"></param>
        /// <param name="PFriendGroupId"></param>
        /// <param name="FriendGroupName"></param>
        /// <param name="FriendGroupSort"></param>
        /// <returns></returns>
        public static bool ClientUserFriendGroupAdd(string userNo, string FriendGroupId, string PFriendGroupId, string FriendGroupName, string FriendGroupSort)
        {//UserFriendGroupList:UserNo,FriendGroupId,FriendGroupName,FriendGroupSort,PFriendGroupId
            // Inserts without checking for an existing id; SetUserDefaltFriendGroup checks with
            // ClientUserFriendGroupExist first.
            string cmdstr = "INSERT INTO UserFriendGroupList(FriendGroupId,PFriendGroupId,FriendGroupName,FriendGroupSort,UserNo) VALUES (@FriendGroupId,@PFriendGroupId,@FriendGroupName,@FriendGroupSort,@UserNo)";
            string[] Items = { "FriendGroupId", "PFriendGroupId", "FriendGroupName", "FriendGroupSort", "UserNo" };
            object[] Values = { FriendGroupId, PFriendGroupId, FriendGroupName, FriendGroupSort, userNo };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientUserFriendGroupAdd");
        }

        /// <summary>
        /// 修改联系人分组
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendGroupId"></param>
        /// <param name="PFriendGroupId"></param>
        /// <param name="FriendGroupName"></param>
        /// <param name="FriendGroupSort"></param>
        /// <returns></returns>
        public static bool ClientUserFriendGroupModify(string userNo, string FriendGroupId, string PFriendGroupId, string FriendGroupName, string FriendGroupSort)
        {//UserFriendGroupList:UserNo,FriendGroupId,FriendGroupName,FriendGroupSort,PFriendGroupId
            // Matches on both user and group id, so one user cannot change another user's group
            // with the same id.
            string cmdstr = "UPDATE UserFriendGroupList SET PFriendGroupId =@PFriendGroupId,FriendGroupName =@FriendGroupName,FriendGroupSort =@FriendGroupSort WHERE UserNo =@UserNo And FriendGroupId =@FriendGroupId";
            string[] Items = { "PFriendGroupId", "FriendGroupName", "FriendGroupSort", "UserNo", "FriendGroupId" };
            object[] Values = { PFriendGroupId, FriendGroupName, FriendGroupSort, userNo, FriendGroupId };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientUserFriendGroupModify");
        }
        /// <summary>
        /// 删除联系人分组
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendGroupId"></param>
        /// <returns></returns>
        public static bool ClientUserFriendGroupDelete(string userNo, string FriendGroupId)
        {//UserFriendGroupList:UserNo,FriendGroupId,FriendGroupName,FriendGroupSort,PFriendGroupId
            // The subtree is removed before the group itself; only the final delete's result is
            // returned.
            UserFriendGroupDelete_Sub(userNo, FriendGroupId);
            return UserFriendGroupDelete_Sub_Pro(userNo, FriendGroupId);
        }
        private static bool UserFriendGroupDelete_Sub(string userNo, string FriendGroupId)
        {
            // Depth-first: for groups A → B → C, deleting A finds B, recursion on B finds C, C has
            // no children and is deleted, then B is deleted, and finally the caller deletes A.
            string cmdstr = "Select * From UserFriendGroupList WHERE UserNo =@UserNo And PFriendGroupId =@PFriendGroupId";
            string[] Items = { "UserNo", "PFriendGroupId" };
            object[] Values = { userNo, FriendGroupId };
            DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "UserFriendGroupDelete_Sub");
            // A failed query stops this branch; the callers ignore the result, so remaining groups
            // are still deleted where reachable.
            if (dt == null) { return false; }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                UserFriendGroupDelete_Sub(userNo, dt.Rows[i]["FriendGroupId"].ToString());
                UserFriendGroupDelete_Sub_Pro(userNo, dt.Rows[i]["FriendGroupId"].ToString());
            }
            dt.Dispose();
            return true;
        }
        private static bool UserFriendGroupDelete_Sub_Pro(string userNo, string FriendGroupId)
        {
            // Deletes one group of one user; contacts in UserFriendList that pointed at this group
            // are not touched here.
            string cmdstr = "Delete From UserFriendGroupList WHERE UserNo =@UserNo And FriendGroupId =@FriendGroupId";
            string[] Items = { "UserNo", "FriendGroupId" };
            object[] Values = { userNo, FriendGroupId };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "UserFriendGroupDelete_Sub_Pro");
        }
        /// <summary>
        /// 客户端得到联系人详细
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FrientId"></param>
        /// <returns></returns>
        public static DataTable ClientGetFriendInfo(string userNo, string FrientId)
        {
            try
            {
                // The INNER JOIN on UserFriendList with UserNo = @UserNo means details are only
                // returned for people in the caller's contact list; anyone else yields an empty
                // table.
                string cmdstr = "SELECT UserList.UserNo, UserList.UserTName, UserList.UserDetail, UserList.UserTel, " +
                    "UserList.UserMobile, UserList.UserEmail, UserList.UserIcon, UserList.UserSex, UserList.UserZW, UserList.UserRemark," +
                    " UserList.UserLevel, UserList.UserAddress, UserList.UserWebSite, " +
                    "UserList.UserAge, UserFriendList.FriendRemarkName FROM UserFriendList INNER JOIN UserList ON UserFriendList.FriendId = UserList.UserNo" +
                    " Where UserList.UserNo =@FrientId And UserFriendList.UserNo =@UserNo";
                string[] Items = { "FrientId", "UserNo" };
                object[] Values = { FrientId, userNo };
                //UserFriendList:UserNo,CId,UserNo,FriendId,FriendGroupId,FriendRemarkName,OnlinePrompt,StopMessage
                //UserList:UserNo,UserTName,UserDetail,UserTel,UserMobile,UserEmail,UserIcon,UserSex,UserZW,UserRemark,UserLevel,UserAddress,UserWebSite,UserAge
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetFriendInfo");
                if (dt == null) { return null; }
                // Named after the friend so the caller can tell returned tables apart.
                dt.TableName = FrientId;
                return dt;
            }
            catch
            { }
            return null;
        }
        /// <summary>
        /// 客户端得到指定的用户的在线状态
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static int ClientGetUserOnlineState(string userNo)
        {
            // Returns 0 when no presence row exists, when the query fails, or when UserOnline is
            // null, since int.Parse of the empty text throws into the catch.
            int rv = 0;
            try
            {
                string cmdstr = "Select UserOnline From UserOnlineList Where UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetUserOnlineState");
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        rv = int.Parse(dt.Rows[0]["UserOnline"].ToString());
                    }
                    dt.Dispose();
                }
            }
            catch
            { }
            return rv;
        }

        /// <summary>
        /// 客户端设置联系人昵称
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <param name="RemarkName"></param>
        /// <returns></returns>
        public static bool ClientModifyFriendRemarkName(string userNo, string FriendId, string RemarkName)
        {
            // Changes only the caller's entry; the friend's entry is unaffected.
            string cmdstr = "UPDATE UserFriendList SET FriendRemarkName =@FriendRemarkName WHERE UserNo =@UserNo And FriendId =@FriendId";
            string[] Items = { "FriendRemarkName", "UserNo", "FriendId" };
            object[] Values = { RemarkName, userNo, FriendId };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientModifyFriendRemarkName");
        }
        /// <summary>
        /// 客户端设置联系人上线提示及消息屏蔽
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <returns></returns>
        public static bool ClientModifyFriendOtherSet(string userNo, string FriendId, string onlinePrompt, string stopMessage)
        {
            // Both settings are written as given; the caller decides their encoding.
            string cmdstr = "UPDATE UserFriendList SET OnlinePrompt =@OnlinePrompt,StopMessage =@StopMessage WHERE UserNo =@UserNo And FriendId =@FriendId";
            string[] Items = { "OnlinePrompt", "StopMessage", "UserNo", "FriendId" };
            object[] Values = { onlinePrompt, stopMessage, userNo, FriendId };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientModifyFriendOtherSet");
        }

        /// <summary>
        /// 客户端发送请求加为临时联系人
        /// </summary>
        /// <param name="cid">请求编号</param>
        /// <param name="cDetail">请求理由</param>
        /// <param name="cFriendGroupId">发送联系人分组</param>
        /// <param name="userNo">发送用户编号</param>
        /// <param name="toUserNo">目标用户编号</param>
        /// <returns></returns>
        public static bool ClientUserFriendAddRequest(string cid, string cDetail, string cRemarkName,
            string cFriendGroupId, string userNo, string toUserNo)
        {
            //AddFriendRequest:Cid,CDetail,CRemarkName,CFriendGroupId,UserNo,ToUserNo,CState,CFinish,CCreateTime,CToUserNoDetail
            string cmdstr = "INSERT INTO AddFriendRequest(Cid,CDetail,CRemarkName,CFriendGroupId,UserNo,ToUserNo,CState,CCreateTime)"
                + " VALUES (@Cid,@CDetail,@CRemarkName,@CFriendGroupId,@UserNo,@ToUserNo,@CState,@CCreateTime)";
            string[] Items = {"Cid","CDetail","CRemarkName","CFriendGroupId",
                        "UserNo","ToUserNo","CState","CCreateTime"};
            // New requests start with CState 0 (pending); ClientUserFriendGetRequest lists them
            // for the receiver while CState is 0 and CFinish is 0.
            object[] Values = { cid, cDetail, cRemarkName,cFriendGroupId,userNo,toUserNo, 0, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientUserFriendAddRequest");
        }

        /// <summary>
        /// 客户端设置请求状态
        /// </summary>
        /// <param name="cid">请求编号</param>
        /// <param name="cstate">状态</param>
        /// <returns></returns>
        public static bool ClientUserFriendSetRequest(string cid, string cstate)
        {
            // Sets the state only, leaving the answer text and finish flag unchanged.
            string cmdstr = "UPDATE AddFriendRequest SET CState =@CState WHERE Cid =@Cid";
            string[] Items = { "CState", "Cid" };
            object[] Values = { cstate, cid };
            return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientUserFriendSetRequest");
        }

        /// <summary>
        /// 客户端设置请求状态
        /// </summary>
        /// <param name="cid">请求编号</param>
        /// <param name="cstate">状态</param>
        /// <param name="credetail">回答/当前分组名称</param>
        /// <returns></returns>
        public static bool ClientUserFriendSetRequest(string cid, string cstate, string credetail)
        {
            // Also stores the receiver's answer text in CToUserNoDetail.
            string cmdstr = "UPDATE AddFriendRequest SET CState =@CState,CToUserNoDetail =@CToUserNoDetail WHERE Cid =@Cid";
            string[] Items = { "CState", "CToUserNoDetail", "Cid" };
            object[] Values = { cstate, credetail, cid };
            return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientUserFriendSetRequest(3参)");
        }

        /// <summary>
        /// 客户端设置请求状态==处理完成
        /// </summary>
        /// <param name="cid">请求编号</param>
        /// <returns></returns>
        public static bool ClientUserFriendSetRequestFinish(string cid)
        {
            // CFinish 1 removes the request from both lists produced by
            // ClientUserFriendGetRequest.
            string cmdstr = "UPDATE AddFriendRequest SET CFinish =1 WHERE Cid =@Cid";
            string[] Items = { "Cid" };
            object[] Values = { cid };
            return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientUserFriendSetRequestFinish");
        }

        /// <summary>
        /// 客户端设置请求状态==处理完成
        /// </summary>
        /// <param name="cid">请求编号</param>
        /// <returns></returns>
        public static bool ClientUserFriendSetRequestFinish(string cid, string cstate)
        {
            // Sets the state and the finish flag together in one statement.
            string cmdstr = "UPDATE AddFriendRequest SET CState = @CState,CFinish =1 WHERE Cid =@Cid";
            string[] Items = { "CState", "Cid" };
            object[] Values = { cstate, cid };
            return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientUserFriendSetRequestFinish(2参)");
        }

        /// <summary>
        /// 客户端得到指定用户发送/接收的请求
        /// </summary>
        /// <param name="userno">编号</param>
        /// <returns>得到结果</returns>
        public static DataTable ClientUserFriendGetRequest(string cid, string userNo)
        {
            try
            {
                // Returns the request only when it was sent by userNo, so one user cannot read
                // another's request by id.
                string cmdstr = "Select * From AddFriendRequest Where Cid =@Cid And UserNo =@UserNo";
                string[] Items = { "Cid", "UserNo" };
                object[] Values = { cid, userNo };
                return UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendGetRequest(得到当前用户发送的请求)");
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// 客户端得到指定用户发送的请求
        /// </summary>
        /// <param name="userno">编号</param>
        /// <param name="IsSender">是否发送</param>
        /// <returns>得到结果</returns>
        public static DataTable ClientUserFriendGetRequest(string userNo, bool IsSender)
        {
            try
            {
                string cmdstr = null;
                // Senders see their requests that have been answered (CState not 0) but not
                // finished; receivers see requests still pending (CState 0). Both exclude finished
                // ones.
                if (IsSender)
                {
                    cmdstr = "Select * From AddFriendRequest Where UserNo =@UserNo And CState <>0 And CFinish =0";
                }
                else
                {
                    cmdstr = "Select * From AddFriendRequest Where ToUserNo =@UserNo And CState =0 And CFinish =0";
                }
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                return UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientUserFriendGetRequest(得到当前用户收到或发送的请求)");
            }
            catch
            { }
            return null;
        }


        /// <summary>
        /// 客户端设置联系人的分组
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <param name="FriendGroupId"></param>
        /// <returns></returns>
        public static bool ClientModifyUserFriendGroup(string userNo, string FriendId, string FriendGroupId)
        {
            // Moves one contact to another group; the group id is not checked for existence.
            string cmdstr = "UPDATE UserFriendList SET FriendGroupId =@FriendGroupId WHERE UserNo =@UserNo And FriendId =@FriendId";
            string[] Items = { "FriendGroupId", "UserNo", "FriendId" };
            object[] Values = { FriendGroupId, userNo, FriendId };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientModifyUserFriendGroup");
        }

        /// <summary>
        /// 客户端得到指定的用户连接的库服务器名称
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <returns></returns>
        public static string ClientGetUserServerName(string userNo)
        {
            // Unlike ServerGetUserSubServerName, this applies no state filter and returns ""
            // rather than null when nothing is found.
            string rv = "";
            try
            {
                string cmdstr = "Select SubServerName From UserOnlineList Where UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetUserServerName");
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        rv = dt.Rows[0]["SubServerName"].ToString();
                    }
                    dt.Dispose();
                }
            }
            catch
            { }
            return rv;
        }

        /// <summary>
        /// 客户端得到当前用户所在的工作组
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static string[] ClientGetUserWorkGroup(string userNo)
        {
            try
            {
                // Converts each work-group id into its full name path via
                // ClientGetUserWorkGroup_Name; an entry can be null if that lookup fails.
                string[] id = ClientGetUserWorkGroupId(userNo);
                if (id == null) { return null; }
                string[] wname = new string[id.Length];
                for (int i = 0; i < id.Length; i++)
                {
                    wname[i] = ClientGetUserWorkGroup_Name(id[i]);
                }
                return wname;
            }
            catch
            { }
            return null;
        }


        /// <summary>
        /// 客户端得到当前用户所在的工作组
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns>工作组编号/工作组全称</returns>
        public static string[] ClientGetUserWorkGroupInfo(string userNo)
        {
            try
            {
                // Returns one "id\nname" string per department of the user, the format split by
                // SetUserDefaltFriendGroup; null when there is none or the query fails.
                string cmdstr = "SELECT WorkGroup.WorkGroupName, WorkGroup.WorkGroupId FROM WorkGroup INNER JOIN WorkGroupUserList ON WorkGroup.WorkGroupId = WorkGroupUserList.WorkGroupId WHERE WorkGroupUserList.UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetUserWorkGroupInfo");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0)
                {
                    return null;
                }
                string[] id = new string[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The newline joins id and name, so neither may contain a newline for the
                    // split to work.
                    id[i] = dt.Rows[i]["WorkGroupId"].ToString() + "\n" + dt.Rows[i]["WorkGroupName"].ToString();
                }
                dt.Dispose();
                return id;
            }
            catch
            { }
            return null;
        }




        /// <summary>
        /// 客户端得到当前用户所在的工作组
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static string[] ClientGetUserWorkGroupId(string userNo)
        {
            try
            {
                // Returns only the department ids, in the order the database returns them; null
                // when the user has no department.
                string cmdstr = "Select UserNo,WorkGroupId From WorkGroupUserList Where UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetUserWorkGroupId");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                string[] id = new string[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    id[i] = dt.Rows[i]["WorkGroupId"].ToString();
                }
                dt.Dispose();
                return id;
            }
            catch
            { }
            return null;
        }


        /// <summary>
        /// 客户端得到指定部门的限制条件
        /// </summary>
        /// <param name="workGroupId"></param>
        /// <returns></returns>
        public static string ClientGetUserWorkGroupRestrict(string workGroupId)
        {
            string rv = null;
            try
            {
                // Returns the raw WorkGroupRestrict text, or null when the group is unknown or the
                // query fails.
                string cmdstr = "Select WorkGroupRestrict From WorkGroup Where WorkGroupId =@WorkGroupId";
                string[] Items = { "WorkGroupId" };
                object[] Values = { workGroupId };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetUserWorkGroupRestrict");
                if (dt == null) { return rv; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return rv; }
                rv = dt.Rows[0]["WorkGroupRestrict"].ToString();
                dt.Dispose();
            }
            catch { }
            return rv;
        }


        private static string ClientGetUserWorkGroup_Name(string WorkGroupId)
        {
            string rv = null;
            try
            {
                // Builds the full department path by walking up the parent chain; a parent id of
                // "1" marks the top level.
                string cmdstr = "Select WorkGroupId,PWorkGroupId,WorkGroupName From WorkGroup Where WorkGroupId =@WorkGroupId";
                string[] Items = { "WorkGroupId" };
                object[] Values = { WorkGroupId };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetUserWorkGroup_Item");
                if (dt == null) { return rv; }
                if (dt.Rows.Count > 0)
                {
                    rv = dt.Rows[0]["WorkGroupName"].ToString();
                }

                // A department B under A, whose parent is "1", yields "A\B": the recursion returns
                // "A" and the backslash and "B" are appended.
                if (dt.Rows[0]["PWorkGroupId"].ToString() != "1")
                {
                    rv = ClientGetUserWorkGroup_Name(dt.Rows[0]["PWorkGroupId"].ToString()) + "\\" + rv;
                }
                dt.Dispose();
            }
            catch { }
            return rv;
        }

        /// <summary>
        /// 客户端得到部门列表
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientGetWorkGroupList()
        {
            DataTable dt = null;
            try
            {
                // Every department with its parent and sort number, unfiltered.
                dt = UserDataServerGetDataTable("Select WorkGroupId,PWorkGroupId,WorkGroupName,SortNum From WorkGroup", "ClientGetWorkGroupList");
                if (dt == null) { return null; }
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 客户端得到指定工作组的员列表---部门除外
        /// </summary>
        /// <param name="workgroupid"></param>
        /// <returns></returns>
        public static DataTable ClientGetWorkGroupUserList(string workgroupid)
        {
            DataTable dt = null;
            try
            {
                // Active members (UserState 1) of one department, with their presence state when a
                // presence row exists.
                string cmdstr = "SELECT UserList.UserNo, UserList.UserTName, UserList.UserEmail, UserList.UserMobile, UserList.UserLevel, UserOnlineList.UserOnline, UserList.UserIcon FROM WorkGroupUserList INNER JOIN UserList ON WorkGroupUserList.UserNo = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo WHERE WorkGroupUserList.WorkGroupId = @WorkGroupId AND UserList.UserState=1";
                string[] Items = { "WorkGroupId" };
                object[] Values = { workgroupid };
                dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetWorkGroupUserList");
                if (dt == null) { return null; }
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 客户端得到指定工作组的员列表---部门除外
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientGetWorkGroupUserListPro(int start, int length)
        {
            try
            {
                // Pages over the shared, cached membership table: returns rows from start up to
                // start+length-1, or null when start is at or beyond the row count.
                DataTable urows = ClientGetWorkGroupUserList();
                if (urows == null) { return null; }
                if (urows.Rows.Count <= start) { return null; }
                // Clone copies only the schema, so importing rows here never changes the shared
                // cached table.
                DataTable tUrows = urows.Clone();
                for (int i = start; i < start + length; i++)
                {
                    try
                    {
                        // Reading past the last row throws and ends the loop: with 25 rows, start
                        // 20 and length 10, rows 20 to 24 are imported and the page holds 5 rows.
                        tUrows.ImportRow(urows.Rows[i]);
                    }
                    catch { break; }
                }
                return tUrows;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Lock guarding both the cached table and its timestamp so concurrent callers refresh it
        /// only once.
        /// </summary>
        private static object _ClientGetWorkGroupUserList_Lock = new object();
        /// <summary>
        /// Cached result of ClientGetWorkGroupUserList_Fun, shared by every caller of
        /// ClientGetWorkGroupUserList.
        /// </summary>
        private static DataTable _ClientGetWorkGroupUserListTable = null;
        /// <summary>
        /// Time of the last load, used to decide when the cache is older than one minute.
        /// </summary>
        private static DateTime _ClientGetWorkGroupUserList_LastTime;

        /// <summary>
        /// 客户端得到指定工作组的员列表---部门除外
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientGetWorkGroupUserList()
        {
            try
            {
                lock (_ClientGetWorkGroupUserList_Lock)
                {
                    // The first caller stamps the time and loads the table under the lock.
                    if (_ClientGetWorkGroupUserListTable == null)
                    {
                        _ClientGetWorkGroupUserList_LastTime = DateTime.Now;
                        _ClientGetWorkGroupUserListTable = ClientGetWorkGroupUserList_Fun();
                    }
                    else
                    {
                        TimeSpan ts = DateTime.Now.Subtract(_ClientGetWorkGroupUserList_LastTime);
                        // A table older than one minute is reloaded: a call 61 seconds after the
                        // last load refreshes it, one at 59 seconds reuses it.
                        if (ts.TotalMinutes > 1)
                        {
                            _ClientGetWorkGroupUserListTable = ClientGetWorkGroupUserList_Fun();
                            _ClientGetWorkGroupUserList_LastTime = DateTime.Now;
                        }
                    }
                }
            }
            catch { }
            // The same DataTable instance goes to every caller, so a caller that altered it would
            // change what others see; the paging method clones it.
            return _ClientGetWorkGroupUserListTable;
        }

        private static DataTable ClientGetWorkGroupUserList_Fun()
        {
            DataTable dt = null;
            try
            {
                // The RIGHT OUTER JOIN keeps every WorkGroupUserList row even without a matching
                // UserList row, and the LEFT OUTER JOIN adds presence state when present; all
                // departments are loaded at once.
                dt = UserDataServerGetDataTable("SELECT WorkGroupUserList.WorkGroupId, WorkGroupUserList.UserNo, UserOnlineList.UserOnline, UserList.UserLevel FROM UserList RIGHT OUTER JOIN WorkGroupUserList ON UserList.UserNo = WorkGroupUserList.UserNo LEFT OUTER JOIN UserOnlineList ON WorkGroupUserList.UserNo = UserOnlineList.UserNo", "ClientGetWorkGroupUserList_Fun()");
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 客户端得到指定工作组的在线用户的数量
        /// </summary>
        /// <param name="workgroupid"></param>
        /// <returns></returns>
        public static int[] ClientGetWorkGroupOnlineUserCount(string workgroupid)
        {
            // Always returns two zeros; no query is run.
            int[] ints = new int[2];
            ints[0] = 0;
            ints[1] = 0;
            return ints;
        }

        /// <summary>
        /// 客户端用户查询
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static DataTable ClientSearchUserList(string userNo, string userName, bool userOnline, int startNum, int endNum)
        {
            DataTable dt = null;
            try
            {
                // The number and name are passed through GetDataStr and then concatenated into
                // LIKE patterns; both must match, ordered by real name.
                string cmdstr = "SELECT UserList.UserNo, UserList.UserTName, UserList.UserZW, UserList.UserSex, UserList.UserLevel, UserOnlineList.UserOnline FROM UserList LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo Where (UserList.UserNo Like '%" + GetDataStr(userNo) + "%' And UserList.UserTName Like '%" + GetDataStr(userName) + "%') And UserList.UserState=1 Order By UserList.UserTName";
                if (userOnline)
                {
                    // The online-only variant uses an INNER JOIN and excludes states 0, 3 and 6 as
                    // well as a null state.
                    cmdstr = "SELECT UserList.UserNo, UserList.UserTName, UserList.UserSex, UserList.UserZW, UserList.UserLevel, UserOnlineList.UserOnline FROM UserList INNER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo WHERE (UserOnlineList.UserOnline <> 0 AND UserOnlineList.UserOnline <> 3 And UserOnlineList.UserOnline <> 6 And UserOnlineList.UserOnline Is Not Null And UserList.UserNo Like '%" + GetDataStr(userNo) + "%' And UserList.UserTName Like '%" + GetDataStr(userName) + "%') And UserList.UserState=1 Order By UserList.UserTName";
                }
                // startNum and endNum go to the MineVo overload that limits the returned range of
                // rows.
                dt = UserDataServerGetDataTable(cmdstr, startNum, endNum, "ClientSearchUserList_1");
                if (dt == null) { return null; }
                // An empty result is returned as null, so callers cannot tell "no match" from a
                // failed query.
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                return dt;
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 客户端查询用户
        /// </summary>
        /// <param name="userno"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        public static DataTable ClientSearchUserList(string workGroup, int userSex, string userTel, string userMobile, string userZW, string userMail, bool userOnline, int startNum, int endNum)
        {
            DataTable dt = null;
            try
            {
                // Every text criterion becomes a LIKE pattern; an empty criterion gives "%%",
                // which matches any non-null value.
                string cmdstr = "SELECT WorkGroup.WorkGroupId, UserList.UserNo, UserList.UserTName, UserList.UserSex, UserList.UserZw, UserList.UserLevel, UserOnlineList.UserOnline FROM WorkGroupUserList INNER JOIN WorkGroup ON WorkGroupUserList.WorkGroupId = WorkGroup.WorkGroupId INNER JOIN UserList ON WorkGroupUserList.UserNo = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo WHERE (UserList.UserTel Like '%" + GetDataStr(userTel) + "%' And UserList.UserMobile Like '%" + GetDataStr(userMobile) + "%' And UserList.UserZW Like '%" + GetDataStr(userZW) + "%' And UserList.UserEmail Like '%" + GetDataStr(userMail) + "%') And UserList.UserState=1 ";

                // An empty work-group id means no department filter; a non-empty one is passed
                // through GetDataStr and quoted into the SQL.
                if (workGroup != "") { cmdstr = cmdstr + " And WorkGroupUserList.WorkGroupId = '" + GetDataStr(workGroup) + "'"; }
                // A sex of 0 means "any"; other values are inserted as numbers.
                if (userSex != 0) { cmdstr = cmdstr + " And UserList.UserSex =" + userSex.ToString() + ""; }
                // Optional online filter with the same state exclusions as the first search
                // overload.
                if (userOnline) { cmdstr = cmdstr + " And UserOnlineList.UserOnline <> 0 AND UserOnlineList.UserOnline <> 3 And UserOnlineList.UserOnline <> 6 And UserOnlineList.UserOnline Is Not Null"; }
                cmdstr += " Order By UserList.UserTName";
                dt = UserDataServerGetDataTable(cmdstr, startNum, endNum, "ClientSearchUserList_2");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                return dt;
            }
            catch { }
            return dt;
        }
        /// <summary>
        /// 客户端查询用户
        /// </summary>
        /// <param name="userno"></param>
        /// <param name="username"></param>
        /// <returns></returns>
        public static DataTable ClientSearchUserList(string workGroup, string userNo, string userName)
        {
            DataTable dt = null;
            try
            {
                // Parameterised search where either the number or the real name may match; an
                // empty userName gives "%%", which matches every non-null name, so the OR then
                // returns every active user.
                string cmdstr = "SELECT WorkGroup.WorkGroupId, UserList.UserNo, UserList.UserTName, UserList.UserSex, UserList.UserZw, UserList.UserLevel, UserOnlineList.UserOnline FROM WorkGroupUserList INNER JOIN WorkGroup ON WorkGroupUserList.WorkGroupId = WorkGroup.WorkGroupId INNER JOIN UserList ON WorkGroupUserList.UserNo = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo WHERE (UserList.UserNo Like @UserNo Or UserList.UserTName Like @UserTName) And UserList.UserState=1 ";
                string[] Items = null;
                object[] Values = null;

                // An empty work-group id skips the department condition and its parameter.
                if (workGroup != "")
                {
                    cmdstr = cmdstr + " And WorkGroupUserList.WorkGroupId = @WorkGroupId";
                    Items = new string[] { "UserNo", "UserTName", "WorkGroupId" };
                    // The wildcards are added to the values, not to the SQL text.
                    Values = new object[] { "%" + userNo + "%", "%" + userName + "%", workGroup };

                }
                else
                {
                    Items = new string[] { "UserNo", "UserTName" };
                    Values = new object[] { "%" + userNo + "%", "%" + userName + "%" };
                }
                cmdstr += " Order By UserList.UserTName";
                dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientSearchUserList_3");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                return dt;
            }
            catch { }
            return dt;
        }
        /// <summary>
        /// 客户端查询未指定条件的用户
        /// </summary>
        /// <param name="searchtxt"></param>
        /// <returns></returns>
        public static DataTable ClientSearchUserList(string searchtxt)
        {
            // Null search text returns null; over 50 characters it is cut to its first 49.
            if (searchtxt == null) { return null; }
            if (searchtxt.Length > 50)
            {
                searchtxt = searchtxt.Substring(0, 49);
            }
            string cmdstr = "SELECT UserList.UserNo, UserList.UserTName, UserList.UserLevel, UserOnlineList.UserOnline FROM UserList LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo WHERE (UserList.UserTName Like @UserTName Or UserList.UserNo Like @UserNo Or UserList.UserMobile Like @UserMobile) And UserList.UserState=1 Order By UserList.UserTName";
            string[] Items = { "UserTName", "UserNo", "UserMobile" };
            // The same pattern is matched against real name, number and mobile number.
            object[] Values = { "%" + searchtxt + "%", "%" + searchtxt + "%", "%" + searchtxt + "%" };
            return UserDataServerGetDataTable(cmdstr, Items, Values, "ClientSearchUserList");
        }

        /// <summary>
        /// 得到所有的用户
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientGetAllUserList(string userNo, string pass)
        {
            // Requires the caller's password before listing every active user.
            if (!UserAccess(userNo, pass)) { return null; }
            return UserDataServerGetDataTable("SELECT UserNo, UserTName From UserList Where UserState=1 Order By UserTName", "ClientGetAllUserList");
        }

        /// <summary>
        /// 得到所有的用户
        /// </summary>
        /// <returns>所有用户的列表</returns>
        public static DataTable ClientGetOnlineUserList(int startNum, int endNum)
        {
            // Paged; the RIGHT OUTER JOIN is driven by presence rows, and the UserState condition
            // then keeps only rows with an active user. States 3 and 6 are excluded.
            return UserDataServerGetDataTable("SELECT UserList.UserNo, UserList.UserTName, UserList.UserLevel, UserOnlineList.UserOnline, UserList.UserEmail FROM UserList RIGHT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo WHERE UserList.UserState=1 And UserOnlineList.UserOnline <> 3 And UserOnlineList.UserOnline <> 6 ORDER BY UserList.UserTName", startNum, endNum, "ClientGetOnlineUserList");
        }


        /// <summary>
        /// 得到所有在线用户
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientGetOnlineUserList()
        {
            // Unpaged presence list with the same state exclusions as the paged one, without user
            // details.
            return UserDataServerGetDataTable("SELECT UserNo,UserOnline From UserOnlineList Where UserOnline <> 3 And UserOnlineList.UserOnline <> 6", "ClientGetOnlineUserList");
        }

        /// <summary>
        /// 得到所有的用户数
        /// </summary>
        /// <returns>所有用户的列表</returns>
        public static int ClientGetOnlineUserListCount()
        {
            int num = 0;
            try
            {
                // Counts presence rows outside states 3 and 6; 0 is returned on any failure.
                DataTable dt = UserDataServerGetDataTable("Select Count(UserNo) As UserCount From UserOnlineList Where UserOnline <> 3 And UserOnlineList.UserOnline <> 6", "ClientGetOnlineUserListCount");
                if (dt == null) { return 0; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return 0; }
                num = int.Parse(dt.Rows[0]["UserCount"].ToString());
                dt.Dispose();
            }
            catch
            { }
            return num;
        }

        /// <summary>
        /// 得到所有的用户数
        /// </summary>
        /// <returns>所有用户的列表</returns>
        public static int ClientGetUserListCount()
        {
            int num = 0;
            try
            {
                // Counts active users; 0 on any failure.
                DataTable dt = UserDataServerGetDataTable("Select Count(UserNo) As UserCount From UserList Where UserState=1", "ClientGetUserListCount");
                if (dt == null) { return 0; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return 0; }
                num = int.Parse(dt.Rows[0]["UserCount"].ToString());
                dt.Dispose();
            }
            catch
            { }
            return num;
        }

        /// <summary>
        /// 得到用户头像默认
        /// </summary>
        public static void SetUserDefaultIcon()
        {
            try
            {
                // For every user, writes a PNG icon and photo into a per-user folder under
                // SelnoRex-Mobile-WebService/UserData when either file is missing, using
                // UserIconList bytes or the default UserIcon.png.
                DataTable utable = UserDataServerGetDataTable("Select UserNo From UserList", "SetUserDefaultIcon");
                DataTable uIcons = UserIconServerGetDataTable("Select UserIcon,UserPhoto,UserNo From UserIconList", "SetUserDefaultIcon");
                for (int i = 0; i < utable.Rows.Count; i++)
                {
                    // The user number is used as a folder name under UserData.
                    string fpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "UserData", utable.Rows[i]["UserNo"].ToString());
                    // Both the folder and the photo file path must resolve inside UserData; a
                    // number such as "..\Other" resolves outside and that user is skipped.
                    if (!IsPathUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "UserData"), fpath) ||
                        !IsPathUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "UserData"), Path.Combine(fpath, "Icon-" + utable.Rows[i]["UserNo"].ToString() + "-Photo.png")))
                    {
                        continue;
                    }
                    // The folder is created on demand for each user.
                    if (!Directory.Exists(fpath))
                    {
                        Directory.CreateDirectory(fpath);
                    }
                    //得到终端的默认头像
                    if (!File.Exists(Path.Combine(fpath, "Icon-" + utable.Rows[i]["UserNo"].ToString() + ".png")) ||
                        !File.Exists(Path.Combine(fpath, "Icon-" + utable.Rows[i]["UserNo"].ToString() + "-Photo.png")))
                    {
                        try
                        {
                            // The user number is quoted into a DataTable filter expression to find
                            // that user's icon row in memory.
                            DataRow[] rows = uIcons.Select("UserNo = '" + utable.Rows[i]["UserNo"].ToString() + "'");
                            // Without an icon row the default UserIcon.png is copied, overwriting
                            // any existing file.
                            if (rows.Length == 0)
                            {
                                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserIcon.png"),
                                    Path.Combine(fpath, "Icon-" + utable.Rows[i]["UserNo"].ToString() + ".png"), true);
                            }
                            else
                            {
                                // A null or non-byte value falls back to the default icon as well.
                                byte[] bytes = rows[0]["UserIcon"] as byte[];
                                if (bytes == null)
                                {
                                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserIcon.png"),
                                       Path.Combine(fpath, "Icon-" + utable.Rows[i]["UserNo"].ToString() + ".png"), true);
                                }
                                else
                                {
                                    // Bytes that ImageConvert.ByteToImage cannot turn into an
                                    // image also fall back to the default icon.
                                    System.Drawing.Image tImg = ImageConvert.ByteToImage(bytes);
                                    if (tImg == null)
                                    {
                                        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserIcon.png"),
                                            Path.Combine(fpath, "Icon-" + utable.Rows[i]["UserNo"].ToString() + ".png"), true);
                                    }
                                    else
                                    {
                                        tImg.Save(Path.Combine(fpath, "Icon-" + utable.Rows[i]["UserNo"].ToString() + ".png"),
                                            System.Drawing.Imaging.ImageFormat.Png);
                                        tImg.Dispose();
                                    }
                                }

                                // The photo has no default: it is written only when bytes exist
                                // and decode, so users without a photo keep meeting the
                                // missing-file condition on every run.
                                bytes = rows[0]["UserPhoto"] as byte[];
                                if (bytes != null)
                                {
                                    System.Drawing.Image tImg = ImageConvert.ByteToImage(bytes);
                                    if (tImg != null)
                                    {
                                        tImg.Save(Path.Combine(fpath, "Icon-" + utable.Rows[i]["UserNo"].ToString() + "-Photo.png"),
                                            System.Drawing.Imaging.ImageFormat.Png);
                                        tImg.Dispose();
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
                // An exception from either table, including a null table, ends the whole loop and
                // is logged below.
                uIcons.Dispose();
                utable.Dispose();
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("用户默认头像设置:" + ex.ToString());
            }
        }

        /// <summary>
        /// 得到指定用户的头像
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static byte[] ClientGetUserIcon(string userNo)
        {
            try
            {
                // Reads from the icon database; a non-byte or null value gives null, as does an
                // unknown user.
                string cmdstr = "Select UserIcon From UserIconList Where UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserIconServerGetDataTable(cmdstr, Items, Values, "ClientGetUserIcon");

                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                byte[] bytes = dt.Rows[0]["UserIcon"] as byte[];
                dt.Dispose();
                return bytes;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// 得到指定用户的头像
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static byte[] ClientGetUserPhoto(string userNo)
        {
            try
            {
                // Same as ClientGetUserIcon but for the UserPhoto column; it logs under the
                // FunctionName "ClientGetUserIcon".
                string cmdstr = "Select UserPhoto From UserIconList Where UserNo =@UserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserIconServerGetDataTable(cmdstr, Items, Values, "ClientGetUserIcon");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                byte[] bytes = dt.Rows[0]["UserPhoto"] as byte[];
                dt.Dispose();
                return bytes;
            }
            catch { }
            return null;
        }
        /// <summary>
        /// 设置用户头像
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static bool ClientSetUserIcon(string userNo, string userPass, byte[] bytes)
        {
            try
            {
                // Requires the password. Three steps follow: refresh the UserIcon change marker in
                // UserList, store the bytes in UserIconList, and write the PNG file for the web
                // service.
                if (!UserAccess(userNo, userPass)) { return false; }
                bool rv = false;
                string cmdstr = "Update UserList Set UserIcon =@UserIcon Where UserNo =@UserNo";
                string[] Items = { "UserIcon", "UserNo" };
                // The marker is a new GUID, which lets ClientGetMyInfoModifyStr report that the
                // icon changed.
                object[] Values = { Guid.NewGuid().ToString("N"), userNo };
                rv = UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientSetUserIcon");
                // Decides between inserting and updating the icon row in the icon database.
                cmdstr = "Select UserNo From UserIconList Where UserNo =@UserNo";
                Items = new string[] { "UserNo" };
                Values = new object[] { userNo };
                DataTable dt = UserIconServerGetDataTable(cmdstr, Items, Values, "ClientSetUserIcon");
                if (dt == null) { return false; }
                if (dt.Rows.Count == 0)
                {
                    // First icon for this user: a new row with only UserNo and UserIcon.
                    rv = UserIconServerInsertData("UserIconList", new string[] { "UserNo", "UserIcon" },
                        new object[] { userNo, bytes }, "ClientSetUserIcon");
                }
                else
                {
                    // The WHERE value is built as "='" followed by the number passed through
                    // GetDataStr and a closing quote, then handed to MineVo.ModifyData together
                    // with the column and value arrays.
                    rv = UserIconServerUpdateDataBase("UserIconList", "UserNo", "='" + GetDataStr(userNo) + "'", new string[] { "UserIcon" },
                        new object[] { bytes }, "ClientSetUserIcon");
                }
                dt.Dispose();
                try
                {
                    // File writing is best effort: bytes that do not decode give a null image, the
                    // Save call throws, and the inner catch leaves the result unchanged.
                    System.Drawing.Image tImg = ImageConvert.ByteToImage(bytes);
                    string fpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "UserData", userNo);
                    // Both the folder and the file must resolve inside UserData before anything is
                    // created or deleted.
                    if (IsPathUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "UserData"), fpath) &&
                        IsPathUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "UserData"), Path.Combine(fpath, "Icon-" + userNo + ".png")))
                    {
                        if (!Directory.Exists(fpath))
                        {
                            Directory.CreateDirectory(fpath);
                        }
                        // The old file is removed first; the new image is then saved as PNG under
                        // the same name.
                        File.Delete(Path.Combine(fpath, "Icon-" + userNo + ".png"));
                        tImg.Save(Path.Combine(fpath, "Icon-" + userNo + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                    }
                    tImg.Dispose();
                }
                catch { }
                // The result is that of the icon-database write; the marker update's result was
                // overwritten by it.
                return rv;
            }
            catch { }
            return false;
        }


        /// <summary>
        /// 设置用户头像
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static bool ClientSetUserPhoto(string userNo, string userPass, byte[] bytes)
        {
            try
            {
                if (!UserAccess(userNo, userPass)) { return false; }
                bool rv = false;
                string cmdstr = "Update UserList Set UserIcon =@UserIcon Where UserNo =@UserNo";
                string[] Items = { "UserIcon", "UserNo" };
                object[] Values = { Guid.NewGuid().ToString("N"), userNo };
                // Unlike ClientSetUserIcon, a failed marker update stops here before the photo is
                // stored.
                rv = UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientSetUserPhoto");
                if (!rv) { return false; }
                cmdstr = "Select UserNo From UserIconList Where UserNo =@UserNo";
                Items = new string[] { "UserNo" };
                Values = new object[] { userNo };
                DataTable dt = UserIconServerGetDataTable(cmdstr, Items, Values, "ClientSetUserIcon");
                if (dt == null) { return false; }
                if (dt.Rows.Count == 0)
                {
                    // First entry for this user: a row with only UserNo and UserPhoto.
                    rv = UserIconServerInsertData("UserIconList", new string[] { "UserNo", "UserPhoto" },
                        new object[] { userNo, bytes }, "ClientSetUserPhoto");
                }
                else
                {
                    // Updates only the photo column of the existing row, using the same quoted
                    // WHERE value as the icon method.
                    rv = UserIconServerUpdateDataBase("UserIconList", "UserNo", "='" + GetDataStr(userNo) + "'", new string[] { "UserPhoto" },
                        new object[] { bytes }, "ClientSetUserPhoto");
                }
                dt.Dispose();
                try
                {
                    System.Drawing.Image tImg = ImageConvert.ByteToImage(bytes);
                    string fpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "UserData", userNo);
                    if (IsPathUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "UserData"), fpath) &&
                        IsPathUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "UserData"), Path.Combine(fpath, "Icon-" + userNo + "-Photo.png")))
                    {
                        if (!Directory.Exists(fpath))
                        {
                            Directory.CreateDirectory(fpath);
                        }
                        // The photo file uses the "-Photo.png" suffix, which SetUserDefaultIcon
                        // also checks for.
                        File.Delete(Path.Combine(fpath, "Icon-" + userNo + "-Photo.png"));
                        tImg.Save(Path.Combine(fpath, "Icon-" + userNo + "-Photo.png"), System.Drawing.Imaging.ImageFormat.Png);
                    }
                    tImg.Dispose();
                }
                catch { }
                return rv;
            }
            catch { }
            return false;
        }


        /// <summary>
        /// 得到指定用户的配置
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static string ClientGetUserConfig(string userNo, string ConfigItem)
        {
            try
            {
                // Returns the value of one configuration item, or null when it is missing or the
                // query fails.
                string cmdstr = "Select ConfigItem,ConfigItemValue From UserConfigTable Where UserNo =@UserNo And ConfigItem =@ConfigItem";
                string[] Items = { "UserNo", "ConfigItem" };
                object[] Values = { userNo, ConfigItem };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetUserConfig");

                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                string str = dt.Rows[0]["ConfigItemValue"].ToString();
                dt.Dispose();
                return str;
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// 设置用户配置
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="ConfigItem"></param>
        /// <returns></returns>
        public static bool ClientSetUserConfig(string userNo, string userPass, string[] ConfigItem, string[] ConfigItemValue)
        {
            // Requires the password, and the two arrays must have equal length, paired by index.
            if (!UserAccess(userNo, userPass)) { return false; }
            if (ConfigItem.Length != ConfigItemValue.Length) { return false; }
            for (int i = 0; i < ConfigItem.Length; i++)
            {
                string cmdstr = "UPDATE UserConfigTable SET ConfigItemValue =@ConfigItemValue WHERE UserNo =@UserNo And ConfigItem =@ConfigItem";
                string[] Items = { "ConfigItemValue", "UserNo", "ConfigItem" };
                object[] Values = { ConfigItemValue[i], userNo, ConfigItem[i] };
                // Upsert per item: an update that does not report success is followed by an insert
                // with a new CId.
                if (!UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientSetUserConfig"))
                {
                    cmdstr = "INSERT INTO UserConfigTable(CId,ConfigItem,ConfigItemValue,UserNo) VALUES (@CId,@ConfigItem,@ConfigItemValue,@UserNo)";
                    Items = new string[] { "CId", "ConfigItem", "ConfigItemValue", "UserNo" };
                    Values = new object[] { Guid.NewGuid().ToString("N"), ConfigItem[i], ConfigItemValue[i], userNo };
                    if (!UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientSetUserConfig"))
                    {
                        // The first failed insert ends the loop with false; items written before
                        // it stay written.
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 得到映射端口服务器列表
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientGetMappingPortServerList()
        {
            // Main-database list of mapping servers whose MappingState is 1.
            return MainServerGetDataTable("Select MappingServerAddress From MappingPortServerList Where MappingState =1", "ClientGetMappingPortServerList");
        }

        /// <summary>
        /// 客户端得到离线消息编号列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static string[] ClientGetMsgIdList(string userNo, string userPass)
        {
            string[] rv = null;
            try
            {
                // Password-gated. Messages are ordered by sender and then creation time, so each
                // sender's messages come in a block.
                if (!UserAccess(userNo, userPass)) { return null; }
                string cmdstr = "Select MsgId,UserNo From MsgTempTable Where UserNo =@UserNo Order By Sender,MsgCreateTime";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientGetMsgIdList");
                if (dt == null) { return null; }
                // A table without columns is treated like no result.
                if (dt.Columns.Count == 0) { dt.Dispose(); return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                rv = new string[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Only ids are returned; each message body is fetched and consumed through
                    // ClientGetMsgDetail.
                    rv[i] = dt.Rows[i]["MsgId"].ToString();
                }
                dt.Dispose();
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("服务器端聊天记录的编号异常:" + ex.ToString());
            }
            return rv;
        }

        /// <summary>
        /// 服务器端得到聊天记录的内容
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="CmdId">命令编号</param>
        /// <returns></returns>
        public static byte[] ClientGetMsgDetail(string userNo, string CmdId)
        {
            byte[] rv = null;
            try
            {
                // No password check here; the message must belong to userNo to be found.
                string cmdstr = "Select MsgId,UserNo,MsgDetail From MsgTempTable Where UserNo =@UserNo And MsgId =@MsgId";
                string[] Items = { "UserNo", "MsgId" };
                object[] Values = { userNo, CmdId };
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientGetMsgDetail");
                if (dt == null) { return null; }
                if (dt.Columns.Count == 0) { dt.Dispose(); return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }

                // The body is read before deletion; a non-byte value gives null.
                rv = dt.Rows[0]["MsgDetail"] as byte[];
                dt.Dispose();

                // Reading consumes the message: it is deleted by MsgId alone once fetched, so a
                // second call returns null.
                cmdstr = "Delete From MsgTempTable Where MsgId =@MsgId";
                Items = new string[] { "MsgId" };
                Values = new object[] { CmdId };
                // A failed delete is only logged; the body is still returned.
                if (!UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientGetMsgDetail"))
                {
                    IxvaVio.Write_LogFile("已读聊天记录删除失败:" + CmdId);
                }
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到聊天记录内容异常:" + ex.ToString());
            }
            return rv;
        }

        /// <summary>
        /// 客户端撤消消息
        /// </summary>
        /// <param name="username">用户编号</param>
        /// <param name="pass">用户密码</param>
        /// <param name="msgid">消息编号</param>
        /// <param name="isMsgGroup">是否主群组消息</param>
        /// <returns></returns>
        public static bool ClientDoBackMsg(string username, string pass, string msgid, bool isMsgGroup)
        {
            bool rv = false;
            string cmd = null;
            try
            {
                // Password-gated recall: only the sender's own message can be deleted.
                if (!UserAccess(username, pass)) { return false; }
                if (isMsgGroup)
                {
                    // Group messages are removed from MsgGroupMessageTable for every member at
                    // once.
                    cmd = "Delete From MsgGroupMessageTable Where MsgId =@MsgId And MsgSender =@Sender";
                }
                else
                {
                    // Private messages only exist in MsgTempTable until the recipient reads them,
                    // so this recall only affects unread ones.
                    cmd = "Delete From MsgTempTable Where MsgId =@MsgId And Sender =@Sender";
                }
                string[] Items = { "MsgId", "Sender" };
                object[] Values = { msgid, username };
                rv = UserMsgServerModifyDataBase(cmd, Items, Values, "ClientDoBackMsg");
            }
            catch { }
            return rv;
        }

        /// <summary>
        /// 服务器端保存需要查看的消息到数据库
        /// </summary>
        /// <param name="cmdid">命令编号</param>
        /// <param name="userNo">用户编号</param>
        /// <param name="sender">发送者编号</param>
        /// <param name="detail">内容</param>
        /// <returns></returns>
        public static bool ClientSaveMsgToServerDatabase(string cmdid, string userNo, string sender, byte[] MsgByte, int msgType)
        {
            // Stores into MsgTempRecordTable, the store the roaming-message methods below read
            // from.
            return ServerSaveWatchMsgToDatabase(cmdid, userNo, sender, MsgByte, msgType);
        }

        #region 客户端漫游消息
        /// <summary>
        /// 得到当前用户的所有漫游消息的列表
        /// </summary>
        /// <param name="userNo">当前用户编号</param>
        /// <param name="userPass">用户密码</param>
        /// <returns>漫游消息ID列表</returns>
        public static string[] ClientLoadRoamMsgIdList(string userNo, string userPass, DateTime startDate, DateTime endDate)
        {
            string[] rv = null;
            try
            {
                if (!UserAccess(userNo, userPass)) { return null; }
                // Password-gated. Includes messages the user received or sent, within the given
                // dates formatted at day precision.
                string cmdstr = "Select MsgId From MsgTempRecordTable Where (UserNo =@UserNo Or Sender =@UserNo) And (MsgCreateTime >=@MsgCreateTime1 And MsgCreateTime <=@MsgCreateTime2)";
                string[] Items = { "UserNo", "MsgCreateTime1", "MsgCreateTime2" };
                object[] Values = { userNo, startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd") };//加上可能遇到的问题是 大小写，函数
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientLoadRoamMsgIdList");
                if (dt == null) { return null; }
                if (dt.Columns.Count == 0) { dt.Dispose(); return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                rv = new string[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    rv[i] = dt.Rows[i]["MsgId"].ToString();
                }
                dt.Dispose();
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("服务器端漫游聊天记录的编号异常:" + ex.ToString());
            }
            return rv;
        }


        /// <summary>
        /// 服务器端得到漫游聊天记录的内容
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="CmdId">命令编号</param>
        /// <returns></returns>
        public static byte[] ClientGetRoamMsgDetail(string userNo, string CmdId)
        {
            byte[] rv = null;
            try
            {
                // Either direction counts, so both sender and recipient can read a roaming
                // message; it is not deleted.
                string cmdstr = "Select MsgDetail From MsgTempRecordTable Where MsgId =@MsgId And (UserNo =@UserNo Or Sender =@UserNo)";
                string[] Items = { "UserNo", "MsgId" };
                object[] Values = { userNo, CmdId };
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientGetRoamMsgDetail");
                if (dt == null) { return null; }
                if (dt.Columns.Count == 0) { dt.Dispose(); return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                rv = dt.Rows[0]["MsgDetail"] as byte[];
                dt.Dispose();
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到漫游聊天记录内容异常:" + ex.ToString());
            }
            return rv;
        }

        /// <summary>
        /// 得到当前用户的所有漫游群组消息的列表
        /// </summary>
        /// <param name="userNo">当前用户编号</param>
        /// <param name="userPass">用户密码</param>
        /// <returns>漫游消息ID列表</returns>
        public static string[] ClientLoadRoamGroupMsgIdList(string msgGroupId, string userNo, string userPass, DateTime startDate, DateTime endDate)
        {
            string[] rv = null;
            try
            {
                if (!UserAccess(userNo, userPass)) { return null; }
                // Only messages of type 0 within the date range are listed for the group;
                // membership is not checked.
                string cmdstr = "Select MsgId From MsgGroupMessageTable Where MsgGroupId =@MsgGroupId And (MsgDataTime >=@MsgDataTime1 And MsgDataTime <=@MsgDataTime2) And MsgType =@MsgType";
                string[] Items = { "MsgGroupId", "MsgDataTime1", "MsgDataTime2", "MsgType" };
                object[] Values = { msgGroupId, startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd"), 0 };//加上可能遇到的问题是 大小写，函数
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientRoamMsgGroupGetMsgList");
                if (dt == null) { return null; }
                if (dt.Columns.Count == 0) { dt.Dispose(); return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                rv = new string[dt.Rows.Count];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    rv[i] = dt.Rows[i]["MsgId"].ToString();
                }
                dt.Dispose();
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("服务器端漫游群组聊天记录的编号异常:" + ex.ToString());
            }
            return rv;
        }

        /// <summary>
        /// 服务器端得到漫游群组聊天记录的内容
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="CmdId">命令编号</param>
        /// <returns></returns>
        public static DataTable ClientGetRoamGroupMsgDetail(string userNo, string CmdId)
        {
            try
            {
                // Fetched by id alone; the table carries body, type and sender, and is returned to
                // the caller undisposed.
                string cmdstr = "Select MsgDetail,MsgType,MsgSender From MsgGroupMessageTable Where MsgId =@MsgId";
                string[] Items = { "MsgId" };
                object[] Values = { CmdId };
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientRoamMsgGroupGetMsgList");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                if (dt.Columns.Count == 0) { dt.Dispose(); return null; }
                return dt;
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("服务器端漫游群组聊天记录的编号异常:" + ex.ToString());
            }
            return null;
        }
        #endregion


        #region 客户端文件分发服务器

        /// <summary>
        /// 客户端得到文件分发服务器列表
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientGetDocumentServerList()
        {
            try
            {
                // Main-database list of document servers with DServerState 1.
                return MainServerGetDataTable("Select * From DocumentServerList Where DServerState =1", "GetDocumentServerList");
            }
            catch { }
            return null;
        }

        /// <summary>
        /// 客户端得到文件分发服务器列表
        /// </summary>
        /// <param name="userno">用户编号或聊天群组编号</param>
        /// <param name="IsUserOrMsgGroup">是否为用户</param>
        /// <returns></returns>
        public static string ClientGetDocumentServerList(string userNo, bool IsUserOrMsgGroup)
        {
            try
            {
                //UserConfigTable:CId,UserNo,ConfigItem,ConfigItemValue
                string userno = "";
                // Chat-group lookups prefix the id with SelnoRex_MsgGroup_, so a group and a user
                // with the same number get separate entries.
                if (!IsUserOrMsgGroup)
                {
                    userno = "SelnoRex_MsgGroup_";
                }
                string cmdstr = "Select ConfigItemValue From UserConfigTable Where UserNo =@UserNo And  ConfigItem ='DocumentServerAddress' ";
                string[] Items = { "UserNo" };
                object[] Values = { userno + userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientGetDocumentServerList");
                if (dt == null) { return null; }
                // An address already assigned is returned as stored, so a user or group keeps the
                // same server.
                if (dt.Rows.Count > 0)
                {
                    string rstr = dt.Rows[0]["ConfigItemValue"].ToString();
                    dt.Dispose();
                    return rstr;
                }
                else
                {
                    dt.Dispose();
                    dt = ClientGetDocumentServerList();
                    if (dt == null) { return null; }
                    if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                    //分配用户或群组文档地址
                    Random ro = new Random();
                    // Picks one server at random: with three servers, Next(3) yields an index from
                    // 0 to 2.
                    int it = ro.Next(dt.Rows.Count);
                    string DServerAddress = dt.Rows[it]["DServerAddress"].ToString();
                    dt.Dispose();
                    //保存分配记录
                    cmdstr = "INSERT INTO UserConfigTable(CId,ConfigItem,ConfigItemValue,UserNo) VALUES (@CId,@ConfigItem,@ConfigItemValue,@UserNo)";
                    Items = new string[] { "CId", "ConfigItem", "ConfigItemValue", "UserNo" };
                    Values = new object[] { Guid.NewGuid().ToString("N"), "DocumentServerAddress", DServerAddress, userno + userNo };
                    // The choice is saved under DocumentServerAddress so later calls return it; if
                    // saving fails, null is returned and the next call picks again.
                    if (UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientGetDocumentServerList"))
                    {
                        return DServerAddress;
                    }
                }
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("分配用户或群组文档地址异常:" + ex.ToString());
            }
            return null;
        }


        /// <summary>
        /// 客户端得到文件分发服务器列表
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientGetNotifyServerList()
        {
            try
            {
                // Same table as ClientGetDocumentServerList but rows with DServerState 0; logs
                // under the same FunctionName.
                return MainServerGetDataTable("Select * From DocumentServerList Where DServerState =0", "GetDocumentServerList");

            }
            catch { }
            return null;
        }


        /// <summary>
        /// 客户端用户发送用户文件命令
        /// </summary>
        /// <param name="sendid">发送编号</param>
        /// <param name="UserNo">发送给谁</param>
        /// <param name="FromUserNo">谁发送过来</param>
        /// <returns>结果</returns>
        public static bool ClientUserSendFileToUser(string sendid, string ShowText, int SendIsFile, int SendFileCount, string UserNo, string FromUserNo)
        {
            //SendFileTempTable:FId,SendFileId,UserNo,SendIsFile,SendFileCount,ShowText,SendedTime,FromUserNo

            string cmdstr = "INSERT INTO SendFileTempTable(SendFileId,UserNo,FromUserNo,SendedTime,ShowText,SendFileCount,SendIsFile)"
                + " VALUES (@SendFileId,@UserNo,@FromUserNo,@SendedTime,@ShowText,@SendFileCount,@SendIsFile)";

            string[] Items = {"SendFileId","UserNo","FromUserNo","SendedTime","ShowText","SendFileCount","SendIsFile"};

            // Values are paired with Items by position; the send time is stored as text.
            object[] Values = { sendid, UserNo, FromUserNo, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ShowText, SendFileCount, SendIsFile };

            return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientUserSendFileToUser");
        }

        /// <summary>
        /// 客户端用户发送用户文件到组命令
        /// </summary>
        /// <param name="sendid">发送编号</param>
        /// <param name="UserNo">发送给谁</param>
        /// <param name="FromUserNo">谁发送过来</param>
        /// <returns>结果</returns>
        public static bool ClientUserSendFileToGroupUser(string sendid, string ShowText,  string[] UserNo, string FromUserNo)
        {
            // Builds one INSERT ... SELECT ... UNION SELECT ... statement so every recipient's row
            // is written in a single command.
            StringBuilder sb1 = new StringBuilder(
                "INSERT INTO SendFileTempTable(SendFileId,UserNo,FromUserNo,SendedTime,ShowText,SendFileCount,SendIsFile,SendType,SendIdGroup) ");
            List<string> Items = new List<string>();
            List<object> Values = new List<object>();
            for (int i = 0; i < UserNo.Length; i++)
            {
                string n = i.ToString();
                // Parameter names get the recipient index as suffix, for example SendFileId0 and
                // SendFileId1, so every recipient has its own parameters.
                Items.AddRange(new string[] { "SendFileId" + n, "UserNo" + n, "FromUserNo" + n, "SendedTime" + n, "ShowText" + n, "SendIdGroup" + n });
                // Each row gets its own GUID as SendFileId, the text is prefixed with sendid and a
                // newline, and SendIdGroup holds sendid so the group send can be acknowledged by
                // that id.
                Values.AddRange(new object[] { Guid.NewGuid().ToString("N"), UserNo[i], FromUserNo,
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), sendid + "\n" + ShowText, sendid });
                if (i == UserNo.Length - 1)
                {
                    // The literal 1,1,1 fill SendFileCount, SendIsFile and SendType. With two
                    // recipients the statement ends "SELECT @SendFileId0,... UNION SELECT
                    // @SendFileId1,...".
                    sb1.Append("SELECT  @SendFileId" + n + ",@UserNo" + n + ",@FromUserNo" + n + ",@SendedTime" + n + ",@ShowText" + n
                        + ",1,1,1,@SendIdGroup" + n + " ");
                }
                else
                {
                    sb1.Append("SELECT  @SendFileId" + n + ",@UserNo" + n + ",@FromUserNo" + n + ",@SendedTime" + n + ",@ShowText" + n
                        + ",1,1,1,@SendIdGroup" + n + " UNION ");
                }
            }
            return UserMsgServerModifyDataBase(sb1.ToString(), Items.ToArray(), Values.ToArray(), "ClientUserSendFileToGroupUser");
        }

        /// <summary>
        /// 服务器端到客户端发送文件命令确实已收
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="pass"></param>
        /// <param name="sendid"></param>
        /// <returns></returns>
        public static bool ClientUserSendFileRecv(string sendid, string UserNo)
        {
            // Matches either a single-send id or a group-send id, so one acknowledgement clears
            // the recipient's row for both kinds.
            string cmdstr = "Delete From SendFileTempTable Where UserNo =@UserNo And (SendFileId =@SendFileId Or SendIdGroup =@SendIdGroup)";
            string[] Items = { "UserNo", "SendFileId", "SendIdGroup" };
            object[] Values = { UserNo, sendid, sendid };
            return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientUserSendFileRecv");
        }

        /// <summary>
        /// 客户端得到发送给该用户的发送文件列表
        /// </summary>
        /// <param name="userNo">当前用户编号</param>
        /// <param name="pass">当前用户密码</param>
        /// <returns>列表</returns>
        public static DataTable ClientUserSendFileGetList(string userNo)
        {
            try
            {
                // Only rows with SendFileState 0 are listed, oldest first; an empty result returns
                // null.
                string cmdstr = "Select * From SendFileTempTable Where UserNo =@UserNo And SendFileState = 0 Order By SendedTime,FromUserNo";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientUserSendFileGetList");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                return dt;
            }
            catch { return null; }
        }
        #endregion

        #region 聊天群组
        /// <summary>
        /// 聊天群组管理
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="msgGroupName">聊天群组名称</param>
        /// <param name="msgGroupDetail">群介绍</param>
        /// <param name="msgGroupType">聊天群组类型</param>
        /// <param name="userNo">创建用户编号</param>
        /// <returns></returns>
        public static bool ClientMsgGroupCreate(string msgGroupId, string msgGroupName,
            string msgGroupDetail, int msgGroupType, string userNo)
        {

            bool rv = false;
            try
            {
                // The group row is written to the user-data database; the creator is added
                // afterwards.
                string cmdstr = "INSERT INTO MsgGroupList(MsgGroupId,MsgGroupName,MsgGroupDetail,MsgGroupType,MsgGroupCreateTime)"
                + " VALUES (@MsgGroupId,@MsgGroupName,@MsgGroupDetail,@MsgGroupType,@MsgGroupCreateTime)";
                string[] Items = { "MsgGroupId", "MsgGroupName", "MsgGroupDetail", "MsgGroupType", "MsgGroupCreateTime" };
                object[] Values = { msgGroupId, msgGroupName, msgGroupDetail, msgGroupType, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
                rv = UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupCreate");
                if (!rv) { return false; }
                // The creator joins at level 3, the level later required for deleting the group
                // and setting administrators.
                rv = ClientMsgGroupAddUserTo(msgGroupId, userNo, 3);
            }
            catch { }
            return rv;
        }

        /// <summary>
        /// 修改聊天群组
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="msgGroupName">聊天群组名称</param>
        /// <param name="msgGroupDetail">聊天群组介绍</param>
        /// <param name="msgGroupRemark">聊天群组备注</param>
        /// <param name="userNo">修改者用户ID</param>
        /// <returns></returns>
        public static bool ClientMsgGroupModify(string msgGroupId, string msgGroupName,
            string msgGroupDetail, string msgGroupRemark, string userNo)
        {
            bool rv = false;
            try
            {
                // Any member, at any level other than 0, may change name, detail and remark.
                if (ClientMsgGroupGetUserAdmin(msgGroupId, userNo) == 0) { return false; }

                string cmdstr = "UPDATE MsgGroupList SET MsgGroupName =@MsgGroupName,MsgGroupDetail =@MsgGroupDetail,MsgGroupRemark =@MsgGroupRemark WHERE MsgGroupId =@MsgGroupId";
                string[] Items = { "MsgGroupName", "MsgGroupDetail", "MsgGroupRemark", "MsgGroupId" };
                object[] Values = { msgGroupName, msgGroupDetail, msgGroupRemark, msgGroupId };
                rv = UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupModify");
            }
            catch { }
            return rv;
        }


        /// <summary>
        /// 删除聊天群组
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">当前用户编号</param>
        /// <returns></returns>
        public static bool ClientMsgGroupDel(string msgGroupId, string userNo)
        {
            bool rv = false;
            try
            {
                // Only level 3 may delete.
                if (ClientMsgGroupGetUserAdmin(msgGroupId, userNo) != 3) { return false; }

                string cmdstr = "Delete From MsgGroupList Where MsgGroupId =@MsgGroupId";
                string[] Items = { "MsgGroupId" };
                object[] Values = { msgGroupId };
                // Only this result is returned; the two cleanups below in the message database run
                // regardless and their results are ignored.
                rv = UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupDel");

                cmdstr = "Delete From MsgGroupMessageTable Where MsgGroupId =@MsgGroupId";
                UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupDel");

                cmdstr = "Delete From MsgGroupMessageUserList Where MsgGroupId =@MsgGroupId";
                UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupDel(MsgGroupMessageUserList)");
            }
            catch { }
            return rv;
        }

        /// <summary>
        /// 用户加入聊天群组
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">当前用户编号</param>
        /// <param name="isAdmin">级别</param>
        /// <returns></returns>
        public static bool ClientMsgGroupAddUserTo(string msgGroupId, string userNo, string[] userNolist, int isAdmin)
        {
            // Null or empty lists return false, and the caller must be a member.
            if (userNolist == null) { return false; }
            if (userNolist.Length == 0) { return false; }
            if (ClientMsgGroupGetUserAdmin(msgGroupId, userNo) == 0) { return false; }
            return ClientMsgGroupAddUserTo(msgGroupId, userNolist, isAdmin);
        }

        private static bool ClientMsgGroupAddUserTo(string msgGroupId, string[] userNo, int isAdmin)
        {
            bool rv = false;
            try
            {
                // Builds an IN list of named parameters, for example three users give
                // "@UserNo0,@UserNo1,@UserNo2".
                StringBuilder inusers = new StringBuilder();
                List<string> users = new List<string>();
                List<string> inItems = new List<string>();
                List<object> inValues = new List<object>();
                inItems.Add("MsgGroupId");
                inValues.Add(msgGroupId);
                for (int i = 0; i < userNo.Length; i++)
                {
                    users.Add(userNo[i]);
                    inItems.Add("UserNo" + i.ToString());
                    inValues.Add(userNo[i]);
                    if (i == userNo.Length - 1)
                    {
                        inusers.Append("@UserNo" + i.ToString());
                    }
                    else
                    {
                        inusers.Append("@UserNo" + i.ToString() + ",");
                    }
                }

                // Finds which of the requested users are already members.
                DataTable dt = UserDataServerGetDataTable("Select UserNo From MsgGroupUserList Where MsgGroupId =@MsgGroupId And UserNo IN ("
                    + inusers.ToString() + ")", inItems.ToArray(), inValues.ToArray(), "ClientMsgGroupAddUserTo(多用户)");
                if (dt == null) { return false; }
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Existing members are dropped from the list so they keep their current level.
                    users.Remove(dt.Rows[i]["UserNo"].ToString());
                }
                dt.Dispose();

                // Nothing left to add counts as success.
                if (users.Count == 0) { return true; }

                inusers = new StringBuilder("INSERT INTO MsgGroupUserList(MsgGroupId,UserNo,IsAdmin) ");
                StringBuilder inusers2 = new StringBuilder("INSERT INTO MsgGroupMessageUserList(MsgGroupId,UserNo,MsgIdList) ");
                List<string> addItems = new List<string>();
                List<object> addValues = new List<object>();
                addItems.Add("MsgGroupId");
                addValues.Add(msgGroupId);
                for (int i = 0; i < users.Count; i++)
                {
                    // Any leftover per-user bookmark row is deleted before the insert so a
                    // re-added member starts with a fresh one.
                    UserMsgServerModifyDataBase("Delete From MsgGroupMessageUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo",
                       new string[] { "MsgGroupId", "UserNo" }, new object[] { msgGroupId, users[i] }, "ClientMsgGroupRemoveUser(adduser)");
                    addItems.Add("UserNo" + i.ToString());
                    addValues.Add(users[i]);
                    if (i == users.Count - 1)
                    {
                        inusers.Append("SELECT  @MsgGroupId,@UserNo" + i.ToString() +
                            "," + isAdmin.ToString() + " ");
                        // The bookmark is the current time as "yyyy-MM-dd HH:mm:ss+fff", the form
                        // ClientMsgGroupGetMsgList splits at '+'; a new member therefore only
                        // receives messages sent after joining.
                        inusers2.Append("SELECT  @MsgGroupId,@UserNo" + i.ToString() +
                            ",'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss+fff") + "' ");
                    }
                    else
                    {
                        inusers.Append("SELECT  @MsgGroupId,@UserNo" + i.ToString() +
                            "," + isAdmin.ToString() + " UNION ");
                        inusers2.Append("SELECT  @MsgGroupId,@UserNo" + i.ToString() +
                           ",'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss+fff") + "'  UNION ");

                    }
                }
                // Bookmarks are written first in the message database; membership rows in the
                // user-data database are only inserted when that succeeded.
                rv = UserMsgServerModifyDataBase(inusers2.ToString(), addItems.ToArray(), addValues.ToArray(), "ClientMsgGroupAddUserTo(多用户MsgGroupMessageUserList)");
                if (rv)
                {
                    rv = UserDataServerModifyDataBase(inusers.ToString(), addItems.ToArray(), addValues.ToArray(), "ClientMsgGroupAddUserTo(多用户)");
                }
            }
            catch { }
            return rv;
        }

        private static bool ClientMsgGroupAddUserTo(string msgGroupId, string userNo, int isAdmin)
        {
            bool rv = false;
            try
            {
                // Single-user form: an existing member returns true without changing the level.
                DataTable dt = UserDataServerGetDataTable("Select IsAdmin From MsgGroupUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo",
                    new string[] { "MsgGroupId", "UserNo" }, new object[] { msgGroupId, userNo }, "ClientMsgGroupAddUserTo");
                if (dt != null && dt.Rows.Count > 0)
                {
                    dt.Dispose();
                    return true;
                }
                // Bookmark first, then membership, with the same ordering rule as the multi-user
                // form.
                rv = UserMsgServerModifyDataBase("INSERT INTO MsgGroupMessageUserList(MsgGroupId,UserNo,MsgIdList) "
                    + "VALUES (@MsgGroupId,@UserNo,@MsgIdList)",
                    new string[] { "MsgGroupId", "UserNo", "MsgIdList" },
                    new object[] { msgGroupId, userNo, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss+fff") }, "ClientMsgGroupAddUserTo");
                if (rv)
                {
                    rv = UserDataServerModifyDataBase("INSERT INTO MsgGroupUserList(MsgGroupId,UserNo,IsAdmin) "
                    + "VALUES (@MsgGroupId,@UserNo,@IsAdmin)",
                    new string[] { "MsgGroupId", "UserNo", "IsAdmin" },
                    new object[] { msgGroupId, userNo, isAdmin }, "ClientMsgGroupAddUserTo");
                }
            }
            catch { }
            return rv;
        }

        /// <summary>
        /// 用户退出聊天群组
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">当前用户编号</param>
        /// <param name="isAdmin">级别</param>
        /// <returns></returns>
        public static bool ClientMsgGroupRemoveUser(string msgGroupId, string userNo, string[] userNolist)
        {
            try
            {
                if (userNolist == null) { return false; }
                if (userNolist.Length == 0) { return false; }
                // The caller must be a member; the caller's level sets the limit below.
                int myAdmin = ClientMsgGroupGetUserAdmin(msgGroupId, userNo);
                if (myAdmin == 0) { return false; }
                string args = null;
                List<string> Items = new List<string>();
                List<object> Values = new List<object>();
                Items.Add("MsgGroupId");
                Values.Add(msgGroupId);
                for (int i = 0; i < userNolist.Length; i++)
                {
                    string tuser = userNolist[i];
                    // Removing oneself through this method is refused.
                    if (tuser == userNo) { return false; }
                    // A target at the caller's level or above is refused, so an administrator
                    // cannot remove another administrator or the creator; one refusal aborts the
                    // whole list.
                    if (ClientMsgGroupGetUserAdmin(msgGroupId, tuser) >= myAdmin)
                    { return false; }
                    Items.Add("UserNo" + i.ToString());
                    Values.Add(tuser);
                    if (i != userNolist.Length - 1)
                    {
                        // Builds the IN list of parameter names, comma-separated except after the
                        // last.
                        args = args + "@UserNo" + i.ToString() + ",";
                    }
                    else
                    {
                        args = args + "@UserNo" + i.ToString();
                    }
                }
                // Only the membership delete's result is returned; bookmark removal in the message
                // database is best effort.
                bool tbool = UserDataServerModifyDataBase("Delete From MsgGroupUserList Where MsgGroupId =@MsgGroupId And UserNo In (" + args + ")",
                    Items.ToArray(), Values.ToArray(), "ClientMsgGroupRemoveUser");
                UserMsgServerModifyDataBase("Delete From MsgGroupMessageUserList Where MsgGroupId =@MsgGroupId And UserNo In (" + args + ")",
                    Items.ToArray(), Values.ToArray(), "ClientMsgGroupRemoveUser(MsgGroupMessageUserList)");
                return tbool;
            }
            catch { }
            return false;
        }



        /// <summary>
        /// 设置是否为聊天群组管理员
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">当前用户编号</param>
        /// <param name="userNolist">当前用户的列表</param>
        /// <returns></returns>
        public static bool ClientMsgGroupSetUserIsAdmin(string msgGroupId, string userNo, string[] userNolist, int isAdmin)
        {
            try
            {
                if (userNolist == null) { return false; }
                if (userNolist.Length == 0) { return false; }
                // Only the creator (level 3) may change levels.
                if (ClientMsgGroupGetUserAdmin(msgGroupId, userNo) != 3) { return false; }
                StringBuilder sb = new StringBuilder();
                List<string> Items = new List<string>();
                List<object> Values = new List<object>();
                Items.Add("MsgGroupId");
                Values.Add(msgGroupId);
                for (int i = 0; i < userNolist.Length; i++)
                {
                    Items.Add("UserNo" + i.ToString());
                    Values.Add(userNolist[i]);
                    if (i == userNolist.Length - 1)
                    {
                        sb.Append("@UserNo" + i.ToString());
                    }
                    else
                    {
                        sb.Append("@UserNo" + i.ToString() + ",");
                    }
                }
                // The level is written into the SQL as an integer, and the change applies to every
                // listed member in one statement.
                return UserDataServerModifyDataBase("UPDATE MsgGroupUserList SET IsAdmin =" + isAdmin.ToString() + " Where MsgGroupId =@MsgGroupId And UserNo In(" + sb.ToString() + ")",
                    Items.ToArray(), Values.ToArray(), "ClientMsgGroupSetUserIsAdmin");
            }
            catch { }
            return false;
        }

        /// <summary>
        /// 客户端得到指定的用户的级别
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">要到到的用户</param>
        /// <returns></returns>
        private static int ClientMsgGroupGetUserAdmin(string msgGroupId, string userNo)
        {
            // Returns the member's IsAdmin level: 0 for non-members or any failure, 3 for the
            // creator.
            int rv = 0;
            try
            {

                string cmdstr = "Select IsAdmin From MsgGroupUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                string[] Items = { "MsgGroupId", "UserNo" };
                object[] Values = { msgGroupId, userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetUserAdmin");
                if (dt == null) { return 0; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return 0; }
                rv = int.Parse(dt.Rows[0]["IsAdmin"].ToString());
                dt.Dispose();
            }
            catch { }
            return rv;
        }


        /// <summary>
        /// 客户端得到指定的群的创建者UserNo
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        private static string ClientMsgGroupGetGroupCreater(string msgGroupId)
        {
            string rv = null;
            try
            {
                // Finds the member holding level 3; null when none exists or on failure.
                string cmdstr = "Select UserNo From MsgGroupUserList Where MsgGroupId =@MsgGroupId And IsAdmin =3";
                string[] Items = { "MsgGroupId" };
                object[] Values = { msgGroupId };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetGroupCreater");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                rv = dt.Rows[0]["UserNo"].ToString();
                dt.Dispose();
            }
            catch { }
            return rv;
        }

        /// <summary>
        /// 客户端根据匹配名称搜索聊天群组
        /// </summary>
        public static DataTable ClientMsgGroupSearchList(string GroupName)
        {
            DataTable dt = null;
            try
            {
                // Searches public groups (MsgGroupType 0) by name or id with the same pattern;
                // joining only rows with IsAdmin 3 adds the creator as Creater.
                string cmdstr = "SELECT MsgGroupList.MsgGroupId, MsgGroupList.MsgGroupName, MsgGroupList.MsgGroupRemark," +
                    "MsgGroupList.MsgGroupType, MsgGroupList.MsgGroupLevel, MsgGroupList.MsgGroupCreateTime, MsgGroupUserList.UserNo AS Creater, MsgGroupUserList.IsAdmin" +
                    " FROM MsgGroupList LEFT OUTER JOIN MsgGroupUserList ON MsgGroupList.MsgGroupId = MsgGroupUserList.MsgGroupId" +
                    " Where (MsgGroupList.MsgGroupName Like @MsgGroupName Or MsgGroupList.MsgGroupId Like @MsgGroupName ) And MsgGroupList.MsgGroupType =0 And MsgGroupUserList.IsAdmin =3";
                string[] Items = { "MsgGroupName" };
                object[] Values = { "%" + GroupName + "%" };
                dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupSearchList");
            }
            catch
            { }
            return dt;
        }

        /// <summary>
        /// 客户端得到聊天群组列表
        /// </summary>
        /// <param name="Grouptype">直接到到的类型</param>
        /// <returns></returns>
        public static DataTable ClientMsgGroupGetList(int Grouptype)
        {
            DataTable dt = null;
            try
            {
                // Lists groups of one type, each joined to its level-3 member to report the
                // creator.
                string cmdstr = "SELECT MsgGroupList.*, MsgGroupUserList.UserNo AS Creater," +
                    " MsgGroupUserList.IsAdmin FROM MsgGroupList LEFT OUTER JOIN MsgGroupUserList ON MsgGroupList.MsgGroupId = MsgGroupUserList.MsgGroupId" +
                    " Where MsgGroupList.MsgGroupType =@MsgGroupType And MsgGroupUserList.IsAdmin =3";
                string[] Items = { "MsgGroupType" };
                object[] Values = { Grouptype };
                dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetList");
            }
            catch { }
            return dt;
        }


        /// <summary>
        /// 客户端得到聊天群组列表
        /// </summary>
        /// <param name="userNo">当前用户的用户编号</param>
        /// <returns></returns>
        public static DataTable ClientMsgGroupGetList(string userNo)
        {//MsgGroupList:MsgGroupId,MsgGroupName,MsgGroupDetail,MsgGroupRemark,MsgGroupType,MsgGroupLevel,MsgGroupCreateTime
            DataTable dt = null;
            try
            {
                // The inner query keeps groups that contain the user and pairs each with its
                // creator; the outer join adds the user's own MsgGroupState and IsAdmin for that
                // group.
                string cmdstr = "SELECT temptable.*,MsgGroupUserList.MsgGroupState,MsgGroupUserList.IsAdmin FROM (SELECT MsgGroupList.MsgGroupName, MsgGroupList.MsgGroupId, MsgGroupList.MsgGroupType, MsgGroupList.MsgGroupLevel, MsgGroupList.MsgGroupCreateTime, MsgGroupUserList.UserNo AS Creater FROM MsgGroupList INNER JOIN MsgGroupUserList ON MsgGroupList.MsgGroupId = MsgGroupUserList.MsgGroupId WHERE MsgGroupUserList.MsgGroupId IN (SELECT MsgGroupUserList.MsgGroupId FROM MsgGroupUserList WHERE MsgGroupUserList.UserNo = @UserNo) AND MsgGroupUserList.IsAdmin = 3) as temptable INNER JOIN MsgGroupUserList ON temptable.MsgGroupId = MsgGroupUserList.MsgGroupId where MsgGroupUserList.UserNo = @UserNo and temptable.MsgGroupId = MsgGroupUserList.MsgGroupId";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetList(0)");
            }
            catch
            { }
            return dt;
        }

        /// <summary>
        /// 客户端得到聊天群组列表
        /// </summary>
        /// <param name="userNo">当前用户的用户编号</param>
        /// <returns></returns>
        public static DataTable ClientMsgGroupGetListPro(string userNo)
        {//MsgGroupList:MsgGroupId,MsgGroupName,MsgGroupDetail,MsgGroupRemark,MsgGroupType,MsgGroupLevel,MsgGroupCreateTime
            DataTable dt = null;
            try
            {
                // Same as the previous list plus MsgGroupDetail, ordered by type then name.
                string cmdstr = "SELECT temptable.*,MsgGroupUserList.MsgGroupState,MsgGroupUserList.IsAdmin FROM (SELECT MsgGroupList.MsgGroupName, MsgGroupList.MsgGroupId, MsgGroupList.MsgGroupType, MsgGroupList.MsgGroupDetail, MsgGroupUserList.UserNo AS Creater FROM MsgGroupList INNER JOIN MsgGroupUserList ON MsgGroupList.MsgGroupId = MsgGroupUserList.MsgGroupId WHERE MsgGroupUserList.MsgGroupId IN (SELECT MsgGroupUserList.MsgGroupId FROM MsgGroupUserList WHERE MsgGroupUserList.UserNo = @UserNo) AND MsgGroupUserList.IsAdmin = 3) as temptable INNER JOIN MsgGroupUserList ON temptable.MsgGroupId = MsgGroupUserList.MsgGroupId where MsgGroupUserList.UserNo = @UserNo and temptable.MsgGroupId = MsgGroupUserList.MsgGroupId Order By temptable.MsgGroupType,temptable.MsgGroupName";
                string[] Items = { "UserNo" };
                object[] Values = { userNo };
                dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetList(1)");
            }
            catch
            { }
            return dt;
        }

        /// <summary>
        /// 指定用户是否为聊天群组的组员
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">指定用户编号</param>
        /// <returns></returns>
        public static bool ClientMsgGroupIsGroupUser(string msgGroupId, string userNo)
        {
            string cmdstr = "Select UserNo From MsgGroupUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
            string[] Items = { "MsgGroupId", "UserNo" };
            object[] Values = { msgGroupId, userNo };
            // Membership test against MsgGroupUserList; a failed query reports false.
            DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupIsGroupUser");
            if (dt == null) { return false; }
            if (dt.Rows.Count == 0) { dt.Dispose(); return false; }
            dt.Dispose();
            return true;
        }

        /// <summary>
        /// 客户端得到聊天群组成员
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <returns></returns>
        public static DataTable ClientMsgGroupGetUserList(string msgGroupId)
        {
            // The RIGHT OUTER JOIN is driven by MsgGroupUserList, so members without a UserList
            // row still appear with null names.
            DataTable dt = null;
            try
            {
                //ClientMsgGroupGetUserList:UserNo,IsAdmin,MsgGroupUserName
                string cmdstr = "SELECT MsgGroupUserList.UserNo, MsgGroupUserList.IsAdmin, MsgGroupUserList.MsgGroupUserName, UserList.UserTName, " +
                    "UserList.UserLevel, UserOnlineList.UserOnline FROM UserList" +
                    " LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo RIGHT OUTER JOIN MsgGroupUserList ON " +
                    "UserList.UserNo = MsgGroupUserList.UserNo WHERE MsgGroupUserList.MsgGroupId = @MsgGroupId ";
                string[] Items = { "MsgGroupId" };
                object[] Values = { msgGroupId };
                dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetUserList");
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 客户端得到聊天群组在线成员
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <returns></returns>
        public static DataTable ClientMsgGroupGetOnlineUserList(string msgGroupId)
        {
            // Same result as ServerGetMsgGroupOnlineUserList: members with a presence row not in
            // state 4.
            return ServerGetMsgGroupOnlineUserList(msgGroupId);
        }

        /// <summary>
        /// 客户端得到聊天群组消息列表
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">当前用户的用户编号</param>
        /// <returns></returns>
        public static DataTable ClientMsgGroupGetMsgList(string msgGroupId, string userNo)
        {
            try
            {
                // Each member has a bookmark in MsgGroupMessageUserList; only messages at or after
                // it are returned.
                string cmdstr = "Select MsgIdList From MsgGroupMessageUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                string[] Items = { "MsgGroupId", "UserNo" };
                object[] Values = { msgGroupId, userNo };
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetMsgList");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                string tMsgIdList = dt.Rows[0]["MsgIdList"].ToString();
                dt.Dispose();
                DateTime nowmsgidlist = DateTime.Now;
                try
                {
                    // The bookmark "yyyy-MM-dd HH:mm:ss+fff" is split at '+': the first part is
                    // parsed as a date-time and the second added as milliseconds, so "+250" adds
                    // 250 ms.
                    string[] tt = tMsgIdList.Split(new char[] { '+' });
                    nowmsgidlist = DateTime.Parse(tt[0]);
                    try
                    {
                        // A missing or non-numeric millisecond part is ignored and leaves
                        // whole-second precision.
                        nowmsgidlist = nowmsgidlist.AddMilliseconds(double.Parse(tt[1]));
                    }
                    catch { }
                }
                catch { nowmsgidlist = DateTime.Now; }
                // The bookmark is moved to now before the messages are read, so each call returns
                // a message at most once.
                cmdstr = "UPDATE MsgGroupMessageUserList SET MsgIdList =@MsgIdList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                Items = new string[] { "MsgGroupId", "UserNo", "MsgIdList" };
                Values = new object[] { msgGroupId, userNo, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss+fff") };
                UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupGetMsgList");
                // MsgDataTimeStr is fixed-width "yyyyMMddHHmmssfff" text, so comparing it as text
                // keeps time order; the member's own messages are excluded.
                cmdstr = "Select MsgDetail,MsgType,MsgSender,MsgDataTime,MsgId From MsgGroupMessageTable Where MsgGroupId =@MsgGroupId And MsgDataTimeStr>=@MsgDataTimeStr And MsgSender<>@MsgSender Order By MsgDataTime";
                Items = new string[] { "MsgGroupId", "MsgDataTimeStr", "MsgSender" };
                Values = new object[] { msgGroupId, nowmsgidlist.ToString("yyyyMMddHHmmssfff"), userNo };
                dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetMsgList");
                // Only the newest 100 are kept: with 130 rows, i runs from 100 down to 1 and
                // imports rows 30 to 129 in their original order.
                if (dt.Rows.Count > 100)
                {
                    DataTable tdt = dt.Clone();
                    for (int i = 100; i > 0; i--)
                    {
                        tdt.ImportRow(dt.Rows[dt.Rows.Count - i]);
                    }
                    tdt.AcceptChanges();
                    dt.Dispose();
                    return tdt;
                }
                return dt;
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到聊天群组的聊天消息异常:" + ex.ToString());
            }
            return null;
        }


        /// <summary>
        /// 客户端得到聊天群组消息列表
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">当前用户的用户编号</param>
        /// <returns></returns>
        public static DataTable ClientMsgGroupGetMsgListPro(string msgGroupId, string userNo)
        {
            try
            {
                string cmdstr = "Select MsgIdList From MsgGroupMessageUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                string[] Items = { "MsgGroupId", "UserNo" };
                object[] Values = { msgGroupId, userNo };
                // Same bookmark handling as ClientMsgGroupGetMsgList, using the same MsgIdList
                // column, so desktop calls of either method consume the same position.
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetMsgList");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                string tMsgIdList = dt.Rows[0]["MsgIdList"].ToString();
                dt.Dispose();
                DateTime nowmsgidlist = DateTime.Now;
                try
                {
                    string[] tt = tMsgIdList.Split(new char[] { '+' });
                    nowmsgidlist = DateTime.Parse(tt[0]);
                    try
                    {
                        nowmsgidlist = nowmsgidlist.AddMilliseconds(double.Parse(tt[1]));
                    }
                    catch { }
                }
                catch { nowmsgidlist = DateTime.Now; }
                cmdstr = "UPDATE MsgGroupMessageUserList SET MsgIdList =@MsgIdList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                Items = new string[] { "MsgGroupId", "UserNo", "MsgIdList" };
                Values = new object[] { msgGroupId, userNo, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss+fff") };
                UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupGetMsgList");
                cmdstr = "Select MsgDetail,MsgType,MsgSender,MsgDataTime,MsgId From MsgGroupMessageTable Where MsgGroupId =@MsgGroupId And MsgDataTimeStr>=@MsgDataTimeStr And MsgSender<>@MsgSender Order By MsgDataTime";
                Items = new string[] { "MsgGroupId", "MsgDataTimeStr", "MsgSender" };
                Values = new object[] { msgGroupId, nowmsgidlist.ToString("yyyyMMddHHmmssfff"), userNo };
                dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetMsgList");
                DataTable rdt = null;

                if (dt.Rows.Count > 100)
                {
                    rdt = dt.Clone();
                    for (int i = 100; i > 0; i--)
                    {
                        rdt.ImportRow(dt.Rows[dt.Rows.Count - i]);
                    }
                    rdt.AcceptChanges();
                    dt.Dispose();
                }
                else
                {
                    rdt = dt;
                }
                //设置聊天消息
                rdt.Columns.Add("MsgDetailPro");
                for (int i = 0; i < rdt.Rows.Count; i++)
                {
                    rdt.Rows[i]["MsgDetailPro"] = Convert.ToBase64String(rdt.Rows[i]["MsgDetail"] as byte[]);
                }
                rdt.Columns.Remove("MsgDetail");
                rdt.AcceptChanges();
                return rdt;
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到聊天群组的聊天消息异常22:" + ex.ToString());
            }
            return null;
        }


        /// <summary>
        /// 客户端得到聊天群组消息列表
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">当前用户的用户编号</param>
        /// <returns></returns>
        public static DataTable ClientMsgGroupGetMobileMsgList(string msgGroupId, string userNo)
        {
            try
            {
                // Uses the separate MsgIdListPro bookmark, so this mobile retrieval and the
                // desktop ones each keep their own position.
                string cmdstr = "Select MsgIdListPro From MsgGroupMessageUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                string[] Items = { "MsgGroupId", "UserNo" };
                object[] Values = { msgGroupId, userNo };
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetMsgList");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
                string tMsgIdList = dt.Rows[0]["MsgIdListPro"].ToString();
                dt.Dispose();
                DateTime nowmsgidlist = DateTime.Now;
                try
                {
                    string[] tt = tMsgIdList.Split(new char[] { '+' });
                    nowmsgidlist = DateTime.Parse(tt[0]);
                    try
                    {
                        nowmsgidlist = nowmsgidlist.AddMilliseconds(double.Parse(tt[1]));
                    }
                    catch { }
                }
                catch { nowmsgidlist = DateTime.Now; }
                // Advances only the mobile bookmark to now before reading.
                cmdstr = "UPDATE MsgGroupMessageUserList SET MsgIdListPro =@MsgIdListPro Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                Items = new string[] { "MsgGroupId", "UserNo", "MsgIdListPro" };
                Values = new object[] { msgGroupId, userNo, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss+fff") };
                UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupGetMsgList");
                // Unlike the desktop query, MsgId is not selected.
                cmdstr = "Select MsgDetail,MsgType,MsgSender,MsgDataTime From MsgGroupMessageTable Where MsgGroupId =@MsgGroupId And MsgDataTimeStr>=@MsgDataTimeStr And MsgSender<>@MsgSender Order By MsgDataTime";
                Items = new string[] { "MsgGroupId", "MsgDataTimeStr", "MsgSender" };
                Values = new object[] { msgGroupId, nowmsgidlist.ToString("yyyyMMddHHmmssfff"), userNo };
                dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupGetMsgList");
                if (dt.Rows.Count > 100)
                {
                    DataTable tdt = dt.Clone();
                    for (int i = 100; i > 0; i--)
                    {
                        tdt.ImportRow(dt.Rows[dt.Rows.Count - i]);
                    }
                    tdt.AcceptChanges();
                    dt.Dispose();
                    return tdt;
                }
                return dt;
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到聊天群组的聊天消息异常:" + ex.ToString());
            }
            return null;
        }
        /// <summary>
        /// 判断用户是否群组成员
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">当前用户的用户编号</param>
        /// <returns></returns>
        public static bool UserIsMsgGroup(string msgGroupId, string userNo)
        {
            bool rv = false;
            try
            {

                // Membership test like ClientMsgGroupIsGroupUser, wrapped in a catch so a failed
                // query gives false.
                string cmdstr = "SELECT UserNo From MsgGroupUserList WHERE MsgGroupId = @MsgGroupId And UserNo=@UserNo";
                string[] Items = { "MsgGroupId", "UserNo" };
                object[] Values = { msgGroupId, userNo };
                DataTable dt = UserDataServerGetDataTable(cmdstr, Items, Values, "UserIsMsgGroup");
                rv = (dt.Rows.Count > 0 ? true : false);
                dt.Dispose();
            }
            catch { }
            return rv;
        }

        /// <summary>
        /// 聊天群组转发消息
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="msgId">聊天消息编号</param>
        /// <param name="userNo">当前用户的用户编号</param>
        /// <param name="mDetail">消息内容</param>
        /// <param name="msgType">消息类型</param>
        /// <returns></returns>
        public static bool ClientMsgGroupAddMsgTo(string msgGroupId, string msgId, string userNo, byte[] msgDetail, int msgType)
        {
            // Boolean view of ClientMsgGroupAddMsgToPro: an empty or null id means failure.
            string rstr = ClientMsgGroupAddMsgToPro(msgGroupId, msgId, userNo, msgDetail, msgType);
            if (rstr == "" || rstr == null) { return false; }
            return true;
        }

        /// <summary>
        /// 聊天群组转发消息
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="msgId">聊天消息编号</param>
        /// <param name="userNo">当前用户的用户编号</param>
        /// <param name="mDetail">消息内容</param>
        /// <param name="msgType">消息类型</param>
        /// <returns></returns>
        public static string ClientMsgGroupAddMsgToPro(string msgGroupId, string msgId, string userNo, byte[] msgDetail, int msgType)
        {
            try
            {
                string cmdstr = "INSERT INTO MsgGroupMessageTable(MsgId,MsgGroupId,MsgSender,MsgDetail,MsgDataTime,MsgType,MsgDataTimeStr)"
                + " VALUES (@MsgId,@MsgGroupId,@MsgSender,@MsgDetail,@MsgDataTime,@MsgType,@MsgDataTimeStr)";
                string[] Items = { "MsgId", "MsgGroupId", "MsgSender", "MsgDetail", "MsgDataTime", "MsgType", "MsgDataTimeStr" };
                // MsgDataTime is stored as a DateTime value, while MsgDataTimeStr holds the
                // fixed-width text the retrieval queries compare against.
                object[] Values = { msgId, msgGroupId, userNo, msgDetail, DateTime.Now, msgType, DateTime.Now.ToString("yyyyMMddHHmmssfff") };
                // Up to five insert attempts; each failed one replaces the id.
                for (int i = 0; i < 5; i++)
                {
                    if (UserMsgServerInsertData("MsgGroupMessageTable", Items, Values, "ClientMsgGroupAddMsgTo"))
                    {
                        break;
                    }
                    else
                    {
                        // The replacement id is 8 hex characters taken from positions 16 to 23 of
                        // a new GUID, followed by a 10 ms pause.
                        msgId = Guid.NewGuid().ToString("N").Substring(16, 8);
                        Values[0] = msgId;
                        System.Threading.Thread.Sleep(10);
                    }
                }
                // The id of the last attempt is returned, which differs from the argument after
                // any retry.
                return msgId;
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("记录群组消息异常:" + ex.ToString());
            }
            return "";
        }

        /// <summary>
        /// 客户端得到指定聊天群组的信息
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <returns></returns>
        public static DataTable ClientMsgGroupInfo(string msgGroupId)
        {
            DataTable dt = null;
            try
            {
                // Returns the group's row joined to its level-3 member, whose number identifies
                // the creator.
                string cmdstr = "SELECT MsgGroupList.*, MsgGroupUserList.UserNo FROM MsgGroupList"
                    + " INNER JOIN MsgGroupUserList ON MsgGroupList.MsgGroupId = MsgGroupUserList.MsgGroupId"
                    + " WHERE MsgGroupUserList.IsAdmin = 3 AND MsgGroupList.MsgGroupId = @MsgGroupId";
                string[] Items = { "MsgGroupId" };
                object[] Values = { msgGroupId };
                dt = UserDataServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupInfo");
            }
            catch { }
            return dt;
        }

        /// <summary>
        /// 客户端设置聊天群组名称
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="msgGroupName">聊天群组名称</param>
        /// <param name="userNo">修改的用户编号</param>
        /// <returns></returns>
        public static bool ClientMsgGroupSetName(string msgGroupId, string msgGroupName, string userNo)
        {
            bool rv = false;
            try
            {
                // Any member may rename the group.
                if (ClientMsgGroupGetUserAdmin(msgGroupId, userNo) == 0) { return false; }
                string cmdstr = "UPDATE MsgGroupList SET MsgGroupName =@MsgGroupName WHERE MsgGroupId =@MsgGroupId";
                string[] Items = { "MsgGroupName", "MsgGroupId" };
                object[] Values = { msgGroupName, msgGroupId };
                rv = UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupSetTitle");
            }
            catch { }
            return rv;
        }

        /// <summary>
        /// 修改聊天群组内当前用户名称
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="msgGroupName">聊天群组用户名称</param>
        /// <param name="userNo">修改的用户编号</param>
        /// <returns></returns>
        public static bool ClientMsgGroupSetUserName(string msgGroupId, string userNo, string MsgGroupUserName)
        {
            bool rv = false;
            try
            {
                //MsgGroupList:MsgGroupId,MsgGroupName,MsgGroupDetail,MsgGroupRemark,MsgGroupType,MsgGroupLevel,MsgGroupCreateTime
                //MsgGroupUserList:MsgGroupId,UserNo,IsAdmin
                string cmdstr = "UPDATE MsgGroupUserList SET MsgGroupUserName =@MsgGroupUserName WHERE UserNo =@UserNo And MsgGroupId =@MsgGroupId";
                string[] Items = { "MsgGroupUserName", "MsgGroupId", "UserNo" };
                object[] Values = { MsgGroupUserName, msgGroupId, userNo };
                // Sets the member's display name inside the group; there is no membership or level
                // check.
                rv = UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupSetUserName");
            }
            catch { }
            return rv;
        }

        /// <summary>
        /// 设置聊天群组消息提示
        /// </summary>
        /// <param name="msgGroupId">聊天群组编号</param>
        /// <param name="userNo">修改者用户编号</param>
        /// <param name="ists">提示级别</param>
        /// <returns></returns>
        public static bool ClientMsgGroupSetMsgPrompt(string msgGroupId, string userNo, int ists)
        {
            // Per-member prompt setting stored in MsgGroupState, which the group lists return
            // alongside IsAdmin.
            string cmdstr = "UPDATE MsgGroupUserList SET MsgGroupState =@MsgGroupState Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
            string[] Items = { "MsgGroupState", "MsgGroupId", "UserNo" };
            object[] Values = { ists, msgGroupId, userNo };
            return UserDataServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupSetMsgPrompt");
        }
        #endregion


        #region 聊天群组请求

        /// <summary>
        /// 客户端发送加入聊天群组的请求
        /// </summary>
        public static bool ClientMsgGroupAddRequest(string msgGroupId, string userNo, string Detail)
        {
            string cmdstr = "INSERT INTO AddMsgGroupRequest(CId,MsgGroupId,CDetail,UserNo,CCreateTime)"
               + " VALUES (@CId,@MsgGroupId,@CDetail,@UserNo,@CCreateTime)";
            string[] Items = {"CId","MsgGroupId","CDetail",
                        "UserNo","CCreateTime"};
            // Each request gets a new GUID as CId; no duplicate check is made.
            object[] Values = { Guid.NewGuid().ToString("N"), msgGroupId, Detail, userNo, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupAddRequest");
        }

        /// <summary>
        /// 客户端设置加入聊天群组请求的处理状态
        /// </summary>
        public static bool ClientMsgGroupAddRequestSetState(string cid, string msgGroupId, string userNo,
               string detail, int cState)
        {
            // Any member may process a request.
            if (ClientMsgGroupGetUserAdmin(msgGroupId, userNo) == 0) { return false; }
            // The CState = 0 condition limits updates to pending requests, so a request answered
            // once cannot be changed again.
            string cmdstr = "UPDATE AddMsgGroupRequest SET CState =@CState,AdminUserNo =@AdminUserNo,CDetail =@CDetail Where CId =@CId And CState = 0";
            string[] Items = { "CState", "AdminUserNo", "CDetail", "CId" };
            object[] Values = { cState, userNo, detail, cid };
            return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientMsgGroupAddRequest");
        }

        /// <summary>
        /// 客户端得到请求申请
        /// </summary>
        public static DataTable ClientMsgGroupAddRequestUserGet(string userNo)
        {
            // Returns the user's answered requests (state 1 or 2) and then deletes them, so each
            // answer is delivered once.
            string cmdstr = "Select CId,MsgGroupId,CState,CDetail,AdminUserNo From AddMsgGroupRequest Where UserNo = @UserNo And CState In (1,2)";
            string[] Items = { "UserNo" };
            object[] Values = { userNo };
            DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupAddRequestUserGet");
            if (dt == null) { return null; }
            if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
            StringBuilder cds = new StringBuilder();
            List<string> cItems = new List<string>();
            List<object> cValues = new List<object>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                cItems.Add("CId" + i.ToString());
                cValues.Add(dt.Rows[i]["CId"].ToString());
                if (i == dt.Rows.Count - 1)
                {
                    cds.Append("@CId" + i.ToString());
                }
                else
                {
                    cds.Append("@CId" + i.ToString() + ",");
                }
            }
            // The delete targets exactly the CIds just read, through an IN list of parameters.
            cmdstr = "Delete From AddMsgGroupRequest Where CId In (" + cds.ToString() + ")";
            UserMsgServerModifyDataBase(cmdstr, cItems.ToArray(), cValues.ToArray(), "ClientMsgGroupAddRequestUserGet");
            return dt;
        }

        /// <summary>
        /// 客户端得到指定编号的请求申请
        /// </summary>
        public static DataTable ClientMsgGroupAddRequestUserGet(string userNo, string cid)
        {
            // Single-request form: the same read-then-delete, limited to one CId.
            string cmdstr = "Select CId,MsgGroupId,CState,CDetail,AdminUserNo From AddMsgGroupRequest Where UserNo = @UserNo And CState In (1,2) And cid =@cid";
            string[] Items = { "UserNo", "cid" };
            object[] Values = { userNo, cid };
            DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupAddRequestUserGet");
            if (dt == null) { return null; }
            if (dt.Rows.Count == 0) { dt.Dispose(); return null; }
            StringBuilder cds = new StringBuilder();
            List<string> cItems = new List<string>();
            List<object> cValues = new List<object>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                cItems.Add("CId" + i.ToString());
                cValues.Add(dt.Rows[i]["CId"].ToString());
                if (i == dt.Rows.Count - 1)
                {
                    cds.Append("@CId" + i.ToString());
                }
                else
                {
                    cds.Append("@CId" + i.ToString() + ",");
                }
            }
            cmdstr = "Delete From AddMsgGroupRequest Where CId In (" + cds.ToString() + ")";
            UserMsgServerModifyDataBase(cmdstr, cItems.ToArray(), cValues.ToArray(), "ClientMsgGroupAddRequestUserGet");
            return dt;
        }

        /// <summary>
        /// 客户端得到请求申请
        /// </summary>
        public static DataTable ClientMsgGroupAddRequestGet(string msgGroupId, string userNo)
        {
            // Members only; lists the group's pending requests without deleting them.
            if (ClientMsgGroupGetUserAdmin(msgGroupId, userNo) == 0) { return null; }
            string cmdstr = "Select CId,MsgGroupId,UserNo,CDetail,CCreateTime From AddMsgGroupRequest Where msgGroupId = @msgGroupId And CState = 0";
            string[] Items = { "msgGroupId" };
            object[] Values = { msgGroupId };
            return UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientMsgGroupAddRequestGet");
        }
        #endregion

        #region 语音传递

        /// <summary>
        /// 客户端发送语音消息
        /// </summary>
        /// <param name="userNo">当前用户的编号</param>
        /// <param name="sendToUserNo">转发给谁</param>
        /// <param name="record">录音内容</param>
        /// <returns></returns>
        public static bool ClientRecordSoundSendTo(string userNo, string sendToUserNo, byte[] record)
        {
            bool rv = false;
            try
            {
                // A new GUID names the audio files.
                string cmdid = Guid.NewGuid().ToString("N");
                string audioFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "TempSendRecordAudio");
                // The recipient and sender numbers are path segments; the file gets a .wav name
                // whatever its content, which makes AudioToMp3 use its wav arguments.
                string amrFile = Path.Combine(audioFolder, userNo, sendToUserNo, cmdid + ".wav");
                string mp3File = Path.Combine(audioFolder, userNo, sendToUserNo, cmdid + ".mp3");

                // Both target files must resolve inside TempSendRecordAudio before any folder is
                // created.
                if (!IsPathUnderFolder(audioFolder, amrFile) ||
                    !IsPathUnderFolder(audioFolder, mp3File))
                {
                    return false;
                }

                Directory.CreateDirectory(Path.GetDirectoryName(amrFile));
                // The raw upload is written to disk so ffmpeg can read it.
                File.WriteAllBytes(amrFile, record);

                if (!AudioToMp3(amrFile, mp3File))
                {
                    return false;
                }

                //录音文件 mp3
                record = File.ReadAllBytes(mp3File);
                // AudioToMp3 has already moved the source into the temp folder; File.Delete does
                // nothing for a missing file.
                File.Delete(amrFile);

                string[] Items = new string[] { "RecordSender", "RecordToUserNo", "Record", "RecordDateTime", "RecordPath" };
                // The MP3 bytes are stored in the database and RecordPath holds only the file
                // name; the MP3 file stays in the folder.
                object[] Values = new object[] { userNo, sendToUserNo, record, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), cmdid + ".mp3"};
                rv = UserMsgServerInsertData("RecordSoundTempTable", Items, Values, "ClientRecordSoundSendTo");
            }
            catch { }
            return rv;
        }
        public static bool ClientRecordSoundMobileSendTo(string userNo, string sendToUserNo, string filePath)
        {
            bool rv = false;
            try
            {
                string cmdid = Guid.NewGuid().ToString("N");

                // The MP3 target sits under TempSendRecordAudio with sender and recipient as path
                // segments.
                string mp3File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "TempSendRecordAudio",
                    userNo, sendToUserNo, cmdid + ".mp3");
                if (!IsPathUnderFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "TempSendRecordAudio"), mp3File))
                {
                    return false;
                }
                // The folder of the supplied file is created before conversion.
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));

                if (!AudioToMp3(filePath, mp3File))
                {
                    return false;
                }

                //录音文件 mp3
                byte[] record = File.ReadAllBytes(mp3File);
                // Removes the source after conversion; for an .mp3 source it still exists, since
                // AudioToMp3 only copied it.
                File.Delete(filePath);

                string[] Items = new string[] { "RecordSender", "RecordToUserNo", "Record", "RecordDateTime", "IsMobileSend", "RecordPath" };
                // IsMobileSend "1" marks clips that came through this mobile path.
                object[] Values = new object[] { userNo, sendToUserNo, record, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "1", cmdid + ".mp3" };
                rv = UserMsgServerInsertData("RecordSoundTempTable", Items, Values, "ClientRecordSoundMobileSendTo");
            }
            catch { }
            return rv;
        }
        /// <summary>
        /// 音频文件转MP3
        /// </summary>
        /// <param name="audioFile">语音文件</param>
        /// <param name="mp3File">MP3文件</param>
        /// <returns>是否成功</returns>
        public static bool AudioToMp3(string audioFile, string mp3File)
        {
            bool rv = false;
            try
            {
                // The lower-cased extension picks between copying and converting.
                string ext = Path.GetExtension(audioFile).ToLower();//后缀名
                if (ext == ".mp3")//直接复制
                {
                    // An MP3 source is copied, overwriting the target, and left in place.
                    File.Copy(audioFile, mp3File, true);
                    return true;
                }
                else//转换阶段
                {
                    Directory.CreateDirectory(Path.GetTempPath());
                    // The source is moved into the system temp folder under its own file name.
                    string amrFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(audioFile) + Path.GetExtension(audioFile));
                    File.Delete(amrFile);
                    // After this move the source no longer exists at its original path.
                    File.Move(audioFile, amrFile);

                    // ffmpeg writes first to the temp folder; the result is moved to the target
                    // afterwards.
                    string tmp3file = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(mp3File) + Path.GetExtension(mp3File));
                    //转换
                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("ffmpeg");

                    switch (ext)
                    {
                        case ".wav":
                             // WAV sources are encoded explicitly with libmp3lame; -y lets ffmpeg
                             // overwrite an existing temp output.
                             psi.Arguments = "-i \"" + amrFile + "\" -f mp3 -acodec libmp3lame -y \"" + tmp3file + "\"";
                            break;
                        case ".amr"://ffmpeg.exe -i d:/1.amr d:/1.mp3
                            // AMR sources rely on ffmpeg choosing the codec from the .mp3
                            // extension.
                            psi.Arguments = "-i \"" + amrFile + "\" \"" + tmp3file + "\"";
                            break;
                        default:
                            // Any other extension returns false; the source has already been moved
                            // into the temp folder.
                            return false;
                    }
                    psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    // Only one conversion starts and is waited on at a time; the wait polls for
                    // the output file up to ten times, one second apart.
                    lock (_ClientRecord_Lock)
                    {

                        System.Diagnostics.Process.Start(psi);
                        for (int i = 0; i < 10; i++)
                        {
                            if (File.Exists(tmp3file))
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                    // The file can exist before ffmpeg finishes writing it, so one more second
                    // passes before the move.
                    System.Threading.Thread.Sleep(1000);

                    File.Delete(amrFile);
                    // If the output never appeared, this Move throws and the method returns false.
                    File.Move(tmp3file, mp3File);

                    rv = true;
                }
            }
            catch 
            { }
            return rv;
        }
        /// <summary>
        /// Lock used by AudioToMp3 to serialise ffmpeg starts and the wait for their output.
        /// </summary>
        private static object _ClientRecord_Lock = new object();
        /// <summary>
        /// 客户端得到发送给指定用户的语音消息
        /// </summary>
        /// <param name="userNo">接收语音的用户编号</param>
        /// <returns>发送语音的用户及语音内容</returns>
        public static DataTable ClientRecordSoundGet(string userNo)
        {
            DataTable dt = null;
            try
            {
                // Desktop retrieval: clips not yet marked IsComputRecv, oldest first.
                string cmdstr = "Select RecordSender,RecordToUserNo,Record,RecordDateTime,IsMobileSend From RecordSoundTempTable Where RecordToUserNo = @RecordToUserNo And IsComputRecv is null Order By RecordDateTime";
                string[] Items = { "RecordToUserNo" };
                object[] Values = { userNo };
                dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientRecordSoundGet");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }

                // Marks the clips as received on the desktop side so the next call does not return
                // them again.
                cmdstr = "Update RecordSoundTempTable set IsComputRecv='1' Where RecordToUserNo = @RecordToUserNo And IsComputRecv is null";
                UserMsgServerModifyDataBase(cmdstr, Items, Values, "RecordSoundTempTable");

                // Deletes this user's clips received on both sides, plus every clip of any user
                // older than ten days.
                cmdstr = "Delete From RecordSoundTempTable Where (RecordToUserNo = @RecordToUserNo And IsComputRecv='1' And IsMobileRecv='1') Or RecordDateTime <='"
                    + DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                UserMsgServerModifyDataBase(cmdstr, Items, Values, "RecordSoundTempTable");
            }
            catch { }
            return dt;
        }

        public static DataTable ClientRecordSoundMobileGet(string userNo)
        {
            DataTable dt = null;
            try
            {
                // Mobile counterpart: clips not yet marked IsMobileRecv, including RecordPath.
                string cmdstr = "Select RecordSender,RecordToUserNo,Record,RecordDateTime,IsMobileSend,RecordPath From RecordSoundTempTable Where RecordToUserNo = @RecordToUserNo And IsMobileRecv is null Order By RecordDateTime";
                string[] Items = { "RecordToUserNo" };
                object[] Values = { userNo };
                dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientRecordSoundGet");
                if (dt == null) { return null; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return null; }

                // Marks them received on the mobile side.
                cmdstr = "Update RecordSoundTempTable set IsMobileRecv='1' Where RecordToUserNo = @RecordToUserNo And IsMobileRecv is null";
                UserMsgServerModifyDataBase(cmdstr, Items, Values, "RecordSoundTempTable");

                // Same cleanup rule as the desktop retrieval.
                cmdstr = "Delete From RecordSoundTempTable Where (RecordToUserNo = @RecordToUserNo And IsComputRecv='1' And IsMobileRecv='1') Or RecordDateTime <='"
                    + DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                UserMsgServerModifyDataBase(cmdstr, Items, Values, "RecordSoundTempTable");
            }
            catch { }
            return dt;
        }
        #endregion

        #region 插件消息
        /// <summary>
        /// 客户端得到插件的消息
        /// </summary>
        /// <param name="userNo">插件编号</param>
        /// <returns></returns>
        public static DataTable ClientPluginMsgGet(string userNo)
        {
            DataTable dt = null;
            try
            {
                //PlugId,PlugMsgId,PlugMsgDetail,PlugMsgDateTime
                string cmdstr = "Select PlugId,PlugMsgDetail From PlugInMsgTable Where PlugMsgToUserNo = @PlugMsgToUserNo";
                string[] Items = { "PlugMsgToUserNo" };
                object[] Values = { userNo };
                // Reads all plugin messages for the target user.
                dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientPluginMsgGet");
                cmdstr = "Delete From PlugInMsgTable Where PlugMsgToUserNo = @PlugMsgToUserNo";
                // Then deletes them all, even when the read returned null.
                UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientPluginMsgGet");

            }
            catch
            { }
            return dt;
        }
        #endregion

        #region 用户角色扩展项替换
        /// <summary>
        /// 客户端替换用户角色的项
        /// </summary>
        /// <param name="roleId">角色编号</param>
        /// <returns></returns>
        public static DataTable ClientUserRoleGet(string roleId)
        {
            // Returns name and value pairs of one role from RoleTableItem.
            string cmdstr = "Select RoleItemName,RoleItemValue From RoleTableItem Where RoleId =@RoleId";
            string[] Items = { "RoleId" };
            object[] Values = { roleId };
            //UserRoleTableItem:RId,RoleId,RoleItemName,RoleItemValue
            return UserDataServerGetDataTable(cmdstr, Items, Values, "ClientUserRoleGet");
        }
        #endregion
        #region 公告管理
        /// <summary>
        /// 客户端得到指定用户的公告列表
        /// </summary>
        /// <param name="userNo">指定的用户编号</param>
        /// <returns></returns>
        public static DataTable ClinetNotifyGetNewList(string userNo)
        {
            try
            {
                //工作组用户\用户
                string cmdstr = "Select NotifyId,NotifyTitle,NotifySender,NotifyDateTime,NotifyForce,NotifyTo,NotifyType From NotifyTable Where NotifyType = 2 And NotifyDateTime >=@NotifyDateTime And (NotifyReaderList not Like @NotifyReaderList Or NotifyReaderList IS NULL)";
                string[] Items = { "NotifyDateTime", "NotifyReaderList" };
                // Readers are stored as "{user}" markers; the pattern "%{u1}%" finds u1 anywhere
                // in the list.
                object[] Values = { DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd"), "%{" + userNo + "}%" };
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientNotifyGetList");
                if (dt == null) { return null; }
                //查询部门
                string[] workGroup = ClientGetUserWorkGroupId(userNo);
                if (workGroup == null)
                {
                    IxvaVio.Write_LogFile("用户:[" + userNo + "]未设置部门。");
                    // Without a department the public notices are returned unmarked, since the
                    // marking step below is skipped.
                    return dt;
                }
                foreach (string tstr in workGroup)
                {
                    // Department notices (type 1) whose NotifyTo contains the department marker.
                    cmdstr = "Select NotifyId,NotifyTitle,NotifySender,NotifyDateTime,NotifyForce,NotifyTo,NotifyType From NotifyTable Where NotifyType = 1 And NotifyTo Like @NotifyTo And NotifyDateTime >=@NotifyDateTime And (NotifyReaderList not Like @NotifyReaderList Or NotifyReaderList IS NULL)";
                    Items = new string[] { "NotifyTo", "NotifyDateTime", "NotifyReaderList" };
                    Values = new object[] { "%{" + tstr + "}%", DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd"), "%{" + userNo + "}%" };
                    DataTable tdt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientNotifyGetList(部门)");
                    for (int i = 0; i < tdt.Rows.Count; i++)
                    {
                        // Notices already collected are skipped by NotifyId, so one notice sent to
                        // several departments appears once.
                        if (dt.Select("NotifyId ='" + tdt.Rows[i]["NotifyId"].ToString() + "'").Length == 0)
                        {
                            dt.ImportRow(tdt.Rows[i]);
                        }
                    }
                    tdt.Dispose();
                }
                dt.AcceptChanges();

                // Personal notices (type 0) whose NotifyTo contains the user's marker; the reader
                // pattern is reused for both conditions.
                cmdstr = "Select NotifyId,NotifyTitle,NotifySender,NotifyDateTime,NotifyForce,NotifyTo,NotifyType From NotifyTable Where NotifyType = 0 And NotifyTo Like @NotifyReaderList And NotifyDateTime >=@NotifyDateTime And (NotifyReaderList not Like @NotifyReaderList Or NotifyReaderList IS NULL)";
                Items = new string[] { "NotifyDateTime", "NotifyReaderList" };
                Values = new object[] { DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd"), "%{" + userNo + "}%" };
                DataTable tdt1 = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientNotifyGetList(用户)");
                for (int i = 0; i < tdt1.Rows.Count; i++)
                {
                    if (dt.Select("NotifyId ='" + tdt1.Rows[i]["NotifyId"].ToString() + "'").Length == 0)
                    {
                        dt.ImportRow(tdt1.Rows[i]);
                    }
                }
                tdt1.Dispose();
                dt.AcceptChanges();

                // Every returned notice is marked as read, so the next call no longer returns it.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ClientNotifySetReaded(dt.Rows[i]["NotifyId"].ToString(), userNo);
                }
                return dt;
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到公告异常:" + ex.ToString());
            }
            return null;
        }
        /// <summary>
        /// 客户端得到取消显示的公告列表
        /// </summary>
        /// <param name="userNo">指定的用户编号</param>
        /// <returns></returns>
        public static DataTable ClientNotifyGetList(string userNo)
        {
            // Always returns null; no query is run.
            return null;
        }

        /// <summary>
        /// 客户端得到公告列表
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="NotifyType">公告类型</param>
        /// <param name="StartDate">起始日期</param>
        /// <param name="EndDate">起始日期</param>
        /// <returns></returns>
        public static DataTable ClientNotifyGetList(string userNo, string title, int NotifyType, DateTime StartDate, DateTime EndDate)
        {
            string cmdstr = null;
            string[] Items = null;
            object[] Values = null;
            //0:用户,1:部门,2公共
            switch (NotifyType)
            {
                // Personal notices for the user whose title contains the text, within the dates,
                // newest first.
                case 0:
                    cmdstr = "Select NotifyId,NotifyTitle,NotifySender,NotifyDateTime,NotifyForce,NotifyTo,NotifyType From NotifyTable Where NotifyTitle Like @NotifyTitle"
                        + " And NotifyType = 0 And NotifyTo Like @NotifyTo And NotifyDateTime >=@StartDate And NotifyDateTime <=@EndDate Order By NotifyDateTime DESC";
                    Items = new string[] { "NotifyTitle", "NotifyTo", "StartDate", "EndDate" };
                    Values = new object[] { "%" + title + "%", "%{" + userNo + "}%", StartDate.ToString("yyyy-MM-dd"), EndDate.ToString("yyyy-MM-dd") };
                    break;
                case 1:
                    // Department notices are gathered per department by
                    // ClientNotifyGetWorkGroupList.
                    return ClientNotifyGetWorkGroupList(userNo, title, StartDate, EndDate);
                case 2:
                    // Public notices with a matching title within the dates.
                    cmdstr = "Select NotifyId,NotifyTitle,NotifySender,NotifyDateTime,NotifyForce,NotifyTo,NotifyType From NotifyTable Where NotifyTitle Like @NotifyTitle"
                        + " And NotifyType = 2 And NotifyDateTime >=@StartDate And NotifyDateTime <=@EndDate Order By NotifyDateTime DESC";
                    Items = new string[] { "NotifyTitle", "StartDate", "EndDate" };
                    Values = new object[] { "%" + title + "%", StartDate.ToString("yyyy-MM-dd"), EndDate.ToString("yyyy-MM-dd") };
                    break;
            }
            return UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientNotifyGetList(查询)");
        }
        /// <summary>
        /// 客户端得到公告列表
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="NotifyType">公告类型</param>
        /// <param name="StartDate">起始日期</param>
        /// <param name="EndDate">起始日期</param>
        /// <returns></returns>
        private static DataTable ClientNotifyGetWorkGroupList(string userNo, string title, DateTime StartDate, DateTime EndDate)
        {
            // Merges department notices across the user's departments; null when the user has
            // none.
            DataTable rdt = null;
            try
            {
                string[] workGroup = ClientGetUserWorkGroupId(userNo);
                if (workGroup == null)
                {
                    IxvaVio.Write_LogFile("用户:[" + userNo + "]未设置部门。");
                    return null;
                }
                foreach (string tstr in workGroup)
                {
                    try
                    {
                        DataTable dt = UserMsgServerGetDataTable("Select NotifyId,NotifyTitle,NotifySender,NotifyDateTime,NotifyForce,NotifyTo,NotifyType From NotifyTable Where NotifyTitle Like @NotifyTitle"
                        + " And NotifyType = 1 And NotifyTo Like @NotifyTo And NotifyDateTime >=@StartDate And NotifyDateTime <=@EndDate Order By NotifyDateTime DESC",
                        new string[] { "NotifyTitle", "NotifyTo", "StartDate", "EndDate" },
                        new object[] { "%" + title + "%", "%{" + tstr + "}%", StartDate.ToString("yyyy-MM-dd"), EndDate.ToString("yyyy-MM-dd") },
                        "ClientNotifyGetWorkGroupList");
                        // The schema of the first department's table becomes the merged table's
                        // schema.
                        if (rdt == null)
                        {
                            rdt = dt.Clone();
                        }
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // Duplicate NotifyIds across departments are imported once.
                            if (rdt.Select("NotifyId ='" + dt.Rows[i]["NotifyId"].ToString() + "'").Length == 0)
                            {
                                rdt.ImportRow(dt.Rows[i]);
                            }
                        }
                        dt.Dispose();
                    }
                    catch { }
                }
            }
            catch { }
            return rdt;
        }
        /// <summary>
        /// 客户端得到公告我发布的列表
        /// </summary>
        /// <param name="userNo">指定的用户编号</param>
        /// <returns></returns>
        public static DataTable ClientNotifyGetMySendList(string userNo)
        {
            // Notices published by the user, newest first, with no date limit.
            string cmdstr = "Select NotifyId,NotifyTitle,NotifySender,NotifyDateTime,NotifyForce,NotifyTo,NotifyType From NotifyTable Where NotifySender =@NotifySender Order By NotifyDateTime DESC";
            string[] Items = { "NotifySender" };
            object[] Values = { userNo };
            return UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientNotifyGetMySendList");
        }

        /// <summary>
        /// 客户端得到公告详细
        /// </summary>
        /// <param name="notifyId">公告编号</param>
        /// <returns></returns>
        public static DataTable ClientNotifyDetail(string notifyId)
        {
            //PId,Id,NotifyTitle,NotifyDetail,NotifyFiles,NotifySender,NotifyTo,NotifyForce,NotifyType,NotifyDateTime
            try
            {
                // Returns every column of one notice.
                string cmdstr = "Select * From NotifyTable Where NotifyId =@NotifyId";
                string[] Items = { "NotifyId" };
                object[] Values = { notifyId };
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientNotifyDetail");
                // The reader list is removed from the detail; ClientNotifyGetReader returns it
                // separately.
                dt.Columns.Remove("NotifyReaderList");
                return dt;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// 得到公告已读的列表
        /// </summary>
        /// <param name="notifyId">公告编号</param>
        /// <returns></returns>
        public static DataTable ClientNotifyGetReader(string notifyId)
        {
            try
            {
                // Returns the raw "{user}{user}..." reader list of one notice.
                string cmdstr = "Select NotifyReaderList From NotifyTable Where NotifyId = @NotifyId";
                string[] Items = { "NotifyId" };
                object[] Values = { notifyId };
                return UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientNotifyDetail");
            }
            catch { }
            return null;
        }
        /// <summary>
        /// 客户端发送公告
        /// </summary>
        /// <param name="NotifyId">公告编号</param>
        /// <param name="NotifyTitle">公告标题</param>
        /// <param name="NotifyDetail">公告详细</param>
        /// <param name="NotifyFiles">附近文件</param>
        /// <param name="NotifyTo">公告中转</param>
        /// <param name="NotifyType">公告类型</param>
        /// <param name="NotifyAddrss">地址</param>
        /// <param name="NotifyForce">公告权重</param>
        /// <param name="NotifySender">公告发布人</param>
        /// <returns></returns>
        public static bool ClientNotifyAdd(string NotifyId, string NotifyTitle, byte[] NotifyDetail, string NotifyFiles,
            string NotifyTo, int NotifyType, string NotifyAddrss, int NotifyForce, string NotifySender)
        {
            //Notify:Id,NotifyTitle,NotifyDetail,NotifyFiles,NotifyType,NotifyDateTime,NotifyAddrss,NotifySender,NotifyTo,NotifyForce
            //NotifyType:0用户，1部门
            string[] Items = new string[]{
                "NotifyId","NotifyTitle","NotifyDetail","NotifyFiles","NotifyTo","NotifyType","NotifyDateTime",
                "NotifyAddrss","NotifySender","NotifyForce"
            };
            // The reader list is not set, so a new notice starts with no readers; the send time is
            // stored as text.
            object[] Values = new object[]{
                NotifyId,NotifyTitle,NotifyDetail,NotifyFiles,NotifyTo,NotifyType,DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                NotifyAddrss,NotifySender,NotifyForce
            };
            return UserMsgServerInsertData("NotifyTable", Items, Values, "ClientNotifyAdd");
        }

        /// <summary>
        /// 客户端公告是否已读
        /// </summary>
        /// <param name="notifyId">公告编号</param>
        /// <param name="userNo">已读的用户</param>
        /// <returns></returns>
        public static bool ClientNotifySetReaded(string notifyId, string userNo)
        {
            try
            {
                // Reads the current reader list before appending.
                string cmdstr = "Select NotifyReaderList From NotifyTable Where NotifyId =@NotifyId";
                string[] Items = { "NotifyId" };
                object[] Values = { notifyId };
                DataTable dt = UserMsgServerGetDataTable(cmdstr, Items, Values, "ClientNotifySetReaded");
                if (dt == null) { return false; }
                if (dt.Rows.Count == 0) { dt.Dispose(); return false; }
                string tNotifyReaderList = dt.Rows[0]["NotifyReaderList"].ToString();
                dt.Dispose();

                // A user already in the list returns true without writing, so repeated calls do
                // not duplicate markers.
                if (tNotifyReaderList.IndexOf("{" + userNo + "}") != -1)
                {
                    return true;
                }

                cmdstr = "UPDATE NotifyTable SET NotifyReaderList =@NotifyReaderList Where NotifyId = @NotifyId";
                Items = new string[] { "NotifyReaderList", "NotifyId" };
                // Appends the marker: "{u1}{u2}" becomes "{u1}{u2}{u3}" when u3 reads it.
                Values = new object[] { tNotifyReaderList + "{" + userNo + "}", notifyId };
                return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientNotifySetReaded");
            }
            catch { }
            return false;
        }

        /// <summary>
        /// 客户端删除公告
        /// </summary>
        /// <param name="notifyId">公告编号</param>
        /// <returns></returns>
        public static bool ClientNotifyDelete(string notifyId)
        {
            // Deletes the notice by id with no sender check.
            string cmdstr = "Delete From NotifyTable Where NotifyId =@NotifyId";
            string[] Items = { "NotifyId" };
            object[] Values = { notifyId };
            return UserMsgServerModifyDataBase(cmdstr, Items, Values, "ClientNotifyDelete");
        }

        #endregion
        #region 友情连接标签
        /// <summary>
        /// 客户端得到友情连接标签列表
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientLinkLabelGetList()
        {
            //LinkLabelTable :LId,LTitle,LLinkAddress,LLinkType,LIcon,LState,LType,LSort,LDetail,LNewWindow

            string cmdstr = "Select LId,LTitle,LLinkAddress,LLinkType,LIcon,LType,LNewWindow From LinkLabelTable Where SubServerName = '' OR SubServerName =@SubServerName Order By LSort,LTitle";
            // Returns labels for all servers (empty SubServerName) and for this server, from the
            // main database, ordered by sort value then title.
            string[] Items = { "SubServerName" };
            object[] Values = { SubServerName };
            return MainServerGetDataTable(cmdstr, Items, Values, "ClientLinkLabelGetList");
        }
        #endregion
        #endregion
        /// <summary>
        /// 服务器端保存需要查看的消息到数据库
        /// </summary>
        /// <param name="cmdid">命令编号</param>
        /// <param name="userNo">用户编号</param>
        /// <param name="sender">发送者编号</param>
        /// <param name="detail">内容</param>
        /// <returns></returns>
        public static bool ServerSaveWatchMsgToDatabase(string cmdid, string userNo, string sender, byte[] MsgByte, int msgType)
        {
            // Stored in MsgTempRecordTable, which the roaming methods list and read without
            // deleting.
            string[] Items = new string[]{
                "MsgId","UserNo","MsgDetail","Sender","MsgCreateTime","MsgType"
            };
            object[] Values = new object[]{
                cmdid,userNo,MsgByte,sender,DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),msgType
            };
            return UserMsgServerInsertData("MsgTempRecordTable", Items, Values, "ServerSaveWatchMsgToDatabase");
        }
        /// <summary>
        /// 得到用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <returns></returns>
        public static DataTable UserDataServerGetDataTable(string sqltxt, string FunctionName)
        {
            // Wrapper for unparameterised queries on the user-data database; a new MineVo is
            // created for each call and an exception is logged with the SQL text and returned as
            // null.
            if (SqlConnStr_UserData == null) { return null; }
            DataTable dt = null;
            try
            {
                dt = new MineVo.MineVo(SqlConnStr_UserData, _DataBaseType).DTList(sqltxt);
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到数据[" + FunctionName + "],SQLTEXT[" + sqltxt + "]:" + ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// 得到用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <param name="Items">参数</param>
        /// <returns></returns>
        public static DataTable UserDataServerGetDataTable(string sqltxt, string[] Items, object[] Values, string FunctionName)
        {
            // Parameterised form; the connection string is read through the property, so the first
            // call loads it.
            if (SqlConnStr_UserData == null) { return null; }
            DataTable dt = null;
            try
            {
                dt = new MineVo.MineVo(SqlConnStr_UserData, _DataBaseType).DTList(sqltxt, Items, Values);

            }
            catch (Exception ex)
            {
                // The parameter list is rebuilt only for the log entry.
                string para = null;
                try
                {
                    for (int i = 0; i < Items.Length; i++)
                    {
                        // Any parameter whose name contains "Pass", ignoring case, is logged as
                        // ******; UserPass and newUserPass are both masked.
                        para = para + "@" + Items[i] + "=" + (Items[i].IndexOf("Pass", StringComparison.OrdinalIgnoreCase) != -1 ? "******" : Values[i].ToString()) + " ; ";
                    }
                }
                catch { }
                IxvaVio.Write_LogFile("得到数据[" + FunctionName + "],SQLTEXT[" + sqltxt + "][" + para + "]:" + ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// 得到用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <param name="Items">参数</param>
        /// <returns></returns>
        public static DataTable UserDataServerGetDataTable(string sqltxt, int startnum, int endnum, string FunctionName)
        {
            // Ranged form used by the paged searches; startnum and endnum go to MineVo unchanged.
            if (SqlConnStr_UserData == null) { return null; }
            DataTable dt = null;
            try
            {
                dt = new MineVo.MineVo(SqlConnStr_UserData, _DataBaseType).DTList(sqltxt, startnum, endnum);

            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到数据[" + FunctionName + "],SQLTEXT[" + sqltxt + "]:" + ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// 修改用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <returns></returns>
        public static bool UserDataServerModifyDataBase(string sqltxt, string FunctionName)
        {
            // Unparameterised change on the user-data database; false on a missing connection
            // string or exception.
            if (SqlConnStr_UserData == null) { return false; }
            try
            {
                return new MineVo.MineVo(SqlConnStr_UserData, _DataBaseType).ModifyDataBase(sqltxt);
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("修改数据库记录[" + FunctionName + "],SQLTEXT[" + sqltxt + "]:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// 修改用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <param name="Items">参数</param>
        /// <returns></returns>
        public static bool UserDataServerModifyDataBase(string sqltxt, string[] Items, object[] Values, string FunctionName)
        {
            // Parameterised change; the MineVo result is returned when no exception occurs.
            if (SqlConnStr_UserData == null) { return false; }
            try
            {
                return new MineVo.MineVo(SqlConnStr_UserData, _DataBaseType).ModifyDataBase(sqltxt, Items, Values);
            }
            catch (Exception ex)
            {
                string para = null;
                try
                {
                    // Rebuilt for the log only, with the same masking of "Pass" parameters.
                    for (int i = 0; i < Items.Length; i++)
                    {
                        para = para + "@" + Items[i] + "=" + (Items[i].IndexOf("Pass", StringComparison.OrdinalIgnoreCase) != -1 ? "******" : Values[i].ToString()) + " ; ";
                    }
                }
                catch { }
                IxvaVio.Write_LogFile("修改数据库记录(传参)[" + FunctionName + "],SQLTEXT[" + sqltxt + "][" + para + "]:" + ex.ToString());
            }
            return false;
        }
        /// <summary>
        /// 得到SQL限制相关的字符串
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string GetDataStr(string text)
        {
            // Delegates to CysabexStudioClass.Data.SQLTool.GetDataStr; used where values are
            // placed into SQL text rather than passed as parameters.
            return CysabexStudioClass.Data.SQLTool.GetDataStr(text);
        }

        /// <summary>
        /// 判断路径是否位于指定目录之下
        /// </summary>
        private static bool IsPathUnderFolder(string baseFolder, string path)
        {
            // Both paths are resolved with GetFullPath, and the base gets exactly one trailing
            // separator, so ".." segments are resolved before comparing and a sibling such as
            // "UserData2" does not count as inside "UserData".
            string root = Path.GetFullPath(baseFolder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            // The comparison ignores letter case; the base folder itself, without a trailing name,
            // does not count as under it.
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        #region 用户头像数据库
        /// <summary>
        /// 得到用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <returns></returns>
        public static DataTable UserIconServerGetDataTable(string sqltxt, string FunctionName)
        {
            // Icon-database wrappers follow the user-data pattern but use SqlConnStr_UserIcon.
            if (SqlConnStr_UserIcon == null) { return null; }
            DataTable dt = null;
            try
            {
                dt = new MineVo.MineVo(SqlConnStr_UserIcon, _DataBaseType).DTList(sqltxt);
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到数据[" + FunctionName + "],SQLTEXT[" + sqltxt + "]:" + ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// 得到用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <param name="Items">参数</param>
        /// <returns></returns>
        public static DataTable UserIconServerGetDataTable(string sqltxt, string[] Items, object[] Values, string FunctionName)
        {
            // Parameterised icon query; on error all parameter values are written to the log
            // without masking.
            if (SqlConnStr_UserIcon == null) { return null; }
            DataTable dt = null;
            try
            {
                dt = new MineVo.MineVo(SqlConnStr_UserIcon, _DataBaseType).DTList(sqltxt, Items, Values);

            }
            catch (Exception ex)
            {
                string para = null;
                try
                {
                    for (int i = 0; i < Items.Length; i++)
                    {
                        // Values are logged with ToString, so byte arrays appear by type name
                        // rather than content.
                        para = para + "@" + Items[i] + "=" + Values[i].ToString() + " ; ";
                    }
                }
                catch { }
                IxvaVio.Write_LogFile("得到数据[" + FunctionName + "],SQLTEXT[" + sqltxt + "][" + para + "]:" + ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// 修改用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <returns></returns>
        public static bool UserIconServerModifyDataBase(string sqltxt, string FunctionName)
        {
            // Unparameterised change on the icon database.
            if (SqlConnStr_UserIcon == null) { return false; }
            try
            {
                return new MineVo.MineVo(SqlConnStr_UserIcon, _DataBaseType).ModifyDataBase(sqltxt);
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("修改数据库记录[" + FunctionName + "],SQLTEXT[" + sqltxt + "]:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// 修改用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <param name="Items">参数</param>
        /// <returns></returns>
        public static bool UserIconServerModifyDataBase(string sqltxt, string[] Items, object[] Values, string FunctionName)
        {
            // Parameterised change on the icon database.
            if (SqlConnStr_UserIcon == null) { return false; }
            try
            {
                return new MineVo.MineVo(SqlConnStr_UserIcon, _DataBaseType).ModifyDataBase(sqltxt, Items, Values);
            }
            catch (Exception ex)
            {
                string para = null;
                try
                {
                    for (int i = 0; i < Items.Length; i++)
                    {
                        para = para + "@" + Items[i] + "=" + Values[i].ToString() + " ; ";
                    }
                }
                catch { }
                IxvaVio.Write_LogFile("修改数据库记录[" + FunctionName + "],SQLTEXT[" + sqltxt + "][" + para + "]:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// 更新数据库
        /// </summary>
        /// <param name="dt">数据库</param>
        /// <param name="tableName">表名称</param>
        /// <param name="sqlcmdStr">更新条件</param>
        /// <returns>返回结果</returns>
        public static bool UserIconServerUpdateDataBase(string TableName, string WhereName, string WhereValue, string[] Items, object[] values, string FunctionName)
        {
            if (SqlConnStr_UserIcon == null) { return false; }
            try
            {
                // MineVo.ModifyData receives the table, the WHERE column, the WHERE text and the
                // column/value arrays; callers in this class pass "='" + GetDataStr(userNo) + "'"
                // as the WHERE text.
                return new MineVo.MineVo(SqlConnStr_UserIcon, _DataBaseType).ModifyData(TableName, WhereName, WhereValue, Items, values);

            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("更新数据库[" + FunctionName + "]:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// 向数据库中插入新数据
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <param name="cmdstr">语句</param>
        /// <returns>返回结果</returns>
        public static bool UserIconServerInsertData(string tableName, string[] items, object[] values, string FunctionName)
        {
            // The guard reads SqlConnStr_UserData, while the insert below connects with
            // SqlConnStr_UserIcon.
            if (SqlConnStr_UserData == null) { return false; }
            try
            {
                // MineVo.InsertData builds the insert from the table name and the paired column
                // and value arrays.
                return new MineVo.MineVo(SqlConnStr_UserIcon, _DataBaseType)
                    .InsertData(tableName, items, values);
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("插入数据库记录[" + FunctionName + "]:" + ex.ToString());
            }
            return false;
        }
        #endregion

        #region 消息数据库
        /// <summary>
        /// 向数据库中插入新数据
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <param name="cmdstr">语句</param>
        /// <returns>返回结果</returns>
        public static bool UserMsgServerInsertData(string tableName, string[] items, object[] values, string FunctionName)
        {
            // The guard reads SqlConnStr_UserData, while the insert below connects with
            // SqlConnStr_UserMsg.
            if (SqlConnStr_UserData == null) { return false; }
            try
            {
                return new MineVo.MineVo(SqlConnStr_UserMsg, _DataBaseType)
                    .InsertData(tableName, items, values);
            }
            catch (Exception ex)
            {
                // Insert failures are logged except for ServerSaveUserMsgToDatabase, whose
                // failures are not written to the log.
                if (FunctionName != "ServerSaveUserMsgToDatabase")
                {
                    IxvaVio.Write_LogFile("插入数据库记录[" + FunctionName + "]:" + ex.ToString());
                }
            }
            return false;
        }

        /// <summary>
        /// 得到用户消息数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <returns></returns>
        public static DataTable UserMsgServerGetDataTable(string sqltxt, string FunctionName)
        {
            // Message-database wrappers follow the same pattern with SqlConnStr_UserMsg.
            if (SqlConnStr_UserMsg == null) { return null; }
            DataTable dt = null;
            try
            {
                dt = new MineVo.MineVo(SqlConnStr_UserMsg, _DataBaseType).DTList(sqltxt);
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到数据[" + FunctionName + "],SQLTEXT[" + sqltxt + "]:" + ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// 得到用户消息数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <param name="Items">参数</param>
        /// <returns></returns>
        public static DataTable UserMsgServerGetDataTable(string sqltxt, string[] Items, object[] Values, string FunctionName)
        {
            // Parameterised message query; on error every parameter value is logged unmasked.
            if (SqlConnStr_UserMsg == null) { return null; }
            DataTable dt = null;
            try
            {
                dt = new MineVo.MineVo(SqlConnStr_UserMsg, _DataBaseType).DTList(sqltxt, Items, Values);

            }
            catch (Exception ex)
            {
                string para = null;
                try
                {
                    for (int i = 0; i < Items.Length; i++)
                    {
                        para = para + "@" + Items[i] + "=" + Values[i].ToString() + " ; ";
                    }
                }
                catch { }
                IxvaVio.Write_LogFile("得到数据[" + FunctionName + "],SQLTEXT[" + sqltxt + "][" + para + "]:" + ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// 修改消息用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <returns></returns>
        public static bool UserMsgServerModifyDataBase(string sqltxt, string FunctionName)
        {
            // Unparameterised change on the message database.
            if (SqlConnStr_UserMsg == null) { return false; }
            try
            {
                return new MineVo.MineVo(SqlConnStr_UserMsg, _DataBaseType).ModifyDataBase(sqltxt);
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("修改数据库记录[" + FunctionName + "],SQLTEXT[" + sqltxt + "]:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// 修改消息用户数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <param name="Items">参数</param>
        /// <returns></returns>
        public static bool UserMsgServerModifyDataBase(string sqltxt, string[] Items, object[] Values, string FunctionName)
        {
            // Parameterised change on the message database, used for requests, bookmarks, deletes
            // after reading and cleanups.
            if (SqlConnStr_UserMsg == null) { return false; }
            try
            {
                return new MineVo.MineVo(SqlConnStr_UserMsg, _DataBaseType).ModifyDataBase(sqltxt, Items, Values);
            }
            catch (Exception ex)
            {
                string para = null;
                try
                {
                    for (int i = 0; i < Items.Length; i++)
                    {
                        para = para + "@" + Items[i] + "=" + Values[i].ToString() + " ; ";
                    }
                }
                catch { }
                IxvaVio.Write_LogFile("修改数据库记录[" + FunctionName + "],SQLTEXT[" + sqltxt + "][" + para + "]:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// 更新消息数据库
        /// </summary>
        /// <param name="dt">数据库</param>
        /// <param name="tableName">表名称</param>
        /// <param name="sqlcmdStr">更新条件</param>
        /// <returns>返回结果</returns>
        public static bool UserMsgServerUpdateDataBase(DataTable dt, string tableName, string sqlcmdStr, string FunctionName)
        {
            if (SqlConnStr_UserMsg == null) { return false; }
            try
            {
                // Hands a whole DataTable to MineVo.DbUpDate with the table name and a command
                // text.
                return new MineVo.MineVo(SqlConnStr_UserMsg, _DataBaseType).DbUpDate(dt, tableName, sqlcmdStr);
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("更新数据库[" + FunctionName + "],SQLTEXT[" + sqlcmdStr + "]:" + ex.ToString());
            }
            return false;
        }
        #endregion

        #region 主服务器
        /// <summary>
        /// 得到主系统数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <returns></returns>
        public static DataTable MainServerGetDataTable(string sqltxt, string FunctionName)
        {
            // Main-database wrappers follow the same pattern with SqlConnStr_MainServer.
            if (SqlConnStr_MainServer == null) { return null; }
            DataTable dt = null;
            try
            {
                dt = new MineVo.MineVo(SqlConnStr_MainServer, _DataBaseType).DTList(sqltxt);
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("得到数据[" + FunctionName + "],SQLTEXT[" + sqltxt + "]:" + ex.ToString());
            }
            return dt;
        }
        /// <summary>
        /// 得到主系统数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <returns></returns>
        public static DataTable MainServerGetDataTable(string sqltxt, string[] Items, object[] Values, string FunctionName)
        {
            // Parameterised main-database query; failures are logged with all parameter values.
            if (SqlConnStr_MainServer == null) { return null; }
            DataTable dt = null;
            try
            {
                dt = new MineVo.MineVo(SqlConnStr_MainServer, _DataBaseType).DTList(sqltxt, Items, Values);

            }
            catch (Exception ex)
            {
                string para = null;
                try
                {
                    for (int i = 0; i < Items.Length; i++)
                    {
                        para = para + "@" + Items[i] + "=" + Values[i].ToString() + " ; ";
                    }
                }
                catch { }
                IxvaVio.Write_LogFile("得到数据(参数)[" + FunctionName + "],SQLTEXT[" + sqltxt + "][" + para + "]:" + ex.ToString());
            }
            return dt;
        }

        /// <summary>
        /// 修改主系统数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <returns></returns>
        public static bool MainServerModifyDataBase(string sqltxt, string FunctionName)
        {
            // Unparameterised change on the main database.
            if (SqlConnStr_MainServer == null) { return false; }
            try
            {
                return new MineVo.MineVo(SqlConnStr_MainServer, _DataBaseType).ModifyDataBase(sqltxt);
            }
            catch (Exception ex)
            {
                IxvaVio.Write_LogFile("修改数据库记录[" + FunctionName + "],SQLTEXT[" + sqltxt + "]:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// 修改主系统数据数据库
        /// </summary>
        /// <param name="sqltxt">SQL语句</param>
        /// <param name="Items">参数</param>
        /// <returns></returns>
        public static bool MainServerModifyDataBase(string sqltxt, string[] Items, object[] Values, string FunctionName)
        {
            // Parameterised change on the main database.
            if (SqlConnStr_MainServer == null) { return false; }
            try
            {
                return new MineVo.MineVo(SqlConnStr_MainServer, _DataBaseType).ModifyDataBase(sqltxt, Items, Values);
            }
            catch (Exception ex)
            {
                string para = null;
                try
                {
                    for (int i = 0; i < Items.Length; i++)
                    {
                        para = para + "@" + Items[i] + "=" + Values[i].ToString() + " ; ";
                    }
                }
                catch { }
                IxvaVio.Write_LogFile("修改数据库记录[" + FunctionName + "],SQLTEXT[" + sqltxt + "][" + para + "]:" + ex.ToString());
            }
            return false;
        }
        #endregion

        public static int GetUpdatePort()
        {
            // Port 80 is used when the UpdatePort setting is missing or not an integer.
            int rv = 80;
            try
            {
                // Any parse failure leaves the default in place.
                rv = int.Parse(IxvaVio.GetConfig("UpdatePort"));
            }
            catch { }
            return rv;
        }
        /// <summary>
        /// Returns three strings: the UpdateNo of the first Version row in SelnoRexUpdate.xml, then
        /// the UpdatePort and IsForceUpdate settings as raw text; null when the file is missing or
        /// cannot be read.
        /// </summary>
        public static string[] GetSoftwareVersion
        {
            get
            {
                try
                {
                    string VersionFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRexUpdate", "SelnoRexUpdate.xml");
                    // A missing version file returns null without touching the configuration.
                    if (!File.Exists(VersionFile)) { return null; }
                    DataSet ds = new DataSet();
                    // ReadXml loads the file into tables named after its elements; a missing
                    // Version table throws into the catch and gives null.
                    ds.ReadXml(VersionFile);

                    string[] t1 = new string[] { ds.Tables["Version"].Rows[0]["UpdateNo"].ToString(), null, null };

                    ds.Dispose();

                    // The settings are copied as text, unparsed, unlike GetUpdatePort which
                    // converts to an integer.
                    t1[1] = IxvaVio.GetConfig("UpdatePort");
                    t1[2] = IxvaVio.GetConfig("IsForceUpdate");

                    return t1;
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
