/*
 * Builds an HTML table of every GIF in the directory that the current request maps to, and shows
 * it in FaceDiv on first load only, not on postback. Each cell shows a ".jpg"-named copy of the
 * GIF from SetImageTemp, and clicking it calls client-side SelectFace with the GIF's file name.
 */
using System;
using System.Text;

public class DefaltFace_DefaultFace : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.HtmlControls.HtmlGenericControl FaceDiv;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            LoadFace();
        }
    }
    private void LoadFace() {
        string[] faceFiles = System.IO.Directory.GetFiles(Server.MapPath("."), "*.GIF");
        StringBuilder strScript = new StringBuilder();
        strScript.Append("<table  border='0' align='center' cellpadding='0' cellspacing='1' bgcolor='#CCCCCC'>");
        int faceCnum = 11;
        // Row count rounds up: 23 files give 23 / 11 = 2, remainder 1, so 3 rows.
        int rownum = faceFiles.Length / faceCnum;
        if ((faceFiles.Length % faceCnum) != 0) {
            rownum++;
        }
        for (int row = 0; row < rownum; row++) {
            strScript.Append("<tr bgcolor='#FFFFFF'>");
            for (int col = 0; col < faceCnum; col++) {
                if (col + row * faceCnum < faceFiles.Length) {
                    strScript.Append("<td><img src='" + SetImageTemp(faceFiles[col + row * faceCnum]) + "' onClick =\"SelectFace('" + System.IO.Path.GetFileName(faceFiles[col + row * faceCnum]) + "');\" width='24' height='24'></td>");
                } else {
                    // Pads the last row with blank cells so every row has eleven.
                    strScript.Append("<td>&nbsp;</td>");
                }
            }
            strScript.Append("</tr>");
        }
        strScript.Append("</table>");
        FaceDiv.InnerHtml = strScript.ToString();
    }
    private string SetImageTemp(string imagepath) {
        // An existing copy is reused, so each GIF is converted only once.
        if (System.IO.File.Exists(imagepath + ".jpg")) {
            return System.IO.Path.GetFileName(imagepath) + ".jpg";
        }
        System.Drawing.Image objImage = System.Drawing.Image.FromFile(imagepath);
        System.Drawing.Image objTNImage = null;
        try {
            // Keeps the original size and saves beside the GIF with ".jpg" appended, e.g.
            // smile.GIF becomes smile.GIF.jpg.
            objTNImage = objImage.GetThumbnailImage(objImage.Width, objImage.Height, null, System.IntPtr.Zero);
            objTNImage.Save(imagepath + ".jpg");
        } finally {
            if (objTNImage != null) {
                objTNImage.Dispose();
            }
            objImage.Dispose();
        }
        return System.IO.Path.GetFileName(imagepath) + ".jpg";
    }
}
