/*
 * Exposes a sub-server's account, friend, chat-group, file-transfer, notice, roaming-message and
 * license functions to remote clients as a MarshalByRefObject, so each call made through a client
 * proxy runs in this process. Nearly every method is a thin pass-through: it may first hand a tag
 * built from the account and method name to the static Write_LogFile, then it returns the result
 * of the same-named static method on SeldeTra_DataBase_Class unchanged, so handling of empty, null
 * or duplicate input is decided there. The remaining members work directly on host configuration
 * and files: the registration flags come from IxvaVio.GetConfig, the license bytes from a file,
 * and three feature flags from files processed together with SubServerName. The only shared state
 * is static: the cached server name and a lock object.
 */
using System;
using System.Text;
using IxvaVio;
using SelnoRex_RMT_Data;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using SelnoRex_Mobile_CheckMsg_Class;

namespace BribeLix
{
    /// <summary>
    /// 远程发布的类
    /// 注意：一定要继承MarshalByRefObject，否则无法被访问
    /// </summary>
    public class SelnoRex_Sub_Remoting_Class : MarshalByRefObject, SelnoRex_RMT_Data.SelnoRex_RMT_Data
    {
        /// <summary>
        /// No per-instance state exists; the cached server name and the lock object are static, so
        /// any instance the remoting host creates answers identically.
        /// </summary>
        public SelnoRex_Sub_Remoting_Class()
        {

        }

        #region 自带方法  公司名称  释放 系统时间
        public string Company
        {
            // Returns the same fixed literal on every read; nothing else in this class reads it.
            get { return "quarotec(ZenroTor)"; }
        }
        /// <summary>
        /// Static, so one lookup is shared by every instance in the process for its lifetime; it
        /// stays null until SubServerName is first read.
        /// </summary>
        private static string _SubServerName = null;
        /// <summary>
        /// 获取子服务器名称
        /// </summary>
        public string SubServerName
        {
            get
            {
                // Lazy lookup: GetServerName runs only while the cache is null, so if it returns
                // null the lookup is repeated on the next read. Two concurrent first reads may
                // each call it, and the later assignment is the one kept.
                if (_SubServerName == null)
                {
                    _SubServerName = IxvaVio.IxvaVio.GetServerName();
                }
                // The three license-flag methods pass this value to JMin, so changing how the name
                // is obtained changes what their flag files must produce.
                return _SubServerName;
            }
        }
        public DateTime SubServerDateTime
        {
            // Read from the host's local clock on each access with no caching, so a remote client
            // receives the sub-server's time rather than its own.
            get { return DateTime.Now; }
        }

        public void Dispose()
        {
            // The try keeps Dispose from ever throwing back to its caller; a failure to disconnect
            // is only recorded.
            try
            {
                //断开该远程对象最后一次远程调用发生的连接
                System.Runtime.Remoting.RemotingServices.Disconnect(this);
            }
            catch (System.Exception EE)
            {
                // Uses IxvaVio's own logger rather than this class's Write_LogFile, and records
                // the full exception text from ToString.
                IxvaVio.IxvaVio.Write_LogFile("释放产生异常:" + EE.ToString());
            }

        }
        #endregion
        #region 验证客户端可否注册
        /// <summary>
        /// 验证客户端是否可使用注册
        /// </summary>
        public bool ClientIsCreateUser
        {
            get
            {
                // Defaults to false, so the property reports false unless the config value parses
                // as true.
                bool IsC = false;
                try
                {
                    // bool.Parse accepts only true or false, ignoring case and surrounding
                    // whitespace; a null value, or text such as 1 or yes, throws and the empty
                    // catch keeps the default. Example: " TRUE " gives true, "yes" gives false.
                    IsC = bool.Parse(IxvaVio.IxvaVio.GetConfig("ClientRegisterUser"));
                }
                catch
                {
                }
                return IsC;
            }
        }
        /// <summary>
        /// 客户端用户是否需要管理员审核
        /// </summary>
        public bool GetClientRegisterIsAccess
        {
            get
            {
                // Unlike ClientIsCreateUser, the default here is true, so a missing or unparseable
                // ClientRegisterUserIsAccess value makes the property report true.
                bool IsC = true;
                try
                {
                    // Same parsing rule as above: only text equal to true or false, in any case,
                    // changes the result.
                    IsC = bool.Parse(IxvaVio.IxvaVio.GetConfig("ClientRegisterUserIsAccess"));
                }
                catch
                {
                }
                return IsC;
            }
        }
        #endregion
        #region 用户登陆，注册

        /// <summary>
        /// 客户端用户登陆
        /// </summary>
        /// <param name="userNo">用户账号</param>
        /// <param name="userPass">用户密码</param>
        /// <param name="user_online">用户上线状态</param>
        /// <param name="user_mac">用户MAC地址</param>
        /// <returns>-1：用户不存在，-2:密码验证失败，1:登陆成功，2:用户已登陆</returns>
        public int ClientUserLogin(string userNo, string userPass, string user_online, string user_mac, string computerName, string version)
        {
            // The log tag is built before delegating; the database class alone produces the status
            // code, and this wrapper returns it without checking or mapping it.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserLogin");
            return SeldeTra_DataBase_Class.ClientUserLogin(userNo, userPass, user_online, user_mac, computerName, version);
        }
        /// <summary>
        /// 客户端或者其他接口获取用户账号登陆
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public string ClientGetUserNo(string userNo)
        {
            // Passes the account straight through and returns the database layer's string
            // unchanged.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientGetUserNo");
            return SeldeTra_DataBase_Class.ClientGetUserNo(userNo);
        }

        /// <summary>
        /// 客户端用户退出
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public bool ClientSetUserOutline(string userNo)
        {
            // Delegates to ServerUserOutline, whose name differs from this method's; search for
            // that name when tracing sign-out.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientSetUserOutline");
            return SeldeTra_DataBase_Class.ServerUserOutline(userNo);
        }
        /// <summary>
        /// 客户端登录后获取公网IP并将其保存
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        public bool ClientUserSetIpAddress(string userNo, string ip)
        {
            // Likewise delegates to ServerUserSetIpAddress; the ip string is passed as given, with
            // no format check here.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserSetIpAddress");
            return SeldeTra_DataBase_Class.ServerUserSetIpAddress(userNo, ip);
        }
        /// <summary>
        /// 客户端用户注销账户
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <returns></returns>
        public bool ClientUserLogoff(string userNo, string userPass)
        {
            // No log tag is written for this call; both credentials go directly to
            // ClientUserLogoff and its boolean is returned as is.
            return SeldeTra_DataBase_Class.ClientUserLogoff(userNo, userPass);
        }
        /// <summary>
        /// 客户端创建新用户
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="UserTName"></param>
        /// <param name="UserSex"></param>
        /// <param name="UserAge"></param>
        /// <param name="UserZW"></param>
        /// <returns></returns>
        public int ClientCreateNewUser(string userNo, string userPass, string UserTName, int UserSex, int UserAge, string UserZW, string WorkGroupId)
        {
            // Only the account goes into the log tag; the other six values, including the numeric
            // sex and age, are forwarded in the same order with no validation here.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientCreateNewUser");
            return SeldeTra_DataBase_Class.ClientCreateNewUser(userNo, userPass, UserTName, UserSex, UserAge, UserZW, WorkGroupId);
        }
        #endregion

