/*
 * Contract for a web page: the URL, the context-menu, toolbar and new-window options, the same
 * selection members as the child-page contract, and an event that asks to close the page.
 */
namespace PriteTix
{
    /// <summary>
    /// 客户端主窗体子窗体接口
    /// </summary>
    public interface SelnoRex_Page_Web_Interface
    {
        string Url
        {
            get;
        }

        bool IsWebBrowserContextMenuEnabled
        {
            get;
        }

        bool IsShowToolBar
        {
            get;
        }

        bool IsNewWindow
        {
            get;
        }

        void _OnSelected();

        bool _IsSelected
        {
            get;
            set;
        }

        event OnCloseWebPageEventArgsHandler OnCloseWebPage;
    }
}
