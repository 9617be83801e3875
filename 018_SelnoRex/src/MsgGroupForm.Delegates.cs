using System.Windows.Forms;

namespace SelnoRex
{
    /// <summary>
    /// 群聊窗口用于跨线程调用的委托
    /// </summary>
    public partial class MsgGroupForm
    {
        delegate void MyInvokeControlVoid(Control showct, bool isShow);
        delegate void SendFileItemAddToPanel(Control ct);
        delegate void MyTreeViewAddTreeNodes(TreeView tv, TreeNode[] stn);
    }
}