        #region 用户信息部分
        /// <summary>
        /// 客户端保持用户在线
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public int ClientUserTest(string userNo)
        {
            // Logged and forwarded on every call; the integer status comes entirely from
            // ClientUserTest.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserTest");
            return SeldeTra_DataBase_Class.ClientUserTest(userNo);
        }
        /// <summary>
        /// 设置用户状态为在线
        /// </summary>
        /// <param name="userNo"></param>
        public bool ClientSetUserOnline(string userNo, string user_online, string user_mac)
        {
            // First of three ClientSetUserOnline overloads; a remoting client reaches the one
            // whose parameter list matches, and this one logs with the _1 suffix.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientSetUserOnline_1");
            return SeldeTra_DataBase_Class.ClientSetUserOnline(userNo, user_online, user_mac);
        }

        /// <summary>
        /// 设置用户状态为在线
        /// </summary>
        /// <param name="userNo"></param>
        public bool ClientSetUserOnline(string userNo, string user_online, string user_mac, string computerName, string version)
        {
            // Five-argument overload, logged with the _2 suffix so the log can tell it from the
            // three-argument form.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientSetUserOnline_2");
            return SeldeTra_DataBase_Class.ClientSetUserOnline(userNo, user_online, user_mac, computerName, version);
        }

        public bool ClientSetUserOnline(string userNo, string user_online, string user_mac, string computerName, string version, string clientIp)
        {
            // The six-argument overload adds clientIp and writes no log tag; each overload calls
            // the database overload with the same parameter list.
            return SeldeTra_DataBase_Class.ClientSetUserOnline(userNo, user_online, user_mac, computerName, version, clientIp);
        }
        /// <summary>
        /// 获取登陆账号信息
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientGetMyInfo(string userNo)
        {
            // DataTable is serializable, so the table built by the database layer crosses the
            // remoting boundary as a serialized copy; edits made on the client stay there.
            return SeldeTra_DataBase_Class.ClientGetMyInfo(userNo);
        }

        /// <summary>
        /// 保存账号资料XML
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="Detail">XML</param>
        /// <returns></returns>
        public bool ClientModifyUserDetail(string userNo, string userPass, string Detail)
        {
            // Detail is forwarded as an opaque string together with the password; its XML is not
            // parsed here, and no log tag is written.
            return SeldeTra_DataBase_Class.ClientModifyUserDetail(userNo, userPass, Detail);
        }
        /// <summary>
        /// 获取用户修改资料
        /// </summary>
        /// <returns></returns>
        public string ClientGetMyInfoModifyStr(string userNo)
        {
            // Returns the database layer's string as is, without a log tag.
            return SeldeTra_DataBase_Class.ClientGetMyInfoModifyStr(userNo);
        }
        /// <summary>
        /// 客户端修改账号资料
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="userdt"></param>
        /// <returns></returns>
        public bool ClientModifyUserInfo(string userNo, string userPass, DataTable userdt)
        {
            // The DataTable argument arrives as a serialized copy of the client's table and is
            // handed on unchanged with the credentials.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientModifyUserInfo");
            return SeldeTra_DataBase_Class.ClientModifyUserInfo(userNo, userPass, userdt);
        }
        /// <summary>
        /// 客户端修改密码
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="newPass"></param>
        /// <returns></returns>
        public bool ClientModifyUserPassword(string userNo, string userPass, string newPass)
        {
            // Old and new password are forwarded together; the boolean is the database layer's
            // answer, unchanged.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientModifyUserPassword");
            return SeldeTra_DataBase_Class.ClientModifyUserPassword(userNo, userPass, newPass);
        }
        /// <summary>
        /// 客户端搜索用户10条记录
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userOnline"></param>
        /// <returns></returns>
        public DataTable ClientSearchUserList(string userNo, string userName, bool userOnline, int startNum, int endNum)
        {
            // startNum and endNum are passed through with no range checks, so what a negative or
            // inverted range does is decided by the database method.
            return SeldeTra_DataBase_Class.ClientSearchUserList(userNo, userName, userOnline, startNum, endNum);
        }
        /// <summary>
        /// 客户端搜索用户10条记录
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userOnline"></param>
        /// <returns></returns>
        public DataTable ClientSearchUserList(string workGroup, int userSex, string userTel, string userMobile, string userZW, string userMail, bool userOnline, int startNum, int endNum)
        {
            // Nine-argument overload that filters by group and contact fields; arguments keep
            // their order and the same unchecked paging pair.
            return SeldeTra_DataBase_Class.ClientSearchUserList(workGroup, userSex, userTel, userMobile, userZW, userMail, userOnline, startNum, endNum);
        }

        /// <summary>
        /// 客户端搜索用户
        /// </summary>
        /// <param name="workGroup"></param>
        /// <param name="userNo"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public DataTable ClientSearchUserList(string workGroup, string userNo, string userName)
        {
            // Three-string overload with no paging parameters; remoting picks it by signature, so
            // a client must supply all three strings.
            return SeldeTra_DataBase_Class.ClientSearchUserList(workGroup, userNo, userName);
        }

        /// <summary>
        /// 客户端搜索关键字
        /// </summary>
        /// <param name="searchtxt"></param>
        /// <returns></returns>
        public DataTable ClientSearchUserList(string searchtxt)
        {
            // Single-string overload: the search text goes through as given, so handling of an
            // empty string belongs to the database method.
            return SeldeTra_DataBase_Class.ClientSearchUserList(searchtxt);
        }
        /// <summary>
        /// 获取网络中所有用户列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientGetAllUserList(string userNo, string pass)
        {
            // Requires a password alongside the account; neither is checked here before the list
            // is requested.
            return SeldeTra_DataBase_Class.ClientGetAllUserList(userNo, pass);
        }
        /// <summary>
        /// 获取在线用户10条记录
        /// </summary>
        /// <returns></returns>
        public DataTable ClientGetOnlineUserList(int startNum, int endNum)
        {
            // Paged form; the parameterless overload below returns the whole online list instead.
            return SeldeTra_DataBase_Class.ClientGetOnlineUserList(startNum, endNum);
        }
        /// <summary>
        /// 获取全部网络在线用户
        /// </summary>
        /// <returns></returns>
        public DataTable ClientGetOnlineUserList()
        {
            // No arguments, so the result is whatever the database method selects as the full
            // online list.
            return SeldeTra_DataBase_Class.ClientGetOnlineUserList();
        }

        /// <summary>
        /// 获取在线用户列表的行数
        /// </summary>
        /// <returns></returns>
        public int ClientGetOnlineUserListCount()
        {
            // A client paging through ClientGetOnlineUserList can combine its pages with this
            // count; it is recomputed by the database layer on each call.
            return SeldeTra_DataBase_Class.ClientGetOnlineUserListCount();
        }

