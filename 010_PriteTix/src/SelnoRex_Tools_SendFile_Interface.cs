using System.Collections.Generic;
using System.Windows.Forms;

namespace PriteTix
{
    /// <summary>
    /// 发送文件客户端接口
    /// </summary>
    public interface SelnoRex_Tools_SendFile_Interface
    {
        /// <summary>
        /// 插件ID
        /// </summary>
        string _ID
        {
            // ID of this file sending plug-in.
            get;
        }

        /// <summary>
        /// 发送的文件列表
        /// </summary>
        List<string> SendedList
        {
            // Getter only: the list instance stays owned by the plug-in, and callers change its
            // contents, not the list itself.
            get;
        }

        /// <summary>
        /// 请求处理区进行文件发送
        /// </summary>
        event OnSendFileEventArgsHandler OnSendFile;

        /// <summary>
        /// 通知插件文件已发送成功
        /// </summary>
        /// <param name="filepath">发送的文件路径</param>
        /// <param name="IsFinish">是否已经发送完成</param>
        void _SendFileFinish(string filepath,bool IsFinish);
    }
}
