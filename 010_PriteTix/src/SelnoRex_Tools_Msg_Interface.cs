using System.Data;

namespace PriteTix
{
    /// <summary>
    /// 客户端即时通讯工具接口
    /// </summary>
    public interface SelnoRex_Tools_Msg_Interface
    {
        /// <summary>
        /// 插件ID
        /// </summary>
        string _ID
        {
            // ID of this messaging tool plug-in.
            get;
        }

        /// <summary>
        /// 工具产品名称
        /// </summary>
        string _Product
        {
            get;
        }

        /// <summary>
        /// 是否已经成功登陆服务
        /// </summary>
        bool _IsOnline
        {
            // Set by the host to mark whether the tool is logged in to the service.
            get;
            set;
        }

        /// <summary>
        /// 处理区收到相应数据，提供给工具组件进行处理
        /// </summary>
        void _ReceiveData(object oj);

        /// <summary>
        /// 接收在线人员数据
        /// 刷新相应的界面数据
        /// </summary>
        void _UpdateUserList(DataTable userlist_dt);

        /// <summary>
        /// 接收分组情况
        /// </summary>
        void _UpdateWorkGroup(DataTable workgroup_dt);

        /// <summary>
        /// 处理区：由工具组件向处理区发送相应的数据
        /// </summary>
        event OnSendEventArgsHandler OnSendDate;

        /// <summary>
        /// 处理区：工具组件转变向服务器请求用户列表
        /// </summary>
        event OnGetUserListHandler OnGetUserList;

        /// <summary>
        /// 处理区：工具组件转变向服务器请求工作组列表
        /// </summary>
        event OnGetWorkGroupHandler OnGetWorkGroup;

        /// <summary>
        /// 处理区中工具组件向处理区请求派生打开用户消息的事件
        /// 将在处理区打开相应的派生窗口
        /// </summary>
        event OnOpenUserMsgFormEventArgsHandler OnOpenUserMsgForm;

        /// <summary>
        /// 有人上线，更新相应信息
        /// </summary>
        void _UserOnline(string userid, string user_online_type,string userip);

        /// <summary>
        /// 有人下线
        /// </summary>
        void _UserOutLine(string userid);
    }
}
