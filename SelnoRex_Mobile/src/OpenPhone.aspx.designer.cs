// Control fields of OpenPhone's markup (OpenPhone.aspx), as the WebForms designer declares them.

public partial class OpenPhone {
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtTel;
}
