/*
 * Declares the calls a caller uses to check in a sub-server by name and key and then fetch its
 * database connection strings, its database type and the sub-server list. The other members take
 * no credentials and return global switches, the license bytes and client registration settings.
 */
using System.Runtime.Remoting.Messaging;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Data;
using System.Windows.Forms;


namespace DorriLix
{
    public interface SelnoRex_Server_RMT_Interface
    {
        string Company
        {
            get;
        }

        // 供分服务器登录判断
        bool SubServerOnline(string ServerName, string ServerKeys);
        // 获取数据库连接配置参数
        string GetUserDataBaseConnStr(string ServerName, string ServerKeys);
        // 获取用户库
        string GetUserIconDataBaseConnStr(string ServerName, string ServerKeys);
        string GetUserMsgDataBaseConnStr(string ServerName, string ServerKeys);
        string GetMainDataBaseConnStr(string ServerName, string ServerKeys);
        // 获取分服务器列表
        DataTable GetSubServerList(string ServerName, string ServerKeys);
        string GetDataBaseType(string ServerName, string ServerKeys);
        /// <summary>
        /// These flags take no ServerName or ServerKeys, unlike the lookups above, so any holder of
        /// the interface can read them.
        /// </summary>
        bool IsWatchMsg();
        bool IsRoamMsg();
        bool IsHideTopUser();
        /// <summary>
        /// Returns the license as raw bytes and leaves decoding to the caller.
        /// </summary>
        byte[] GetLicense();
        bool GetClientIsCreateUser
        {
            get;
        }
        bool GetClientRegisterIsAccess
        {
            get;
        }
    }
}
