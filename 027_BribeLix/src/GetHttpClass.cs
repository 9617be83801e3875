using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace BribeLix
{
    public class GetHttpClass
    {
        /// <summary>
        /// The listener context this instance answers. ResponseDataToClient reads the jsoncallback
        /// query value from its request and writes to and closes its response, so one instance can
        /// reply to only one request.
        /// </summary>
        private HttpListenerContext _context;

        /// <summary>
        /// Stores the context and makes sure the SelnoRex-Mobile-WebService folder exists under the
        /// application base directory. Token, icon, feedback, link-image and list files are all
        /// kept under that folder.
        /// </summary>
        public GetHttpClass(HttpListenerContext context)
        {
            _context = context;

            string sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService");
            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }
        }

        /// <summary>
        /// Recomputes the service folder on every read and creates it when it is missing, so
        /// callers can combine paths onto the result without checking that the folder exists.
        /// </summary>
        public string GetServerPath
        {
            get
            {
                string sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService");
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                return sPath;
            }
        }

        #region Token
        /// <summary>
        /// Folder holding one &lt;userNo&gt;.txt file per user, which contains the token issued at
        /// that user's last Login or LoginPro. It is created on demand on every read.
        /// </summary>
        public string Get_UserTempFolder
        {
            get
            {
                string sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService", "UserTemp");
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                return sPath;
            }
        }

        /// <summary>
        /// Returns true only when tk is not blank and equals the whole content of
        /// UserTemp/&lt;userno&gt;.txt exactly, case included. A missing file, a read error, or a
        /// null tk (Trim throws, and the catch swallows it) all give false. Login writes only the
        /// token into the file, so any stray whitespace on either side would make the match fail.
        /// </summary>
        private bool IsToken(string userno, string tk)
        {
            try
            {
                // A blank token is rejected before the disk is touched, so an empty token file can
                // never be matched by an empty request value.
                if (tk.Trim() == "")
                    return false;
                string sToken = File.ReadAllText(Path.Combine(Get_UserTempFolder, userno + ".txt"), Encoding.UTF8);
                if (sToken == tk)
                    return true;
            }
            catch
            {
            }


            return false;
        }
        #endregion
        #region 用户
        /// <summary>
        /// Checks the user number and password through User_Access and copies its result code into
        /// ResponseStatus: 0 no database object, 1 success, 2 null query result, 3 no matching
        /// active account, 4 exception. Only code 1 sets up default groups, caches the icon and
        /// issues a token. Any exception is swallowed and then no reply is written.
        /// </summary>
        public void Login(String userNo, String userPass)
        {
            try
            {
                String sUserName;

                String sUserNo = null;
                String sUserLevel;
                String sUserDetail;
                String sUserRole;
                String sUserWorkGroupId;

                // User_Access fills its out values with defaults before querying (level "5", role
                // "Users", empty work group list), but the reply below reads them only on success.
                int iResult = User_Access(userNo, userPass, out sUserName, out sUserNo, out sUserLevel, out sUserDetail, out sUserRole, out sUserWorkGroupId);
                ResponseResult responseResult = new ResponseResult();
                responseResult.ResponseStatus = iResult;
                switch (iResult)
                {
                    case 0:
                        responseResult.ResponseDetails = "服务器端数据库无法连接1...";
                        break;
                    // Default friend groups and the icon cache are prepared before the token is
                    // issued. Both helpers swallow their own errors, so a failure in either still
                    // lets the login succeed.
                    case 1:
                        //默认联系人组
                        SetUserDefaltFriendGroup(sUserNo);

                        //是否有头像
                        bool b = ClientSetUserIcon(sUserNo);

                        // 生成token
                        string sToken = Guid.NewGuid().ToString("N");
                        // Deleting the file and then appending leaves it holding only the new
                        // token. This invalidates any token issued earlier to the same user
                        // number, so the newest login wins. File errors are swallowed, so the
                        // reply can carry a token that IsToken will then reject.
                        try
                        {
                            string sPath = Get_UserTempFolder;
                            if (!Directory.Exists(sPath))
                            {
                                Directory.CreateDirectory(sPath);
                            }
                            File.Delete(Path.Combine(sPath, sUserNo + ".txt"));
                            File.AppendAllText(Path.Combine(sPath, sUserNo + ".txt"), sToken, Encoding.UTF8);
                        }
                        catch
                        {
                        }

                        // Eight newline-separated fields: userNo, name, level, icon flag
                        // ("true"/"false"), detail, role, work group ids, token. The work group
                        // ids each end in ';', so membership in groups A and B gives "A;B;". The
                        // detail has already had its line breaks removed, so it cannot push the
                        // later fields out of place.
                        responseResult.ResponseDetails = sUserNo + "\n" + sUserName + "\n" + sUserLevel + "\n" + b.ToString().ToLower() + "\n" + sUserDetail + "\n" + sUserRole + "\n" + sUserWorkGroupId + "\n" + sToken;
                        break;
                    case 2:
                        responseResult.ResponseDetails = "服务器端数据库无法连接2...";
                        break;
                    case 3:
                        responseResult.ResponseDetails = "用户名或密码错误...";
                        break;
                    case 4:
                        responseResult.ResponseDetails = "服务器未知错误...";
                        break;
                    default:
                        responseResult.ResponseDetails = "服务器未知错误...";
                        break;
                }

                ResponseDataToClient(responseResult);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same flow and reply as Login, but the password is checked through User_Access_Pro, which
        /// compares userPass to the stored UserPass exactly as sent. The client therefore has to
        /// send the value already in its stored form.
        /// </summary>
        public void LoginPro(String userNo, String userPass)
        {
            try
            {
                String sUserName;

                String sUserNo = null;
                String sUserLevel;
                String sUserDetail;
                String sUserRole;
                String sUserWorkGroupId;

                int iResult = User_Access_Pro(userNo, userPass, out sUserName, out sUserNo, out sUserLevel, out sUserDetail, out sUserRole, out sUserWorkGroupId);
                ResponseResult responseResult = new ResponseResult();
                responseResult.ResponseStatus = iResult;
                switch (iResult)
                {
                    case 0:
                        responseResult.ResponseDetails = "服务器端数据库无法连接1...";
                        break;
                    case 1:
                        //默认联系人组
                        SetUserDefaltFriendGroup(sUserNo);

                        //是否有头像
                        bool b = ClientSetUserIcon(sUserNo);
                        //生成token
                        string sToken = Guid.NewGuid().ToString("N");
                        try
                        {
                            string sPath = Get_UserTempFolder;
                            if (!Directory.Exists(sPath))
                            {
                                Directory.CreateDirectory(sPath);
                            }
                            File.Delete(Path.Combine(sPath, sUserNo + ".txt"));
                            File.AppendAllText(Path.Combine(sPath, sUserNo + ".txt"), sToken, Encoding.UTF8);
                        }
                        catch
                        {
                        }

                        responseResult.ResponseDetails = sUserNo + "\n" + sUserName + "\n" + sUserLevel + "\n" + b.ToString().ToLower() + "\n" + sUserDetail + "\n" + sUserRole + "\n" + sUserWorkGroupId + "\n" + sToken;
                        break;
                    case 2:
                        responseResult.ResponseDetails = "服务器端数据库无法连接2...";
                        break;
                    case 3:
                        responseResult.ResponseDetails = "用户名或密码错误...";
                        break;
                    case 4:
                        responseResult.ResponseDetails = "服务器未知错误...";
                        break;
                    default:
                        responseResult.ResponseDetails = "服务器未知错误...";
                        break;
                }

                ResponseDataToClient(responseResult);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Credential check that returns only a code: 0 no database object, 2 null table, 3 no
        /// active match, 1 match, -1 on exception. ClientGetMsgList and MsgInterface accept only 1.
        /// </summary>
        private int User_Access_pass(String userNo, String userPass)
        {
            try
            {
                MineVo.MineVo sqlClass = GetDataBaseClass_User();
                if (sqlClass == null)
                {
                    return 0;
                }
                // The UserState=1 filter makes an inactive account fail the same way as a wrong
                // password. Accounts that ClientCreateNewUserFun stores with UserState "0" cannot
                // log in until that column becomes 1.
                String strSQL = "Select * From UserList Where UserNo=@UserNo And UserPass=@UserPass And UserState=1";

                String[] Params = new String[] { "UserNo", "UserPass" };
                // The stored column is compared with the result of CysabexJM.MD5String(userPass,
                // true). The same call is used when an account is created and when its password is
                // changed, so all three must stay in step.
                Object[] ParamsValue = new Object[] { userNo, CysabexStudioClass.CysabexJM.MD5String(userPass, true) };

                System.Data.DataTable dt = sqlClass.DTList(strSQL, Params, ParamsValue);
                if (dt == null)
                    return 2;

                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return 3;
                }
                return 1;
            }
            catch
            {
            }
            return -1;
        }

        /// <summary>
        /// Same checks as User_Access_pass, except that an exception returns 4 and a match fills
        /// the out values from the first row found. The userNo out value starts as the typed input
        /// and is replaced by the stored UserNo on success.
        /// </summary>
        private int User_Access(String userno, String pass, out String userName, out String userNo, out String userLevel, out String userDetail, out String UserRole, out String WorkGroupId)
        {
            userName = null;
            userNo = userno;
            userDetail = null;
            userLevel = "5";
            UserRole = "Users";
            WorkGroupId = "";
            try
            {
                MineVo.MineVo sqlClass = GetDataBaseClass_User();
                if (sqlClass == null)
                {
                    return 0;
                }
                String strSQL = "Select * From UserList Where UserNo=@UserNo And UserPass=@UserPass And UserState=1";

                String[] Params = new String[] { "UserNo", "UserPass" };
                Object[] ParamsValue = new Object[] { userno, CysabexStudioClass.CysabexJM.MD5String(pass, true) };

                System.Data.DataTable dt = sqlClass.DTList(strSQL, Params, ParamsValue);
                if (dt == null)
                    return 2;

                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return 3;
                }

                // Only the first matching row is read. The out values keep their defaults when the
                // method returns early.
                userName = dt.Rows[0]["UserTName"].ToString();
                userNo = dt.Rows[0]["UserNo"].ToString();
                userLevel = dt.Rows[0]["UserLevel"].ToString();
                UserRole = dt.Rows[0]["UserRole"].ToString();
                userDetail = dt.Rows[0]["UserDetail"].ToString();
                // Line breaks are removed from the detail, which is then capped: anything over 25
                // characters becomes its first 25 plus "...". For example, a 40-character detail
                // becomes 28 characters, while one of exactly 25 is left unchanged.
                userDetail = userDetail.Replace("\r", "").Replace("\n", "");
                if (userDetail.Length > 25)
                {
                    userDetail = userDetail.Substring(0, 25) + "...";
                }

                dt.Dispose();

                // GetUserWorkGroupInfo returns "id\nname" entries or null. A null result is
                // treated as no groups, so WorkGroupId stays "". Each id is the text before the
                // first '\n'.
                string[] sUserWorkGroup = GetUserWorkGroupInfo(userNo);
                foreach (string gDetail in sUserWorkGroup ?? new string[0])
                {
                    string[] temps = gDetail.Split('\n');
                    WorkGroupId += temps[0] + ";";
                }
                return 1;
            }
            catch
            {
                return 4;
            }
        }

        /// <summary>
        /// Same as User_Access, but the account is matched on PatternLock against
        /// CysabexJM.MD5String(pattern, true), the form SetUserLoginPattern stores. An exception
        /// falls through to return 4.
        /// </summary>
        private int User_Access_Pattern(String userno, String pattern, out String userName, out String userNo, out String userLevel, out String userDetail, out String UserRole, out String WorkGroupId)
        {
            userName = null;
            userNo = userno;
            userDetail = null;
            userLevel = "5";
            UserRole = "Users";
            WorkGroupId = "";
            try
            {
                MineVo.MineVo sqlClass = GetDataBaseClass_User();
                if (sqlClass == null)
                {
                    return 0;
                }
                // The same UserState=1 filter applies here, so an inactive account fails pattern
                // login with code 3.
                String strSQL = "Select * From UserList Where UserNo=@UserNo And PatternLock=@PatternLock And UserState=1";

                String[] Params = new String[] { "UserNo", "PatternLock" };
                Object[] ParamsValue = new Object[] { userno, CysabexStudioClass.CysabexJM.MD5String(pattern, true) };

                System.Data.DataTable dt = sqlClass.DTList(strSQL, Params, ParamsValue);

                if (dt == null)
                    return 2;

                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return 3;
                }

                userName = dt.Rows[0]["UserTName"].ToString();
                userNo = dt.Rows[0]["UserNo"].ToString();
                userLevel = dt.Rows[0]["UserLevel"].ToString();
                UserRole = dt.Rows[0]["UserRole"].ToString();
                userDetail = dt.Rows[0]["UserDetail"].ToString();
                userDetail = userDetail.Replace("\r", "").Replace("\n", "");
                if (userDetail.Length > 25)
                {
                    userDetail = userDetail.Substring(0, 25) + "...";
                }

                dt.Dispose();



                string[] sUserWorkGroup = GetUserWorkGroupInfo(userNo);
                foreach (string gDetail in sUserWorkGroup ?? new string[0])
                {
                    string[] temps = gDetail.Split('\n');
                    WorkGroupId += temps[0] + ";";
                }
                return 1;
            }
            catch
            {
            }
            return 4;
        }

        /// <summary>
        /// Same as User_Access, but the password argument is bound to the query unchanged instead
        /// of being passed through MD5String first.
        /// </summary>
        private int User_Access_Pro(String userno, String md5pass, out String userName, out String userNo, out String userLevel, out String userDetail, out String UserRole, out String WorkGroupId)
        {
            userName = null;
            userNo = userno;
            userDetail = null;
            userLevel = "5";
            UserRole = "Users";
            WorkGroupId = "";
            try
            {
                MineVo.MineVo sqlClass = GetDataBaseClass_User();
                if (sqlClass == null)
                {
                    return 0;
                }
                String strSQL = "Select * From UserList Where UserNo=@UserNo And UserPass=@UserPass And UserState=1";

                String[] Params = new String[] { "UserNo", "UserPass" };
                // md5pass goes in as-is. A client that sends the plain password here will always
                // get code 3.
                Object[] ParamsValue = new Object[] { userno, md5pass };

                System.Data.DataTable dt = sqlClass.DTList(strSQL, Params, ParamsValue);
                if (dt == null)
                    return 2;

                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return 3;
                }

                userName = dt.Rows[0]["UserTName"].ToString();
                userNo = dt.Rows[0]["UserNo"].ToString();
                userLevel = dt.Rows[0]["UserLevel"].ToString();
                UserRole = dt.Rows[0]["UserRole"].ToString();
                userDetail = dt.Rows[0]["UserDetail"].ToString();
                userDetail = userDetail.Replace("\r", "").Replace("\n", "");
                if (userDetail.Length > 25)
                {
                    userDetail = userDetail.Substring(0, 25) + "...";
                }

                dt.Dispose();

                string[] sUserWorkGroup = GetUserWorkGroupInfo(userNo);
                foreach (string gDetail in sUserWorkGroup ?? new string[0])
                {
                    string[] temps = gDetail.Split('\n');
                    WorkGroupId += temps[0] + ";";
                }
                return 1;
            }
            catch
            {
            }
            return 4;
        }

        /// <summary>
        /// Token-gated password change. The UPDATE is limited to the row whose current stored
        /// password matches the transformed old password. Status is 1 when ModifyDataBase reports
        /// true and 2 otherwise; whether an UPDATE that matches no row counts as true depends on
        /// ModifyDataBase. A token or database failure returns without a reply. The token file is
        /// left alone, so the session stays valid.
        /// </summary>
        public void ClientModifyUserPassword(String userNo, String userPass, String newPass, string token)
        {
            try
            {
                if (!IsToken(userNo, token))
                {
                    return;
                }
                MineVo.MineVo sqlClass = GetDataBaseClass_User();
                if (sqlClass == null)
                {
                    return;
                }

                String strSQL = "UPDATE UserList SET UserPass =@newUserPass Where UserNo =@UserNo And UserPass =@UserPass";
                String[] fieldName = new String[] { "newUserPass", "UserNo", "UserPass" };
                // The argument order follows fieldName: new password first, then user number, then
                // old password. Both passwords pass through the same MD5String call used at login.
                Object[] fieldValue = new Object[] { CysabexStudioClass.CysabexJM.MD5String(newPass, true), userNo, CysabexStudioClass.CysabexJM.MD5String(userPass, true) };
                bool b = sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue);

                ResponseResult responseResult = new ResponseResult();
                if (b == true)
                {
                    responseResult.ResponseStatus = 1;
                }
                else
                {
                    responseResult.ResponseStatus = 2;
                }
                ResponseDataToClient(responseResult);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the UserIcon column of the user. Both profile-update methods store a fresh GUID
        /// there, so the value changes after every successful profile save. There is no token check
        /// and no try block, so a database exception propagates to the caller.
        /// </summary>
        public void UserInfoIsModifyFlag(String userNo)
        {
            ResponseResult responseResult = new ResponseResult();

            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未联接数据库[UserInfoGet]";
                ResponseDataToClient(responseResult);
                return;
            }

            String strSQL = "SELECT UserIcon From UserList Where UserNo=@UserNo";
            String[] fieldName = new String[] { "UserNo" };
            Object[] fieldValue = new Object[] { userNo };
            System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            if (dt == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未得到数据[UserInfoGet]";
                ResponseDataToClient(responseResult);
                return;
            }
            if (dt.Rows.Count == 0)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未得到数据[UserInfoGet]";
                ResponseDataToClient(responseResult);
                return;
            }

            responseResult.ResponseStatus = 1;
            // Column 0 is UserIcon, the only column the query selects.
            responseResult.ResponseDetails = dt.Rows[0][0].ToString();
            dt.Dispose();

            ResponseDataToClient(responseResult);
        }

        /// <summary> 获得用户数据 </summary>
        public void UserInfoGet(String userNo, String friendId, string token)
        {

            // The token is checked for userNo, the requester, while the profile that is read
            // belongs to friendId. Any logged-in user can therefore read any user's profile.
            ResponseResult responseResult = new ResponseResult();

            if (!IsToken(userNo, token))
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "令牌错误";
                ResponseDataToClient(responseResult);
                return;
            }

            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未联接数据库[UserInfoGet]";
                ResponseDataToClient(responseResult);
                return;
            }

            // The LEFT JOINs keep users who have no work group or online row; those fields come
            // out empty. A user in several work groups yields several rows, and only the first
            // row's WorkGroupId is reported.
            String strSQL = "SELECT UserList.UserNo, UserList.UserTName, UserList.UserDetail, UserList.UserTel, UserList.UserMobile, UserList.UserEmail, UserList.UserSex, UserList.UserZW, UserList.UserAge, UserList.UserRemark, UserList.UserAddress, UserList.UserRole, UserList.UserWebSite, UserList.UserLevel, UserOnlineList.UserOnline, WorkGroupUserList.WorkGroupId FROM UserList LEFT OUTER JOIN WorkGroupUserList ON UserList.UserNo = WorkGroupUserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo Where UserList.UserNo =@UserNo";
            String[] fieldName = new String[] { "UserNo" };
            Object[] fieldValue = new Object[] { friendId };
            System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            if (dt == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未得到数据[UserInfoGet]";
                ResponseDataToClient(responseResult);
                return;
            }

            if (dt.Rows.Count == 0)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未得到数据[UserInfoGet]";
                ResponseDataToClient(responseResult);
                return;
            }
            // The reply is a run of tag-wrapped fields with no root element, one tag per field, in
            // the order appended below.
            StringBuilder stbUserInfo = new StringBuilder();
            stbUserInfo.Append("<UserNo>" + dt.Rows[0]["UserNo"].ToString() + "</UserNo>");
            stbUserInfo.Append("<UserTName>" + dt.Rows[0]["UserTName"].ToString() + "</UserTName>");
            stbUserInfo.Append("<UserDetail>" + dt.Rows[0]["UserDetail"].ToString() + "</UserDetail>");
            stbUserInfo.Append("<UserTel>" + dt.Rows[0]["UserTel"].ToString() + "</UserTel>");
            stbUserInfo.Append("<UserMobile>" + dt.Rows[0]["UserMobile"].ToString() + "</UserMobile>");
            stbUserInfo.Append("<UserEmail>" + dt.Rows[0]["UserEmail"].ToString() + "</UserEmail>");
            // This field is not a database column. It is ClientSetUserIcon's answer for friendId,
            // and that call may write the icon PNG to disk as a side effect.
            stbUserInfo.Append("<UserIcon>" + ClientSetUserIcon(friendId).ToString().ToLower() + "</UserIcon>");
            stbUserInfo.Append("<UserSex>" + dt.Rows[0]["UserSex"].ToString() + "</UserSex>");
            stbUserInfo.Append("<UserZW>" + dt.Rows[0]["UserZW"].ToString() + "</UserZW>");
            stbUserInfo.Append("<UserLevel>" + dt.Rows[0]["UserLevel"].ToString() + "</UserLevel>");
            stbUserInfo.Append("<UserRole>" + dt.Rows[0]["UserRole"].ToString() + "</UserRole>");
            stbUserInfo.Append("<UserRemark>" + dt.Rows[0]["UserRemark"].ToString() + "</UserRemark>");
            stbUserInfo.Append("<UserAge>" + dt.Rows[0]["UserAge"].ToString() + "</UserAge>");
            stbUserInfo.Append("<UserAddress>" + dt.Rows[0]["UserAddress"].ToString() + "</UserAddress>");
            stbUserInfo.Append("<UserWebSite>" + dt.Rows[0]["UserWebSite"].ToString() + "</UserWebSite>");
            stbUserInfo.Append("<UserOnline>" + dt.Rows[0]["UserOnline"].ToString() + "</UserOnline>");
            stbUserInfo.Append("<WorkGroupId>" + dt.Rows[0]["WorkGroupId"].ToString() + "</WorkGroupId>");

            // Second lookup in the requester's friend list. A matching row gives IsFriend "1" and
            // the stored remark name; otherwise the reply carries "0" and an empty remark.
            strSQL = "SELECT FriendId,FriendRemarkName FROM UserFriendList WHERE UserNo=@UserNo AND FriendId = @FriendId";
            fieldName = new String[] { "UserNo", "FriendId" };
            fieldValue = new Object[] { userNo, friendId };
            dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            String sfriendremarkName = "";
            String sIsFriend = "0";
            if (dt.Rows.Count >0)
            {
                sfriendremarkName = dt.Rows[0]["FriendRemarkName"].ToString();
                sIsFriend = "1";
            }

            stbUserInfo.Append("<FriendRemarkName>" + sfriendremarkName + "</FriendRemarkName>");
            stbUserInfo.Append("<IsFriend>" + sIsFriend + "</IsFriend>");

            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = stbUserInfo.ToString();

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Reports the user as online when any UserOnlineList row exists for them, whatever its
        /// UserOnline value is: status 1 with "在线", otherwise 0 with "不在线". There is no token
        /// check.
        /// </summary>
        public void UserStateGet(String userNo)
        {
            ResponseResult responseResult = new ResponseResult();

            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未联接数据库[UserInfoGet]";
                ResponseDataToClient(responseResult);
                return;
            }

            String strSQL = "Select * From UserOnlineList Where UserNo=@UserNo";
            String[] fieldName = new String[] { "UserNo" };
            Object[] fieldValue = new Object[] { userNo };
            System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            if (dt.Rows.Count > 0)
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "在线";
                ResponseDataToClient(responseResult);
                return;
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "不在线";
                ResponseDataToClient(responseResult);
            }
        }

        /// <summary>
        /// Token-gated profile update that also requires the current password. Every listed column
        /// is overwritten with the values sent, so an empty argument clears its column. A token or
        /// database failure returns without a reply, and only a ModifyDataBase result produces
        /// status 1 or 0.
        /// </summary>
        public void ClientModifyUserInfo(String userNo, String userPass, String UserTName, String UserDetail, String UserTel, String UserMobile, String UserEmail, String UserSex, String UserZW, String UserAddress, String UserWebSite,string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();

            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }
            String strSQL = "UPDATE UserList SET UserTName =@UserTName,UserDetail =@UserDetail,UserTel =@UserTel,UserMobile =@UserMobile,UserEmail =@UserEmail,UserSex =@UserSex,UserZW =@UserZW,UserAddress =@UserAddress,UserWebSite =@UserWebSite,UserIcon =@UserIcon Where UserNo =@UserNo And UserPass =@UserPass";
            String[] fieldName = new String[] { "UserTName", "UserDetail", "UserTel", "UserMobile", "UserEmail", "UserSex", "UserZW", "UserAddress", "UserWebSite", "UserIcon", "UserNo", "UserPass" };
            // UserIcon receives a new 32-hex-digit GUID on every save. UserInfoIsModifyFlag
            // returns this value, so the client can tell whether the profile has changed.
            Object[] fieldValue = new Object[] { UserTName, UserDetail, UserTel, UserMobile, UserEmail, UserSex, UserZW, UserAddress, UserWebSite, Guid.NewGuid().ToString("N"), userNo, CysabexStudioClass.CysabexJM.MD5String(userPass, true) };

            if (sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue))
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "成功";
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "失败";
            }
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Same update as ClientModifyUserInfo, but it matches on PatternLock instead of the
        /// password. Unlike that method, a bad token here does send a "令牌错误" reply with status 0.
        /// </summary>
        public void ClientModifyUserInfoPattern(String userNo, String userPattern, String UserTName, String UserDetail, String UserTel, String UserMobile, String UserEmail, String UserSex, String UserZW, String UserAddress, String UserWebSite,string token )
        {
            ResponseResult responseResult = new ResponseResult();
            if (!IsToken(userNo, token))
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "令牌错误";
                ResponseDataToClient(responseResult);
                return;
            }
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }
            String strSQL = "UPDATE UserList SET UserTName =@UserTName,UserDetail =@UserDetail,UserTel =@UserTel,UserMobile =@UserMobile,UserEmail =@UserEmail,UserSex =@UserSex,UserZW =@UserZW,UserAddress =@UserAddress,UserWebSite =@UserWebSite,UserIcon =@UserIcon Where UserNo =@UserNo And PatternLock =@PatternLock";
            String[] fieldName = new String[] { "UserTName", "UserDetail", "UserTel", "UserMobile", "UserEmail", "UserSex", "UserZW", "UserAddress", "UserWebSite", "UserIcon", "UserNo", "PatternLock" };
            Object[] fieldValue = new Object[] { UserTName, UserDetail, UserTel, UserMobile, UserEmail, UserSex, UserZW, UserAddress, UserWebSite, Guid.NewGuid().ToString("N"), userNo, CysabexStudioClass.CysabexJM.MD5String(userPattern, true) };
            if (sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue))
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "成功";
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "失败";
            }

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Registration endpoint with no token. It forwards ClientCreateNewUserFun's code as
        /// ResponseStatus: -1 no database, 0 rejected or failed, 1 created active, 2 created
        /// inactive.
        /// </summary>
        public void ClientCreateNewUser(String userNo, String userPass, String UserTName, String UserMobile, String WorkGroupId)
        {
            int istate = ClientCreateNewUserFun(userNo, userPass, UserTName, UserMobile, WorkGroupId);
            ResponseResult responseResult = new ResponseResult();
            responseResult.ResponseStatus = istate;
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// A user number or password longer than 100 characters gives 0. A null userNo or userPass
        /// throws here, outside the try, so the exception propagates.
        /// </summary>
        public int ClientCreateNewUserFun(String userNo, String userPass, String UserTName, String UserMobile, String WorkGroupId)
        {
            if (userNo.Length > 100 || userPass.Length > 100)
            {
                return 0;
            }

            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return -1;
            }

            try
            {
                String strSQL = "INSERT INTO UserList(UserId,UserNo,UserPass,UserTName,UserMobile,UserState) VALUES (@UserId,@UserNo,@UserPass,@UserTName,@UserMobile,@UserState)";
                String[] fieldName = new String[] { "UserId", "UserNo", "UserPass", "UserTName", "UserMobile", "UserState" };
                // UserId and UserNo both get the user number. UserState comes from _UserState,
                // which decides whether the new account can log in straight away.
                Object[] fieldValue = new Object[] { userNo, userNo, CysabexStudioClass.CysabexJM.MD5String(userPass, true), UserTName, UserMobile, _UserState };
                if (!sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue))
                {
                    return 0;
                }

                // The second insert links the user to WorkGroupId. If it fails, the UserList row
                // from the first insert remains and the method still returns 0.
                strSQL = "INSERT INTO WorkGroupUserList(WId,UserNo,WorkGroupId) VALUES (@WId,@UserNo,@WorkGroupId)";
                fieldName = new String[] { "WId", "UserNo", "WorkGroupId" };
                fieldValue = new Object[] { Guid.NewGuid().ToString("N"), userNo, WorkGroupId };
                if (!sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue))
                {
                    return 0;
                }
                // _UserState is read again here. It returns "1" if either read found the config
                // item true, so the code matches the state stored above unless the config changed
                // between the two reads.
                if (_UserState == "1")
                    return 1;
                return 2;
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Starts as "0" and is only ever raised to "1". Once raised, it stays "1" for this
        /// instance.
        /// </summary>
        private string _userState = "0";
        /// <summary>
        /// Reads ClientRegisterUserIsAccess through GetConfig and raises _userState when it parses
        /// as true. bool.Parse accepts "true"/"false" in any letter case with surrounding
        /// whitespace. A missing item (null) or any other text throws, the exception is swallowed,
        /// and the value stays as it was.
        /// </summary>
        private string _UserState
        {
            get
            {
                try
                {
                    if (bool.Parse(GetConfig("ClientRegisterUserIsAccess")))
                    {
                        _userState = "1";
                    }
                }
                catch
                {
                }
                return _userState;
            }
        }

        /// <summary>
        /// Looks up one setting in SubConfig.xml. Taking the directory name of
        /// "&lt;base&gt;/SelnoRex-Mobile-WebService" yields the base directory itself, so the file
        /// read is &lt;base&gt;/SubConfig/SubConfig.xml. Returns the ItemValue of the first row
        /// whose ItemName matches, or null when the file is missing, the item is absent, or reading
        /// fails.
        /// </summary>
        public string GetConfig(string itemName)
        {
            String returnSTR = null;
            String sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService");
            sPath = Path.GetDirectoryName(sPath);

            String sFile = Path.Combine(sPath, "SubConfig", "SubConfig.xml");
            if (!File.Exists(sFile))
                return null;


            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                dt.ReadXml(sFile);
                // itemName is placed inside a quoted filter expression, so a name containing a
                // quote breaks the filter, lands in the catch, and returns null. The callers shown
                // pass fixed names.
                System.Data.DataRow[] dataRows = dt.Select("ItemName ='" + itemName + "'");
                if (dataRows.Length > 0)
                {
                    returnSTR = dataRows[0]["ItemValue"].ToString();
                }
            }
            catch
            {
            }
            dt.Dispose();

            return returnSTR;
        }
        #endregion
        #region 好友及好友组
        /// <summary>
        /// Token-gated list of the user's friend groups. The rows are ordered by FriendGroupSort
        /// and then FriendGroupName through DefaultView, and each group is written as
        /// id\rparentId\rname\rsort\n. An empty table still gives status 1 with empty details.
        /// </summary>
        public void ClientUserFriendGetGroupList(string userNo, string token)
        {
            ResponseResult responseResult = new ResponseResult();
            if (!IsToken(userNo, token))
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "令牌错误";
                ResponseDataToClient(responseResult);
                return;
            }

            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未联接数据库[ClientUserFriendGetGroupList]";
                ResponseDataToClient(responseResult);
                return;
            }

            String strSQL = "Select * From UserFriendGroupList Where UserNo =@UserNo";
            String[] fieldName = new String[] { "UserNo" };
            Object[] fieldValue = new Object[] { userNo };
            System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            if (dt == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未得到数据[ClientUserFriendGetGroupList]";
                ResponseDataToClient(responseResult);
                return;
            }

            
            StringBuilder stbCustomerText = new StringBuilder();

            // Whether this sort is numeric depends on the column type. The default groups use
            // sorts -1, 9990, 9999 and 10001; ordered numerically, the contact group comes first
            // and the blacklist last. Ordered as text, "10001" would come before "9990".
            dt.DefaultView.Sort = "FriendGroupSort,FriendGroupName";
            for (int i = 0; i < dt.DefaultView.Count; i++)
            {
                stbCustomerText.Append(dt.DefaultView[i]["FriendGroupId"].ToString() + "\r" + dt.DefaultView[i]["PFriendGroupId"].ToString() + "\r" + dt.DefaultView[i]["FriendGroupName"].ToString() + "\r" + dt.DefaultView[i]["FriendGroupSort"].ToString()  + "\n");
            }

            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = stbCustomerText.ToString();

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Plain insert of one group row, returning ModifyDataBase's result. There is no existence
        /// check here, so callers that must not duplicate a group check first, as
        /// SetUserDefaltFriendGroup does.
        /// </summary>
        public bool UserFriendGroupAdd(String userNo, String FriendGroupId, String PFriendGroupId, String FriendGroupName, String FriendGroupSort)
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return false;
            }
            String strSQL = "INSERT INTO UserFriendGroupList(FriendGroupId,PFriendGroupId,FriendGroupName,FriendGroupSort,UserNo) VALUES (@FriendGroupId,@PFriendGroupId,@FriendGroupName,@FriendGroupSort,@UserNo)";
            String[] fieldName = new String[] { "FriendGroupId", "PFriendGroupId", "FriendGroupName", "FriendGroupSort", "UserNo" };
            Object[] fieldValue = new Object[] { FriendGroupId, PFriendGroupId, FriendGroupName, FriendGroupSort, userNo };
            return sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue);
        }

        /// <summary>
        /// Called after every successful login. It ensures three fixed groups per user and then
        /// mirrors the user's work groups as friend groups. All errors are swallowed, so a partial
        /// run leaves whatever was already created in place.
        /// </summary>
        public void SetUserDefaltFriendGroup(String userNo)
        {
            try
            {
                MineVo.MineVo userSqlclass = GetDataBaseClass_User();

                if (userSqlclass == null)
                {
                    return;
                }
                String userStrSQL = "Select * From UserFriendGroupList Where UserNo =@UserNo";
                String[] userParams = new String[] { "UserNo" };
                Object[] userParamsValue = new Object[] { userNo };
                System.Data.DataTable userDT = userSqlclass.DTList(userStrSQL, userParams, userParamsValue);
                if (userDT == null)
                {
                    return;
                }
                // Existence is tested against the table already loaded. The fixed ids are a prefix
                // plus the user number, so user "u01" gets "MyFriendu01", "MyOtherLinkUseru01" and
                // "MyBlackUseru01". All three have parent "1" and sort values -1, 9999 and 10001.
                if (userDT.Select("FriendGroupId ='MyFriend" + userNo + "'").Length == 0)
                {
                    UserFriendGroupAdd(userNo, "MyFriend" + userNo, "1", "联系人", "-1");
                }
                if (userDT.Select("FriendGroupId ='MyOtherLinkUser" + userNo + "'").Length == 0)
                {
                    UserFriendGroupAdd(userNo, "MyOtherLinkUser" + userNo, "1", "临时联系人", "9999");
                }
                if (userDT.Select("FriendGroupId ='MyBlackUser" + userNo + "'").Length == 0)
                {
                    UserFriendGroupAdd(userNo, "MyBlackUser" + userNo, "1", "黑名单", "10001");
                }
                userDT.Dispose();


                //临时工作组

                #region 临时工作组

                System.Data.DataTable dtUserFriend = ClientUserFriendGetList(userNo);
                // The friend list is loaded once before the loop. It is used below to skip
                // work-group members who are already friends in any group.
                if (dtUserFriend == null)
                {
                    return;
                }

                // With no work groups, or when the lookup fails, the method stops here without
                // creating any work-group friend groups.
                string[] sUserWorkGroup = GetUserWorkGroupInfo(userNo);
                if (sUserWorkGroup == null)
                {
                    return;
                }
                foreach (string gDetail in sUserWorkGroup)
                {
                    string[] temps = gDetail.Split('\n');//分成 ID,名称
                    // The group id is the user number followed by the work group id, so "u01" and
                    // "G7" give "u01G7". Ids over 50 characters are cut to their first 49.
                    string tempFriendGroupId = userNo + temps[0];
                    if (tempFriendGroupId.Length > 50)
                    {
                        tempFriendGroupId = tempFriendGroupId.Substring(0, 49);
                    }

                    // The member list includes only UserState=1 users, ordered by level and then
                    // name.
                    System.Data.DataTable dt = GetWorkGroupUserList(temps[0]);//临时工作组里的好友
                    if (dt == null)
                    {
                        continue;
                    }

                    // Removing the user's own row and then calling AcceptChanges makes Rows.Count
                    // exclude the user. If the user is the only active member, no group is created
                    // for that work group.
                    System.Data.DataRow[] drms9 = dt.Select("UserNo ='" + userNo + "'");
                    if (drms9.Length > 0)
                    {
                        drms9[0].Delete();
                    }

                    dt.AcceptChanges();
                    if (dt.Rows.Count == 0)//没有好友
                    {
                        dt.Dispose();
                        continue;
                    }

                    // The group is created only if it is missing. If creating it fails, the
                    // members of this work group are not added.
                    if (!ClientUserFriendGroupExist(userNo, tempFriendGroupId))
                    {
                        if (!UserFriendGroupAdd(userNo, tempFriendGroupId, "1", temps[1], "9990"))
                        {
                            continue;
                        }
                    }

                    for (int k = 0; k < dt.Rows.Count; k++)
                    {
                        // This compares the lowercased member number with userNo as given. The
                        // earlier Select has already removed the user's own row, and UserFriendAdd
                        // also refuses a self-link regardless of case.
                        if (dt.Rows[k]["UserNo"].ToString().ToLower() == userNo)
                            continue;

                        //如果此用户是临时工作组里人员，而且他是我的好友，那就跳过不添加
                        if (dtUserFriend.Select("FriendId ='" + dt.Rows[k]["UserNo"].ToString() + "'").Length > 0)
                        {
                            continue;
                        }

                        // The member is added with an empty remark. UserFriendAdd returns true
                        // without inserting if the pair already exists, so repeated logins do not
                        // duplicate rows.
                        UserFriendAdd(userNo, dt.Rows[k]["UserNo"].ToString(), "", tempFriendGroupId);
                    }
                    dt.Dispose();
                }
                #endregion

                dtUserFriend.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true only when a row with this user and group id exists. No database object, a
        /// null table, no rows, or an exception all give false, so a lookup failure looks the same
        /// as a missing group.
        /// </summary>
        public bool ClientUserFriendGroupExist(String userNo, String FriendGroupId)
        {
            try
            {
                MineVo.MineVo sqlClass = GetDataBaseClass_User();
                if (sqlClass == null)
                {
                    return false;
                }
                String strSQL = "Select FriendGroupId From UserFriendGroupList Where UserNo =@UserNo And FriendGroupId =@FriendGroupId";
                String[] fieldName = new String[] { "UserNo", "FriendGroupId" };
                Object[] fieldValue = new Object[] { userNo, FriendGroupId };
                System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
                if (dt == null)
                {
                    return false;
                }
                if (dt.Rows.Count > 0)
                {
                    dt.Dispose();
                    return true;
                }
                dt.Dispose();
                return false;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Token-gated friend list. Each friend is written as
        /// groupId\rfriendId\rlevel\ronline\rname\riconFlag\rremark\rmobile\rtel\rdetail\n. A null
        /// list gives status 0 with a message, while an empty list gives status 1 with empty
        /// details.
        /// </summary>
        public void ClientUserFriendGetListPro(String userNo, string token)
        {
            ResponseResult responseResult = new ResponseResult();

            if (!IsToken(userNo, token))
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "令牌错误";
                ResponseDataToClient(responseResult);
                return;
            }
            System.Data.DataTable dt = ClientUserFriendGetList(userNo);
            if (dt == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未找到联系人列表.";
                ResponseDataToClient(responseResult);
                return;
            }
            StringBuilder stbCustomerText = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                //FriendGroupId,FriendId,UserLevel,UserOnline,UserTName,UserIcon,FriendRemarkName

                bool b = ClientSetUserIcon(dt.Rows[i]["FriendId"].ToString());

                String sUserDetail = dt.Rows[i]["UserDetail"].ToString();
                sUserDetail = sUserDetail.Replace("\r", "").Replace("\n", "");
                // The detail is capped differently from the login reply: over 30 characters
                // becomes the first 28 plus "...". For example, 35 characters become 31, and
                // exactly 30 stays unchanged.
                if (sUserDetail.Length > 30)
                {
                    sUserDetail = sUserDetail.Substring(0, 28) + "...";
                }

                stbCustomerText.Append(dt.Rows[i]["FriendGroupId"].ToString() + "\r" + dt.Rows[i]["FriendId"].ToString() + "\r" + dt.Rows[i]["UserLevel"].ToString() + "\r" + dt.Rows[i]["UserOnline"].ToString() + "\r" + dt.Rows[i]["UserTName"].ToString() + "\r" + b.ToString().ToLower() + "\r" + dt.Rows[i]["FriendRemarkName"].ToString() + "\r" + dt.Rows[i]["UserMobile"].ToString() + "\r" + dt.Rows[i]["UserTel"].ToString() + "\r" + sUserDetail + "\n");
            }
            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = stbCustomerText.ToString();

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Raw friend table for the user, which the caller must dispose. The INNER JOIN drops
        /// friend rows whose user no longer exists in UserList. The LEFT JOIN leaves UserOnline
        /// empty for users with no online row. Returns null on no database or an exception.
        /// </summary>
        public System.Data.DataTable ClientUserFriendGetList(String userNo)
        {
            try
            {
                MineVo.MineVo sqlClass = GetDataBaseClass_User();
                if (sqlClass == null)
                {
                    return null;
                }
                String strSQL = "SELECT UserFriendList.UserNo As FriendUserNo,UserFriendList.FriendId,UserFriendList.FriendGroupId,UserFriendList.OnlinePrompt,UserFriendList.StopMessage,UserFriendList.FriendRemarkName,UserList.UserNo,UserList.UserTName, UserList.UserIcon, UserList.UserLevel,UserList.UserDetail,UserList.UserMobile,UserList.UserTel, UserOnlineList.UserOnline FROM UserFriendList INNER JOIN UserList ON UserFriendList.FriendId = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo Where UserFriendList.UserNo =@UserNo";
                String[] fieldName = new String[] { "UserNo" };
                Object[] fieldValue = new Object[] { userNo };
                return sqlClass.DTList(strSQL, fieldName, fieldValue);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Adds FriendId to userNo's list only, one direction. A self-link, compared
        /// case-insensitively, returns false. An existing pair returns true with no change. A new
        /// row gets CId = userNo + FriendId, so "u01" and "u02" give "u01u02", and a local time in
        /// "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public bool UserFriendAdd(String userNo, String FriendId, String FriendRemarkName, String FriendGroupId)
        {
            try
            {
                MineVo.MineVo sqlClass = GetDataBaseClass_User();
                if (sqlClass == null)
                {
                    return false;
                }
                if (userNo.ToLower() == FriendId.ToLower())
                    return false;

                String exitsSQL = "Select UserNo,FriendId From UserFriendList Where UserNo =@UserNo And FriendId =@FriendId";
                String[] exitsParams = new String[] { "UserNo", "FriendId" };
                Object[] exitsParamsValue = new Object[] { userNo, FriendId };
                System.Data.DataTable exitsDT = sqlClass.DTList(exitsSQL, exitsParams, exitsParamsValue);
                if (exitsDT.Rows.Count > 0)
                {
                    exitsDT.Dispose();
                    return true;
                }
                exitsDT.Dispose();

                String strSQL = "INSERT INTO UserFriendList(CId,UserNo,FriendId,FriendRemarkName,FriendGroupId,CreateDateTime) VALUES (@CId,@UserNo,@FriendId,@FriendRemarkName,@FriendGroupId,@CreateDateTime)";
                String[] fieldName = new String[] { "CId", "UserNo", "FriendId", "FriendRemarkName", "FriendGroupId", "CreateDateTime" };
                Object[] fieldValue = new Object[] { userNo + FriendId, userNo, FriendId, FriendRemarkName, FriendGroupId, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };

                return sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Token-gated rename of the remark shown for one friend in the requester's own list; the
        /// other user's list is not touched. A token or database failure returns without a reply.
        /// </summary>
        public void ClientModifyFriendRemarkName(string userNo, string FriendId, string RemarkName, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }
            String strSQL = "UPDATE UserFriendList SET FriendRemarkName =@FriendRemarkName WHERE UserNo =@UserNo And FriendId =@FriendId";
            String[] fieldName = new String[] { "FriendRemarkName", "UserNo", "FriendId" };
            Object[] fieldValue = new Object[] { RemarkName, userNo, FriendId };
            ResponseResult responseResult = new ResponseResult();
            if (sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue))
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "修改成功";
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "修改失败";
            }
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Token-gated friend request. If toUserNo already lists userNo as a friend, the reverse
        /// link is added at once and the reply is status 2, with no request stored. Otherwise a
        /// request row with CState 0 goes into the message database. Status 1 means it was stored
        /// and 0 means it was not, but both carry the same text, so the client must read
        /// ResponseStatus.
        /// </summary>
        public void ClientUserFriendAddRequest(String cid, String cDetail, String cRemarkName, String cFriendGroupId, String userNo, String toUserNo, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            MineVo.MineVo sqlMsgClass = GetDataBaseClass_Msg();
            if (sqlMsgClass == null)
            {
                return;
            }
            MineVo.MineVo sqlUserClass = GetDataBaseClass_User();
            if (sqlUserClass == null)
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();

            String userYes = "Select UserNo From UserFriendList Where UserNo=@UserNo And FriendId=@FriendId";
            // The parameters are swapped on purpose: UserNo is the target and FriendId is the
            // requester, so this checks the target's list.
            System.Data.DataTable dtuserYes = sqlUserClass.DTList(userYes, new String[] { "UserNo", "FriendId" }, new Object[] { toUserNo, userNo });
            if (dtuserYes.Rows.Count > 0)
            {
                dtuserYes.Dispose();
                // The reverse link uses the remark and group the requester chose in this request.
                UserFriendAdd(userNo,toUserNo,cRemarkName,cFriendGroupId);
                responseResult.ResponseStatus = 2;
                responseResult.ResponseDetails = "对方已把你加为好友";
                ResponseDataToClient(responseResult);
                return;
            }

            String sSQL = "INSERT INTO AddFriendRequest(Cid,CDetail,CRemarkName,CFriendGroupId,UserNo,ToUserNo,CState,CCreateTime) VALUES (@Cid,@CDetail,@CRemarkName,@CFriendGroupId,@UserNo,@ToUserNo,@CState,@CCreateTime)";
            String[] fieldName = new String[] { "Cid", "CDetail", "CRemarkName", "CFriendGroupId", "UserNo", "ToUserNo", "CState", "CCreateTime" };
            Object[] fieldValue = new Object[] { cid, cDetail, cRemarkName, cFriendGroupId, userNo, toUserNo, 0, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            if (sqlMsgClass.ModifyDataBase(sSQL, fieldName, fieldValue))
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "添加成功";
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "添加成功";
            }
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Fetches a stored request by Cid and sender for display, with no token check. The
        /// sender's name falls back to their number when UserList has no row. A match gives
        /// Cid\ndetail\ngroupId\ncreateTime\nsenderName.
        /// </summary>
        public void ClientUserFriendGetRequest(String cid, String senderUserNo)
        {
            MineVo.MineVo sqlMsgClass = GetDataBaseClass_Msg();
            if (sqlMsgClass == null)
            {
                return;
            }

            MineVo.MineVo sqlUserClass = GetDataBaseClass_User();
            if (sqlUserClass == null)
            {
                return;
            }

            String sUserName = senderUserNo;

            String userYes = "Select UserTName From UserList Where UserNo=@UserNo";
            System.Data.DataTable dtuserYes = sqlUserClass.DTList(userYes, new String[] { "UserNo" }, new Object[] { senderUserNo });
            if (dtuserYes.Rows.Count > 0)
            {
                sUserName = dtuserYes.Rows[0]["UserTName"].ToString();
            }
            dtuserYes.Dispose();


            ResponseResult responseResult = new ResponseResult();

            String strSQL = "Select * From AddFriendRequest Where Cid =@Cid And UserNo =@UserNo";
            String[] fieldName = new String[] { "Cid", "UserNo" };
            Object[] fieldValue = new Object[] { cid, senderUserNo };
            System.Data.DataTable dt = sqlMsgClass.DTList(strSQL, fieldName, fieldValue);
            if (dt.Rows.Count > 0)
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = dt.Rows[0]["Cid"].ToString() + "\n" + dt.Rows[0]["CDetail"].ToString() + "\n" + dt.Rows[0]["CFriendGroupId"].ToString() + "\n" + dt.Rows[0]["CCreateTime"].ToString() + "\n" + sUserName;
                ResponseDataToClient(responseResult);
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未找到信息";
                ResponseDataToClient(responseResult);
            }
        }

        /// <summary>
        /// Token-gated handling of a request. The CState write happens first and its result is
        /// ignored. Both links are then always created, whatever cstate is: friendid gets userNo in
        /// friendgroupId, and userNo gets friendid in the default "MyFriend"+userNo group. The
        /// reply is status 1 even if a write failed.
        /// </summary>
        public void ClientUserFriendSetRequest(String cid, String cstate,String userNo,string friendid, string friendgroupId, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            MineVo.MineVo sqlMsgClass = GetDataBaseClass_Msg();
            if (sqlMsgClass == null)
            {
                return;
            }
            String strSQL = "UPDATE AddFriendRequest SET CState =@CState WHERE Cid =@Cid";
            String[] fieldName = new String[] { "CState", "Cid" };
            Object[] fieldValue = new Object[] { cstate, cid };

            sqlMsgClass.ModifyDataBase(strSQL, fieldName, fieldValue);

            MineVo.MineVo sqlUserClass = GetDataBaseClass_User();
            if (sqlUserClass == null)
            {
                return;
            }
            // friendgroupId is the group the original requester picked, so the requester's link
            // lands where they asked, and the accepting user's link goes into their default
            // contact group.
            UserFriendAdd(friendid, userNo, "", friendgroupId);
            UserFriendAdd(userNo, friendid, "", "MyFriend" + userNo);

            ResponseResult responseResult = new ResponseResult();
            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails="添加成功";

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Marks a request finished by setting CState and CFinish = 1. There is no token check, and
        /// no reply is written here.
        /// </summary>
        public void ClientUserFriendSetRequestFinish(String cid, String cstate)
        {
            MineVo.MineVo sqlMsgClass = GetDataBaseClass_Msg();
            if (sqlMsgClass == null)
            {
                return;
            }
            String strSQL = "UPDATE AddFriendRequest SET CState = @CState,CFinish =1 WHERE Cid =@Cid";
            String[] fieldName = new String[] { "CState", "Cid" };
            Object[] fieldValue = new Object[] { cstate, cid };

            sqlMsgClass.ModifyDataBase(strSQL, fieldName, fieldValue);
        }

        /// <summary>
        /// Token-gated one-way add through UserFriendAdd. Both outcomes carry the same text, so
        /// only ResponseStatus tells success apart.
        /// </summary>
        public void ClientUserFriendAdd(String userNo, String FriendId, String FriendRemarkName, String FriendGroupId,string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();

            if (UserFriendAdd(userNo, FriendId, FriendRemarkName, FriendGroupId))
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "添加成功";
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "添加成功";
            }
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Deletes only userNo's link to FriendId; the other user's row pointing back stays.
        /// </summary>
        public void ClientUserFriendDel(String userNo, String FriendId, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();

            String strSQL = "Delete From UserFriendList Where UserNo =@UserNo And FriendId =@FriendId";
            String[] fieldName = new String[] { "UserNo", "FriendId" };
            Object[] fieldValue = new Object[] { userNo, FriendId };
            if (sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue))
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "删除成功";
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "删除成功";
            }

            ResponseDataToClient(responseResult);
        }
        #endregion
        #region 好友组
        /// <summary>
        /// Token-gated creation of a group whose id, parent and sort the client chooses. There is
        /// no duplicate check.
        /// </summary>
        public void ClientUserFriendGroupAdd(String userNo, String FriendGroupId, String PFriendGroupId, String FriendGroupName, String FriendGroupSort, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();
            if (UserFriendGroupAdd(userNo, FriendGroupId, PFriendGroupId, FriendGroupName, FriendGroupSort))
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "成功";
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "成功";
            }

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Changes only the name and sort of one of the user's groups; the parent link is kept.
        /// </summary>
        public void ClientUserFriendGroupModify(String userNo, String FriendGroupId, String FriendGroupName, String FriendGroupSort, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();

            String strSQL = "UPDATE UserFriendGroupList SET FriendGroupName =@FriendGroupName,FriendGroupSort =@FriendGroupSort WHERE UserNo =@UserNo And FriendGroupId =@FriendGroupId";
            String[] fieldName = new String[] { "FriendGroupName", "FriendGroupSort", "UserNo", "FriendGroupId" };
            Object[] fieldValue = new Object[] { FriendGroupName, FriendGroupSort, userNo, FriendGroupId };
            if (sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue))
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "成功";
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "成功";
            }

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Deletes all descendant groups first, through the recursive UserFriendGroupDelete_Sub,
        /// and then the group itself. The status reflects only that final delete. Friend rows that
        /// point at the deleted group ids are not touched here.
        /// </summary>
        public void ClientUserFriendGroupDelete(String userNo, String FriendGroupId, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();

            UserFriendGroupDelete_Sub(userNo, FriendGroupId);

            if (UserFriendGroupDelete_Sub_Pro(userNo, FriendGroupId))
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "成功";
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "成功";
            }

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Depth-first removal of the children of FriendGroupId. For a chain A→B→C, Sub(A) finds B,
        /// Sub(B) finds C, Sub(C) finds none and returns, then C is deleted and then B; the caller
        /// deletes A itself.
        /// </summary>
        private bool UserFriendGroupDelete_Sub(String userNo, String FriendGroupId)
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return false;
            }

            String strSQL = "Select * From UserFriendGroupList WHERE UserNo =@UserNo And PFriendGroupId =@PFriendGroupId";
            String[] fieldName = new String[] { "UserNo", "PFriendGroupId" };
            Object[] fieldValue = new Object[] { userNo, FriendGroupId };
            System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            if (dt == null)
            {
                return false;
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                UserFriendGroupDelete_Sub(userNo, dt.Rows[i]["FriendGroupId"].ToString());
                UserFriendGroupDelete_Sub_Pro(userNo, dt.Rows[i]["FriendGroupId"].ToString());
            }
            dt.Dispose();
            return true;
        }

        /// <summary>
        /// Deletes one group row of this user and returns ModifyDataBase's result.
        /// </summary>
        private bool UserFriendGroupDelete_Sub_Pro(String userNo, String FriendGroupId)
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return false;
            }

            String strSQL = "Delete From UserFriendGroupList WHERE UserNo =@UserNo And FriendGroupId =@FriendGroupId";
            String[] fieldName = new String[] { "UserNo", "FriendGroupId" };
            Object[] fieldValue = new Object[] { userNo, FriendGroupId };
            return sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue);
        }
        #endregion
        #region 用户头像

        /// <summary>
        /// Returns true when Icon-&lt;userNo&gt;.png exists under UserData/&lt;userNo&gt;, or when
        /// it can be written from the first UserIconList row. The file works as a cache: once it
        /// exists, the database is not read again, so later icon changes stored there are not
        /// picked up by this method. Any exception gives false.
        /// </summary>
        public bool ClientSetUserIcon(String userNo)
        {
            try
            {
                String sPath = Path.Combine(GetServerPath, "UserData", userNo);


                if (File.Exists(Path.Combine(sPath, "Icon-" + userNo + ".png")))
                {
                    return true;
                }

                MineVo.MineVo sqlClass = GetDataBaseClass_UserIcon();
                if (sqlClass == null)
                {
                    return false;
                }

                String strSQL = "Select * From UserIconList Where UserNo =@UserNo";
                String[] fieldName = new String[] { "UserNo" };
                Object[] fieldValue = new Object[] { userNo };
                System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
                if (dt == null)
                {
                    return false;
                }
                if (dt.Rows.Count == 0)
                {
                    return false;
                }
                // A database NULL arrives as DBNull.Value, not null, so it passes this test. The
                // 'as Byte[]' cast then hands ByteToImage a null array, and any exception that
                // follows is caught and gives false.
                if (dt.Rows[0]["UserIcon"] == null)
                {
                    return false;
                }
                Image myImage = CysabexStudioClass.Drawing.ImageConvert.ByteToImage(dt.Rows[0]["UserIcon"] as Byte[]);

                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                // The folder is created only after an image has been decoded, so users without an
                // icon row get no empty folder.
                myImage.Save(Path.Combine(sPath, "Icon-" + userNo + ".png"), System.Drawing.Imaging.ImageFormat.Png);
                myImage.Dispose();

                return true;
            }
            catch
            {
            }
            return false;
        }

        #endregion
        #region 工作组

        /// <summary>
        /// Returns one "id\nname" entry per work group the user belongs to. Returns null for no
        /// database, a null table, no memberships, or an exception, and the callers shown treat
        /// null as no groups.
        /// </summary>
        public String[] GetUserWorkGroupInfo(String userNo)
        {
            try
            {
                MineVo.MineVo sqlClass = GetDataBaseClass_User();
                if (sqlClass == null)
                {
                    return null;
                }
                String strSQL = "SELECT WorkGroup.WorkGroupName, WorkGroup.WorkGroupId FROM WorkGroup INNER JOIN WorkGroupUserList ON WorkGroup.WorkGroupId = WorkGroupUserList.WorkGroupId WHERE WorkGroupUserList.UserNo =@UserNo";
                String[] fieldName = new String[] { "UserNo" };
                Object[] fieldValue = new Object[] { userNo };
                System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
                if (dt == null)
                {
                    return null;
                }
                if (dt.Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    String[] s = new String[dt.Rows.Count];
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        s[i] = dt.Rows[i]["WorkGroupId"].ToString() + "\n" + dt.Rows[i]["WorkGroupName"].ToString();
                    }
                    dt.Dispose();
                    return s;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Active (UserState=1) members of one work group, ordered by level and then name, with
        /// online state from a LEFT JOIN. Returns null when there is no database object or the
        /// query yields null. The caller disposes the table.
        /// </summary>
        public System.Data.DataTable GetWorkGroupUserList(String workgroupid)
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return null;
            }

            System.Data.DataTable dataT = null;
            try
            {

                String strSQL = "SELECT UserList.UserNo, UserList.UserTName, UserList.UserDetail, UserList.UserEmail, UserList.UserMobile, UserList.UserTel, UserList.UserLevel, UserOnlineList.UserOnline, UserList.UserIcon FROM WorkGroupUserList INNER JOIN UserList ON WorkGroupUserList.UserNo = UserList.UserNo LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo WHERE WorkGroupUserList.WorkGroupId = @WorkGroupId AND UserList.UserState=1 Order By UserList.UserLevel,UserList.UserTName";
                String[] fieldName = new String[] { "WorkGroupId" };
                Object[] fieldValue = new Object[] { workgroupid };
                dataT = sqlClass.DTList(strSQL, fieldName, fieldValue);
                if (dataT == null)
                {
                    return null;
                }
            }
            catch
            {
            }
            return dataT;
        }

        /// <summary>
        /// Token-gated member list of a work group. Each member is written as
        /// userNo\rname\rlevel\ronline\rmobile\riconFlag\rtel\rdetail\n, with the detail capped as
        /// in the friend list. A token failure or a null list returns without a reply.
        /// </summary>
        public void ClientGetWorkGroupUserList(String workgroupid, string userNo, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            System.Data.DataTable dt = GetWorkGroupUserList(workgroupid);
            if (dt == null)
            {
                return;
            }
            StringBuilder stbCustomerText = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // UserNo,UserTName,UserLevel,UserOnline,UserMobile,UserIcon,UserTel,UserDetail
                bool b = ClientSetUserIcon(dt.Rows[i]["UserNo"].ToString());

                String sUserDetail = dt.Rows[i]["UserDetail"].ToString();
                sUserDetail = sUserDetail.Replace("\r", "").Replace("\n", "");
                if (sUserDetail.Length > 30)
                {
                    sUserDetail = sUserDetail.Substring(0, 28) + "...";
                }

                stbCustomerText.Append(dt.Rows[i]["UserNo"].ToString() + "\r" + dt.Rows[i]["UserTName"].ToString() + "\r" + dt.Rows[i]["UserLevel"].ToString() + "\r" + dt.Rows[i]["UserOnline"].ToString() + "\r" + dt.Rows[i]["UserMobile"].ToString() + "\r" + b.ToString().ToLower() + "\r" + dt.Rows[i]["UserTel"].ToString() + "\r" + sUserDetail + "\n");
            }

            ResponseResult responseResult = new ResponseResult();

            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = stbCustomerText.ToString();

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Lists every work group with no token check, sorted by SortNum and then name, as
        /// id\rparentId\rname\rsort\n. It uses the DTList overload that takes no parameters.
        /// </summary>
        public void ClientGetWorkGroupList()
        {
            ResponseResult responseResult = new ResponseResult();
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未联接数据库[ClientUserFriendGetGroupList]";
                ResponseDataToClient(responseResult);
                return;
            }

            String strSQL = "Select * From WorkGroup";
            System.Data.DataTable dt = sqlClass.DTList(strSQL);
            if (dt == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未得到数据[ClientUserFriendGetGroupList]";
                ResponseDataToClient(responseResult);
                return;
            }
            StringBuilder stbCustomerText = new StringBuilder();

            dt.DefaultView.Sort = "SortNum,WorkGroupName";
            for (int i = 0; i < dt.DefaultView.Count; i++)
            {
                stbCustomerText.Append(dt.DefaultView[i]["WorkGroupId"].ToString() + "\r" + dt.DefaultView[i]["PWorkGroupId"].ToString() + "\r" + dt.DefaultView[i]["WorkGroupName"].ToString() + "\r" + dt.DefaultView[i]["SortNum"].ToString() + "\n");
            }

            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = stbCustomerText.ToString();
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Gathers the WorkGroupRestrict text of each of the user's work groups and adds every
        /// non-empty line as its own ResponseDataList item. For example, "a\n\nb" gives "a" and
        /// "b". Duplicates across groups are kept. The reply is status 1 even when nothing was
        /// found, and no database object means no reply.
        /// </summary>
        public void ClientGetUserWorkGroupRestrict(String userNo)
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }

            ResponseResult responseResult = new ResponseResult();
            string[] uInfo = GetUserWorkGroupInfo(userNo);
            foreach (string gDetail in uInfo ?? new string[0])
            {
                string[] temps = gDetail.Split('\n');
                string sWorkGroupId = temps[0];
                String sWorkGroupRestrict = "";

                try
                {
                    String strSQL = "Select WorkGroupRestrict From WorkGroup Where WorkGroupId =@WorkGroupId";
                    String[] fieldName = new String[] { "WorkGroupId" };
                    Object[] fieldValue = new Object[] { sWorkGroupId };
                    System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
                    if (dt == null)
                    {
                        continue;
                    }
                    if (dt.Rows.Count == 0)
                    {
                        dt.Dispose();
                        continue;
                    }
                    // Only '\n' is used to split below, so text stored with "\r\n" leaves a
                    // trailing '\r' on each item.
                    sWorkGroupRestrict = dt.Rows[0]["WorkGroupRestrict"].ToString();
                    dt.Dispose();
                }
                catch
                {
                }

                String[] WorkGroupRestric = sWorkGroupRestrict.Split('\n');

                foreach (String a in WorkGroupRestric)
                {
                    if (a == "")
                        continue;

                    responseResult.ResponseDataList.Add(a);
                }
            }
            responseResult.ResponseStatus = 1;
            ResponseDataToClient(responseResult);
        }
        #endregion
        #region License

        /// <summary>
        /// Reads &lt;base&gt;/SubConfig/Other3.ini, passes its text and the ServerName setting to
        /// CysabexJM.JMin, and parses the result as a bool. A reply ("True", status 1) is sent only
        /// when that yields true; a missing file, a parse failure, or false leaves the request
        /// unanswered.
        /// </summary>
        public void ClientLicenseGetIsHideTopUser()
        {
            String sServerName = GetConfig("ServerName");

            String sPath = GetServerPath;
            // The directory name of the service folder is the base directory, so this file sits
            // next to SubConfig.xml.
            sPath = Path.GetDirectoryName(sPath);

            if (!File.Exists(Path.Combine(sPath, "SubConfig", "Other3.ini")))
                return;

            bool bIsHideTopUser = false;
            try
            {
                bIsHideTopUser = bool.Parse(CysabexStudioClass.CysabexJM.JMin(File.ReadAllText(Path.Combine(sPath, "SubConfig", "Other3.ini"), Encoding.UTF8), sServerName));
            }
            catch
            {
            }


            if (!bIsHideTopUser)
                return;

            ResponseResult responseResult = new ResponseResult();

            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = "True";
            ResponseDataToClient(responseResult);
        }
        #endregion
        #region 即时消息

        /// <summary>
        /// Pending messages for a user, authenticated by password through User_Access_pass rather
        /// than by token. Three sources are merged into ResponseDataList: text messages, file
        /// notices and audio notices, each item starting with its kind name. Every source is
        /// deleted or flagged before the reply is written, so a second call does not return the
        /// same items.
        /// </summary>
        public void ClientGetMsgList(String userNo, String password)
        {
            ResponseResult responseResult = new ResponseResult();
            if (User_Access_pass(userNo, password) != 1)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "身份验证失败";
                ResponseDataToClient(responseResult);
                return;
            }
            MineVo.MineVo sqlClass = GetDataBaseClass_Msg();
            if (sqlClass == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未找到数据对象.";
                ResponseDataToClient(responseResult);
                return;
            }

            String strSQL = "SELECT MsgId,UserNo,Sender,MsgDetail FROM MsgTempTable WHERE UserNo =@UserNo";
            String[] fieldName = new String[] { "UserNo" };
            Object[] fieldValue = new Object[] { userNo };
            System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            if (dt == null)
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "未找到数据对象.";
                ResponseDataToClient(responseResult);
                return;
            }

            // The fetched rows are deleted one MsgId at a time. The in-memory table still holds
            // them for decoding below, and rows that do not decode to a user message are deleted
            // all the same.
            strSQL = "Delete From MsgTempTable Where MsgId =@MsgId And UserNo =@UserNo";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sqlClass.ModifyDataBase(strSQL, new String[] { "MsgId", "UserNo" }, new Object[] { dt.Rows[i]["MsgId"], userNo });
            }

            List<object> TempMsgList = new List<object>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // MsgDetail is deserialized twice: first to SelnoRex_Msg_Sturct, whose Detail
                // bytes then hold a SelnoRex_UserMsg_Sturct. Any other type is skipped without an
                // item.
                Object obj = BelreRio.SelnoRex_Standard_Class.BytesToObject(dt.Rows[i]["MsgDetail"] as byte[]);
                if (obj is BelreRio.SelnoRex_Msg_Sturct)
                {
                    BelreRio.SelnoRex_Msg_Sturct TempMsg = (BelreRio.SelnoRex_Msg_Sturct)obj;
                    Object TempObj = BelreRio.SelnoRex_Standard_Class.BytesToObject(TempMsg.Detail);
                    if (TempObj is BelreRio.SelnoRex_UserMsg_Sturct)
                    {
                        BelreRio.SelnoRex_UserMsg_Sturct Msg = (BelreRio.SelnoRex_UserMsg_Sturct)TempObj;
                        String sMsgDetail = SelnoRex_Mobile_CheckMsg_Class.CheckMsgClass.CheckUserMsgPro(Msg, GetServerPath);
                        // Slashes are turned into dashes before parsing with the current culture.
                        // The fixed format then always yields "yyyy-MM-dd HH:mm:ss". A value that
                        // does not parse throws out of the method, and no reply is written.
                        String DateTimeStr = DateTime.Parse(Msg.MsgDateTime.Replace("/", "-")).ToString("yyyy-MM-dd HH:mm:ss").Replace("/", "-");

                        // Each item is "Msg", sender, outer message id, time, and the text
                        // produced by CheckUserMsgPro, separated by newlines.
                        TempMsgList.Add("Msg\n" + Msg.UserNo + "\n" + TempMsg.Id + "\n" + DateTimeStr + "\n" + sMsgDetail);
                    }
                }
            }
            dt.Dispose();

            //文件传送
            strSQL = "Select * From SendFileTempTable Where UserNo =@UserNo And SendFileState = 0 Order By SendedTime,FromUserNo";
            // This reuses fieldName and fieldValue from the first query, so it is still keyed on
            // UserNo = userNo. Only rows with state 0 are listed, and the following UPDATE sets
            // this user's rows to 1 so they are not listed again.
            dt = sqlClass.DTList(strSQL, fieldName, fieldValue);

            strSQL = "Update SendFileTempTable Set SendFileState = 1 Where UserNo =@UserNo";
            sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // SendType "0" becomes a "File" item: sender, ShowText, SendFileCount, SendIsFile,
                // time, SendFileId. Type "1" and any other type add nothing, but they were still
                // flagged above.
                switch (dt.Rows[i]["SendType"].ToString())
                {
                    case "0": //文件
                        TempMsgList.Add("File\n" + dt.Rows[i]["FromUserNo"].ToString() + "\n" + dt.Rows[i]["ShowText"].ToString() + "\n" + dt.Rows[i]["SendFileCount"].ToString() + "\n" + dt.Rows[i]["SendIsFile"].ToString() + "\n" + DateTime.Parse(dt.Rows[i]["SendedTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss").Replace("/", "-") + "\n" + dt.Rows[i]["SendFileId"].ToString());

                        break;
                    case "1"://目录
                        break;
                }
            }
            dt.Dispose();

            // Audio rows are those with IsMobileRecv still null. They are flagged '1' right after
            // the select.
            strSQL = "Select RecordSender,RecordToUserNo,Record,RecordDateTime,IsMobileSend,RecordPath From RecordSoundTempTable Where RecordToUserNo = @RecordToUserNo And IsMobileRecv is null Order By RecordDateTime";
            fieldName = new String[] { "RecordToUserNo" };
            fieldValue = new Object[] { userNo };
            dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            strSQL = "Update RecordSoundTempTable set IsMobileRecv='1' Where RecordToUserNo = @RecordToUserNo And IsMobileRecv is null";
            sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // An audio item ("AudioMsg", sender, RecordPath, time) is added only when Record
                // holds bytes and the file exists at
                // TempSendRecordAudio/<sender>/<recipient>/<RecordPath>. Flagged rows without a
                // file are dropped silently.
                if (dt.Rows[i]["Record"] is byte[])
                {
                    String s = dt.Rows[i]["RecordPath"].ToString();
                    if (File.Exists(Path.Combine(GetServerPath, "TempSendRecordAudio", dt.Rows[i]["RecordSender"].ToString(), dt.Rows[i]["RecordToUserNo"].ToString(), s)))
                    {
                        String sSendTime = DateTime.Parse(dt.Rows[i]["RecordDateTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss").Replace("/", "-");
                        TempMsgList.Add("AudioMsg\n" + dt.Rows[i]["RecordSender"].ToString() + "\n" + s + "\n" + sSendTime);
                    }
                }
            }

            // Status 1 with the list, or 0 with "没有未读消息." when all three sources gave nothing.
            if (TempMsgList.Count > 0)
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "";
                responseResult.ResponseDataList = TempMsgList;
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "没有未读消息.";
            }
            ResponseDataToClient(responseResult);
        }
        #endregion
        #region 查找用户
        /// <summary>
        /// Token-gated user search. The text is wrapped as %text% and matched with LIKE against
        /// number or name, so any % or _ it contains also act as wildcards. The INNER JOINs leave
        /// out users with no work group and list a user once per work group. Blank text, no
        /// database, or a null table return without a reply.
        /// </summary>
        public void ClientFindUser(String findtxt, string userNo, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }
            if (findtxt == null || findtxt.Trim() == "")
            {
                return;
            }

            String strSQL = "SELECT UserList.UserNo, UserList.UserTName, UserList.UserLevel, UserList.UserMobile, WorkGroup.WorkGroupName, UserOnlineList.UserOnline FROM  UserList INNER JOIN WorkGroupUserList ON UserList.UserNo = WorkGroupUserList.UserNo INNER JOIN WorkGroup ON WorkGroupUserList.WorkGroupId = WorkGroup.WorkGroupId LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo Where UserList.UserState=1  And (UserList.UserNo Like @FindText Or UserList.UserTName Like @FindText) Order By UserList.UserTName";
            System.Data.DataTable dt = sqlClass.DTList(strSQL, new String[] { "FindText" }, new Object[] { "%" + findtxt + "%" });
            if (dt == null)
            {
                return;
            }

            List<Object> msgList = new List<Object>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                bool b = ClientSetUserIcon(dt.Rows[i]["UserNo"].ToString());

                // Each hit is "User", number, name, level, icon flag, work group name, online,
                // mobile, separated by newlines. Looking up the icon may write the PNG file.
                msgList.Add("User\n" + dt.Rows[i]["UserNo"].ToString() + "\n" + dt.Rows[i]["UserTName"].ToString() + "\n" + dt.Rows[i]["UserLevel"].ToString() + "\n" + b.ToString().ToLower() + "\n" + dt.Rows[i]["WorkGroupName"].ToString() + "\n" + dt.Rows[i]["UserOnline"].ToString() + "\n" + dt.Rows[i]["UserMobile"].ToString());
            }
            dt.Dispose();

            responseResult.ResponseStatus = 1;
            responseResult.ResponseDataList = msgList;
            ResponseDataToClient(responseResult);
        }
        #endregion
        #region 查找群信息
        public void ClientFindMsgGroup(String findtxt)
        {
        }
        #endregion
        #region 群操作

        /// <summary>
        /// Token-gated group creation. The group row gets an id from GetNumId, and the creator is
        /// then added with IsAdmin 3, the value ClientMsgGroupQuitOrDelete treats as allowed to
        /// delete the group. Status 1 needs both steps to succeed; if adding the creator fails, the
        /// group row remains.
        /// </summary>
        public void ClientMsgGroupCreate(String msgGroupName, String msgGroupDetail, int msgGroupType, String userNo, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }
            String msgGroupId = GetNumId();
            String strSQL = "INSERT INTO MsgGroupList(MsgGroupId,MsgGroupName,MsgGroupDetail,MsgGroupType,MsgGroupCreateTime) VALUES (@MsgGroupId,@MsgGroupName,@MsgGroupDetail,@MsgGroupType,@MsgGroupCreateTime)";
            String[] fieldName = new String[] { "MsgGroupId", "MsgGroupName", "MsgGroupDetail", "MsgGroupType", "MsgGroupCreateTime" };
            Object[] fieldValue = new Object[] { msgGroupId, msgGroupName, msgGroupDetail, msgGroupType, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            bool b = sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue);
            if (b)
            {
                b = ClientMsgGroupAddUserFun(userNo, msgGroupId, 3);
            }
            if (b)
            {
                responseResult.ResponseStatus = 1;
            }
            else
            {
                responseResult.ResponseStatus = 0;
            }
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Sums the ASCII codes of a 32-digit hex GUID and adds a random number in [1000,
        /// 99999999). Hex digits are 48–57 and 97–102, so the sum lies between 1536 and 3264, and
        /// the id lies between 2536 and 100003262.
        /// </summary>
        public String GetNumId()
        {
            String s = Guid.NewGuid().ToString("N");
            int Id = 0;
            for (int k = 0; k < s.Length; k++)
            {
                int i = System.Text.Encoding.ASCII.GetBytes(s[k].ToString())[0];
                Id += i;
            }
            return (new Random().Next(1000, 99999999) + Id).ToString();
        }

        /// <summary>
        /// Adds a user as a plain member (IsAdmin 0), with no token check. An existing member gives
        /// status 1 without change.
        /// </summary>
        public void ClientMsgGroupAddUser(String userNo, String msgGroupId)
        {
            ResponseResult responseResult = new ResponseResult();
            if (ClientMsgGroupAddUserFun(userNo, msgGroupId, 0))
            {
                responseResult.ResponseStatus = 1;
            }
            else
            {
                responseResult.ResponseStatus = 0;
            }
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Returns true at once if the user is already in the group. Otherwise a tracking row goes
        /// into the message database first, then the membership row into the user database. A
        /// failed first insert means no membership. A failed second insert leaves the tracking row
        /// behind. If the message database object is null, the NullReferenceException is caught and
        /// the result is false.
        /// </summary>
        private bool ClientMsgGroupAddUserFun(String userNo, String msgGroupId, int isAdmin)
        {
            bool b = false;
            try
            {
                MineVo.MineVo sqlClass = GetDataBaseClass_User();
                if (sqlClass == null)
                {
                    return false;
                }
                String strSQL = "Select IsAdmin From MsgGroupUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                System.Data.DataTable dt = sqlClass.DTList(strSQL, new String[] { "MsgGroupId", "UserNo" }, new Object[] { msgGroupId, userNo });
                if (dt != null && dt.Rows.Count > 0)
                {
                    dt.Dispose();
                    return true;
                }

                MineVo.MineVo sqlMsgClass = GetDataBaseClass_Msg();
                strSQL = "INSERT INTO MsgGroupMessageUserList(MsgGroupId,UserNo,MsgIdList) VALUES (@MsgGroupId,@UserNo,@MsgIdList)";
                // The timestamp format "yyyy-MM-dd HH:mm:ss+fff" puts milliseconds after '+'. That
                // is the shape ClientMsgGroupGetMobileMsgList parses from MsgIdListPro, although
                // this insert fills MsgIdList.
                b = sqlMsgClass.ModifyDataBase(strSQL, new String[] { "MsgGroupId", "UserNo", "MsgIdList" }, new Object[] { msgGroupId, userNo, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss+fff") });
                if (b)
                {
                    strSQL = "INSERT INTO MsgGroupUserList(MsgGroupId,UserNo,IsAdmin) VALUES (@MsgGroupId,@UserNo,@IsAdmin)";
                    b = sqlClass.ModifyDataBase(strSQL, new String[] { "MsgGroupId", "UserNo", "IsAdmin" }, new Object[] { msgGroupId, userNo, isAdmin });
                }
            }
            catch
            {
            }

            return b;
        }

        /// <summary>
        /// Token-gated list of the user's message groups. The inner query pairs each group the user
        /// belongs to with its IsAdmin 3 member as Creater. The outer join adds the user's own
        /// MsgGroupState and IsAdmin. A group with no IsAdmin 3 member therefore does not appear.
        /// </summary>
        public void ClientMsgGroupGetList(String userNo, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }

            System.Data.DataTable dt = null;
            try
            {
                String strSQL = "SELECT temptable.*,MsgGroupUserList.MsgGroupState,MsgGroupUserList.IsAdmin FROM (SELECT MsgGroupList.MsgGroupName, MsgGroupList.MsgGroupId, MsgGroupList.MsgGroupType, MsgGroupList.MsgGroupLevel, MsgGroupList.MsgGroupCreateTime,MsgGroupList.MsgGroupDetail, MsgGroupUserList.UserNo AS Creater FROM MsgGroupList INNER JOIN MsgGroupUserList ON MsgGroupList.MsgGroupId = MsgGroupUserList.MsgGroupId WHERE MsgGroupUserList.MsgGroupId IN (SELECT MsgGroupUserList.MsgGroupId FROM MsgGroupUserList WHERE MsgGroupUserList.UserNo = @UserNo) AND MsgGroupUserList.IsAdmin = 3) as temptable INNER JOIN MsgGroupUserList ON temptable.MsgGroupId = MsgGroupUserList.MsgGroupId where MsgGroupUserList.UserNo = @UserNo and temptable.MsgGroupId = MsgGroupUserList.MsgGroupId";
                String[] fieldName = new String[] { "UserNo" };
                Object[] fieldValue = new Object[] { userNo };
                dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            }
            catch
            {
            }
            if (dt == null)
            {
                return;
            }
            StringBuilder stbCustomerText = new StringBuilder();
            dt.DefaultView.Sort = "MsgGroupType,MsgGroupName";
            for (int i = 0; i < dt.DefaultView.Count; i++)
            {
                //MsgGroupId,Creater,MsgGroupName,MsgGroupType,MsgGroupState,IsAdmin,MsgGroupDetail

                String s = dt.DefaultView[i]["MsgGroupDetail"].ToString();
                s = s.Replace("\r", "").Replace("\n", "");
                if (s.Length > 25)
                {
                    s = s.Substring(0, 25) + "...";
                }

                stbCustomerText.Append(dt.DefaultView[i]["MsgGroupId"].ToString() + "\r" + dt.DefaultView[i]["Creater"].ToString() + "\r" + dt.DefaultView[i]["MsgGroupName"].ToString() + "\r" + dt.DefaultView[i]["MsgGroupType"].ToString() + "\r" + dt.DefaultView[i]["MsgGroupState"].ToString() + "\r" + dt.DefaultView[i]["IsAdmin"].ToString() + "\r" + s + "\n");
            }

            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = stbCustomerText.ToString();

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Lists the members of one group, with no token check. The RIGHT JOIN keeps members
        /// missing from UserList, whose name and level come out empty. A UserIcon column is added
        /// to the result only to carry the icon flag into the line built below.
        /// </summary>
        public void ClientMsgGroupGetUserList(String msgGroupId)
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }

            System.Data.DataTable dt = null;
            try
            {
                String strSQL = "SELECT MsgGroupUserList.UserNo, MsgGroupUserList.IsAdmin, MsgGroupUserList.MsgGroupUserName, UserList.UserTName, UserList.UserLevel, UserList.UserDetail, UserOnlineList.UserOnline FROM UserList LEFT OUTER JOIN UserOnlineList ON UserList.UserNo = UserOnlineList.UserNo RIGHT OUTER JOIN MsgGroupUserList ON UserList.UserNo = MsgGroupUserList.UserNo WHERE MsgGroupUserList.MsgGroupId = @MsgGroupId ";
                String[] fieldName = new String[] { "MsgGroupId" };
                Object[] fieldValue = new Object[] { msgGroupId };
                dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            }
            catch
            {
            }
            if (dt == null)
            {
                return;
            }
            dt.Columns.Add("UserIcon");

            StringBuilder stbCustomerText = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                bool b = ClientSetUserIcon(dt.Rows[i]["UserNo"].ToString());
                dt.Rows[i]["UserIcon"] = b.ToString().ToLower();

                String sUserDetail = dt.Rows[i]["UserDetail"].ToString();
                sUserDetail = sUserDetail.Replace("\r", "").Replace("\n", "");
                if (sUserDetail.Length > 30)
                {
                    sUserDetail = sUserDetail.Substring(0, 28) + "...";
                }

                //UserNo,UserTName,MsgGroupUserName,IsAdmin,UserLevel,UserOnline,UserIcon,UserDetail
                stbCustomerText.Append(dt.Rows[i]["UserNo"].ToString() + "\r" + dt.Rows[i]["UserTName"].ToString() + "\r" + dt.Rows[i]["MsgGroupUserName"].ToString()  + "\r" + dt.Rows[i]["IsAdmin"].ToString()  + "\r" + dt.Rows[i]["UserLevel"].ToString() + "\r" + dt.Rows[i]["UserOnline"].ToString() + "\r" + dt.Rows[i]["UserIcon"].ToString() + "\r" + sUserDetail + "\n");
            }


            ResponseResult responseResult = new ResponseResult();
            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = stbCustomerText.ToString();
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Token-gated poll of new group messages. It reads the member's MsgIdListPro checkpoint,
        /// moves the checkpoint to now, and then returns up to 50 messages from other senders
        /// stamped at or after the old checkpoint, newest first. A member with no tracking row gets
        /// no reply.
        /// </summary>
        public void ClientMsgGroupGetMobileMsgList(String msgGroupId, string userNo, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            MineVo.MineVo sqlMsgClass = GetDataBaseClass_Msg();
            if (sqlMsgClass == null)
            {
                return;
            }

            String strSQL = "Select MsgIdListPro From MsgGroupMessageUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
            String[] fieldName = new String[] { "MsgGroupId", "UserNo" };
            Object[] fieldValue = new Object[] { msgGroupId, userNo };
            System.Data.DataTable dt = sqlMsgClass.DTList(strSQL, fieldName, fieldValue);
            if (dt == null)
            {
                return;
            }
            if (dt.Rows.Count == 0)
            {
                dt.Dispose();
                return;
            }
            String sMsgIdListPro = dt.Rows[0]["MsgIdListPro"].ToString();
            dt.Dispose();

            DateTime dtDateTimePro = DateTime.Now;
            try
            {
                // The text before '+' is parsed as a date-time, and the text after it, if present,
                // as milliseconds to add, so "+250" adds 250 ms. A bad milliseconds part is simply
                // skipped. An empty or unparseable date part sets the checkpoint to one minute
                // ago.
                String[] s = sMsgIdListPro.Split('+');
                dtDateTimePro = DateTime.Parse(s[0]);
                try
                {
                    dtDateTimePro = dtDateTimePro.AddMilliseconds(double.Parse(s[1]));
                }
                catch
                {
                }
            }
            catch
            {
                dtDateTimePro = DateTime.Now.AddMinutes(-1);
            }

            // The checkpoint moves before the messages are read, so each call covers the window
            // between the previous call and this one.
            strSQL = "UPDATE MsgGroupMessageUserList SET MsgIdListPro =@MsgIdListPro Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
            fieldName = new String[] { "MsgGroupId", "UserNo", "MsgIdListPro" };
            fieldValue = new Object[] { msgGroupId, userNo, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss+fff") };
            sqlMsgClass.ModifyDataBase(strSQL, fieldName, fieldValue);

            strSQL = "Select MsgId,MsgDetail,MsgType,MsgSender,MsgDataTime From MsgGroupMessageTable Where MsgGroupId =@MsgGroupId And MsgDataTimeStr>=@MsgDataTimeStr And MsgSender<>@MsgSender Order By MsgDataTime";
            fieldName = new String[] { "MsgGroupId", "MsgDataTimeStr", "MsgSender" };
            // The checkpoint is compared as a 17-digit "yyyyMMddHHmmssfff" string. Fixed width
            // makes string order match time order, provided MsgDataTimeStr is stored the same way.
            fieldValue = new Object[] { msgGroupId, dtDateTimePro.ToString("yyyyMMddHHmmssfff"), userNo };
            dt = sqlMsgClass.DTList(strSQL, fieldName, fieldValue);
            if (dt == null)
            {
                return;
            }
            int iCount = dt.Rows.Count;
            // The rows are sorted oldest first, so k = Count − 1 − j walks backwards from the
            // newest. With 80 rows, j = 0..49 takes rows 79 down to 30. The 30 oldest are not
            // returned, and because the checkpoint has already moved, later calls skip them too.
            if (iCount > 50)
                iCount = 50;

            ResponseResult responseResult = new ResponseResult();
            List<object> TempMsgList = new List<object>();
            for (int j = 0; j < iCount; j++)
            {
                int k = dt.Rows.Count - j - 1;

                int iMsgType = 0;
                try
                {
                    // A missing or non-numeric MsgType counts as 0 and is decoded as a user
                    // message. Types 1 to 3 add nothing.
                    iMsgType = int.Parse(dt.Rows[k]["MsgType"].ToString());
                }
                catch
                {
                }

                switch (iMsgType)
                {
                    case 0:
                        Object obj = BelreRio.SelnoRex_Standard_Class.BytesToObject(dt.Rows[k]["MsgDetail"] as byte[]);
                        if (obj is BelreRio.SelnoRex_UserMsg_Sturct)
                        {
                            String sMId = dt.Rows[k]["MsgId"].ToString();
                            BelreRio.SelnoRex_UserMsg_Sturct UserMsg = (BelreRio.SelnoRex_UserMsg_Sturct)obj;
                            String sMsgDetail = SelnoRex_Mobile_CheckMsg_Class.CheckMsgClass.CheckUserMsgPro(UserMsg, GetServerPath);
                            String DateTimeStr = DateTime.Parse(UserMsg.MsgDateTime.Replace("/", "-")).ToString("yyyy-MM-dd HH:mm:ss").Replace("/", "-");

                            // Each message is "MsgGroup", message id, sender, time, text,
                            // separated by newlines.
                            TempMsgList.Add("MsgGroup\n" + sMId + "\n" + UserMsg.UserNo + "\n" + DateTimeStr + "\n" + sMsgDetail);
                        }
                        break;
                    case 1://加入群
                        break;
                    case 2://退出群
                        break;
                    case 3://修改群
                        break;
                }
            }

            if (TempMsgList.Count > 0)
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "";
                responseResult.ResponseDataList = TempMsgList;
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "没有未读消息.";
            }
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Token-gated change of the nickname the user shows inside one group. The parameters are
        /// bound by name, so their order in fieldName does not matter.
        /// </summary>
        public void ClientMsgGroupSetUserName(string msgGroupId, string userNo, string MsgGroupUserName, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }

            String strSQL = "UPDATE MsgGroupUserList SET MsgGroupUserName =@MsgGroupUserName WHERE UserNo =@UserNo And MsgGroupId =@MsgGroupId";
            String[] fieldName = new String[] { "MsgGroupUserName", "MsgGroupId", "UserNo" };
            Object[] fieldValue = new Object[] { MsgGroupUserName, msgGroupId, userNo };
            bool b = sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue);
            ResponseResult responseResult = new ResponseResult();

            if (b)
            {
                responseResult.ResponseStatus = 1;
            }
            else
            {
                responseResult.ResponseStatus = 0;
            }

            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Quit or delete a group. The database objects are built before the token check, and a bad
        /// token returns without a reply. A member with IsAdmin 3 deletes the group row and its
        /// messages. Anyone else removes only their own membership and tracking rows and gets
        /// status 2. A failed first delete in either branch returns without a reply.
        /// </summary>
        public void ClientMsgGroupQuitOrDelete(String msgGroupId, String userNo, string token)
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }

            MineVo.MineVo sqlMsgClass = GetDataBaseClass_Msg();
            if (sqlMsgClass == null)
            {
                return;
            }

            ResponseResult responseResult = new ResponseResult();

            if (!IsToken(userNo, token))
            {
                return;
            }
            if (ClientMsgGroupGetUserAdmin(msgGroupId, userNo) == 3)
            {
                // Online members are fetched before the group is deleted, because the join through
                // MsgGroupUserList is used to find them. In this branch only MsgGroupList and
                // MsgGroupMessageTable rows are deleted.
                System.Data.DataTable dt = GetMsgGroupOnlineUserList(msgGroupId);

                String strSQL = "Delete From MsgGroupList Where MsgGroupId =@MsgGroupId";
                String[] fieldName = new String[] { "MsgGroupId" };
                Object[] fieldValue = new Object[] { msgGroupId };
                if (!sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue))
                {
                    return;
                }
                strSQL = "Delete From MsgGroupMessageTable Where MsgGroupId =@MsgGroupId";
                sqlMsgClass.ModifyDataBase(strSQL, fieldName, fieldValue);

                StringBuilder stbCustomerText = new StringBuilder();

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each online member is written as userNo\rSubServerName followed by a tab,
                    // and the list is returned with status 1.
                    stbCustomerText.Append(dt.Rows[i]["UserNo"].ToString() + "\r" + dt.Rows[i]["SubServerName"].ToString() + "\t");
                }

                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = stbCustomerText.ToString();


            }
            else
            {
                String strSQL = "Delete From MsgGroupUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                String[] fieldName = new String[] { "MsgGroupId", "UserNo" };
                Object[] fieldValue = new Object[] { msgGroupId, userNo };
                if (!sqlClass.ModifyDataBase(strSQL, fieldName, fieldValue))
                {
                    return;
                }
                strSQL = "Delete From MsgGroupMessageUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                sqlMsgClass.ModifyDataBase(strSQL, fieldName, fieldValue);
                responseResult.ResponseStatus = 2;
            }
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Returns the user's IsAdmin value in the group, or 0 when the user is not a member, there
        /// is no database object, or the value does not parse. A plain member (0) and a non-member
        /// therefore look the same.
        /// </summary>
        private int ClientMsgGroupGetUserAdmin(String msgGroupId, String userNo)
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return 0;
            }

            int iSS = 0;
            try
            {

                String strSQL = "Select IsAdmin From MsgGroupUserList Where MsgGroupId =@MsgGroupId And UserNo =@UserNo";
                String[] fieldName = new String[] { "MsgGroupId", "UserNo" };
                Object[] fieldValue = new Object[] { msgGroupId, userNo };
                System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
                if (dt == null)
                {
                    return 0;
                }
                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return 0;
                }
                iSS = int.Parse(dt.Rows[0]["IsAdmin"].ToString());
                dt.Dispose();
            }
            catch
            {
            }
            return iSS;
        }

        /// <summary>
        /// Members of the group who have a UserOnlineList row whose UserOnline is not 4, 5 or 6.
        /// Returns null when there is no database object, and the caller disposes the table.
        /// </summary>
        public System.Data.DataTable GetMsgGroupOnlineUserList(String msgGroupId)
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return null;
            }
            String strSQL = "SELECT MsgGroupUserList.UserNo, UserOnlineList.SubServerName FROM MsgGroupUserList INNER JOIN UserOnlineList ON MsgGroupUserList.UserNo = UserOnlineList.UserNo WHERE MsgGroupUserList.MsgGroupId = @MsgGroupId And (UserOnlineList.UserOnline <> 4 And UserOnlineList.UserOnline <> 5 And UserOnlineList.UserOnline <> 6)";
            String[] fieldName = new String[] { "MsgGroupId" };
            Object[] fieldValue = new Object[] { msgGroupId };
            return sqlClass.DTList(strSQL, fieldName, fieldValue);
        }
        #endregion
        #region 用户权限

        /// <summary>
        /// Returns every item of a role as &lt;name&gt;value&lt;/name&gt; pairs joined together,
        /// with no token check. A null table returns without a reply, and no items gives status 1
        /// with empty details.
        /// </summary>
        public void ClientUserRoleGet(String roleId)
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }
            String strSQL = "Select RoleItemName,RoleItemValue From RoleTableItem Where RoleId =@RoleId";
            String[] fieldName = new String[] { "RoleId" };
            Object[] fieldValue = new Object[] { roleId };
            System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            if (dt == null)
            {
                return;
            }
            StringBuilder stbCustomerText = new StringBuilder("");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                stbCustomerText.Append("<" + dt.Rows[i]["RoleItemName"].ToString() + ">" + dt.Rows[i]["RoleItemValue"].ToString() + "</" + dt.Rows[i]["RoleItemName"].ToString() + ">");
            }

            ResponseResult responseResult = new ResponseResult();
            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = stbCustomerText.ToString();

            ResponseDataToClient(responseResult);
        }

        #endregion
        #region 其它
        /// <summary>
        /// Link labels for this server: rows with an empty SubServerName or one equal to the
        /// ServerName setting, ordered by LSort and then LTitle. Each icon is cached as
        /// LMImage/&lt;LId&gt;.png, and each link is listed as id\rtitle\raddress\rnewWindow. An
        /// icon that decodes to null stops the method with no reply, as does an empty table.
        /// </summary>
        public void ClientLinkLabelGetList()
        {
            MineVo.MineVo sqlClass = GetDataBaseClass_Server();
            if (sqlClass == null)
            {
                return;
            }

            String strSQL = "Select LId,LTitle,LLinkAddress,LLinkType,LIcon,LType,LNewWindow From LinkLabelTable Where SubServerName = '' OR SubServerName =@SubServerName Order By LSort,LTitle";
            String sSubServerName = GetConfig("ServerName");
            String[] fieldName = new String[] { "SubServerName" };
            Object[] fieldValue = new Object[] { sSubServerName };

            System.Data.DataTable dt = sqlClass.DTList(strSQL, fieldName, fieldValue);
            if (dt.Rows.Count == 0)
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                String id = dt.Rows[i]["LId"].ToString();

                Image myImage = CysabexStudioClass.Drawing.ImageConvert.ByteToImage(dt.Rows[i]["LIcon"] as byte[]);

                if (myImage == null)
                {
                    return;
                }

                string sPath = Path.Combine(GetServerPath, "LMImage");
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }
                sPath = Path.Combine(sPath, id + ".png");

                // An existing PNG is kept, so a changed icon stored under the same LId is not
                // written out again.
                if (!File.Exists(sPath))
                {
                    myImage.Save(sPath, System.Drawing.Imaging.ImageFormat.Png);
                }
                myImage.Dispose();

                responseResult.ResponseDataList.Add(id+ "\r" + dt.Rows[i]["LTitle"].ToString() +"\r" + dt.Rows[i]["LLinkAddress"].ToString() + "\r" + dt.Rows[i]["LNewWindow"].ToString() );
            }
            if (responseResult.ResponseDataList.Count == 0)
            {
                return;
            }
            responseResult.ResponseStatus = 1;
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Pattern login with the same result codes as Login, except that code 3 reads "手势错误...".
        /// No token is issued, so the success reply has only seven fields, and token-checked calls
        /// still need a token from Login or LoginPro.
        /// </summary>
        public void UserLoginPattern(String userNo, string patten)
        {
            try
            {
                String sUserName;

                String sUserNo = null;
                String sUserLevel;
                String sUserDetail;
                String sUserRole;
                String sUserWorkGroupId;

                int iResult = User_Access_Pattern(userNo, patten, out sUserName, out sUserNo, out sUserLevel, out sUserDetail, out sUserRole, out sUserWorkGroupId);
                ResponseResult responseResult = new ResponseResult();
                responseResult.ResponseStatus = iResult;
                switch (iResult)
                {
                    case 0:
                        responseResult.ResponseDetails = "服务器端数据库无法连接1...";
                        break;
                    case 1:
                        //默认联系人组
                        SetUserDefaltFriendGroup(sUserNo);

                        //是否有头像
                        bool b = ClientSetUserIcon(sUserNo);

                        responseResult.ResponseDetails = sUserNo + "\n" + sUserName + "\n" + sUserLevel + "\n" + b.ToString().ToLower() + "\n" + sUserDetail + "\n" + sUserRole + "\n" + sUserWorkGroupId;
                        break;
                    case 2:
                        responseResult.ResponseDetails = "服务器端数据库无法连接2...";
                        break;
                    case 3:
                        responseResult.ResponseDetails = "手势错误...";
                        break;
                    case 4:
                        responseResult.ResponseDetails = "服务器未知错误...";
                        break;
                    default:
                        responseResult.ResponseDetails = "服务器未知错误...";
                        break;
                }
                ResponseDataToClient(responseResult);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Token-gated: stores CysabexJM.MD5String(patten, true) in PatternLock, the form
        /// User_Access_Pattern and ClientModifyUserInfoPattern compare against.
        /// </summary>
        public void SetUserLoginPattern(string userNo, string patten, string token)
        {
            if (!IsToken(userNo, token))
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();
            MineVo.MineVo sqlClass = GetDataBaseClass_User();
            if (sqlClass == null)
            {
                return;
            }
            bool b = sqlClass.ModifyDataBase("Update UserList Set PatternLock=@PatternLock Where UserNo=@UserNo", new String[] { "PatternLock", "UserNo" }, new Object[] { CysabexStudioClass.CysabexJM.MD5String(patten, true), userNo });
            if (b)
            {
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "手势设置成功";
            }
            else
            {
                responseResult.ResponseStatus = 0;
                responseResult.ResponseDetails = "手势设置失败。";
            }
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Every non-blank line of AppList.ini, trimmed, becomes one item. '\r' is removed first so
        /// CRLF files split cleanly on '\n'. A missing file or no usable lines returns without a
        /// reply.
        /// </summary>
        public void ClientGetAppList()
        {
            if (!File.Exists(Path.Combine(GetServerPath, "AppList.ini")))
                return;

            ResponseResult responseResult = new ResponseResult();
            String[] sArray = File.ReadAllText(Path.Combine(GetServerPath, "AppList.ini"), Encoding.UTF8).Replace("\r", "").Split('\n');
            foreach (String s in sArray)
            {
                if (s.Trim() == "")
                    continue;

                responseResult.ResponseDataList.Add(s.Trim());
            }
            if (responseResult.ResponseDataList.Count == 0)
                return;
            responseResult.ResponseStatus = 1;
            ResponseDataToClient(responseResult); 
        }

        /// <summary>
        /// Same line-list handling as ClientGetAppList, reading WxList.ini from the service folder.
        /// </summary>
        public void ClientGetWxList()
        {
            if (!File.Exists(Path.Combine(GetServerPath, "WxList.ini")))
                return;

            ResponseResult responseResult = new ResponseResult();
            String[] sArray = File.ReadAllText(Path.Combine(GetServerPath, "WxList.ini"), Encoding.UTF8).Replace("\r", "").Split('\n');
            foreach (String s in sArray)
            {
                if (s.Trim() == "")
                    continue;

                responseResult.ResponseDataList.Add(s.Trim());
            }
            if (responseResult.ResponseDataList.Count == 0)
                return;
            responseResult.ResponseStatus = 1;
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// Same line-list handling as ClientGetAppList, reading BookList.ini from the service
        /// folder.
        /// </summary>
        public void ClientGetBookList()
        {
            if (!File.Exists(Path.Combine(GetServerPath, "BookList.ini")))
                return;

            ResponseResult responseResult = new ResponseResult();
            String[] sArray = File.ReadAllText(Path.Combine(GetServerPath, "BookList.ini"), Encoding.UTF8).Replace("\r", "").Split('\n');
            foreach (String s in sArray)
            {
                if (s.Trim() == "")
                    continue;

                responseResult.ResponseDataList.Add(s.Trim());
            }
            if (responseResult.ResponseDataList.Count == 0)
                return;
            responseResult.ResponseStatus = 1;
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// A user number containing characters invalid in file names, or equal to "." or "..", is
        /// refused, which keeps it to a single folder name. The text is stored at
        /// Feedback/&lt;yyyy-MM-dd&gt;/&lt;userNo&gt;/&lt;HHmmss&gt;.txt, so two posts in the same
        /// second are appended to one file. A null userNo passes the check, and Path.Combine then
        /// throws out of the method.
        /// </summary>
        public void ClientRequestFeekback(String userNo, String detail)
        {
            if (userNo != null && (userNo.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || userNo == "." || userNo == ".."))
            {
                return;
            }
            String sPath = Path.Combine(GetServerPath, "Feedback", DateTime.Now.ToString("yyyy-MM-dd"), userNo);

            Directory.CreateDirectory(sPath);

            File.AppendAllText(Path.Combine(sPath, DateTime.Now.ToString("HHmmss") + ".txt"), detail, Encoding.UTF8);

            ResponseResult responseResult = new ResponseResult();
            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = "已收到您的建议，我们会尽快与您联系...";
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// "ios" in any letter case reads IOS.txt, and anything else reads android.txt, with the
        /// whole file returned as details. A null platform, a missing file, or an empty file leaves
        /// s as "" and no reply is written.
        /// </summary>
        public void GetVersion(string platform)
        {
            String s = "";
            try
            {
                if (platform.ToLower() == "ios")
                {
                    s = File.ReadAllText(Path.Combine(GetServerPath, "IOS.txt"));
                }
                else
                {
                    s = File.ReadAllText(Path.Combine(GetServerPath, "android.txt"));
                }
            }
            catch
            {
            }

            if (s == "")
            {
                return;
            }
            ResponseResult responseResult = new ResponseResult();
            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = s;
            ResponseDataToClient(responseResult);
        }

        #endregion

        #region 数据库

        /// <summary>
        /// Cached first line of SubConfig/ConfigDataBaseType.ini, defaulting to "SQL" when the file
        /// cannot be opened. An empty file makes ReadLine return null, so ToUpper below throws, and
        /// the GetDataBaseClass_* helper calling this getter turns that into a null database
        /// object.
        /// </summary>
        private String _DataBaseTypeStr;
        private MineVo.DataBaseType _DataBaseType
        {
            get
            {
                if (_DataBaseTypeStr == null)
                {
                    //默认是SQL
                    _DataBaseTypeStr = "SQL";

                    StreamReader sr = null;
                    try
                    {
                        sr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigDataBaseType.ini"), Encoding.UTF8);

                        _DataBaseTypeStr = sr.ReadLine();
                    }
                    catch
                    {
                    }

                    if (sr != null)
                    {
                        sr.Close();
                        sr.Dispose();
                    }
                }

                // "MYSQL" in any letter case selects MySql. "SQL" and any other value select
                // SQLServer.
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
        /// First line of SubConfig/ConfigMainServer.ini passed through CysabexJM.JMin with the
        /// server name, then cached. If reading fails, the field stays null and the file is read
        /// again on the next access.
        /// </summary>
        private String _SqlConnStr_MainServer;
        private String SqlConnStr_MainServer
        {
            get
            {
                if (_SqlConnStr_MainServer == null)
                {
                    StreamReader sr = null;
                    try
                    {
                        sr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigMainServer.ini"), Encoding.UTF8);

                        _SqlConnStr_MainServer = CysabexStudioClass.CysabexJM.JMin(sr.ReadLine(), IxvaVio.IxvaVio.GetServerName());
                    }
                    catch
                    {
                    }

                    if (sr != null)
                    {
                        sr.Close();
                        sr.Dispose();
                    }
                }
                return _SqlConnStr_MainServer;
            }
        }
        /// <summary>
        /// Builds a new MineVo.MineVo on every call from the main-server string and database type.
        /// Any exception, including one from those getters, returns null, which the caller checks.
        /// </summary>
        private MineVo.MineVo GetDataBaseClass_Server()
        {
            try
            {
                return new MineVo.MineVo(SqlConnStr_MainServer, _DataBaseType);
            }
            catch
            {
            }
            return null;
        }

        private String _SqlConnStr_UserData;
        /// <summary>
        /// Same lazy, cached read as SqlConnStr_MainServer, from ConfigUserData.ini. Most of the
        /// methods above use this connection.
        /// </summary>
        private String SqlConnStr_UserData
        {
            get
            {
                if (_SqlConnStr_UserData == null)
                {
                    StreamReader sr = null;
                    try
                    {
                        sr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserData.ini"), Encoding.UTF8);

                        _SqlConnStr_UserData = CysabexStudioClass.CysabexJM.JMin(sr.ReadLine(), IxvaVio.IxvaVio.GetServerName());
                    }
                    catch
                    {
                    }

                    if (sr != null)
                    {
                        sr.Close();
                        sr.Dispose();
                    }
                }
                return _SqlConnStr_UserData;
            }
        }
        /// <summary>
        /// New database object for the user database on every call, or null on any exception.
        /// Callers treat null as no database and usually return without a reply.
        /// </summary>
        private MineVo.MineVo GetDataBaseClass_User()
        {
            try
            {
                return new MineVo.MineVo(SqlConnStr_UserData, _DataBaseType);
            }
            catch
            {
            }
            return null;
        }

        private String _SqlConnStr_UserIcon;
        /// <summary>
        /// Same lazy, cached read as SqlConnStr_MainServer, from ConfigUserIcon.ini. Only
        /// ClientSetUserIcon uses this connection.
        /// </summary>
        private String SqlConnStr_UserIcon
        {
            get
            {
                if (_SqlConnStr_UserIcon == null)
                {
                    StreamReader sr = null;
                    try
                    {
                        sr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserIcon.ini"), Encoding.UTF8);

                        _SqlConnStr_UserIcon = CysabexStudioClass.CysabexJM.JMin(sr.ReadLine(), IxvaVio.IxvaVio.GetServerName());
                    }
                    catch
                    {
                    }

                    if (sr != null)
                    {
                        sr.Close();
                        sr.Dispose();
                    }
                }
                return _SqlConnStr_UserIcon;
            }
        }
        /// <summary>
        /// New database object for the icon database, or null on any exception.
        /// </summary>
        private MineVo.MineVo GetDataBaseClass_UserIcon()
        {
            try
            {
                return new MineVo.MineVo(SqlConnStr_UserIcon, _DataBaseType);
            }
            catch
            {
            }
            return null;
        }

        private String _SqlConnStr_UserMsg;
        /// <summary>
        /// Same lazy, cached read as SqlConnStr_MainServer, from ConfigUserMsg.ini. It backs friend
        /// requests, pending messages and group message tracking.
        /// </summary>
        private String SqlConnStr_UserMsg
        {
            get
            {
                if (_SqlConnStr_UserMsg == null)
                {
                    StreamReader sr = null;
                    try
                    {
                        sr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SubConfig", "ConfigUserMsg.ini"), Encoding.UTF8);

                        _SqlConnStr_UserMsg = CysabexStudioClass.CysabexJM.JMin(sr.ReadLine(), IxvaVio.IxvaVio.GetServerName());
                    }
                    catch
                    {
                    }
                    if (sr != null)
                    {
                        sr.Close();
                        sr.Dispose();
                    }
                }
                return _SqlConnStr_UserMsg;
            }
        }
        /// <summary>
        /// New database object for the message database, or null on any exception.
        /// </summary>
        private MineVo.MineVo GetDataBaseClass_Msg()
        {
            try
            {
                return new MineVo.MineVo(SqlConnStr_UserMsg, _DataBaseType);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Passes the text straight to CysabexStudioClass.Data.SQLTool.GetDataStr and returns its
        /// result.
        /// </summary>
        public string GetDataStr(string text)
        {
            return CysabexStudioClass.Data.SQLTool.GetDataStr(text);
        }
        #endregion

        #region 签到
        /// <summary>
        /// 获得签到界面信息，并计算用户的签到状态
        /// </summary>
        public void ClientSigninGetUserPosition(String userNo, String latitude, String longitude)
        {
            // Walks the user's sign-in types in SSort order and picks the first that either has an
            // open record today, meaning one whose sign-out fields are empty, or has a window that
            // opens within an hour and has not ended. The reply is 位置, Cid, 无IP地址, work group,
            // type name, window, Sid, state. Cid "1" tells ClientSigninDoSign to insert a new
            // record; any other Cid is the open record to complete.
            String sCid = "1";
            String sWorkGroupName = "";
            String Sid = "";
            String sSigninTypeName = "";
            String sSigninTime = "";
            String sSigninState = "正常";
            ResponseResult responseResult = new ResponseResult();
            try
            {
                // The coordinates are cut to three decimals, so "31.230416" becomes "31.230". A
                // value without '.' keeps its first three characters, and one with fewer than
                // three decimals throws. That exception goes to the catch, which still replies
                // with status 1 and empty fields.
                latitude = latitude.Substring(0, latitude.IndexOf(".") + 4);
                longitude = longitude.Substring(0, longitude.IndexOf(".") + 4);


                MineVo.MineVo sqlUserClass = GetDataBaseClass_User();
                if (sqlUserClass == null)
                {
                    return;
                }

                String strSQL = "SELECT UserSigninTypeTable.*, UserSigninTypeUserList.UserNo FROM UserSigninTypeTable RIGHT OUTER JOIN UserSigninTypeUserList ON UserSigninTypeTable.Sid = UserSigninTypeUserList.Sid WHERE UserSigninTypeUserList.UserNo = @UserNo Order By UserSigninTypeTable.SSort";
                System.Data.DataTable dtSigninType = sqlUserClass.DTList(strSQL, new String[] { "UserNo" }, new Object[] { userNo });
                // With no sign-in types, or no database object, the method returns without any
                // reply. Only the outer catch path replies with defaults.
                if (dtSigninType.Rows.Count == 0)
                {
                    return;
                }

                String sNowDate = DateTime.Now.ToString("yyyy-MM-dd").Replace("/","-");
                for (int i = 0; i < dtSigninType.Rows.Count; i++)
                {
                    // Today's bounds are built as text, "<date> 00:00:00" to "<date> 23:59:59",
                    // and only the earliest matching record is examined.
                    System.Data.DataTable dtUserSigninState = sqlUserClass.DTList("Select * From UserSigninTable Where Sid = @Sid And UserNo = @UserNo And CreateTime >=@StartTime And  CreateTime <=@EndTime Order By CreateTime", new String[] { "Sid", "UserNo", "StartTime", "EndTime" }, new Object[] { dtSigninType.Rows[i]["Sid"].ToString(), userNo, sNowDate + " 00:00:00", sNowDate + " 23:59:59" });
                    if (dtUserSigninState.Rows.Count > 0)
                    {
                        // A record counts as open when both SigninIPDown and SigninPositionDown
                        // are empty. Its state is "提前" if the window has not yet ended, otherwise
                        // "正常". An end earlier than the start means the window crosses midnight,
                        // so 22:00–06:00 ends at 06:00 the next day.
                        if (dtUserSigninState.Rows[0]["SigninIPDown"].ToString() == "" && dtUserSigninState.Rows[0]["SigninPositionDown"].ToString() == "")
                        {
                            sSigninTypeName = dtSigninType.Rows[i]["SName"].ToString();
                            sSigninTime = dtSigninType.Rows[i]["StartTime"].ToString() + "-" + dtSigninType.Rows[i]["EndTime"].ToString();
                            Sid = dtSigninType.Rows[i]["Sid"].ToString();
                            sCid = dtUserSigninState.Rows[0]["Cid"].ToString();
                            try
                            {
                                DateTime dtSS = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + dtSigninType.Rows[i]["StartTime"].ToString());
                                DateTime dtEE = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + dtSigninType.Rows[i]["EndTime"].ToString());
                                if (dtEE < dtSS)
                                {
                                    dtEE = dtEE.AddDays(1);
                                }

                                if (DateTime.Now < dtEE)
                                {
                                    sSigninState = "提前";
                                }
                            }
                            catch
                            {
                            }
                            dtUserSigninState.Dispose();
                            break;
                        }
                    }
                    else
                    {
                        // With no record today, a type qualifies from one hour before its start
                        // until its end. For a 09:00–18:00 window: at 07:30 the start is 1.5 h
                        // away, so it does not qualify; at 08:10 it qualifies as "正常"; at 09:30 it
                        // qualifies as "迟到".
                        if ((DateTime.Parse(sNowDate + " " + dtSigninType.Rows[i]["StartTime"].ToString()) - DateTime.Now).TotalHours <= 1 && DateTime.Now <= DateTime.Parse(sNowDate + " " + dtSigninType.Rows[i]["EndTime"].ToString()))
                        {
                            sSigninTypeName = dtSigninType.Rows[i]["SName"].ToString();
                            sSigninTime = dtSigninType.Rows[i]["StartTime"].ToString() + "-" + dtSigninType.Rows[i]["EndTime"].ToString();
                            Sid = dtSigninType.Rows[i]["Sid"].ToString();
                            sCid = "1";

                            try
                            {
                                DateTime dtNowDate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd") + " " + dtSigninType.Rows[i]["StartTime"].ToString());
                                if (DateTime.Now > dtNowDate)
                                {
                                    sSigninState = "迟到";
                                }
                            }
                            catch
                            {
                            }

                            // The table is disposed before the break. Breaking skips the dispose
                            // at the end of the loop body, so each table is disposed only once.
                            dtUserSigninState.Dispose();
                            break;
                        }
                    }
                    dtUserSigninState.Dispose();
                }

                dtSigninType.Dispose();

                // An empty Sid means no type qualified, and the method returns without a reply.
                if (Sid == "")
                {
                    return;
                }

                // The work group is found by LIKE on the truncated coordinates, and the first
                // match's name is used; with no match the name stays "".
                dtSigninType = sqlUserClass.DTList("Select * From WorkGroup Where WorkGroupLatitude Like @Latitude And WorkGroupLongitude Like @Longitude", new String[] { "Latitude", "Longitude" }, new Object[] { "%" + latitude + "%", "%" + longitude + "%" });
                if (dtSigninType.Rows.Count > 0)
                {
                    sWorkGroupName = dtSigninType.Rows[0]["WorkGroupName"].ToString();
                }
                dtSigninType.Dispose();
            }
            catch
            {
            }

            responseResult.ResponseStatus = 1;
            responseResult.ResponseDetails = "位置\n" + sCid + "\n无IP地址\n" + sWorkGroupName + "\n" + sSigninTypeName + "\n" + sSigninTime + "\n" + Sid + "\n" + sSigninState;
            ResponseDataToClient(responseResult);
        }

        /// <summary>
        /// signinfo holds seven newline-separated fields, and the first must equal userNo,
        /// otherwise no reply is written. Fields 4 and 5 are stored joined as "a;b" in the position
        /// column. Fewer than seven fields throw into the catch, and the reply then keeps the
        /// default status -1.
        /// </summary>
        public void ClientSigninDoSign(String userNo, String signinfo)
        {
            ResponseResult responseResult = new ResponseResult();
            try
            {
                String[] sArray = signinfo.Split('\n');//UserNo,Cid,Sid,SigninState,SigninLongitude,SigninLatitude,SigninDetail
                if (userNo != sArray[0])
                    return;

                String sCid = sArray[1];
                String sSid = sArray[2];
                String sSigninState = sArray[3];
                String sPosition = sArray[4];
                String sSigninIP = sArray[5];
                String sSigninDetail = sArray[6];
                String sDateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss").Replace("/", "-");

                MineVo.MineVo sqlMsgClass = GetDataBaseClass_User();
                if (sqlMsgClass == null)
                {
                    return;
                }

                String strSQL = null;
                bool b = false;
                // Cid "1" inserts a new record with a fresh GUID Cid and fills the sign-in (Up)
                // columns. Any other Cid fills the sign-out (Down) columns of that record, and
                // only when it belongs to userNo.
                if (sCid == "1")
                {
                    strSQL = "Insert Into UserSigninTable (Cid,Sid,UserNo,SigninState,SigninPositionUp,SigninDetailUp,SigninDateTimeUp,CreateTime) Values (@Cid,@Sid,@UserNo,@SigninState,@SigninPositionUp,@SigninDetailUp,@SigninDateTimeUp,@CreateTime)";
                    String[] fieldName = new String[] { "Cid", "Sid", "UserNo", "SigninState", "SigninPositionUp", "SigninDetailUp", "SigninDateTimeUp", "CreateTime" };
                    Object[] fieldValue = new Object[] { Guid.NewGuid().ToString("N"), sSid, userNo, sSigninState, sPosition + ";" + sSigninIP, sSigninDetail, sDateTime, sDateTime };

                    b = sqlMsgClass.ModifyDataBase(strSQL, fieldName, fieldValue);
                }
                else
                {
                    strSQL = "Update UserSigninTable set SigninPositionDown=@SigninPositionDown,SigninState=@SigninState,SigninDateTimeDown=@SigninDateTimeDown,SigninDetailDown = @SigninDetailDown Where Cid=@Cid And UserNo=@UserNo";
                    String[] fieldName = new String[] { "SigninPositionDown", "SigninState", "SigninDateTimeDown", "SigninDetailDown", "Cid", "UserNo" };
                    Object[] fieldValue = new Object[] { sPosition + ";" + sSigninIP, sSigninState, sDateTime, sSigninDetail, sCid, userNo };

                    b = sqlMsgClass.ModifyDataBase(strSQL, fieldName, fieldValue);
                }

                if (b)
                {
                    responseResult.ResponseStatus = 1;
                }
                else
                {
                    responseResult.ResponseStatus = 0;
                }
            }
            catch
            {
            }
            ResponseDataToClient(responseResult);
        }
        #endregion

        #region 调用接口
        /// <summary>
        /// After a password check through User_Access_pass, writes a &lt;GUID&gt;.sisenmsg file to
        /// Server_Plug_in/Abet_File/ServerMsgList under the base directory. Its lines are "True",
        /// sender, recipient, "False", message, separated by CRLF. The folder is not created here,
        /// so if it is missing the write throws, the exception is swallowed, and no reply is
        /// written.
        /// </summary>
        public void MsgInterface(String userNo, String password, String touserno, String msg)
        {
            ResponseResult responseResult = new ResponseResult();
            try
            {
                String sProgPath = GetServerPath;
                sProgPath = Path.Combine(Path.GetDirectoryName(sProgPath), "Server_Plug_in", "Abet_File", "ServerMsgList");
                // 判断是否合法
                if (User_Access_pass(userNo, password) != 1)
                {
                    responseResult.ResponseStatus = 0;
                    responseResult.ResponseDetails = "身份验证失败";
                    ResponseDataToClient(responseResult);
                    return;
                }
                String s = "True\r\n" + userNo + "\r\n" + touserno + "\r\nFalse\r\n" + msg;

                File.AppendAllText(Path.Combine(sProgPath, Guid.NewGuid().ToString("N") + ".sisenmsg"), s, Encoding.UTF8);
                responseResult.ResponseStatus = 1;
                responseResult.ResponseDetails = "写入成功，等待发送.";
                ResponseDataToClient(responseResult);
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Builds a JSONP body: the jsoncallback query value, then "(", the indented JSON, and ")".
        /// A missing callback concatenates as empty, giving "(...)". Newtonsoft also serializes the
        /// public _dataList field, so the list appears under both "_dataList" and
        /// "ResponseDataList".
        /// </summary>
        private void ResponseDataToClient(ResponseResult responseResult)
        {
            String s = _context.Request.QueryString["jsoncallback"] + "(" + Newtonsoft.Json.JsonConvert.SerializeObject(
                                        responseResult
                                        , Newtonsoft.Json.Formatting.Indented) + ")";

            ResponseResultOnlyText(_context, s);
        }

        /// <summary>
        /// Sets a wildcard CORS header, a JSON content type and status 200, writes the text, and
        /// closes the response, so it can run only once per context. The StreamWriter is built
        /// without an encoding and so writes UTF-8 without a byte-order mark. Closing the writer
        /// also closes the output stream. Any error is swallowed.
        /// </summary>
        private void ResponseResultOnlyText(HttpListenerContext context, string value)
        {
            try
            {
                if (value == null)
                {
                    value = "";
                }
                context.Response.Headers.Add("Access-Control-Allow-Origin", "*");
                context.Response.ContentType = "application/Json";
                context.Response.ContentEncoding = Encoding.UTF8;
                context.Response.StatusCode = 200;
                using (Stream output = context.Response.OutputStream)
                {
                    StreamWriter writer = new StreamWriter(output);
                    writer.Write(value);
                    writer.Close();
                }
                context.Response.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reply envelope. A new instance starts with status -1, null details and an empty list, so
        /// any path that does not set a status reports -1.
        /// </summary>
        public class ResponseResult
        {
            /// <summary>
            /// Public field behind ResponseDataList, so the serializer writes it as well. Assigning
            /// ResponseDataList replaces this list rather than adding to it.
            /// </summary>
            public List<Object> _dataList = new List<Object>();
            public List<Object> ResponseDataList
            {
                get { return _dataList; }
                set { _dataList = value; }
            }

            private String _ResponseDetails = null;  
            public String ResponseDetails
            { 
                get { return _ResponseDetails;}
                set { _ResponseDetails = value;}
            }

            private int _ResponseStatus = -1;
            public int ResponseStatus
            { 
                get {return _ResponseStatus;} 
                set {_ResponseStatus = value;}
            }
        }

    }
}
