// Control fields of SelnoRex_Mobile_Main's markup (SelnoRex_Mobile_Main.aspx), as the WebForms designer declares them.

public partial class SelnoRex_Mobile_Main {
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txt_ServerIp;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txt_UserNo;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txt_UserPass;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txt_UserOnline;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txt_UserTName;
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden txt_UserImageIcon;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl userInfoLable;
    protected global::System.Web.UI.HtmlControls.HtmlImage userInfoImage;
}
