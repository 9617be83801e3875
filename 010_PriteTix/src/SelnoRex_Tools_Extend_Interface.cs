namespace PriteTix
{
    /// <summary>
    /// 工具处理扩展插件接口
    /// </summary>
    public interface SelnoRex_Tools_Extend_Interface
    {
        /// <summary>
        /// 插件ID
        /// </summary>
        string _ID
        {
            // ID of this extension plug-in.
            get;
        }

        /// <summary>
        /// 是否在page管理菜单图片区显示图片
        /// true时使用Icon下为左下角显示
        /// </summary>
        bool _IsShowIcon
        {
            // When true the icon is drawn at the lower left of the page management menu image
            // area.
            get;
        }

        /// <summary>
        /// 设置调用的相应父窗体
        /// </summary>
        /// <param name="obj">父窗体Control</param>
        void _SetInvokeObj(object obj);

        /// <summary>
        /// 传送相应的数据
        /// </summary>
        /// <param name="obj">要传送的数据</param>
        /// <returns>返回的是发送数据执行后返回的数据</returns>
        object _SendObjToInterface(object obj);
    }
}
