// Control fields of Contact_ContactList's markup (ContactList.aspx), as the WebForms designer declares them.

public partial class Contact_ContactList {
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl MainDiv;
}
