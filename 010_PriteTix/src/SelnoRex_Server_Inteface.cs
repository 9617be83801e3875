namespace PriteTix
{
    /// <summary>
    /// 服务器端插件接口
    /// </summary>
    public interface SelnoRex_Server_Inteface
    {
        /// <summary>
        /// 插件ID
        /// </summary>
        string _ID
        {
            // Identifies the plug-in to the server host.
            get;
        }

        /// <summary>
        /// 产品名称
        /// </summary>
        string _Product
        {
            get;
        }

        /// <summary>
        /// 设计插件的公司
        /// </summary>
        string _Company
        {
            get;
        }

        /// <summary>
        /// 服务器端管理程序的名称：如果没有，返回"",用于在客户端的菜单中显示
        /// </summary>
        string _ManageApplicationName
        {
            // Must return an empty string, not null, when there is no management program; the
            // value is shown in the client menu.
            get;
        }

        /// <summary>
        /// 当处理区要发送数据到服务器时
        /// </summary>
        event OnSendEventArgsHandler OnSend;

        /// <summary>
        /// 当处理区要发送数据到服务器时
        /// </summary>
        event OnSendDataEventArgsHandler OnSendData;
        
        /// <summary>
        /// 收到数据
        /// </summary>
        void _ReceiveData(object oj);

        /// <summary>
        /// 用户上线
        /// </summary>
        /// <param name="userid">用户ID</param>
        /// <param name="user_online_type">上线用户的类型 Client,Service,Manage</param>
        /// <param name="userip">用户IP</param>
        void _UserOnline(string userid, string user_online_type, string userip);

        /// <summary>
        /// 用户下线
        /// </summary>
        void _UserOutLine(string userid);

        /// <summary>
        /// 开启相应的服务
        /// </summary>
        void StartService();

        /// <summary>
        /// 关闭服务
        /// </summary>
        void StopService();
    }
}
