using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Threading;
using BelreRio;

namespace SelnoRex
{
    /// <summary>
    /// Holds only static members, so the whole process shares one connection, one cached membership
    /// table and one clock estimate.
    /// </summary>
    public class ClientServerDataClass
    {
        /// <summary>
        /// Attempt count for the retrying wrappers. With _WaitTime at 1000 ms, a call that throws
        /// every time blocks its caller for about 10 s of sleeping plus the time of the 10 failed
        /// calls, because a pause also follows the last attempt.
        /// </summary>
        private static int _ForNum = 10;    //[2009-08-07] 用于连接服务器时的重试次数.

        /// <summary>
        /// Pause after each failed attempt, including the final one. It therefore adds to the total
        /// wait even when no further try follows.
        /// </summary>
        private static int _WaitTime = 1000; //每次间隔多久 重试  单位毫秒

        /// <summary>
        /// 公司版权
        /// </summary>
        public static string Company
        {
            get 
            {
                // Null here only means no proxy is set. Once SData is set, each read is a remote
                // call, and this getter has no catch, so a remote failure reaches the caller.
                if (SData == null)
                    return null;
                return SData.Company;
            }
        }

        /// <summary>
        /// The single proxy every wrapper goes through. ConnectServer assigns it and sets it back
        /// to null when a check fails, so a failed reconnect also turns every wrapper back into
        /// returning its default.
        /// </summary>
        static SelnoRex_RMT_Data.SelnoRex_RMT_Data SData = null;
        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <param name="serverIp">服务器IP</param>
        public static bool ConnectServer(string serverIp)
        {
            string _ServerIp = serverIp;
            // Name resolution is best effort. If it throws, the caller's string is put into the
            // URL exactly as given, and only the first resolved address is ever tried.
            try
            {
                IPAddress[] ipAddres = System.Net.Dns.GetHostAddresses(_ServerIp);
                // An IPv6 literal has to be bracketed inside a URL so its colons are not read as
                // the port separator. IPv4 results are used as plain text.
                _ServerIp = ipAddres[0].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? "[" + ipAddres[0] + "]" : ipAddres[0].ToString();    //解析域名
            }
            catch { }

            // At most two connection rounds, with a 1.5 s pause after each failed round, so an
            // unreachable server costs about 3 s plus the two failed calls before false is
            // returned.
            for (int fornum = 0; fornum < 2; fornum++)
            {
                try
                {
                    // Activator.GetObject only builds a remoting proxy for the URL on port 9661
                    // and sends nothing. The Company read below is the first real round trip and
                    // so acts as the connectivity test.
                    SData = (SelnoRex_RMT_Data.SelnoRex_RMT_Data)Activator.GetObject(
                        typeof(SelnoRex_RMT_Data.SelnoRex_RMT_Data),
                        "tcp://" + _ServerIp + ":" + 9661 + "/ZenroTorMESSRemotingClass");
                    // Any Company text other than the expected literal is handled like an
                    // unreachable server: SData goes back to null and the round counts as failed.
                    if (SData.Company != "quarotec(ZenroTor)")
                        SData = null;
                }
                catch { SData = null; }


                if (SData != null)
                {
                    // The clock thread is started at most once per process, on the first
                    // successful connect. Later reconnects reuse it, and it always reads whichever
                    // proxy SData holds at that moment.
                    if (SDateTimeThread == null)
                    {
                        SDateTimeThread = new Thread(ServerTimeAndLocalTime);
                        // Background, so it never keeps the process alive; its loop has no exit
                        // condition.
                        SDateTimeThread.IsBackground = true;
                        SDateTimeThread.Start();
                    }
                    // True is returned only when the proxy answered the Company check in this
                    // call, and SData then holds that proxy for all wrappers.
                    return true;
                }
                else
                    Thread.Sleep(1500);
            }
            // Reached after both rounds failed; SData is null at this point.
            return false;
        }
        /// <summary>
        /// 测试连接服务器
        /// </summary>
        /// <param name="serverIp">服务器Ip</param>
        /// <param name="isNew">是否重新测试,重新连接OR使用已有数据</param>
        /// <returns></returns>
        public static bool TestConnectServer(string serverIp, bool isNew)
        {
            // With isNew the given host is probed through a throwaway proxy and SData is never
            // touched. Otherwise the existing shared proxy is checked.
            if (isNew)
            {
                string _ServerIp = serverIp;
                try
                {
                    IPAddress[] ipAddres = System.Net.Dns.GetHostAddresses(serverIp);
                    // Same best-effort resolution and IPv6 bracketing as in ConnectServer, so both
                    // methods build identical URLs for the same input.
                    _ServerIp = ipAddres[0].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? "[" + ipAddres[0] + "]" : ipAddres[0].ToString();    //解析域名
                }
                catch { }

                try
                {
                    SelnoRex_RMT_Data.SelnoRex_RMT_Data OSData = (SelnoRex_RMT_Data.SelnoRex_RMT_Data)Activator.GetObject(
                        typeof(SelnoRex_RMT_Data.SelnoRex_RMT_Data),
                        "tcp://" + _ServerIp + ":" + 9661 + "/ZenroTorMESSRemotingClass");
                    // True only for the expected company text. An exception while building or
                    // calling the proxy falls through to the final false.
                    if (OSData.Company == "quarotec(ZenroTor)")
                        return true;
                    else
                        return false;
                }
                catch { }
            }
            else
            {
                try
                {
                    // If SData is null, the member access throws and the catch turns that into
                    // false, the same result as a remote failure.
                    if (SData.Company == "quarotec(ZenroTor)")
                        return true;
                }
                catch { }
            }
            return false;
        }
        /// <summary>
        /// 释放连接
        /// </summary>
        public static void Dispose()
        {
            // Asks the remote object to dispose itself. Any error, including a connection that is
            // already gone, is swallowed.
            try
            {
                if (SData == null)
                    return;
                SData.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Estimated server time, seeded with the local clock when the class loads. It only starts
        /// moving once ConnectServer has started the clock thread.
        /// </summary>
        static DateTime SDateTime = DateTime.Now;
        /// <summary>
        /// The single clock thread; null until the first successful ConnectServer.
        /// </summary>
        static Thread SDateTimeThread = null;
        /// <summary>
        /// 获取服务器时间
        /// </summary>
        public static DateTime GetServerDateTime
        {
            // Returns the last estimate without a remote call, so reads are cheap and never throw.
            get { return SDateTime; }
        }
        private static void ServerTimeAndLocalTime()
        {
            while (true)
            {
                //重新修正服务器时间.
                try
                {
                    // Local time is written first so that, if the remote read below throws, this
                    // cycle's estimate falls back to the client clock instead of keeping an older
                    // value.
                    SDateTime = DateTime.Now;
                    SDateTime = SData.SubServerDateTime;
                }
                catch { }
                //进行300秒的时间监测,完毕后再重新校正.
                try
                {
                    // Between syncs the value advances by exactly one second per loop, whatever
                    // the actual sleep length. The 300 loops give about five minutes before the
                    // next server read replaces it.
                    for (int I = 0; I < 300; I++)
                    {
                        Thread.Sleep(1000);
                        SDateTime = SDateTime.AddMilliseconds(1000);
                    }
                }
                catch { }
            }
        }

        #region 客户端好友管理类
        /// <summary>
        /// 强制重置或检查好友数据完整性(检查好友列表是否丢失)
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static bool ClientUserFriendGetReset(string userNo)
        {
            // False covers both "not connected" and "all 10 attempts threw", as well as a false
            // answer from the server. A server that is down for every try costs about 10 s before
            // false comes back.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    // The first call that returns without throwing ends the loop, whatever it
                    // returned.
                    return SData.ClientUserFriendGetReset(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        public static DataTable ClientUserFriendGetList(string userNo)
        {
            // Standard retry wrapper. Only an exception leads to another try, so a null table sent
            // by the server is returned at once, just like the null from the fallback path.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendGetList(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }

        public static DataTable ClientUserFriendGetList(string userNo, string FriendGroupId)
        {
            // Same pattern restricted to one friend group. Null means not connected, every attempt
            // threw, or the server itself answered null.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendGetList(userNo, FriendGroupId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        public static DataTable ClientUserFriendGetSubList(string userNo, string FriendGroupId)
        {
            // Passes the group id through unchanged. Retries and the null default follow the
            // standard wrapper.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendGetSubList(userNo, FriendGroupId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }

        public static DataTable ClientUserFriendGetOnlineList(string userNo)
        {
            // Online friends of the user. A server answer is never filtered or cached here; each
            // call is a fresh remote query.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendGetOnlineList(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        public static DataTable ClientUserFriendGetGroupList(string userNo)
        {
            // Returns the server's group table as is. Null means not connected, all attempts
            // failed, or the server itself answered null.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendGetGroupList(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        public static bool ClientUserFriendGroupAdd(string userNo, string FriendGroupId, string PFriendGroupId, string FriendGroupName, string FriendGroupSort)
        {
            // All five group fields are forwarded unchanged. If an earlier attempt reached the
            // server before throwing, the next attempt sends the same add again.
            if (SData == null) return false;

            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendGroupAdd(userNo, FriendGroupId, PFriendGroupId, FriendGroupName, FriendGroupSort);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        public static bool ClientUserFriendGroupModify(string userNo, string FriendGroupId, string PFriendGroupId, string FriendGroupName, string FriendGroupSort)
        {
            // Same shape as ClientUserFriendGroupAdd. The success flag is whatever the server
            // reports, or false after 10 failed tries.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendGroupModify(userNo, FriendGroupId, PFriendGroupId, FriendGroupName, FriendGroupSort);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 删除用户好友组
        /// </summary>
        /// <param name="userNo">用户帐号</param>
        /// <param name="FriendGroupId">好友组Id</param>
        /// <returns></returns>
        public static bool ClientUserFriendGroupDelete(string userNo, string FriendGroupId)
        {
            // Standard retry wrapper; false on no connection, on all attempts throwing, or on a
            // false server answer.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendGroupDelete(userNo, FriendGroupId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        public static bool ClientUserFriendAdd(string userNo, string FriendId, string FriendRemarkName, string FriendGroupId)
        {
            // Sends the friend id, remark name and target group in one call. There is no local
            // check that the group exists.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendAdd(userNo, FriendId, FriendRemarkName, FriendGroupId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }

        /// <summary>
        /// 同时查询用户的好友组及其他登录配置等信息(当前未提供,始终返回null).
        /// </summary>
        /// <param name="userNo">指定查询的用户ID</param>
        /// <returns></returns>
        public static string[] ClientUserOtherFrientReset(string userNo)
        {
            // No remote call is made and SData is not consulted.
            return null;
        }
        public static bool ClientUserFriendDelete(string userNo, string FriendId)
        {
            // Two-argument delete; the overload below also forwards an IsOtherUser flag to the
            // server.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendDelete(userNo, FriendId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        public static bool ClientUserFriendDelete(string userNo, string FriendId, bool IsOtherUser)
        {
            // IsOtherUser is passed through untouched. Retries and the false default match the
            // other wrappers.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendDelete(userNo, FriendId, IsOtherUser);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        public static bool ClientUserFriendAddRequest(string cid, string cDetail, string cRemarkName, string cFriendGroupId, string userNo, string toUserNo)
        {
            // Forwards all six request fields in their given order. The request id cid is supplied
            // by the caller, not generated here.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendAddRequest(cid, cDetail, cRemarkName, cFriendGroupId, userNo, toUserNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        public static bool ClientUserFriendSetRequest(string cid, string cstate)
        {
            // Sets the state of the request identified by cid; the cstate text is sent as given.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendSetRequest(cid, cstate);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        public static bool ClientUserFriendSetRequest(string cid, string cstate, string credetail)
        {
            // Like the two-argument overload but also sends a reply text for the request.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendSetRequest(cid, cstate, credetail);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        public static bool ClientUserFriendSetRequestFinish(string cid)
        {
            // Marks request cid finished on the server. False when not connected or after all
            // retries fail.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendSetRequestFinish(cid);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }

        public static bool ClientUserFriendSetRequestFinish(string cid, string cstate)
        {
            // Finish variant that also sends a state value. Same retry and default behaviour.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendSetRequestFinish(cid, cstate);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        public static DataTable ClientUserFriendGetRequest(string cid, string userNo)
        {
            // Looks up one request by cid for userNo; null when not connected or after all retries
            // fail.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendGetRequest(cid, userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }

        public static DataTable ClientUserFriendGetRequest(string userNo, bool IsSender)
        {
            // IsSender selects the server-side view of the user's requests; the flag is not
            // interpreted here.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendGetRequest(userNo, IsSender);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
     
        public static bool ClientUserFriendExist(string userNo, string FriendId)
        {
            // False is also what a disconnected client gets, so "not a friend" and "no connection"
            // look the same to the caller.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientUserFriendExist(userNo, FriendId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        public static bool ClientModifyUserFriendGroup(string userNo, string FriendId, string FriendGroupId)
        {
            // Moves a friend into another group on the server. There is no local cache to update.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientModifyUserFriendGroup(userNo, FriendId, FriendGroupId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }

        /// <summary>
        /// 修改好友登录工作通知及消息不接收的设置
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="FriendId"></param>
        /// <param name="onlinePrompt">是否接收登录组通知</param>
        /// <param name="stopMessage">是否接收该用户消息</param>
        /// <returns></returns>
        public static bool ClientModifyFriendOtherSet(string userNo, string FriendId, string onlinePrompt, string stopMessage)
        {
            // onlinePrompt and stopMessage are strings, not booleans, and are forwarded without
            // checking.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientModifyFriendOtherSet(userNo, FriendId, onlinePrompt, stopMessage);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        #endregion

        #region 客户端用户管理类
        /// <summary>
        /// 显示客户端用户指定服务器别名
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static string ClientGetUserServerName(string userNo)
        {
            // One attempt with no retry and no null check. If SData is null the member access
            // throws and the catch returns null, as it does for any remote failure.
            try
            {
                return SData.ClientGetUserServerName(userNo);
            }
            catch { }

            return null;
        }
        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="userPass">用户密码</param>
        /// <param name="user_online">登录类型</param>
        /// <returns>返回登录结果以及用户登录信息</returns>
        public static int ClientUserLogin(string userNo, string userPass, string user_online)
        {
            try
            {
                // -1 serves as the "no result" value, both for no connection and after every
                // attempt has thrown.
                if (SData == null)
                    return -1;

                for (int I = 0; I < _ForNum; I++)
                {
                    try
                    {
                        // Adds the machine identity and client version from ClientStaticDataClass
                        // and the standard class to the credentials. The server's integer result
                        // is returned as is.
                        return SData.ClientUserLogin(userNo, userPass, user_online,
                            ClientStaticDataClass.UserMac, ClientStaticDataClass.ComputerName,
                            BelreRio.SelnoRex_Standard_Class.ClientVesion);
                     
                    }
                    catch {}

                    // Exceptions inside the loop are dropped without reaching RecordLog, so failed
                    // logins leave no trace here.
                    Thread.Sleep(_WaitTime);
                }
            }
            catch { }

            return -1;
        }
        /// <summary>
        /// 用户注销
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="userPass">用户密码</param>
        /// <returns></returns>
        public static bool ClientUserLogoff(string userNo, string userPass)
        {
            // Only an exception outside the retry loop reaches RecordLog; failures of the remote
            // call itself are swallowed inside the loop.
            try
            {
                if (SData == null)
                    return false;
               for (int I = 0; I < _ForNum; I++)
               {
                   try
                   {
                       // Each attempt sends the same credentials, so a logoff that reached the
                       // server before its reply was lost is sent again.
                       return SData.ClientUserLogoff(userNo, userPass);
                        
                   }
                   catch {}
                   Thread.Sleep(_WaitTime);
               }
            }
            catch(Exception e) {
                RecordLog(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// 获取用户在线状态
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static Int32 ClientGetUserOnlineState(string userNo)
        {
            // 0 is returned both when not connected and after all retries fail. Callers cannot
            // tell that apart from a server state value of 0.
            if (SData == null) return 0;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientGetUserOnlineState(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return 0;
        }
        /// <summary>
        /// 用户设置为离线
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static bool ClientSetUserOutline(string userNo)
        {
            try
            {
                // A single attempt with no retry, unlike most wrappers. Any exception gives false.
                if (SData == null)
                    return false;
                return SData.ClientSetUserOutline(userNo);
            }
            catch { }
            return false;
        }
        /// <summary>
        /// 设置用户IP地址
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="ip">IP地址</param>
        /// <returns></returns>
        public static bool ClientUserSetIpAddress(string userNo, string ip)
        {
            // Retries up to _ForNum times, but exceptions are not passed to RecordLog.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientUserSetIpAddress(userNo, ip);
                }
                catch { }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 修改用户说明
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="userPass">用户密码</param>
        /// <param name="Detail">新的说明</param>
        /// <returns></returns>
        public static bool ClientModifyUserDetail(string userNo, string userPass, string Detail)
        {
            // Sends the password with the new detail text. Retry and logging behaviour match
            // ClientUserSetIpAddress.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientModifyUserDetail(userNo, userPass, Detail);
                }
                catch { }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 获取用户Id
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static string ClientGetUserNo(string userNo)
        {
            // Returns the server's answer for the given number; null on no connection or after 10
            // failed tries, with no logging.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetUserNo(userNo);
                }
                catch { }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }

        /// <summary>
        /// Shared by both ClientSetUserOnline overloads, so only one online notification is in
        /// progress at a time. A caller that retries for up to 10 s holds the lock for that whole
        /// time.
        /// </summary>
        private static object ClientSetUserOnline_Obj = new object();

        /// <summary>
        /// 通知服务器用户已经登录
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="user_online">在线类型</param>
        /// <returns></returns>
        public static bool ClientSetUserOnline(string userNo, string user_online)
        {
            // The null check sits inside the lock, so it sees the proxy as it is once this caller
            // gets its turn.
            lock (ClientSetUserOnline_Obj)
            {
                if (SData == null) return false;
                for (int I = 0; I < _ForNum; I++)
                {
                    try
                    {
                        // Adds only the MAC address to the user and online type; the overload
                        // below also sends computer name, version and IP.
                        return ((SData.ClientSetUserOnline(userNo, user_online, ClientStaticDataClass.UserMac)));
                    }
                    catch (Exception E)
                    {
                        RecordLog(E.ToString());
                    }
                    Thread.Sleep(_WaitTime);
                }
                return false;
            }
        }


        /// <summary>
        /// 通知服务器用户已经登录[2009-11-21]  增加计算机名.
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="user_online">在线类型</param>
        /// <param name="clientIp">真实的IP地址</param>
        /// <returns></returns>
        public static bool ClientSetUserOnline(string userNo, string user_online, string clientIp)
        {
            lock (ClientSetUserOnline_Obj)
            {
                if (SData == null) return false;
                // Null or empty IP text is replaced with the fixed placeholder string before
                // sending.
                if (clientIp == null || clientIp == "") clientIp = "未知";
                // Any value longer than 25 characters also becomes the placeholder. A 26-character
                // string is replaced, while one of 25 characters or fewer is sent unchanged.
                if (clientIp.Length > 25) clientIp = "未知";

                for (int I = 0; I < _ForNum; I++)
                {
                    try
                    {
                        // All six values go in one remote call. The MAC and computer name come
                        // from ClientStaticDataClass at the time of each attempt.
                        return ((SData.ClientSetUserOnline(userNo, user_online, 
                            ClientStaticDataClass.UserMac, ClientStaticDataClass.ComputerName,
                            BelreRio.SelnoRex_Standard_Class.ClientVesion,clientIp)));
                    }
                    catch (Exception E)
                    {
                        RecordLog(E.ToString());
                    }
                    Thread.Sleep(_WaitTime);
                }
                return false;
            }
        }
        /// <summary>
        /// 修改好友备注名称
        /// </summary>
        /// <param name="userNo">用户Id</param>
        /// <param name="FriendId">好友ID</param>
        /// <param name="RemarkName">新的备注名称</param>
        /// <returns></returns>
        public static bool ClientModifyFriendRemarkName(string userNo, string FriendId, string RemarkName)
        {
            // Standard retry wrapper for renaming a friend's remark; false on no connection or
            // exhausted retries.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientModifyFriendRemarkName(userNo, FriendId, RemarkName);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="userPass">用户密码</param>
        /// <param name="userdt">新的用户信息</param>
        /// <returns></returns>
        public static bool ClientModifyUserInfo(string userNo, string userPass, DataTable userdt)
        {
            // The whole DataTable is sent to the server as the new user data. Nothing in it is
            // checked here.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientModifyUserInfo(userNo, userPass, userdt);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 修改用户密码
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="userPass">原密码</param>
        /// <param name="newPass">新的密码</param>
        /// <returns></returns>
        public static bool ClientModifyUserPassword(string userNo, string userPass, string newPass)
        {
            // Old and new password are sent together. A false result may mean the server rejected
            // the change or that the call never got through.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientModifyUserPassword(userNo, userPass, newPass);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 获取好友信息
        /// </summary>
        /// <param name="friendid">好友Id</param>
        /// <returns></returns>
        public static DataTable ClientGetFriendInfo(string userNo, string friendid)
        {
            // Returns the server's table for one friend; null on no connection or after 10 failed
            // attempts.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetFriendInfo(userNo, friendid);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 客户端获取我的信息
        /// </summary>
        /// <param name="userNo">用户帐号</param>
        /// <returns></returns>
        public static DataTable ClientGetMyInfo(string userNo)
        {
            // Returns the current user's details as a DataTable; same retry and null default.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetMyInfo(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 客户端获取我的信息(返回经过序列化的DataTable)
        /// </summary>
        /// <param name="userNo">用户帐号</param>
        /// <returns>返回经过序列化的DataTable</returns>
        public static string ClientGetMyInfoModifyStr(string userNo)
        {
            // String variant of ClientGetMyInfo that returns the server's serialized form without
            // decoding it.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetMyInfoModifyStr(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取用户头像
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static byte[] ClientGetUserIcon(string userNo)
        {
            // Returns the raw icon bytes as sent. Null means no connection, exhausted retries, or
            // a null server answer.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetUserIcon(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取用户头像大图片
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static byte[] ClientGetUserPhoto(string userNo)
        {
            // Larger photo counterpart of ClientGetUserIcon, with the same retry and null
            // behaviour.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetUserPhoto(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 设置用户头像
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static bool ClientSetUserIcon(string userNo, string userPass, byte[] bytes)
        {
            // Uploads the icon bytes with the password. A retry resends the full array each time.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientSetUserIcon(userNo, userPass, bytes);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 设置用户头像大图片
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static bool ClientSetUserPhoto(string userNo, string userPass, byte[] bytes)
        {
            // Photo upload; each attempt sends the whole byte array again, so a large photo
            // multiplies traffic on retries.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientSetUserPhoto(userNo, userPass, bytes);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }

            return false;
        }
        /// <summary>
        /// 获取用户分组编号包括顶级分组
        /// </summary>
        /// <param name="userNo">用户编号</param>   
        /// <returns></returns>
        public static string[] ClientGetUserWorkGroup(string userNo)
        {
            // Always asks the server and never reads _WorkUserTable, unlike
            // ClientGetUserWorkGroupId.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientGetUserWorkGroup(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 读取用户归属的用户组名称集合[2010-02-27].
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static string[] ClientGetUserWorkGroup_Pro(string userNo,DataTable WorkGroupDt)
        {

            try
            {
                // Works only from the cached membership table, so it returns null until
                // ClientGetWorkGroupUserList() has loaded it.
                lock (_WorkUserTable_Ojb)
                {
                    if (_WorkUserTable == null)
                    {
                        return null;
                    }
                    // One row per membership, so a user in three groups gets three entries. An
                    // unknown user gives no rows and a null result.
                    DataRow[] WorkUserRows = _WorkUserTable.Select("UserNo='" + FilterValue(userNo) + "'");
                    if (WorkUserRows.Length == 0) return null;
                    string[] Rlt = new string[WorkUserRows.Length];
                    for (int i = 0; i < WorkUserRows.Length; i++)
                    {
                        string WorkGroupId = WorkUserRows[i]["WorkGroupId"].ToString();
                        // Each entry is the full path built from the caller's group table, in the
                        // order the membership rows were found.
                        Rlt[i] = ClientGetUserWorkGroupName(WorkGroupId, WorkGroupDt);
                    }
                    return Rlt;
                }
            }
            catch { }
            return null;
        }
        /// <summary>
        /// 通过用户组Id返回用户组名称
        /// </summary>
        /// <param name="wid"></param>
        /// <param name="WorkGroupDt"></param>
        /// <returns></returns>
        public static string ClientGetUserWorkGroupName(string wid,DataTable WorkGroupDt)
        {
            // Builds a backslash-separated path by recursing through PWorkGroupId until a parent
            // id of "1" is reached, which marks a top-level group. The parent chain must end at
            // such a row for the recursion to stop.
            string Rlt = null;
            try
            {
                DataRow[] drs = WorkGroupDt.Select("WorkGroupId ='" + FilterValue(wid) + "'");
                // An id missing from the table gives null. In a recursive call that null is joined
                // as an empty string, so an orphaned child named East comes out as a leading
                // backslash followed by East.
                if (drs.Length == 0) return Rlt;

                string PWid = drs[0]["PWorkGroupId"].ToString();
                Rlt = drs[0]["WorkGroupName"].ToString();
                if (drs[0]["PWorkGroupId"].ToString() != "1")   //还需要判断是否有父项，如果有，需要加上一项
                {
                    // Example: group 12, named East, has parent 7; group 7, named Sales, has
                    // parent "1". The call for 12 recurses once for 7 and returns Sales, then the
                    // result becomes Sales\East.
                    Rlt = ClientGetUserWorkGroupName(PWid, WorkGroupDt) + "\\" + Rlt;
                }
            }
            catch { }
            return Rlt;
        }
        /// <summary>
        /// 读取用户所在用户组的完整路径
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static string[] ClientGetUserWorkGroupInfo(string userNo)
        {
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetUserWorkGroupInfo(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取用户归属的群组编号集合
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <returns></returns>
        public static string[] ClientGetUserWorkGroupId(string userNo)
        {
            try
            {
                string[] Rlt = null;
                lock (_WorkUserTable_Ojb)
                {
                    // The cache is tried first. Rlt is only allocated when at least one row
                    // matches, so a user with no cached rows leaves it null and falls through to
                    // the server call below.
                    if (_WorkUserTable != null)
                    {
                        DataRow[] drs = _WorkUserTable.Select("UserNo='" + FilterValue(userNo) + "'");
                        for (int i = 0; i < drs.Length; i++)
                        {
                            if (Rlt == null) Rlt = new string[drs.Length];
                            Rlt[i] = drs[i]["WorkGroupId"].ToString();
                        }
                        if (Rlt != null) return Rlt;
                    }
                }
            }
            catch { }

            // Server fallback, used when the cache is empty, the user has no cached rows, or the
            // cache lookup threw.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetUserWorkGroupId(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取用户组用户上限
        /// </summary>
        /// <param name="workGroupId"></param>
        /// <returns></returns>
        public static string ClientGetUserWorkGroupRestrict(string workGroupId)
        {
            // Returns the server's limit value as a string without parsing it; null on failure.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetUserWorkGroupRestrict(workGroupId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
     
        /// <summary>
        /// 获取工作组列表
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientGetWorkGroupList()
        {
            // Full work-group table from the server. Nothing here caches it, so each call is a
            // fresh query.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetWorkGroupList();
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取指定工作组下的用户列表
        /// </summary>
        /// <param name="workgroupid">工作组Id</param>
        /// <returns></returns>
        public static DataTable ClientGetWorkGroupUserList(string workgroupid)
        {
            // Unlike the plain wrappers, a null table from the server does not end the loop: it
            // falls through to the sleep and is retried like a failure.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    DataTable dt = SData.ClientGetWorkGroupUserList(workgroupid);
                    if (dt != null)
                    {
                        //过滤最顶层用户
                        try
                        {
                            // When this user is level 5, hiding is on and the requested group is
                            // not one of the user's own groups, every level 1 or 2 row is removed.
                            // Within one of the user's own groups those rows stay visible.
                            List<string> ClientWorkGroupId = new List<string>(ClientStaticDataClass.UserWorkGroupId);
                            if (ClientStaticDataClass.IsHideTopUser && ClientStaticDataClass.UserNode._UserLevel == 5 && !ClientWorkGroupId.Contains(workgroupid))//过滤
                            {
                                //主管用户过滤
                                DataRow[] drTop = dt.Select("UserLevel = 1 Or UserLevel = 2");
                                foreach (DataRow dr in drTop)
                                {
                                    // Delete only marks a row as deleted; the AcceptChanges call
                                    // after the loop removes the marked rows from the table
                                    // physically.
                                    dr.Delete();
                                }
                                dt.AcceptChanges();
                            }
                        }
                        catch { }
                        return dt;
                    }
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }

        /// <summary>
        /// Process-wide membership cache with one row per user and work group. Reads and writes
        /// made through this class take _WorkUserTable_Ojb, but it is also public and can be
        /// reached without the lock.
        /// </summary>
        public static DataTable _WorkUserTable = null;

        /// <summary>
        /// Guards _WorkUserTable in every method of this class that reads or changes it.
        /// </summary>
        private static object _WorkUserTable_Ojb = new object();

        /// <summary>
        /// First call loads the membership table; later calls only refresh online state, so
        /// membership changes made after the first load are not picked up here.
        /// </summary>
        public static void ClientGetWorkGroupUserList
()
        {
            // A single attempt with no retry loop. The remote calls below run while the lock is
            // held, so cache readers wait for the network.
            if (SData == null) return;
            try
            {
                lock (_WorkUserTable_Ojb)
                {
                    if (_WorkUserTable != null)
                    {
                        // Refresh path: each user's state is first set to 3, then overwritten from
                        // the server's online list, so 3 marks anyone absent from that list. A
                        // null list ends the refresh before any row is changed.
                        DataTable dt = SData.ClientGetOnlineUserList();
                        if (dt == null) return;
                        for (int i = 0; i < _WorkUserTable.Rows.Count;i++)
                        {
                            _WorkUserTable.Rows[i]["UserOnline"] = 3;
                        }
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // All rows of the user are updated, since a user in several groups has
                            // one row per group.
                            DataRow[] datarows = _WorkUserTable.Select("UserNo ='" + FilterValue(dt.Rows[i]["UserNo"].ToString()) + "'");
                            foreach (DataRow dr in datarows)
                            {
                                dr["UserOnline"] = dt.Rows[i]["UserOnline"];
                            }
                        }
                        // Commits the edits so later Select calls see them as ordinary rows, not
                        // pending changes.
                        _WorkUserTable.AcceptChanges();
                        dt.Dispose();
                        return;
                    }
                    // Load path. If the server returns null, the cache stays null and the next
                    // call tries the load again.
                    DataTable UserDt = SData.ClientGetWorkGroupUserList();
                    if (UserDt != null)
                    {
                        _WorkUserTable = UserDt;
                    }

                    try
                    {
                        if (ClientStaticDataClass.IsHideTopUser && ClientStaticDataClass.UserNode._UserLevel == 5)//过滤
                        {
                            //主管用户过滤
                            List<string> ClientWorkGroupId = new List<string>(ClientStaticDataClass.UserWorkGroupId);
                            DataRow[] drTop = _WorkUserTable.Select("UserLevel = 1 Or UserLevel = 2");
                            foreach (DataRow dr in drTop)
                            {
                                // Here, unlike the per-group list, a hidden-level user is kept
                                // when the row's own WorkGroupId is one of the current user's
                                // groups, and removed otherwise.
                                if (!ClientWorkGroupId.Contains(dr["WorkGroupId"].ToString()))
                                    dr.Delete();
                            }
                            _WorkUserTable.AcceptChanges();
                        }
                    }
                    catch { }
                }
               
            }
            catch 
            {
            }
        }

        public static int[] ClientGetWorkGroupOnlineUserCount(string workgroupid)
        {
            // Slot 0 is the online count and slot 1 is the total count for the group. Both stay 0
            // when the cache is not loaded or the lookup throws.
            int[] iRlt = new int[2];
            iRlt[0] = 0;
            iRlt[1] = 0;
            try
            {
                lock (_WorkUserTable_Ojb)
                {
                    if (_WorkUserTable == null) return iRlt;
                    // Online means UserOnline is neither 3, nor 0, nor null. For example, five
                    // rows with states 1, 1, 3, 0 and null give an online count of 2 and a total
                    // of 5.
                    DataRow[] drs = _WorkUserTable.Select("WorkGroupId = '" + FilterValue(workgroupid) + "' And UserOnline <>3 And UserOnline <>0 And UserOnline IS NOT NULL");
                    iRlt[0] = drs.Length;
                    drs = _WorkUserTable.Select("WorkGroupId = '" + FilterValue(workgroupid) + "'");
                    iRlt[1] = drs.Length;
                }
            }
            catch { }
            return iRlt;
        }

        public static void ClientGetWorkGroupUserList_SetUserOnline(string userNo, int online)
        {
            try
            {
                lock (_WorkUserTable_Ojb)
                {
                    // A no-op until the cache has been loaded. Every membership row of the user
                    // gets the new state.
                    if (_WorkUserTable == null) return;
                    DataRow[] drs = _WorkUserTable.Select("UserNo='" + FilterValue(userNo) + "'");
                    foreach (DataRow dr in drs)
                    {
                        dr["UserOnline"] = online;
                    }
                    _WorkUserTable.AcceptChanges();
                }
            }
            catch { }
        }

        public static int ClientGetWorkGroupUserList_GetUserOnline(string userNo)
        {
            try
            {
                lock (_WorkUserTable_Ojb)
                {
                    // -100 is returned when there is no cache, no row for the user, or a value
                    // that cannot be parsed, such as text that is not a whole number.
                    if (_WorkUserTable == null) return -100;
                    DataRow[] drs = _WorkUserTable.Select("UserNo='" + FilterValue(userNo) + "'");
                    if (drs.Length == 0) return -100;
                    // A database null converts to an empty string here and is reported as 0. Only
                    // the first membership row is read.
                    if (drs[0]["UserOnline"].ToString() == "") return 0;
                    return int.Parse(drs[0]["UserOnline"].ToString());
                }
            }
            catch { }
            return -100;
        }

        /// <summary>
        /// 将值转义为可安全用于DataTable筛选表达式的字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string FilterValue(string value)
        {
            // Null becomes the empty string, so a null user number matches rows whose value is
            // empty.
            if (value == null) return "";
            // Each single quote is doubled so the value stays inside the quoted literal of a
            // DataTable.Select expression; for example O'Neil is sent as O''Neil.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 用户搜索
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="userName">用户姓名</param>
        /// <param name="useronline">用户在线</param>
        /// <param name="startNum">开始位置</param>
        /// <param name="endNum">结束位置</param>
        /// <returns></returns>
        public static DataTable ClientSearchUserList(string userNo, string userName, bool useronline, int startNum, int endNum)
        {
            // Paged search between startNum and endNum. As in the per-group list, a null table is
            // retried like a failure.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    DataTable dt = SData.ClientSearchUserList(userNo, userName, useronline, startNum, endNum);
                    if (dt != null)
                    {
                        //过滤最顶层用户
                        try
                        {
                            // This hides every level 1 and 2 user from a level 5 searcher, with no
                            // exception for the searcher's own groups.
                            if (ClientStaticDataClass.IsHideTopUser && ClientStaticDataClass.UserNode._UserLevel == 5)//过滤
                            {
                                //主管用户过滤
                                DataRow[] drTop = dt.Select("UserLevel = 1 Or UserLevel = 2");
                                foreach (DataRow dr in drTop)
                                {
                                    dr.Delete();
                                }
                                dt.AcceptChanges();
                            }
                        }
                        catch { }
                        return dt;
                    }
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 用户搜索
        /// </summary>
        /// <param name="workGroup">工作组</param>
        /// <param name="userSex">性别</param>
        /// <param name="userTel">办公电话</param>
        /// <param name="userMobile">用户手机</param>
        /// <param name="userZW">用户职位</param>
        /// <param name="userMail">用户邮件</param>
        /// <param name="useronline">在线状态</param>
        /// <param name="startNum">起始位置</param>
        /// <param name="endNum">结束位置</param>
        /// <returns></returns>
        public static DataTable ClientSearchUserList(string workGroup, int userSex, string userTel, string userMobile, string userZW, string userMail, bool useronline, int startNum, int endNum)
        {
            // Field-based search that forwards every criterion and the paging range unchanged.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    DataTable dt = SData.ClientSearchUserList(workGroup, userSex, userTel, userMobile, userZW, userMail, useronline, startNum, endNum);
                    if (dt != null)
                    {
                        //过滤最顶层用户
                        try
                        {
                            // Same unconditional hiding as the other searches, applied after the
                            // server's paging. A page can therefore hold fewer rows than the range
                            // asked for.
                            if (ClientStaticDataClass.IsHideTopUser && ClientStaticDataClass.UserNode._UserLevel == 5)//过滤
                            {
                                //主管用户过滤
                                DataRow[] drTop = dt.Select("UserLevel = 1 Or UserLevel = 2");
                                foreach (DataRow dr in drTop)
                                {
                                    dr.Delete();
                                }
                                dt.AcceptChanges();
                            }
                        }
                        catch { }
                        return dt;
                    }
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 用户搜索
        /// </summary>
        /// <param name="workGroup">工作组</param>
        /// <param name="userNo">用户编号</param>
        /// <param name="userName">用户姓名</param>
        /// <returns></returns>
        public static DataTable ClientSearchUserList(string workGroup, string userNo, string userName)
        {

            // Search by work group, number and name. Null tables are retried, and the filtering
            // matches the other search overloads.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    DataTable dt = SData.ClientSearchUserList(workGroup, userNo, userName);
                    if (dt != null)
                    {
                        //过滤最顶层用户
                        try
                        {
                            // Any exception inside the filter block is dropped, and the table is
                            // returned with whatever rows are left.
                            if (ClientStaticDataClass.IsHideTopUser && ClientStaticDataClass.UserNode._UserLevel == 5) //过滤
                            {
                                //主管用户过滤
                                DataRow[] drTop = dt.Select("UserLevel = 1 Or UserLevel = 2");
                                foreach (DataRow dr in drTop)
                                {
                                    dr.Delete();
                                }
                                dt.AcceptChanges();
                            }
                        }
                        catch { }
                        return dt;
                    }
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }


        /// <summary>
        /// 用户搜索(提供一个搜索文本框式的搜索，同时搜索工号，姓名，拼音，职位[2010-12-15])
        /// </summary>
        /// <param name="searchtxt">搜索文本</param>
        /// <returns></returns>
        public static DataTable ClientSearchUserList(string searchtxt)
        {

            // Single-text search; the text is sent unchanged and the server decides which fields
            // to match.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    DataTable dt = SData.ClientSearchUserList(searchtxt);
                    if (dt != null)
                    {
                        //过滤最顶层用户
                        try
                        {
                            // Same level 5 hiding as the other search overloads.
                            if (ClientStaticDataClass.IsHideTopUser && ClientStaticDataClass.UserNode._UserLevel == 5) //过滤
                            {
                                //主管用户过滤
                                DataRow[] drTop = dt.Select("UserLevel = 1 Or UserLevel = 2");
                                foreach (DataRow dr in drTop)
                                {
                                    dr.Delete();
                                }
                                dt.AcceptChanges();
                            }
                        }
                        catch { }
                        return dt;
                    }
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 用户查询
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="pass">用户密码</param>
        /// <returns></returns>
        public static DataTable ClientGetAllUserList(string userNo, string pass)
        {
            // Password-checked full user list, returned without the top-user filtering applied to
            // the searches.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientGetAllUserList(userNo, pass);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取在线用户列表
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientGetOnlineUserList(Int32 startNum, Int32 endNum)
        {
            // Paged online list. The result is not merged into _WorkUserTable; only
            // ClientGetWorkGroupUserList() refreshes the cache.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetOnlineUserList(startNum, endNum);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取在线用户数量
        /// </summary>
        /// <returns></returns>
        public static Int32 ClientGetOnlineUserListCount()
        {
            // 0 is returned both when nobody is online and when the call could not be made.
            if (SData == null) return 0;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetOnlineUserListCount();
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return 0;
        }
        /// <summary>
        /// 获取全部登录用户列表数量
        /// </summary>
        /// <returns></returns>
        public static Int32 ClientGetUserListCount()
        {
            // Count of all users; the same 0 default hides connection failures.
            if (SData == null) return 0;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetUserListCount();
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return 0;
        }
     
        /// <summary>
        /// 用户设置项数据读取
        /// </summary>
        /// <param name="userNo">用户帐号</param>
        /// <param name="ConfigItem">设置项列表</param>
        /// <returns></returns>
        public static String ClientGetUserConfig(String userNo, string ConfigItem)
        {
            // Reads one configuration item; null when not connected, after all retries fail, or
            // when the server answers null.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetUserConfig(userNo, ConfigItem);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 用户设置项数据写入
        /// </summary>
        /// <param name="userNo">用户帐号</param>
        /// <param name="userPass">用户密码</param>
        /// <param name="ConfigItem">用户设置项</param>
        /// <param name="ConfigItemValue">用户设置值</param>
        /// <returns></returns>
        public static bool ClientSetUserConfig(String userNo, string userPass, string[] ConfigItem, string[] ConfigItemValue)
        {
            // ConfigItem and ConfigItemValue are paired by position, and both arrays are sent as
            // given.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientSetUserConfig(userNo, userPass, ConfigItem, ConfigItemValue);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        #endregion

        #region 反向连接端口映射服务器相关
        /// <summary>
        /// 本机是否需要使用端口映射服务器
        /// </summary>
        /// <returns></returns>
        public static bool ClientGetMappingPortServerIsExists()
        {
            // True only when the server list has at least one row. Null, an empty table and a
            // failed call all give false.
            DataTable dt = ClientGetMappingPortServerList();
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
        /// <summary>
        /// 获取端口映射服务器列表
        /// </summary>
        /// <returns></returns>
        private static DataTable ClientGetMappingPortServerList()
        {
            // Standard retry wrapper used by the two mapping-server helpers around it.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetMappingPortServerList();
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取一个映射端口服务器地址
        /// </summary>
        /// <returns></returns>
        public static string ClientGetMappinPortServerAddress()
        {
            // The main server address is the fallback for no list, an empty list, or any error
            // while reading a row.
            string Rlt = ClientStaticDataClass.ServerIp;
            try
            {
                DataTable dt = ClientGetMappingPortServerList();
                if (dt == null)
                {
                   return ClientStaticDataClass.ServerIp;
                }
                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return ClientStaticDataClass.ServerIp;
                }
                Random r = new Random();
                // Random.Next(n) returns 0 to n-1, so with three rows the index is 0, 1 or 2. Each
                // call picks again, which spreads clients across the servers.
                int num = r.Next(dt.Rows.Count);
                Rlt = dt.Rows[num]["MappingServerAddress"].ToString();

                dt.Dispose();
            }
            catch { }
            return Rlt;
        }
        #endregion

        #region 客户端消息管理
        /// <summary>
        /// 获取用户消息编号列表
        /// </summary>
        /// <param name="userNo">接收消息用户编号</param>
        /// <param name="userPass">接收用户密码</param>
        /// <returns></returns>
        public static string[] ClientGetMsgIdList(string userNo, string userPass)
        {
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    // Returns the server's id list as is; each id can then be passed to
                    // ClientGetMsgDetail.
                    return SData.ClientGetMsgIdList(userNo, userPass);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取消息编号对应的详细
        /// </summary>
        /// <param name="userNo">接收用户</param>
        /// <param name="CmdId">消息编号</param>
        /// <returns></returns>
        public static byte[] ClientGetMsgDetail(string userNo, string CmdId)
        {
            // Returns the message body as raw bytes. Decoding is left to the caller.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetMsgDetail(userNo, CmdId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 消息撤回
        /// </summary>
        /// <param name="username">用户名称</param>
        /// <param name="pass">用户登录密码</param>
        /// <param name="msgid">消息Id</param>
        /// <param name="isMsgGroup">是否是工作组消息</param>
        /// <returns>返回撤回是否成功</returns>
        public static bool ClientDoBackMsg(string username, string pass, string msgid, bool isMsgGroup)
        {
            // Recall request with the password and a group flag; false on no connection or
            // exhausted retries.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientDoBackMsg(username, pass, msgid, isMsgGroup);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }

            return false;
        }
        #endregion

        #region 中转文件服务器管理
        /// <summary>
        /// 客户端获取文件发送服务器地址
        /// </summary>
        /// <returns></returns>
        public static string ClientGetDocumentServerAddress(string userNoOrGroupId, bool IsUserOrMsgGroup)
        {
            // An empty or null server answer falls back to the main server address, so callers
            // always get some address.
            string Rlt = ClientGetDocumentServerList(userNoOrGroupId, IsUserOrMsgGroup);
            if (Rlt == null || Rlt == "") Rlt = ClientStaticDataClass.ServerIp;
            return Rlt;
        }
        /// <summary>
        /// 获取中转文件服务器地址
        /// </summary>
        /// <returns></returns>
        private static string ClientGetDocumentServerList(string userNo, bool IsUserOrMsgGroup)
        {
            // Passes the user or group id and the flag; the server chooses the relay address.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetDocumentServerList(userNo, IsUserOrMsgGroup);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
           return null;
        }
        /// <summary>
        /// 获取中转文件服务器列表
        /// </summary>
        /// <returns></returns>
        private static DataTable ClientGetDocumentServerList()
        {
            // Parameterless list variant with the standard retry and a null default.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetDocumentServerList();
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        #endregion

        #region 中转通知服务器
        /// <summary>
        /// 检查是否存在中转消息通知服务器
        /// </summary>
        /// <returns></returns>
        public static  bool ClientGetNotifyServerIsExists()
        {
            // Same row-count test as ClientGetMappingPortServerIsExists, applied to the
            // notification server list.
            DataTable dt = ClientGetNotifyServerList();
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
        /// <summary>
        /// 获取一个中转消息通知服务器地址
        /// </summary>
        /// <returns></returns>
        public static string ClientGetNotifyServerAddress()
        {
            // Mirrors ClientGetMappinPortServerAddress but reads the DServerAddress column. It
            // falls back to the main server address when there is no usable row or an error
            // occurs.
            string Rlt = ClientStaticDataClass.ServerIp;
            try
            {
                DataTable dt = ClientGetNotifyServerList();
                if (dt == null)
                {
                    return ClientStaticDataClass.ServerIp;
                }
                if (dt.Rows.Count == 0)
                {
                    dt.Dispose();
                    return ClientStaticDataClass.ServerIp;
                }
                Random r = new Random();
                // A uniform random choice among the listed servers, made fresh on every call.
                int num = r.Next(dt.Rows.Count);
                Rlt = dt.Rows[num]["DServerAddress"].ToString();
                
                dt.Dispose();
            }
            catch { }
            return Rlt;
        }
        /// <summary>
        /// 获取通知服务器列表
        /// </summary>
        /// <returns></returns>
        private static DataTable ClientGetNotifyServerList()
        {
            // Standard retry wrapper behind the two notification-server helpers.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {

                    return SData.ClientGetNotifyServerList();
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        #endregion

        #region 客户端文件发送接收管理类
        /// <summary>
        /// 客户端发送文件至用户
        /// </summary>
        /// <param name="sendid">发送编号</param>
        /// <param name="ShowText">显示文本</param>
        /// <param name="SendIsFile">是否是文件发送,如果不是文件发送即是屏幕截图发送</param>
        /// <param name="SendFileCount">发送文件总数</param>
        /// <param name="UserNo">接收用户</param>
        /// <param name="FromUserNo">发送用户</param>
        /// <returns></returns>
        public static bool ClientUserSendFileToUser(string sendid, string ShowText, Int32 SendIsFile, Int32 SendFileCount,
                        string UserNo, string FromUserNo)
        {
            // SendIsFile and SendFileCount are integers forwarded as given. A retry resends the
            // same sendid.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientUserSendFileToUser(sendid, ShowText, SendIsFile, SendFileCount, UserNo, FromUserNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }

        /// <summary>
        /// 客户端发送文件至多个用户
        /// </summary>
        /// <param name="sendid">发送编号</param>
        /// <param name="ShowText">显示文本</param>
        /// <param name="UserNo">接收用户列表</param>
        /// <param name="FromUserNo">发送用户</param>
        /// <returns></returns>
        public static bool ClientUserSendFileToGroupUser(string sendid, string ShowText, string[] UserNo,string FromUserNo)
        {
            // One call covers every receiver in UserNo; the server handles the fan-out.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientUserSendFileToGroupUser(sendid, ShowText, UserNo, FromUserNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }


        /// <summary>
        /// 客户端收到文件后，返回文件接收成功标志,中转服务器删除文件
        /// </summary>
        /// <param name="sendid">发送编号</param>
        /// <param name="UserNo">接收用户</param>
        /// <returns></returns>
        public static bool ClientUserSendFileRecv(string sendid, string UserNo)
        {
            // Receipt confirmation keyed by sendid and receiver, with the standard retries.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientUserSendFileRecv(sendid, UserNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 客户端获取接收文件列表
        /// </summary>
        /// <param name="userNo">接收用户</param>
        /// <returns></returns>
        public static DataTable ClientUserSendFileGetList(string userNo)
        {
            // Pending incoming file list; null when not connected or after all retries fail.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientUserSendFileGetList(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        #endregion

        #region 消息群组管理
        /// <summary>
        /// 创建消息群组
        /// </summary>
        public static bool ClientMsgGroupCreate(string msgGroupId, string msgGroupName, string msgGroupDetail, int msgGroupType, string userNo)
        {
            // The group id comes from the caller, so a retried create reuses the same id.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupCreate(msgGroupId, msgGroupName, msgGroupDetail, msgGroupType, userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 修改消息群组信息
        /// </summary>
        public static bool ClientMsgGroupModify(string msgGroupId, string msgGroupName, string msgGroupDetail, string msgGroupRemark, string userNo)
        {
            // Sends all editable fields together; false on no connection or exhausted retries.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupModify(msgGroupId, msgGroupName, msgGroupDetail, msgGroupRemark, userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 设置消息群组名称
        /// </summary>
        public static bool ClientMsgGroupSetName(string msgGroupId, string msgGroupName, string userNo)
        {
            // Renames the group; userNo is forwarded for the server's own checks.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupSetName(msgGroupId, msgGroupName, userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 设置用户在消息群组中的名称
        /// </summary>
        public static bool ClientMsgGroupSetUserName(string msgGroupId, string userNo, string MsgGroupUserName)
        {
            // Sets the user's display name within the group; standard retry wrapper.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupSetUserName(msgGroupId, userNo, MsgGroupUserName);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 删除消息群组
        /// </summary>
        public static bool ClientMsgGroupDel(string msgGroupId, string userNo)
        {
            // Group deletion request; the result is the server's flag or false.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupDel(msgGroupId, userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 向消息群组添加用户
        /// </summary>
        public static bool ClientMsgGroupAddUserTo(string msgGroupId, string userNo, string[] userNolist, int isAdmin)
        {
            // Adds every number in userNolist with one isAdmin value, so mixed roles need separate
            // calls.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupAddUserTo(msgGroupId, userNo, userNolist, isAdmin);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 从消息群组移除用户
        /// </summary>
        public static bool ClientMsgGroupRemoveUser(string msgGroupId, string userNo, string[] userNolist)
        {
            // Removes the listed users; userNo identifies the user making the request.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupRemoveUser(msgGroupId, userNo, userNolist);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 判断用户是否属于消息群组
        /// </summary>
        public static bool ClientMsgGroupIsGroupUser(string msgGroupId, string userNo)
        {
            // False also results from a failed connection, so it does not prove the user is
            // outside the group.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupIsGroupUser(msgGroupId, userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 设置消息群组用户的管理员身份
        /// </summary>
        public static bool ClientMsgGroupSetUserIsAdmin(string msgGroupId, string userNo, string[] userNolist, int isAdmin)
        {
            // Sets the admin flag for every listed user in one call.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupSetUserIsAdmin(msgGroupId, userNo, userNolist, isAdmin);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 按名称搜索消息群组
        /// </summary>
        public static DataTable ClientMsgGroupSearchList(string GroupName)
        {
            // Searches groups by name and returns the server's table unfiltered.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupSearchList(GroupName);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 按类型获取消息群组列表
        /// </summary>
        public static DataTable ClientMsgGroupGetList(int Grouptype)
        {
            // Overload chosen by int: lists groups of one type.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupGetList(Grouptype);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取用户所在的消息群组列表
        /// </summary>
        public static DataTable ClientMsgGroupGetList(string userNo)
        {
            // Overload chosen by string: lists the groups the user belongs to.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupGetList(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取消息群组用户列表
        /// </summary>
        public static DataTable ClientMsgGroupGetUserList(string msgGroupId)
        {
            // Full member table of one group.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupGetUserList(msgGroupId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取消息群组在线用户列表
        /// </summary>
        public static DataTable ClientMsgGroupGetOnlineUserList(string msgGroupId)
        {
            // Online members of one group, straight from the server without consulting
            // _WorkUserTable.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupGetOnlineUserList(msgGroupId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取消息群组消息列表
        /// </summary>
        public static DataTable ClientMsgGroupGetMsgList(string msgGroupId, string userNo)
        {
            // Single attempt with no retry loop; null on failure.
            if (SData == null) return null;
            try
            {
                return SData.ClientMsgGroupGetMsgList(msgGroupId, userNo);
            }
            catch (Exception E)
            {
                RecordLog(E.ToString());
            }
            return null;
        }
        /// <summary>
        /// 向消息群组发送消息
        /// </summary>
        public static bool ClientMsgGroupAddMsgTo(string msgGroupId, string msgId, string userNo, byte[] msgDetail, int msgType)
        {
            // True only for a non-empty, non-null result, which matches the empty-string failure
            // value of ClientMsgGroupAddMsgToPro.
            string Rlt = ClientMsgGroupAddMsgToPro(msgGroupId, msgId, userNo, msgDetail, msgType);
            if (Rlt != "" && Rlt != null) return true;
            return false;
        }
        /// <summary>
        /// 向消息群组发送消息,返回服务器结果,失败时返回空字符串
        /// </summary>
        public static string ClientMsgGroupAddMsgToPro(string msgGroupId, string msgId, string userNo, byte[] msgDetail, int msgType)
        {
            // Uses an empty string rather than null as its failure value.
            if (SData == null) return "";
            // Only two attempts here instead of _ForNum, so a dead server delays a sent message by
            // about 2 s rather than 10.
            for (int I = 0; I < 2; I++)
            {
                try
                {
                    return SData.ClientMsgGroupAddMsgToPro(msgGroupId, msgId, userNo, msgDetail, msgType);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return "";
        }
        /// <summary>
        /// 获取消息群组信息
        /// </summary>
        public static DataTable ClientMsgGroupInfo(string msgGroupId)
        {
            // Group details table, with the standard retry and a null default.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupInfo(msgGroupId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 设置消息群组消息提示方式
        /// </summary>
        public static bool ClientMsgGroupSetMsgPrompt(string msgGroupId, string userNo, int ists)
        {
            // ists is forwarded as the prompt mode without range checks.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupSetMsgPrompt(msgGroupId, userNo, ists);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 申请加入消息群组
        /// </summary>
        public static bool ClientMsgGroupAddRequest(string msgGroupId, string userNo, string Detail)
        {
            // Join request with a free-text detail; the result is the server's flag or false.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupAddRequest(msgGroupId, userNo, Detail);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 设置加入消息群组申请的处理状态
        /// </summary>
        public static bool ClientMsgGroupAddRequestSetState(string cid, string msgGroupId, string userNo, string detail, int cState)
        {
            // cState carries the decision for request cid and is not interpreted here.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupAddRequestSetState(cid, msgGroupId, userNo, detail, cState);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 获取用户的加入消息群组申请
        /// </summary>
        public static DataTable ClientMsgGroupAddRequestUserGet(string userNo)
        {
            // All of the user's join requests; the overload below narrows this to one cid.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupAddRequestUserGet(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取用户指定的加入消息群组申请
        /// </summary>
        public static DataTable ClientMsgGroupAddRequestUserGet(string userNo, string cid)
        {
            // A single request looked up by user and cid.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupAddRequestUserGet(userNo, cid);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取消息群组的加入申请
        /// </summary>
        public static DataTable ClientMsgGroupAddRequestGet(string msgGroupId, string userNo)
        {
            // Requests addressed to one group as seen by userNo.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientMsgGroupAddRequestGet(msgGroupId, userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        #endregion

        #region 客户端自动下载更新管理类
        /// <summary>
        /// 客户端获取更新端口
        /// </summary>
        /// <returns></returns>
        public static Int32 ClientGetUpdatePort()
        {
            // 80 is the default both when not connected and after all attempts fail, so callers
            // always get a usable port.
            if (SData == null) return 80;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    // A property read on the proxy that still makes a remote call, which is why it
                    // sits inside the retry loop.
                    return SData.ClientGetUpdatePort;
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return 80;
        }
        /// <summary>
        /// 获取软件版本信息
        /// </summary>
        /// <returns></returns>
        public static string[] GetSoftwareVersion()
        {
            // Version strings exactly as the server returns them; null when none could be read.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.GetSoftwareVersion;
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        #endregion

        #region 系统初始化

        /// <summary>
        /// 判定是否已经初始化创建了系统管理员及企业配置管理员
        /// </summary>
        public static bool ClientIsCreateUser
        {
            get
            {
                // No null check on SData: with no proxy the member access throws and the catch
                // leaves false.
                bool Rlt = false;
                try
                {
                    // A single remote read with no retry.
                    return SData.ClientIsCreateUser;
                }
                catch { }
                return Rlt;
            }
        }


        /// <summary>
        /// 客户端获取用户可用功能列表
        /// </summary>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static DataTable ClientUserRoleGet(string userNo)
        {
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientUserRoleGet(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }

        #endregion

        #region 公告栏

        /// <summary>
        /// 获取公告列表
        /// </summary>
        /// <param name="userNo">格式为1111(，22222)可以获得多人角度的本人的公告列表[采用服务器端相应的方法]</param>
        /// <returns></returns>
        public static DataTable ClinetNotifyGetNewList(string userNo)
        {
            // The user text is forwarded unchanged to the server method.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClinetNotifyGetNewList(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
      
        /// <summary>
        /// 获取公告列表
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <returns></returns>
        public static DataTable ClientNotifyGetList(string userNo)
        {
            // Single-argument listing; the overload below adds title, type and date filters.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientNotifyGetList(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取公告列表
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <param name="title">公告标题</param>
        /// <param name="NotifyType">公告类型</param>
        /// <param name="StartDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <returns></returns>
        public static DataTable ClientNotifyGetList(string userNo, string title, Int32 NotifyType, DateTime StartDate, DateTime EndDate)
        {
            // All filters are sent to the server, and the date range is not checked here.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientNotifyGetList(userNo, title, NotifyType, StartDate, EndDate);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 获取公告列表
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <returns></returns>
        public static DataTable ClientNotifyGetMySendList(string userNo)
        {
            // Notices sent by the user; standard retry wrapper.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientNotifyGetMySendList(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 读取公告细节
        /// </summary>
        /// <param name="notifyId"></param>
        /// <returns></returns>
        public static DataTable ClientNotifyDetail(string notifyId)
        {
            // One notice's detail table; null when not found, not connected or after exhausted
            // retries.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientNotifyDetail(notifyId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 公告阅读者详细查询
        /// </summary>
        /// <param name="notifyId"></param>
        /// <returns></returns>
        public static DataTable ClientNotifyGetReader(string notifyId)
        {
            // Reader list for a notice, with the standard retries.
            if (SData == null) return null;

            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientNotifyGetReader(notifyId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        /// <summary>
        /// 增加一条公告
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
        public static bool ClientNotifyAdd(string NotifyId, string NotifyTitle, byte[] NotifyDetail, string NotifyFiles,
                                            string NotifyTo, int NotifyType, string NotifyAddrss, int NotifyForce, string NotifySender)
        {
            // The notice id is provided by the caller, so a retried add repeats the same id. The
            // detail goes as bytes.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientNotifyAdd(NotifyId, NotifyTitle, NotifyDetail, NotifyFiles, NotifyTo, NotifyType, NotifyAddrss, NotifyForce, NotifySender);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 设置已读标志
        /// </summary>
        /// <param name="notifyId"></param>
        /// <param name="userNo"></param>
        /// <returns></returns>
        public static bool ClientNotifySetReaded(string notifyId, string userNo)
        {
            // Marks the notice read for one user; false on no connection or failure.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientNotifySetReaded(notifyId, userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 删除公告
        /// </summary>
        /// <param name="notifyId"></param>
        /// <returns></returns>
        public static bool ClientNotifyDelete(string notifyId)
        {
            // Deletes by notice id only, with no user parameter.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientNotifyDelete(notifyId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        #endregion

        #region 虚拟目录接口

        /// <summary>
        /// 客户端获取虚拟目录链接列表
        /// </summary>
        /// <returns></returns>
        public static DataTable ClientLinkLabelGetList()
        {
            // Link list table from the server, with the standard retry wrapper.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientLinkLabelGetList();
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        #endregion
        #region 证书管理

        /// <summary>
        /// 客户端获取证书详细信息
        /// </summary>
        /// <returns></returns>
        public static byte[] ClientLicenseGetInfo()
        {
            // One attempt with no retry; returns the licence bytes or null.
            if (SData == null) return null;

            try
            {
                return SData.ClientLicenseGetInfo();
            }
            catch (Exception E)
            {
                RecordLog(E.ToString());
            }
            return null;
        }
        /// <summary>
        /// 获取是否具备服务器端记录消息功能
        /// </summary>
        /// <returns></returns>
        public static bool ClientLicenseGetWatchMsg()
        {
            // A false result may also mean no connection. The feature check falls back to disabled
            // in that case.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientLicenseGetWatchMsg();
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 获取是否具备客户端查看服务器端保存的消息记录
        /// </summary>
        /// <returns></returns>
        public static bool ClientLicenseGetRoamMsg()
        {
            // Same disabled-by-default result as ClientLicenseGetWatchMsg.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientLicenseGetRoamMsg();
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }

        /// <summary>
        /// 当有能力时，保存消息到服务器端.
        /// </summary>
        /// <param name="cmdid"></param>
        /// <param name="userNo"></param>
        /// <param name="MsgByte"></param>
        /// <param name="msgType">消息类型 0文本消息 1文件消息 2截图</param>
        /// <returns></returns>
        public static bool ClientSaveMsgToServerDatabase(string cmdid, string userNo, string sender, byte[] MsgByte, int msgType)
        {
            // Sends the message with its sender, receiver and type code; a retry resends the whole
            // byte array.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientSaveMsgToServerDatabase(cmdid, userNo, sender, MsgByte, msgType);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 加载用户指定时间范围内的消息漫游.
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static string[] ClientLoadRoamMsgIdList(string userNo, string userPass, DateTime startDate, DateTime endDate)
        {
            // Returns message ids in the given date range; each id is then fetched with
            // ClientGetRoamMsgDetail.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientLoadRoamMsgIdList(userNo, userPass, startDate, endDate);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }


        /// <summary>
        /// 获取消息编号对应的详细
        /// </summary>
        /// <param name="userNo">接收用户</param>
        /// <param name="CmdId">消息编号</param>
        /// <returns></returns>
        public static byte[] ClientGetRoamMsgDetail(string userNo, string CmdId)
        {
            // Stored message body as raw bytes for one id.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetRoamMsgDetail(userNo, CmdId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }

        /// <summary>
        /// 加载工作组指定时间范围内的消息漫游.
        /// </summary>
        /// <param name="msgGroupId">工作组ID</param>
        /// <param name="userNo"></param>
        /// <param name="userPass"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static string[] ClientLoadRoamGroupMsgIdList(string msgGroupId,string userNo, string userPass, DateTime startDate, DateTime endDate)
        {
            // Group counterpart of ClientLoadRoamMsgIdList, with the group id added in front.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientLoadRoamGroupMsgIdList(msgGroupId, userNo, userPass, startDate, endDate);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }

        /// <summary>
        /// 获取聊天记录内容
        /// </summary>
        /// <param name="userNo"></param>
        /// <param name="CmdId"></param>
        /// <returns></returns>
        public static DataTable ClientGetRoamGroupMsgDetail(string userNo, string CmdId)
        {
            // Unlike ClientGetRoamMsgDetail, this returns a DataTable rather than bytes.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientGetRoamGroupMsgDetail(userNo, CmdId);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        #endregion

        #region 录制语料记录
        /// <summary>
        /// 录制语料记录
        /// </summary>
        /// <param name="userNo">发送用户编号</param>
        /// <param name="sendToUserNo">接收用户编号</param>
        /// <param name="record">录制语料记录</param>
        /// <returns></returns>
        public static bool ClientRecordSoundSendTo(string userNo, string sendToUserNo, byte[] record)
        {
            // Sends the recording bytes to one receiver; standard retries resend the whole array.
            if (SData == null) return false;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientRecordSoundSendTo(userNo, sendToUserNo, record);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return false;
        }
        /// <summary>
        /// 读取录制语料记录
        /// </summary>
        /// <param name="userNo"></param>
        public static DataTable ClientRecordSoundGet(string userNo)
        {
            // Recordings waiting for the user, as a table.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientRecordSoundGet(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }

        #endregion
        #region 插件信息通道
        /// <summary>
        /// 插件信息通道
        /// </summary>
        /// <param name="userNo">用户编号</param>
        /// <returns></returns>
        public static DataTable ClientPluginMsgGet(string userNo)
        {
            // Plugin message table for the user; null when none could be fetched.
            if (SData == null) return null;
            for (int I = 0; I < _ForNum; I++)
            {
                try
                {
                    return SData.ClientPluginMsgGet(userNo);
                }
                catch (Exception E)
                {
                    RecordLog(E.ToString());
                }
                Thread.Sleep(_WaitTime);
            }
            return null;
        }
        #endregion
        /// <summary>
        /// 记录错误日志
        /// </summary>
        /// <param name="strlog"></param>
        private static void RecordLog(string strlog)
        {
        }
        /// <summary>
        /// 隐藏MESS主管[如果此函数返回失败则认为不存在隐藏主管权限]
        /// </summary>
        /// <returns></returns>
        public static bool ClientLicenseGetIsHideTopUser()
        {
            // A single attempt with no retry.
            if (SData == null) return false;
            try
            {
                return SData.ClientLicenseGetIsHideTopUser();
            }
            catch { }
            return false;
        }
    }
}
