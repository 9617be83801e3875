/*
 * Contract for a child page of the client main form: its parent Form, load and selection hooks,
 * and a selected flag.
 */
using System.Windows.Forms;

namespace PriteTix
{
    /// <summary>
    /// 客户端主窗体子窗体接口
    /// </summary>
    public interface SelnoRex_Page_Interface
    {
        Form _ParentFrom
        {
            get;
        }

        void _Load();

        void _OnSelected();

        bool _IsSelected
        {
            get;
            set;
        }
    }
}