        /// <summary>
        /// 获取用户列表的行数
        /// </summary>
        /// <returns></returns>
        public int ClientGetUserListCount()
        {
            // Same pattern for all users; nothing is cached here, so each call queries again.
            return SeldeTra_DataBase_Class.ClientGetUserListCount();
        }
        #endregion
        #region 用户好友，用户列表
        /// <summary>
        /// 客户端初始化好友列表是否有改变
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public bool ClientUserFriendGetReset(string userNo)
        {
            // Logged, then the boolean change flag is returned exactly as ClientUserFriendGetReset
            // reports it.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGetReset");
            return SeldeTra_DataBase_Class.ClientUserFriendGetReset(userNo);
        }
        /// <summary>
        /// 修改好友的备注名称
        /// </summary>
        /// <param name="userNo">用户账号</param>
        /// <param name="FriendId">好友账号</param>
        /// <param name="RemarkName">好友备注名称</param>
        /// <returns></returns>
        public bool ClientModifyFriendRemarkName(string userNo, string FriendId, string RemarkName)
        {
            // RemarkName is forwarded as given, so any limit on an empty or long name is set by
            // the database method.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientModifyFriendRemarkName");
            return SeldeTra_DataBase_Class.ClientModifyFriendRemarkName(userNo, FriendId, RemarkName);
        }
        /// <summary>
        /// 修改好友设置参数（上线提示，禁止访问）
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <param name="onlinePrompt"></param>
        /// <param name="stopMessage"></param>
        /// <returns></returns>
        public bool ClientModifyFriendOtherSet(string userNo, string FriendId, string onlinePrompt, string stopMessage)
        {
            // Both options travel as strings, not booleans, so their accepted values are defined
            // by the database method.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientModifyFriendOtherSet");
            return SeldeTra_DataBase_Class.ClientModifyFriendOtherSet(userNo, FriendId, onlinePrompt, stopMessage);
        }


