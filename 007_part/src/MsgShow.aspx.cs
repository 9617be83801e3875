/*
 * Receives an offline file upload. The first load copies the UserNo and UserTName request values
 * into hidden fields, and the upload handler reads the recipient back from txt_UserNo with
 * MyUserNo to build the folder DocumentPath/OutlineFiles/<recipient>/<MyUserNo>/<key>. After
 * saving, a startup script calls SendFileFinish in the browser with the key and file name.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MineVo;
using System.IO;

public partial class Msg_MsgShow : System.Web.UI.Page
{
    private string _userNo, _userName;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            _userNo = Request["UserNo"];
            _userName = Request["UserTName"];
            this.txt_UserNo.Value = _userNo;
            this.txt_userTName.Value = _userName;
        }
    }

    /// <summary>
    /// 上传外部文件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_UploadFilePro_Click(object sender, EventArgs e)
    {
        try
        {
            // Any failure, including a missing document path, ends the handler silently without
            // the client callback.
            if (this.SendFileObj.FileName == null) return;

            string filekey; 
            Guid tempGuid1 = Guid.NewGuid();
            // Format "N" gives 32 hex digits without hyphens; a fresh key per upload keeps
            // same-named files apart.
            filekey = tempGuid1.ToString("N");            
            // The trailing separator makes the prefix check below match only paths inside
            // OutlineFiles, not a sibling folder whose name merely starts with it.
            string basePath = Path.GetFullPath(Path.Combine(GetDocumentPath(), "OutlineFiles") + Path.DirectorySeparatorChar);
            string path = Path.Combine(GetDocumentPath(), "OutlineFiles", txt_UserNo.Value, MyUserNo.Value, filekey); 
            // GetFileName drops any folder part sent by the browser; an empty name ends the
            // handler.
            string fileName = Path.GetFileName(SendFileObj.FileName.ToString());
            if (string.IsNullOrEmpty(fileName)) return;
            string filePath = Path.GetFullPath(Path.Combine(path, 
                fileName)); 
            if (!filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase)) return;
            Directory.CreateDirectory(Path.GetDirectoryName(filePath)); 
            SendFileObj.SaveAs(filePath); 
            ClientScript.RegisterStartupScript(this.GetType(), "SelnoRex", "<script>SendFileFinish('" + filekey + "','" + HttpUtility.JavaScriptStringEncode(SendFileObj.FileName.ToString()) + "');</script>");
        }
        catch
        {
        }
    }

   

    ///<summary>
    ///得到外部文件存储目录
    ///</summary>
    private string GetDocumentPath()
    {
        // Same parent-folder lookup as the list page's GetConfig, reading DocumentPath from
        // DocumentConfig/DocumentConfig.xml; null when the file or item is missing.
        string temppath = Server.MapPath("..");
        temppath = temppath.Substring(0, temppath.TrimEnd(Path.DirectorySeparatorChar).LastIndexOf(Path.DirectorySeparatorChar));
        string configpath = Path.Combine(temppath, "DocumentConfig", "DocumentConfig.xml");
        string result = null;
        if (!File.Exists(configpath)) return null;
        DataTable fs = new DataTable();
        try
        {
            fs.ReadXml(configpath);
            DataRow[] dr = fs.Select("ItemName ='DocumentPath'");

            if (dr.Length > 0)
                result = dr[0]["ItemValue"].ToString();
        }
        catch
        {
        }
        fs.Dispose();
        return result;
    }
}
