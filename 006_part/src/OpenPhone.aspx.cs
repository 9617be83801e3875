/*
 * Prefills the txtTel input with the request's Tel value, but only on the page's first load.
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

public partial class OpenPhone : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip this step, so a number the user has edited is not reset to the request
        // value.
        if(!IsPostBack)
        {
            txtTel.Value = Request["Tel"];
        }
    }
}