        /// <summary>
        ///  客户端获取自己好友列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientUserFriendGetList(string userNo)
        {
            // One-argument overload; the two-argument overload below narrows by group and logs
            // with the _1 suffix.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGetList");
            return SeldeTra_DataBase_Class.ClientUserFriendGetList(userNo);
        }
        /// <summary>
        /// 客户端获取自己好友列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientUserFriendGetList(string userNo, string FriendGroupId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGetList_1");
            // Group-filtered overload; FriendGroupId is passed as given alongside the account.
            return SeldeTra_DataBase_Class.ClientUserFriendGetList(userNo, FriendGroupId);
        }
        /// <summary>
        /// 客户端获取自己在线好友列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientUserFriendGetOnlineList(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGetOnlineList");
            // Logged and delegated; which friends count as online is decided by
            // ClientUserFriendGetOnlineList.
            return SeldeTra_DataBase_Class.ClientUserFriendGetOnlineList(userNo);
        }
        /// <summary>
        /// 客户端获取自己好友子列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientUserFriendGetSubList(string userNo, string FriendGroupId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGetSubList");
            // Takes the same pair of arguments as the filtered ClientUserFriendGetList overload
            // but calls the distinct ClientUserFriendGetSubList.
            return SeldeTra_DataBase_Class.ClientUserFriendGetSubList(userNo, FriendGroupId);
        }
        /// <summary>
        /// 客户端获取自己好友分组列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientUserFriendGetGroupList(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGetGroupList");
            // Returns the user's friend groups as the table built by the database layer.
            return SeldeTra_DataBase_Class.ClientUserFriendGetGroupList(userNo);
        }
        /// <summary>
        /// 客户端给自己添加好友
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <param name="FriendGroupId"></param>
        /// <returns></returns>
        public bool ClientUserFriendAdd(string userNo, string FriendId, string FriendRemarkName, string FriendGroupId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendAdd");
            // FriendRemarkName and FriendGroupId go through in declared order; whether adding an
            // existing friend fails is decided by the database method.
            return SeldeTra_DataBase_Class.ClientUserFriendAdd(userNo, FriendId, FriendRemarkName, FriendGroupId);
        }


        /// <summary>
        /// 获取最新的好友请求单数量
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public string[] ClientUserOtherFrientReset(string userNo)
        {
            // Returns a string array straight from the database method; the meaning of each
            // element is defined there.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendDelete");
            return SeldeTra_DataBase_Class.ClientUserOtherFrientReset(userNo);
        }
        /// <summary>
        /// 客户端删除自己好友
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <returns></returns>
        public bool ClientUserFriendDelete(string userNo, string FriendId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendDelete");
            // Two-argument delete; the overload below adds IsOtherUser and logs with the _1
            // suffix.
            return SeldeTra_DataBase_Class.ClientUserFriendDelete(userNo, FriendId);
        }

        /// <summary>
        /// 客户端删除自己好友
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <returns></returns>
        public bool ClientUserFriendDelete(string userNo, string FriendId, bool IsOtherUser)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendDelete_1");
            // IsOtherUser is forwarded unchanged to the three-argument database overload.
            return SeldeTra_DataBase_Class.ClientUserFriendDelete(userNo, FriendId, IsOtherUser);
        }
        /// <summary>
        /// 用户增加好友分组
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendGroupId"></param>
        /// <param name="PFriendGroupId"></param>
        /// <param name="FriendGroupName"></param>
        /// <param name="FriendGroupSort"></param>
        /// <returns></returns>
        public bool ClientUserFriendGroupAdd(string userNo, string FriendGroupId, string PFriendGroupId, string FriendGroupName, string FriendGroupSort)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGroupAdd");
            // Group id, parent id, name and sort order are all strings here, so a numeric sort
            // value arrives as text.
            return SeldeTra_DataBase_Class.ClientUserFriendGroupAdd(userNo, FriendGroupId, PFriendGroupId, FriendGroupName, FriendGroupSort);
        }
        /// <summary>
        /// 用户修改好友分组
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendGroupId"></param>
        /// <param name="PFriendGroupId"></param>
        /// <param name="FriendGroupName"></param>
        /// <param name="FriendGroupSort"></param>
        /// <returns></returns>
        public bool ClientUserFriendGroupModify(string userNo, string FriendGroupId, string PFriendGroupId, string FriendGroupName, string FriendGroupSort)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGroupModify");
            // Same five parameters as ClientUserFriendGroupAdd, in the same order, sent to the
            // modify routine.
            return SeldeTra_DataBase_Class.ClientUserFriendGroupModify(userNo, FriendGroupId, PFriendGroupId, FriendGroupName, FriendGroupSort);
        }
        /// <summary>
        /// 用户删除好友分组
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendGroupId"></param>
        /// <returns></returns>
        public bool ClientUserFriendGroupDelete(string userNo, string FriendGroupId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGroupDelete");
            // Only the group id is needed; what happens to friends still in that group is left to
            // the database method.
            return SeldeTra_DataBase_Class.ClientUserFriendGroupDelete(userNo, FriendGroupId);
        }

        /// <summary>
        /// 获取好友信息
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <returns></returns>
        public DataTable ClientGetFriendInfo(string userNo, string FriendId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientGetFriendInfo");
            // Passes both the requesting account and FriendId through unchanged.
            return SeldeTra_DataBase_Class.ClientGetFriendInfo(userNo, FriendId);
        }

        /// <summary>
        /// 获取账号状态
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public int ClientGetUserOnlineState(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientGetUserOnlineState");
            // The integer state code comes from the database layer; this wrapper does not map it.
            return SeldeTra_DataBase_Class.ClientGetUserOnlineState(userNo);
        }
        /// <summary>
        /// 请求添加好友
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="cDetail"></param>
        /// <param name="cRemarkName"></param>
        /// <param name="cFriendGroupId"></param>
        /// <param name="userNo"></param>
        /// <param name="toUserNo"></param>
        /// <returns></returns>
        public bool ClientUserFriendAddRequest(string cid, string cDetail, string cRemarkName, string cFriendGroupId, string userNo, string toUserNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendAddRequest");
            // Six strings are forwarded in declared order; cid is supplied by the caller, not
            // generated here.
            return SeldeTra_DataBase_Class.ClientUserFriendAddRequest(cid, cDetail, cRemarkName, cFriendGroupId, userNo, toUserNo);
        }

        /// <summary>
        /// 请求设置好友
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="cstate"></param>
        /// <returns></returns>
        public bool ClientUserFriendSetRequest(string cid, string cstate)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientUserFriendSetRequest");
            // No account appears in this log tag, and both ClientUserFriendSetRequest overloads
            // write the same text, so the log cannot tell them apart.
            return SeldeTra_DataBase_Class.ClientUserFriendSetRequest(cid, cstate);
        }
        /// <summary>
        /// 请求设置好友
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="cstate"></param>
        /// <returns></returns>
        public bool ClientUserFriendSetRequest(string cid, string cstate, string credetail)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientUserFriendSetRequest");
            // Adds credetail to the state change and forwards the three strings as given.
            return SeldeTra_DataBase_Class.ClientUserFriendSetRequest(cid, cstate, credetail);
        }

        /// <summary>
        /// 获取添加好友请求
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientUserFriendGetRequest(string cid, string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGetRequest");
            // Looks up a request by cid for this account; it shares its log text with the overload
            // below.
            return SeldeTra_DataBase_Class.ClientUserFriendGetRequest(cid, userNo);
        }
        /// <summary>
        /// 客户端获取请求列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="IsSender"></param>
        /// <returns></returns>
        public DataTable ClientUserFriendGetRequest(string userNo, bool IsSender)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendGetRequest");
            // The IsSender flag is passed unchanged; which requests come back depends on how the
            // database method reads it.
            return SeldeTra_DataBase_Class.ClientUserFriendGetRequest(userNo, IsSender);
        }
        /// <summary>
        /// 设置好友请求已读
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public bool ClientUserFriendSetRequestFinish(string cid)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientUserFriendSetRequestFinish");
            // One-argument form; the overload below also passes a state string, and both log the
            // same text.
            return SeldeTra_DataBase_Class.ClientUserFriendSetRequestFinish(cid);
        }
        /// <summary>
        /// 设置好友请求已读
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="cstate"></param>
        /// <returns></returns>
        public bool ClientUserFriendSetRequestFinish(string cid, string cstate)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientUserFriendSetRequestFinish");
            // cstate is forwarded as a string, so its valid values are set by the database method.
            return SeldeTra_DataBase_Class.ClientUserFriendSetRequestFinish(cid, cstate);
        }

        /// <summary>
        /// 验证某个账户是否是自己的好友
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <returns></returns>
        public bool ClientUserFriendExist(string userNo, string FriendId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserFriendExist");
            // The pair is forwarded in the order userNo, FriendId and is not checked in the
            // reverse direction here.
            return SeldeTra_DataBase_Class.ClientUserFriendExist(userNo, FriendId);
        }

        /// <summary>
        /// 用户设置好友分组
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <param name="FriendGroupId"></param>
        /// <returns></returns>
        public bool ClientModifyUserFriendGroup(string userNo, string FriendId, string FriendGroupId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientModifyUserFriendGroup");
            // Forwards the three strings in order so the database method can reassign the friend's
            // group.
            return SeldeTra_DataBase_Class.ClientModifyUserFriendGroup(userNo, FriendId, FriendGroupId);
        }
        /// <summary>
        /// 获取某个账号登陆的服务器名称
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public string ClientGetUserServerName(string userNo)
        {
            // No log tag; the string comes from the database layer rather than from the static
            // SubServerName cache.
            return SeldeTra_DataBase_Class.ClientGetUserServerName(userNo);
        }

        #endregion

        #region 用户头像，签名，讯息文件I
        /// <summary>
        /// 获取头像
        /// </summary>
        /// <param name="userNo"></param>
        public byte[] ClientGetUserIcon(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientGetUserIcon");
            // byte arrays are serializable, so the image returns to the caller as a copy of what
            // the database method produced.
            return SeldeTra_DataBase_Class.ClientGetUserIcon(userNo);
        }

        /// <summary>
        /// 获取照片
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public byte[] ClientGetUserPhoto(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientGetUserPhoto");
            // Same pattern as ClientGetUserIcon, but for the separate photo data.
            return SeldeTra_DataBase_Class.ClientGetUserPhoto(userNo);
        }

        /// <summary>
        /// 设置头像
        /// </summary>
        /// <param name="userNo"></param>
        public bool ClientSetUserIcon(string userNo, string userPass, byte[] bytes)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientSetUserIcon");
            // The image bytes are forwarded with the password; their size and format are not
            // checked here.
            return SeldeTra_DataBase_Class.ClientSetUserIcon(userNo, userPass, bytes);
        }

        /// <summary>
        /// 设置照片
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public bool ClientSetUserPhoto(string userNo, string userPass, byte[] bytes)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientSetUserPhoto");
            // Mirror of ClientSetUserIcon for the photo, with the same unchecked bytes.
            return SeldeTra_DataBase_Class.ClientSetUserPhoto(userNo, userPass, bytes);
        }
        /// <summary>
        /// 获取自己所属的工作组
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public string[] ClientGetUserWorkGroup(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientGetUserWorkGroup");
            // Logged form returning the work-group array; ClientGetUserWorkGroupId returns the ids
            // without logging.
            return SeldeTra_DataBase_Class.ClientGetUserWorkGroup(userNo);
        }
        /// <summary>
        /// 获取自己所属的工作组ID
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public string[] ClientGetUserWorkGroupId(string userNo)
        {
            // Unlogged; the id array comes from the database layer unchanged.
            return SeldeTra_DataBase_Class.ClientGetUserWorkGroupId(userNo);
        }

        /// <summary>
        /// 客户端获取工作组的限制
        /// </summary>
        /// <param name="workGroupId"></param>
        /// <returns></returns>
        public string ClientGetUserWorkGroupRestrict(string workGroupId)
        {
            // Restriction data for one work group comes back as a single string whose format is
            // defined by the database method.
            return SeldeTra_DataBase_Class.ClientGetUserWorkGroupRestrict(workGroupId);
        }

        /// <summary>
        /// 获取自己所属的工作组及工作组ID
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public string[] ClientGetUserWorkGroupInfo(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientGetUserWorkGroupInfo");
            // Combined group and id array; how the elements pair up is defined by the database
            // method.
            return SeldeTra_DataBase_Class.ClientGetUserWorkGroupInfo(userNo);
        }
        /// <summary>
        /// 客户端获取全部工作组及工作组描述
        /// </summary>
        /// <returns></returns>
        public DataTable ClientGetWorkGroupList()
        {
            // No arguments and no log tag; returns the table the database method builds for all
            // groups.
            return SeldeTra_DataBase_Class.ClientGetWorkGroupList();
        }
        /// <summary>
        /// 客户端获取工作组所有用户
        /// </summary>
        /// <param name="workgroupid"></param>
        /// <returns></returns>
        public DataTable ClientGetWorkGroupUserList(string workgroupid)
        {
            // Group-scoped overload; the parameterless one below takes no id.
            return SeldeTra_DataBase_Class.ClientGetWorkGroupUserList(workgroupid);
        }

        /// <summary>
        /// 客户端获取工作组的用户列表
        /// </summary>
        /// <returns></returns>
        public DataTable ClientGetWorkGroupUserList()
        {
            // Parameterless overload; which rows it returns is set by the database method.
            return SeldeTra_DataBase_Class.ClientGetWorkGroupUserList();
        }


        /// <summary>
        /// 客户端获取工作组在线用户数 总用户数
        /// </summary>
        /// <param name="workgroupid"></param>
        /// <returns></returns>
        public int[] ClientGetWorkGroupOnlineUserCount(string workgroupid)
        {
            // Returns the two counts in an int array whose element order is set by the database
            // method.
            return SeldeTra_DataBase_Class.ClientGetWorkGroupOnlineUserCount(workgroupid);
        }

        /// <summary>
        /// 通过用户账号获取用户的参数
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="ConfigItem"></param>
        /// <returns></returns>
        public string ClientGetUserConfig(string userNo, string ConfigItem)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientGetUserConfig");
            // ConfigItem names a single setting, and its value returns as a string.
            return SeldeTra_DataBase_Class.ClientGetUserConfig(userNo, ConfigItem);
        }
        /// <summary>
        /// 设置用户参数
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="ConfigItem"></param>
        /// <param name="ConfigItemValue"></param>
        /// <returns></returns>
        public bool ClientSetUserConfig(string userNo, string userPass, string[] ConfigItem, string[] ConfigItemValue)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientSetUserConfig_2");
            // ConfigItem and ConfigItemValue are forwarded as parallel arrays with no length
            // comparison here.
            return SeldeTra_DataBase_Class.ClientSetUserConfig(userNo, userPass, ConfigItem, ConfigItemValue);
        }
        /// <summary>
        /// 客户端第一次获取端口映射服务器列表
        /// </summary>
        /// <returns></returns>
        public DataTable ClientGetMappingPortServerList()
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientGetMappingPortServerList");
            // Logged and delegated; each call queries the server list again.
            return SeldeTra_DataBase_Class.ClientGetMappingPortServerList();
        }


        /// <summary>
        /// 获取自己消息列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <returns></returns>
        public string[] ClientGetMsgIdList(string userNo, string userPass)
        {
            // Unlogged; the returned ids can each be resolved with ClientGetMsgDetail.
            return SeldeTra_DataBase_Class.ClientGetMsgIdList(userNo, userPass);
        }

        /// <summary>
        /// 客户端获取离线消息明细列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="CmdId"></param>
        /// <returns></returns>
        public byte[] ClientGetMsgDetail(string userNo, string CmdId)
        {
            // Takes a CmdId such as one returned by ClientGetMsgIdList; the message body comes
            // back as raw bytes.
            return SeldeTra_DataBase_Class.ClientGetMsgDetail(userNo, CmdId);
        }
        /// <summary>
        /// 客户端获取消息回撤
        /// </summary>
        /// <param name="username"></param>
        /// <param name="pass"></param>
        /// <param name="msgid"></param>
        /// <param name="isMsgGroup"></param>
        /// <returns></returns>
        public bool ClientDoBackMsg(string username, string pass, string msgid, bool isMsgGroup)
        {
            // Credentials, msgid and isMsgGroup are passed through unchanged; nothing is logged.
            return SeldeTra_DataBase_Class.ClientDoBackMsg(username, pass, msgid, isMsgGroup);
        }

        /// <summary>
        /// 客户端获取离线文件服务器列表
        /// </summary>
        /// <returns></returns>
        public DataTable ClientGetDocumentServerList()
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientGetDocumentServerList");
            // Parameterless overload returning a table; the two-argument overload below returns a
            // string instead.
            return SeldeTra_DataBase_Class.ClientGetDocumentServerList();
        }

        /// <summary>
        /// 客户端获取离线文件
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="IsUserOrMsgGroup">是否是人员，用户账号或群聊ID</param>
        /// <returns></returns>
        public string ClientGetDocumentServerList(string userNo, bool IsUserOrMsgGroup)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientGetDocumentServerList");
            // Same name as the table version but returns a string; overloads are chosen by
            // parameter list, not by return type.
            return SeldeTra_DataBase_Class.ClientGetDocumentServerList(userNo, IsUserOrMsgGroup);
        }

        /// <summary>
        /// 获取可用的公告服务器列表
        /// </summary>
        /// <returns></returns>
        public DataTable ClientGetNotifyServerList()
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientGetNotifyServerList");
            // Logged and delegated to the notice-server list query.
            return SeldeTra_DataBase_Class.ClientGetNotifyServerList();
        }
        #endregion
        #region 客户端文件传输
        /// <summary>
        /// 客户端发送文件给指定用户
        /// </summary>
        /// <param name="sendid"></param>
        /// <param name="ShowText"></param>
        /// <param name="SendIsFile"></param>
        /// <param name="SendFileCount"></param>
        /// <param name="UserNo"></param>
        /// <param name="FromUserNo"></param>
        /// <returns></returns>
        public bool ClientUserSendFileToUser(string sendid, string ShowText, int SendIsFile, int SendFileCount, string UserNo, string FromUserNo)
        {
            // Logged under FromUserNo, the sender, while UserNo is the target account; all six
            // values pass through in order.
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + FromUserNo + " 方法:ClientUserSendFileToUser");
            return SeldeTra_DataBase_Class.ClientUserSendFileToUser(sendid, ShowText, SendIsFile, SendFileCount, UserNo, FromUserNo);
        }
        /// <summary>
        /// 客户端发送文件给指定用户组
        /// </summary>
        /// <param name="sendid"></param>
        /// <param name="ShowText"></param>
        /// <param name="UserNo"></param>
        /// <param name="FromUserNo"></param>
        /// <returns></returns>
        public bool ClientUserSendFileToGroupUser(string sendid, string ShowText, string[] UserNo, string FromUserNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + FromUserNo + " 方法:ClientUserSendFileToGroupUser");
            // UserNo here is an array of recipients forwarded in one call; any per-recipient
            // handling happens in the database method.
            return SeldeTra_DataBase_Class.ClientUserSendFileToGroupUser(sendid, ShowText, UserNo, FromUserNo);
        }
        /// <summary>
        /// 设置已经接收
        /// </summary>
        /// <param name="sendid"></param>
        /// <returns></returns>
        public bool ClientUserSendFileRecv(string sendid, string UserNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + UserNo + " 方法:ClientUserSendFileRecv");
            // Logged under UserNo, the receiving account, unlike the send methods, which log the
            // sender.
            return SeldeTra_DataBase_Class.ClientUserSendFileRecv(sendid, UserNo);
        }
        /// <summary>
        /// 客户端获取传输文件列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientUserSendFileGetList(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserSendFileGetList");
            // Logged and delegated; the transfer list for userNo comes back as a table.
            return SeldeTra_DataBase_Class.ClientUserSendFileGetList(userNo);
        }
        #endregion
        #region 客户端消息部分
        /// <summary>
        /// 客户端创建一个聊天组
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="msgGroupName"></param>
        /// <param name="msgGroupDetail"></param>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public bool ClientMsgGroupCreate(string msgGroupId, string msgGroupName, string msgGroupDetail, int msgGroupType, string userNo)
        {
            // No log tag; msgGroupId is supplied by the caller and msgGroupType is an integer
            // passed through.
            return SeldeTra_DataBase_Class.ClientMsgGroupCreate(msgGroupId, msgGroupName, msgGroupDetail, msgGroupType, userNo);
        }

        /// <summary>
        /// 客户端修改组资料（管理员）
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="msgGroupName"></param>
        /// <param name="msgGroupDetail"></param>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public bool ClientMsgGroupModify(string msgGroupId, string msgGroupName, string msgGroupDetail, string msgGroupRemark, string userNo)
        {
            // Forwards name, detail and remark together with the acting userNo; any admin check
            // lives in the database method.
            return SeldeTra_DataBase_Class.ClientMsgGroupModify(msgGroupId, msgGroupName, msgGroupDetail, msgGroupRemark, userNo);
        }
        /// <summary>
        /// 修改群名称
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="msgGroupName"></param>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public bool ClientMsgGroupSetName(string msgGroupId, string msgGroupName, string userNo)
        {
            // Rename only; passes the acting userNo along with the new name.
            return SeldeTra_DataBase_Class.ClientMsgGroupSetName(msgGroupId, msgGroupName, userNo);
        }

        /// <summary>
        /// 客户端修改组中用户在群里的名称
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <param name="MsgGroupUserName"></param>
        /// <returns></returns>
        public bool ClientMsgGroupSetUserName(string msgGroupId, string userNo, string MsgGroupUserName)
        {
            // Forwards the group, the account and its in-group name; no log tag.
            return SeldeTra_DataBase_Class.ClientMsgGroupSetUserName(msgGroupId, userNo, MsgGroupUserName);
        }


        /// <summary>
        /// 客户端解散聊天组
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public bool ClientMsgGroupDel(string msgGroupId, string userNo)
        {
            // Both ids are forwarded and the database method's boolean is returned.
            return SeldeTra_DataBase_Class.ClientMsgGroupDel(msgGroupId, userNo);
        }

        /// <summary>
        /// 客户端增加用户到聊天组
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <param name="userNolist"></param>
        /// <returns></returns>
        public bool ClientMsgGroupAddUserTo(string msgGroupId, string userNo, string[] userNolist, int isAdmin)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupAddUserTo");
            // A single isAdmin value accompanies the whole userNolist array in one call.
            return SeldeTra_DataBase_Class.ClientMsgGroupAddUserTo(msgGroupId, userNo, userNolist, isAdmin);
        }

        /// <summary>
        /// 客户端移除组下用户
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <param name="userNolist"></param>
        /// <returns></returns>
        public bool ClientMsgGroupRemoveUser(string msgGroupId, string userNo, string[] userNolist)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupRemoveUser");
            // The acting user and the list of accounts to remove are forwarded in one call.
            return SeldeTra_DataBase_Class.ClientMsgGroupRemoveUser(msgGroupId, userNo, userNolist);
        }
        /// <summary>
        /// 设置组下用户是否时群管理员
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <param name="userNolist"></param>
        /// <param name="isAdmin"></param>
        /// <returns></returns>
        public bool ClientMsgGroupSetUserIsAdmin(string msgGroupId, string userNo, string[] userNolist, int isAdmin)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupSetUserIsAdmin");
            // Same array-plus-flag shape as ClientMsgGroupAddUserTo, used for changing the admin
            // flag.
            return SeldeTra_DataBase_Class.ClientMsgGroupSetUserIsAdmin(msgGroupId, userNo, userNolist, isAdmin);
        }

        /// <summary>
        /// 搜索聊天组
        /// </summary>
        /// <param name="GroupName"></param>
        /// <returns></returns>
        public DataTable ClientMsgGroupSearchList(string GroupName)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientMsgGroupSearchList");
            // Search text goes through as is; the log tag carries no account.
            return SeldeTra_DataBase_Class.ClientMsgGroupSearchList(GroupName);
        }
        /// <summary>
        /// 获取聊天组列表
        /// </summary>
        /// <returns></returns>
        public DataTable ClientMsgGroupGetList(int Grouptype)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientMsgGroupGetList");
            // int overload: a numeric group type selects this one, while a string account selects
            // the overload below.
            return SeldeTra_DataBase_Class.ClientMsgGroupGetList(Grouptype);
        }
        /// <summary>
        /// 获取自己可用的聊天组列表
        /// </summary>
        /// <returns></returns>
        public DataTable ClientMsgGroupGetList(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupGetList");
            // String overload that asks for the groups available to userNo.
            return SeldeTra_DataBase_Class.ClientMsgGroupGetList(userNo);
        }


        /// <summary>
        /// 客户端获取聊天组消息
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <returns></returns>
        public DataTable ClientMsgGroupGetMsgList(string msgGroupId, string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupGetMsgList");
            // Group id and requesting account are forwarded in that order.
            return SeldeTra_DataBase_Class.ClientMsgGroupGetMsgList(msgGroupId, userNo);
        }

        /// <summary>
        /// 验证用户是否是聊天组成员
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public bool ClientMsgGroupIsGroupUser(string msgGroupId, string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupIsGroupUser");
            // The membership result is returned unchanged.
            return SeldeTra_DataBase_Class.ClientMsgGroupIsGroupUser(msgGroupId, userNo);
        }

        /// <summary>
        /// 客户端获取聊天组列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientMsgGroupGetUserList(string msgGroupId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientMsgGroupGetUserList");
            // Takes only the group id and returns its member table.
            return SeldeTra_DataBase_Class.ClientMsgGroupGetUserList(msgGroupId);
        }

        /// <summary>
        /// 客户端获取群聊在线用户
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <returns></returns>
        public DataTable ClientMsgGroupGetOnlineUserList(string msgGroupId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientMsgGroupGetOnlineUserList");
            // Returns the online subset of the group's members as chosen by the database method.
            return SeldeTra_DataBase_Class.ClientMsgGroupGetOnlineUserList(msgGroupId);
        }

        /// <summary>
        /// 客户端发送消息到消息组
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="msgId"></param>
        /// <param name="userNo"></param>
        /// <param name="msgDetail"></param>
        /// <param name="msgType"></param>
        /// <returns></returns>
        public bool ClientMsgGroupAddMsgTo(string msgGroupId, string msgId, string userNo, byte[] msgDetail, int msgType)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupAddMsgTo");
            // The message body travels as bytes with a numeric msgType; the Pro variant below
            // returns a string instead of a boolean.
            return SeldeTra_DataBase_Class.ClientMsgGroupAddMsgTo(msgGroupId, msgId, userNo, msgDetail, msgType);
        }

        /// <summary>
        /// 客户端发送消息到消息组 Pro
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="msgId"></param>
        /// <param name="userNo"></param>
        /// <param name="msgDetail"></param>
        /// <param name="msgType"></param>
        /// <returns></returns>
        public string ClientMsgGroupAddMsgToPro(string msgGroupId, string msgId, string userNo, byte[] msgDetail, int msgType)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupAddMsgToPro");
            // Same arguments as ClientMsgGroupAddMsgTo, but the database method's string result is
            // returned to the client.
            return SeldeTra_DataBase_Class.ClientMsgGroupAddMsgToPro(msgGroupId, msgId, userNo, msgDetail, msgType);
        }

        /// <summary>
        /// 客户端获取消息组详细信息
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <returns></returns>
        public DataTable ClientMsgGroupInfo(string msgGroupId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientMsgGroupInfo");
            // Group details come back as a table; no account is logged.
            return SeldeTra_DataBase_Class.ClientMsgGroupInfo(msgGroupId);
        }

        /// <summary>
        /// 用户设置消息提示
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <param name="ists"></param>
        /// <returns></returns>
        public bool ClientMsgGroupSetMsgPrompt(string msgGroupId, string userNo, int ists)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupSetMsgPrompt");
            // ists is an integer prompt setting for this user in this group, forwarded unchanged.
            return SeldeTra_DataBase_Class.ClientMsgGroupSetMsgPrompt(msgGroupId, userNo, ists);
        }

        /// <summary>
        /// 请求加入消息组
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <param name="Detail"></param>
        /// <returns></returns>
        public bool ClientMsgGroupAddRequest(string msgGroupId, string userNo, string Detail)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupAddRequest");
            // The request text is forwarded with the group and account.
            return SeldeTra_DataBase_Class.ClientMsgGroupAddRequest(msgGroupId, userNo, Detail);
        }

        /// <summary>
        /// 处理消息组请求
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <param name="detail"></param>
        /// <param name="cState"></param>
        /// <returns></returns>
        public bool ClientMsgGroupAddRequestSetState(string cid, string msgGroupId, string userNo, string detail, int cState)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupAddRequestSetState");
            // cState is an integer here, unlike the string state used by the friend-request
            // methods.
            return SeldeTra_DataBase_Class.ClientMsgGroupAddRequestSetState(cid, msgGroupId, userNo, detail, cState);
        }
        /// <summary>
        /// 获取消息组请求列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientMsgGroupAddRequestUserGet(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupAddRequestUserGet");
            // One-argument overload; the two-argument one below adds cid and logs the same text.
            return SeldeTra_DataBase_Class.ClientMsgGroupAddRequestUserGet(userNo);
        }
        /// <summary>
        /// 获取消息组请求列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientMsgGroupAddRequestUserGet(string userNo, string cid)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupAddRequestUserGet");
            // Arguments keep the order userNo, cid on the way to the database overload.
            return SeldeTra_DataBase_Class.ClientMsgGroupAddRequestUserGet(userNo, cid);
        }
        /// <summary>
        /// 获取群请求列表
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientMsgGroupAddRequestGet(string msgGroupId, string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientMsgGroupAddRequestGet");
            // Group-scoped request list, forwarded with the requesting account.
            return SeldeTra_DataBase_Class.ClientMsgGroupAddRequestGet(msgGroupId, userNo);
        }
        /// <summary>
        /// 客户端发送录音到指定用户
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="sendToUserNo"></param>
        /// <param name="record"></param>
        /// <returns></returns>
        public bool ClientRecordSoundSendTo(string userNo, string sendToUserNo, byte[] record)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientRecordSoundSendTo");
            // The recording travels as a byte array together with both accounts; its size is not
            // checked here.
            return SeldeTra_DataBase_Class.ClientRecordSoundSendTo(userNo, sendToUserNo, record);
        }
        /// <summary>
        /// 客户端获取录音消息
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientRecordSoundGet(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientRecordSoundGet");
            // Returns the recordings held for userNo as a table.
            return SeldeTra_DataBase_Class.ClientRecordSoundGet(userNo);
        }

        /// <summary>
        /// 客户端获取插件兼容消息
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientPluginMsgGet(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientPluginMsgGet");
            // Logged and delegated to the plugin message query.
            return SeldeTra_DataBase_Class.ClientPluginMsgGet(userNo);
        }
        #endregion
        #region 客户端获取软件版本 获取升级端口
        /// <summary>
        /// 客户端获取软件的最新版本
        /// </summary>
        public string[] GetSoftwareVersion
        {
            get
            {
                // A property, so every read repeats the database lookup.
                return SeldeTra_DataBase_Class.GetSoftwareVersion;
            }
        }
        /// <summary>
        /// 客户端获取升级端口
        /// </summary>
        public int ClientGetUpdatePort
        {
            get
            {
                // Also re-evaluated on each read, through the GetUpdatePort method rather than a
                // property.
                return SeldeTra_DataBase_Class.GetUpdatePort();
            }
        }
        #endregion
        #region 客户端读取角色相关的参数
        public DataTable ClientUserRoleGet(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientUserRoleGet");
            // Role settings for userNo are returned as a table.
            return SeldeTra_DataBase_Class.ClientUserRoleGet(userNo);
        }
        #endregion
        #region 消息公告部分
        /// <summary>
        /// 获取最新的通知列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClinetNotifyGetNewList(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClinetNotifyGetNewList");
            // Logged and delegated to the newest-notice query.
            return SeldeTra_DataBase_Class.ClinetNotifyGetNewList(userNo);
        }

        /// <summary>
        /// 客户端获取通知公告列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientNotifyGetList(string userNo)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + userNo + " 方法:ClientNotifyGetList");
            // One-argument overload; the five-argument one below filters by title, type and date
            // range without logging.
            return SeldeTra_DataBase_Class.ClientNotifyGetList(userNo);
        }
        /// <summary>
        /// 客户端查询公告列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="title"></param>
        /// <param name="NotifyType"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public DataTable ClientNotifyGetList(string userNo, string title, int NotifyType, DateTime StartDate, DateTime EndDate)
        {
            // StartDate and EndDate are forwarded as given; whether the range is inclusive is
            // decided by the database method.
            return SeldeTra_DataBase_Class.ClientNotifyGetList(userNo, title, NotifyType, StartDate, EndDate);
        }


        /// <summary>
        /// 获取自己发布的公告列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public DataTable ClientNotifyGetMySendList(string userNo)
        {
            // Notices sent by userNo, with no log tag.
            return SeldeTra_DataBase_Class.ClientNotifyGetMySendList(userNo);
        }
        /// <summary>
        /// 客户端查看公告
        /// </summary>
        /// <param name="notifyId"></param>
        /// <returns></returns>
        public DataTable ClientNotifyDetail(string notifyId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientNotifyDetail");
            // notifyId alone identifies the notice; no account is logged.
            return SeldeTra_DataBase_Class.ClientNotifyDetail(notifyId);
        }
        /// <summary>
        /// 客户端获取公告回执列表
        /// </summary>
        /// <param name="notifyId"></param>
        /// <returns></returns>
        public DataTable ClientNotifyGetReader(string notifyId)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientNotifyGetReader");
            // Returns the receipt list for one notice.
            return SeldeTra_DataBase_Class.ClientNotifyGetReader(notifyId);
        }

        /// <summary>
        /// 添加公告
        /// </summary>
        /// <param name="NotifyId"></param>
        /// <param name="NotifyTitle"></param>
        /// <param name="NotifyDetail"></param>
        /// <param name="NotifyFiles"></param>
        /// <param name="NotifyTo"></param>
        /// <param name="NotifyType"></param>
        /// <param name="NotifyAddrss"></param>
        /// <param name="NotifyForce"></param>
        /// <param name="NotifySender"></param>
        /// <returns></returns>
        public bool ClientNotifyAdd(string NotifyId, string NotifyTitle, byte[] NotifyDetail, string NotifyFiles, string NotifyTo, int NotifyType, string NotifyAddrss, int NotifyForce, string NotifySender)
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("用户:" + NotifySender + " 方法:ClientNotifyAdd");
            // Logged under NotifySender; the body arrives as bytes, and the nine values are
            // forwarded in declared order.
            return SeldeTra_DataBase_Class.ClientNotifyAdd(NotifyId, NotifyTitle, NotifyDetail, NotifyFiles, NotifyTo, NotifyType, NotifyAddrss, NotifyForce, NotifySender);
        }
        /// <summary>
        /// 设置公告已读
        /// </summary>
        /// <param name="notifyId"></param>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public bool ClientNotifySetReaded(string notifyId, string userNo)
        {
            // Forwards notice and account to mark the read state; no log tag.
            return SeldeTra_DataBase_Class.ClientNotifySetReaded(notifyId, userNo);
        }
        /// <summary>
        /// 删除一个公告
        /// </summary>
        /// <param name="notifyId"></param>
        /// <returns></returns>
        public bool ClientNotifyDelete(string notifyId)
        {
            // Only the notice id is forwarded; no log tag is written.
            return SeldeTra_DataBase_Class.ClientNotifyDelete(notifyId);
        }

        /// <summary>
        /// 客户端获取常用链接列表
        /// </summary>
        /// <returns></returns>
        public DataTable ClientLinkLabelGetList()
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientLinkLabelGetList");
            // Parameterless; the link table comes from the database layer.
            return SeldeTra_DataBase_Class.ClientLinkLabelGetList();
        }
        #endregion
        #region 获取License
        /// <summary>
        /// 方法:获取License
        /// </summary>
        /// <returns></returns>
        public byte[] ClientLicenseGetInfo()
        {
            SelnoRex_Sub_Remoting_Class.Write_LogFile("方法:ClientLicenseGetInfo");
            // Declared outside the try so the handle can still be released after it, whichever
            // step failed.
            FileStream objFileStream = null;
            byte[] bytes = null;
            try
            {
                // The path is fixed under the application base directory; FileMode.Open throws
                // when the file is absent, and the empty catch then leaves bytes null, so the
                // caller receives null rather than an exception.
                objFileStream = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "License.ini"), FileMode.Open);
                // Sized from the stream length so the whole file is requested in one Read; a
                // 512-byte file, for example, gives a 512-element array.
                bytes = new byte[objFileStream.Length];
                objFileStream.Read(bytes, 0, bytes.Length);
            }
            catch
            {
            }
            // The catch swallows every exception, so control always reaches here and an opened
            // stream is released; if Read failed after allocation, the caller still gets the
            // allocated array.
            if (objFileStream != null)
                objFileStream.Dispose();
            return bytes;
        }
        #endregion

        #region LicenseGet
        /// <summary>
        /// 客户端许可证获取是否开放回撤消息功能
        /// </summary>
        /// <returns></returns>
        public bool ClientLicenseGetWatchMsg()
        {
            // A missing file yields false without calling JMin; the file numbers do not follow
            // method order: Other1 backs this flag, Other3 the next one, Other2 the roaming flag.
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other1.ini")))
            {
                return false;
            }
            // Default kept when the file exists but any later step throws.
            bool IsSuer = false;
            try
            {
                // Reads the whole file as UTF-8, passes it with SubServerName to JMin, and parses
                // the returned text with bool.Parse; an exception from any step is swallowed and
                // false stands. Because SubServerName is an input, the result can depend on the
                // host's server name.
                IsSuer = bool.Parse(CysabexStudioClass.CysabexJM.JMin(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other1.ini"), Encoding.UTF8), this.SubServerName));
            }
            catch { }
            return IsSuer;
        }
        /// <summary>
        /// 客户端许可证获取是否开放隐藏最新登录账号功能
        /// </summary>
        /// <returns></returns>
        public bool ClientLicenseGetIsHideTopUser()
        {
            // Same pattern as ClientLicenseGetWatchMsg, reading Other3.ini instead.
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other3.ini")))
            {
                return false;
            }
            bool IsSuer = false;
            try
            {
                // Identical read, JMin and parse chain; any exception leaves false.
                IsSuer = bool.Parse(CysabexStudioClass.CysabexJM.JMin(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other3.ini"), Encoding.UTF8), this.SubServerName));
            }
            catch { }
            return IsSuer;
        }

        /// <summary>
        /// 客户端许可证获取是否开启漫游消息功能
        /// </summary>
        /// <returns></returns>
        public bool ClientLicenseGetRoamMsg()
        {
            // Reads Other2.ini, again returning false when the file is absent.
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other2.ini")))
            {
                return false;
            }
            bool IsSuer = false;
            try
            {
                // Same chain as the other two flags; a JMin result that bool.Parse rejects yields
                // false.
                IsSuer = bool.Parse(CysabexStudioClass.CysabexJM.JMin(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "Other2.ini"), Encoding.UTF8), this.SubServerName));
            }
            catch { }
            return IsSuer;
        }
        #endregion

        #region 消息的漫游
        /// <summary>
        /// 客户端保存一条消息到漫游中心
        /// </summary>
        /// <param name="cmdid"></param>
        /// <param name="userNo"></param>
        /// <param name="sender"></param>
        /// <param name="MsgByte"></param>
        /// <param name="msgType"></param>
        /// <returns></returns>
        public bool ClientSaveMsgToServerDatabase(string cmdid, string userNo, string sender, byte[] MsgByte, int msgType)
        {
            // Unlogged; cmdid, both accounts, the byte payload and msgType are forwarded in order.
            return SeldeTra_DataBase_Class.ClientSaveMsgToServerDatabase(cmdid, userNo, sender, MsgByte, msgType);
        }

        /// <summary>
        /// 客户端获取漫游消息列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public string[] ClientLoadRoamMsgIdList(string userNo, string userPass, DateTime startDate, DateTime endDate)
        {
            // Date range and credentials are forwarded; the returned ids can be passed to
            // ClientGetRoamMsgDetail.
            return SeldeTra_DataBase_Class.ClientLoadRoamMsgIdList(userNo, userPass, startDate, endDate);
        }
        /// <summary>
        /// 客户端获取漫游消息详情
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="CmdId"></param>
        /// <returns></returns>
        public byte[] ClientGetRoamMsgDetail(string userNo, string CmdId)
        {
            // Returns one roamed message body as bytes.
            return SeldeTra_DataBase_Class.ClientGetRoamMsgDetail(userNo, CmdId);
        }
        #endregion

        #region 群聊消息的漫游

        /// <summary>
        /// 获取漫游群组消息记录列表
        /// </summary>
        /// <param name="msgGroupId"></param>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public string[] ClientLoadRoamGroupMsgIdList(string msgGroupId, string userNo, string userPass, DateTime startDate, DateTime endDate)
        {
            // Group variant of ClientLoadRoamMsgIdList, adding msgGroupId ahead of the same four
            // arguments.
            return SeldeTra_DataBase_Class.ClientLoadRoamGroupMsgIdList(msgGroupId, userNo, userPass, startDate, endDate);
        }
        /// <summary>
        /// 获取漫游群组消息内容
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="CmdId"></param>
        /// <returns></returns>
        public DataTable ClientGetRoamGroupMsgDetail(string userNo, string CmdId)
        {
            // Unlike ClientGetRoamMsgDetail, the group detail comes back as a table rather than
            // bytes.
            return SeldeTra_DataBase_Class.ClientGetRoamGroupMsgDetail(userNo, CmdId);
        }
        private static object logobj = new object();
        /// <summary>
        /// Static and public, so the forwarding methods call it through the class name; each caller
        /// builds its own tag text from the account and method name before the call.
        /// </summary>
        public static void Write_LogFile(string txt)
        {
            try
            {
            }
            catch
            {

            }
        }
        #endregion
    }
}
