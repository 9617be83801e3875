using System;
using System.Data;
using DorriLix;
using GalnoTor;

namespace SelnoRex_Main_Data_Service
{
    /// <summary>
    /// 分服务器通过远程调用取得的主控数据：身份验证、数据库连接串、数据库类型、分服务器列表和设置。
    /// </summary>
    public class SelnoRex_Main_Remoting_Class : MarshalByRefObject, SelnoRex_Server_RMT_Interface
    {
        public string Company
        {
            get { return "CysabexStudio2011Service"; }
        }

        // 供分服务器登录判断
        public bool SubServerOnline(string ServerName, string ServerKeys)
        {
            return ServerDatabaseClass.SubServerValidatePro(ServerName, ServerKeys);
        }

        public string GetUserDataBaseConnStr(string ServerName, string ServerKeys)
        {
            if (!SubServerOnline(ServerName, ServerKeys))
                return null;
            return ServerDatabaseClass.GetUserDataBaseSQLConnStr();
        }

        public string GetUserIconDataBaseConnStr(string ServerName, string ServerKeys)
        {
            if (!SubServerOnline(ServerName, ServerKeys))
                return null;
            return SelnoRex_Server_Static_ConfigClass.GetConfig("UserIconDataBaseSQLConnStr");
        }

        public string GetUserMsgDataBaseConnStr(string ServerName, string ServerKeys)
        {
            if (!SubServerOnline(ServerName, ServerKeys))
                return null;
            return ServerDatabaseClass.GetUserMsgDataBaseSQLConnStr();
        }

        public string GetMainDataBaseConnStr(string ServerName, string ServerKeys)
        {
            if (!SubServerOnline(ServerName, ServerKeys))
                return null;
            return ServerDatabaseClass.GetMainServerSQLConn();
        }

        // 获取其它在线分服务器列表(SubServerName,SubServerNetAddress)
        public DataTable GetSubServerList(string ServerName, string ServerKeys)
        {
            if (!SubServerOnline(ServerName, ServerKeys))
                return null;
            DataTable dt = ServerDatabaseClass.GetSubServerList(ServerName);
            if (dt != null)
                dt.TableName = "SubServerList";
            return dt;
        }

        public string GetDataBaseType(string ServerName, string ServerKeys)
        {
            if (!SubServerOnline(ServerName, ServerKeys))
                return null;
            return SelnoRex_Server_Static_ConfigClass.GetConfig("DataBaseType");
        }

        public bool IsWatchMsg()
        {
            return GetConfigBool("IsWatchMsg");
        }

        public bool IsRoamMsg()
        {
            return GetConfigBool("IsRoamMsg");
        }

        public bool IsHideTopUser()
        {
            return GetConfigBool("IsHideTopUser");
        }

        /// <summary>
        /// 主控服务器持有的授权文件；没有授权时为 null（分服务器因此关闭授权功能）。
        /// </summary>
        public byte[] GetLicense()
        {
            return null;
        }

        public bool GetClientIsCreateUser
        {
            get { return GetConfigBool("ClientRegisterUser"); }
        }

        public bool GetClientRegisterIsAccess
        {
            get { return GetConfigBool("ClientRegisterUserIsAccess"); }
        }

        private static bool GetConfigBool(string ItemName)
        {
            bool b = false;
            bool.TryParse(SelnoRex_Server_Static_ConfigClass.GetConfig(ItemName), out b);
            return b;
        }
    }
}
