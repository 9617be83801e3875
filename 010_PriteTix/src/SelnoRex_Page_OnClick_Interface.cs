/*
 * Lets a navigation-area item show itself when clicked.
 */
namespace PriteTix
{
    /// <summary>
    /// 在导航区OnClick的处理接口
    /// </summary>
    public interface SelnoRex_Page_OnClick_Interface
    {
        void _Show();
    }
}
