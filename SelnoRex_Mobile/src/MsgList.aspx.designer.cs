// Control fields of Msg_MsgList's markup (MsgList.aspx), as the WebForms designer declares them.

public partial class Msg_MsgList {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl MsgUserList;
}
