// Control fields of OpenSMS's markup (OpenSMS.aspx), as the WebForms designer declares them.

public partial class OpenSMS {
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtTel;
}
