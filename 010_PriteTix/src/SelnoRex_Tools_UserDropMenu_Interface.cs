/*
 * Contract for a menu entry shown after a user is picked: a read-only id and display text, plus a
 * settable id, number, name and data for the chosen user, all filled in once the menu is started.
 */
using System.Windows.Forms;
using System.Data;

namespace PriteTix
{
    /// <summary>
    /// 用户选择后显示的菜单
    /// </summary>
    public interface SelnoRex_Tools_UserDropMenu_Interface
    {
        /// <summary>
        /// Read-only id of this menu plugin, like the _ID member of the other plugin contracts.
        /// </summary>
        string _ID
        {
            get;
        }

        /// <summary>
        /// 页面上显示的文本
        /// </summary>
        string _ShowText
        {
            get;
        }

        /// <summary>
        /// 选择的用户ID,操作菜单启动后决定
        /// </summary>
        string _SelectedUserId
        {
            get;
            set;
        }

        /// <summary>
        /// 选择的用户NO,操作菜单启动后决定
        /// </summary>
        string _SelectedUserNo
        {
            get;
            set;
        }

        /// <summary>
        /// 选择的用户名,操作菜单启动后决定
        /// </summary>
        string _SelectedUserName
        {
            get;
            set;
        }

        /// <summary>
        /// 选择用户的数据,操作菜单启动后决定
        /// </summary>
        DataTable _SelectedUserData
        {
            get;
            set;
        }
    }
}
