// Control fields of Msg_MsgShow's markup (MsgShow.aspx), as the WebForms designer declares them.

public partial class Msg_MsgShow {
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txt_UserNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txt_userTName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden MyUserNo;
    protected global::System.Web.UI.WebControls.FileUpload SendFileObj;
}
