/*
 * Code-behind for a page that lists files stored under the site folder as a tree of links. On
 * first load it reads the query string and picks a root folder: OutlineFiles\UserNo\Sender\Id, or
 * MsgGroupDocuments\UserNo when IsMsgGroup is "1". It checks that the resolved path stays inside
 * its base and then fills treeFolderList through ShowDocument. Each file node links to a
 * site-relative URL, and its icon comes from a bitmap cached per extension.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public class Documents_DownloadFile : System.Web.UI.Page
{
    /// <summary>
    /// Set from the Sender query value on the first load, not from UserNo.
    /// </summary>
    protected HtmlInputText txt_UserNo;
    protected HtmlInputText txt_userTName;
    protected TreeView treeFolderList;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The tree state survives postbacks, so it is built only on the first request; a postback
        // that runs this again would add duplicate nodes.
        if (IsPostBack) return;
        string userno = Request["UserNo"];
        string senderNo = Request["Sender"];
        string id = Request["Id"];
        string isfolder = Request["IsFolder"];

        txt_UserNo.Value = senderNo;
        txt_userTName.Value = Request["UserTName"];
        // With a null or empty UserNo the hidden inputs are still filled, but no tree is built.
        if (userno == null || userno == "")
        {
            return;
        }

        if (Request["IsMsgGroup"] == "1")
        {
            // In this mode the UserNo value is used as the message group folder name.
            LoadMsgGroupDocument(userno);
        }
        else
        {
            LoadFileList(userno, senderNo, id);
        }
    }

    private void LoadFileList(string userno, string sender, string id)
    {
        string basePath = Path.Combine(Server.MapPath("."), "OutlineFiles");
        // These parts are joined with plain concatenation. The check below then requires userPath
        // to already be a canonical full path. Any "..", "." or other segment in UserNo or Sender
        // that GetFullPath would rewrite makes the method return with an empty tree.
        string userPath = basePath + Path.DirectorySeparatorChar + userno + Path.DirectorySeparatorChar + sender;
        string path = userPath + Path.DirectorySeparatorChar + id;
        if (!IsInsideFolder(userPath, path) || Path.GetFullPath(userPath) != userPath)
        {
            return;
        }
        ShowDocument(path, true);
    }

    /// <summary>
    /// Resolves both paths and tests prefix containment, ignoring case. The trailing separator
    /// stops a sibling such as "C:\base2" from matching base "C:\base". If GetFullPath throws, for
    /// example on illegal characters, the result is false.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string path)
    {
        try
        {
            string fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
        catch
        {
            return false;
        }
    }

    private void LoadMsgGroupDocument(string msgGroupId)
    {
        string basePath = Path.Combine(Server.MapPath("."), "MsgGroupDocuments");
        string path = Path.Combine(basePath, msgGroupId);
        if (!IsInsideFolder(basePath, path))
        {
            return;
        }
        // Message group folders show only their top-level files, with no subfolder nodes.
        ShowDocument(path, false);
    }

    /// <summary>
    /// 加载文件信息
    /// </summary>
    private void ShowDocument(string path, bool IsShowDir)
    {
        try
        {
            if (!Directory.Exists(path))
            {
                return;
            }
            if (IsShowDir)
            {
                // Every descendant folder is returned as a full path. Each one is made relative
                // below, so the tree can be built by walking its name segments.
                string[] directorylist = Directory.GetDirectories(path, "*.*", SearchOption.AllDirectories);


                for (int i = 0; i < directorylist.Length; i++)
                {
                    directorylist[i] = directorylist[i].Replace(path + Path.DirectorySeparatorChar, "");
                }

                foreach (string directory in directorylist)
                {
                    string[] dirdetail = directory.Split(Path.DirectorySeparatorChar);
                    TreeNode currentTreeNode = null;
                    // Nodes are matched by ToolTip, which holds the raw folder name, because Text
                    // holds the HTML-encoded form. A folder already created from an earlier path
                    // is reused rather than added twice.
                    foreach (TreeNode node in treeFolderList.Nodes)
                    {
                        if (node.ToolTip == dirdetail[0])
                        {
                            currentTreeNode = node;
                            break;
                        }
                    }
                    if (currentTreeNode == null)
                    {
                        currentTreeNode = new TreeNode(HttpUtility.HtmlEncode(dirdetail[0]));
                        currentTreeNode.ToolTip = ((dirdetail[0]));
                        currentTreeNode.ImageUrl = "Images/folder.png";
                        treeFolderList.Nodes.Add(currentTreeNode);
                    }
                    for (int j = 1; j < dirdetail.Length; j++)
                    {

                        TreeNode tmpNode = null;
                        foreach (TreeNode node in currentTreeNode.ChildNodes)
                        {
                            if (node.ToolTip == dirdetail[j])
                            {
                                tmpNode = node;
                                break;
                            }
                        }
                        if (tmpNode == null)
                        {
                            tmpNode = new TreeNode(HttpUtility.HtmlEncode(dirdetail[j]));
                            tmpNode.ToolTip = ((dirdetail[j]));
                            tmpNode.ImageUrl = "Images/folder.png";
                            currentTreeNode.ChildNodes.Add(tmpNode);
                        }
                        currentTreeNode = tmpNode;
                        currentTreeNode.SelectAction = TreeNodeSelectAction.None;
                        currentTreeNode.ImageUrl = "Images/folder.png";
                    }
                    // Only the direct files of this folder are added, under its deepest node.
                    // Files in deeper folders are added when those folders come up in the loop.
                    string[] remoteFileNames = Directory.GetFiles(Path.Combine(path, directory), "*.*", SearchOption.TopDirectoryOnly);

                    for (int j = 0; j < remoteFileNames.Length; j++)
                    {
                        // Metadata files with this extension, in any letter case, are never
                        // listed.
                        if (Path.GetExtension(remoteFileNames[j]).ToUpper()==".SDOCUMENTINFO")
                            continue ;
                        FileInfo info = new FileInfo(remoteFileNames[j]);

                        string title = remoteFileNames[j].Replace(Server.MapPath(".") + Path.DirectorySeparatorChar, "").Replace("\\", "/");
                        TreeNode node = new TreeNode("<a href='" + HttpUtility.HtmlAttributeEncode(title) + "'>" + HttpUtility.HtmlEncode(info.Name) + "</a>");
                        node.ToolTip = (remoteFileNames[j]);
                        node.ImageUrl = (FileNameImagePath(info.Name))
                            ; currentTreeNode.ChildNodes.Add(node);
                    }

                }
            }
            // Files directly in the root folder are added as top-level nodes in both modes.
            string[] folderslist = Directory.GetFiles(path, "*.*", SearchOption.TopDirectoryOnly);
            for (int j = 0; j < folderslist.Length; j++)
            {
                if (Path.GetExtension(folderslist[j]).ToUpper() == ".SDOCUMENTINFO")
                    continue;
                FileInfo info = new FileInfo(folderslist[j]);
                string title = folderslist[j].Replace(Server.MapPath(".") + Path.DirectorySeparatorChar, "").Replace("\\", "/");
                TreeNode node = new TreeNode("<a href='" + HttpUtility.HtmlAttributeEncode(title) + "'>" + HttpUtility.HtmlEncode(info.Name) + "</a>"); node.ToolTip = (folderslist[j]);
                node.ImageUrl = (FileNameImagePath(info.Name));
                treeFolderList.Nodes.Add(node);
            }
        }
        catch
        {
        }

    }


    /// <summary>
    /// Returns a cached icon URL keyed by the upper-case extension. For example, "report.docx" maps
    /// to "Images/Icon.DOCX.bmp", and a name with no extension maps to "Images/Icon.bmp". On the
    /// first request for an extension, the system icon is drawn to that file. Any failure gives "".
    /// </summary>
    private string FileNameImagePath(string filename)
    {
        try
        {
            string type = Path.GetExtension(filename).ToUpper();
            string path = Path.Combine(Server.MapPath("."), "Images", "Icon" + type + ".bmp");
            if (File.Exists(path))
                return "Images/Icon" + type + ".bmp";

            Directory.CreateDirectory(Path.Combine(Server.MapPath("."), "Images", "Icon"));

            System.Drawing.Icon ic = CysabexStudioClass.Drawing.CysabexFileIcon.GetFileIcon(filename, CysabexStudioClass.Drawing.CysabexFileIcon.IconSize.Small, false);
            System.Drawing.Bitmap bitmap = ic.ToBitmap();
            bitmap.Save(path);
            bitmap.Dispose();
            ic.Dispose();
            return "Images/Icon" + type + ".bmp";
        }
        catch
        {
        }
        return "";
    }

    protected void treeFolderList_SelectedNodeChanged(object sender, EventArgs e)
    {
        // Only nodes with an empty ToolTip toggle between expanded and collapsed when selected.
        if (treeFolderList.SelectedNode.ToolTip == "")
        {
            if (treeFolderList.SelectedNode.Expanded == true)
            {
                treeFolderList.SelectedNode.Collapse();
            }
            else
            {
                treeFolderList.SelectedNode.Expand();
            }
        }
    }

    private string GetDocumentPath()
    {
        string serverPath = Server.MapPath(".");
        // Moves up one folder from the page's directory, then looks for
        // DocumentConfig\DocumentConfig.xml there.
        serverPath = serverPath.Substring(0, serverPath.LastIndexOf("\\"));
        string configFilePath = serverPath + "\\DocumentConfig\\DocumentConfig.xml";
        string str = null;
        if (!File.Exists(configFilePath))
        {
            return null;
        }
        DataTable table = new DataTable();
        try
        {
            table.ReadXml(configFilePath);
            // Returns the ItemValue of the first row whose ItemName is DocumentPath. The result is
            // null if the file is missing, no row matches, or reading fails.
            DataRow[] rows = table.Select("ItemName ='DocumentPath'");
            if (rows.Length > 0)
            {
                str = rows[0]["ItemValue"].ToString();
            }
        }
        catch
        {
        }
        table.Dispose();
        return str;
    }

    protected void DownloadFile(string FilePath)
    {
        // The download name is the text after the last backslash of the given path.
        string FileName = FilePath.Substring(FilePath.LastIndexOf("\\") + 1);
        string filepath = FilePath;
        FileInfo DownloadFile = new FileInfo(filepath);
        Response.Clear();
        Response.ClearContent();
        Response.ClearHeaders();
        Response.AddHeader("Content-Disposition", "attachment;filename=" + FileName);
        Response.AddHeader("Content-Length", DownloadFile.Length.ToString());
        Response.AddHeader("Content-Transfer-Encoding", "binary");
        Response.ContentType = "application/octet-stream";
        Response.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");
        Response.WriteFile(DownloadFile.FullName);
        Response.Flush();
        // Response.End stops the rest of the page from running, so no page markup is added after
        // the file bytes.
        Response.End();
    }
}
