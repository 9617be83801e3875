/*
 * Fills the txtTel input from the Tel request value when the page is first requested, not on
 * postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Net.Sockets;
using System.Net.Security;

public partial class OpenSMS : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!IsPostBack)
        {
            // Request looks up Tel across the query string, form, cookies and server variables,
            // and gives null when it is absent.
            txtTel.Value = Request["Tel"];
        }
    }
}
