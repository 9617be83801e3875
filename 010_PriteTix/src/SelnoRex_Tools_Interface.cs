using System.Windows.Forms;
using System.Drawing;

namespace PriteTix
{
    /// <summary>
    /// 客户端工具处理接口
    /// </summary>
    public interface SelnoRex_Tools_Interface
    {
        /// <summary>
        /// 插件ID
        /// </summary>
        string _ID
        {
            // ID of this client tool plug-in.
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
        /// 显示插件的界面
        /// </summary>
        void _Show();

        /// <summary>
        /// 插件在客户端主程序里显示的图标
        /// </summary>
        Image _Icon
        {
            // Image the client main program shows for the tool.
            get;
        }

        /// <summary>
        /// 用户的编号
        /// </summary>
        string _UserNo
        {
            // The host fills in these login fields; the plug-in should not assume they are set
            // before the host assigns them.
            get;
            set;
        }

        /// <summary>
        /// 用户的ID
        /// </summary>
        string _UserId
        {
            get;
            set;
        }

        /// <summary>
        /// 用户的名称
        /// </summary>
        string _UserName
        {
            get;
            set;
        }

        /// <summary>
        /// 用户登陆的口令
        /// </summary>
        string _UserPassWord
        {
            // Holds the login password as plain text in a string property.
            get;
            set;
        }

        /// <summary>
        /// 是否已经成功登陆到服务
        /// </summary>
        bool _IsLogined
        {
            // Set by the host after login so the tool can tell whether it is connected.
            get;
            set;
        }

        /// <summary>
        /// 设置父窗体的服务器IP
        /// </summary>
        string _ServerIp
        {
            // Server IP handed down from the parent window.
            get;
            set;
        }

        /// <summary>
        /// 改变父窗体的大小
        /// </summary>
        event OnRequestSetFormSizeEventArgsHandler OnSetFormSize;

        /// <summary>
        /// 改变父窗体在屏幕的位置
        /// </summary>
        event OnRequestSetFormLocationEventArgsHandler OnSetFormLocation;
    }
}
