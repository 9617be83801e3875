/// <summary>
/// Two Web Forms pages: the first does nothing on load, while the second lists a user's offline
/// files as a tree and sends a chosen file to the browser. On the first request,
/// Documents_ShowOfflineFile builds a directory path from query values under the OutlineFiles
/// folder of the configured document path, and fills treeFolderList with folder and file nodes.
/// Each file node keeps its full path in ToolTip, so a selection postback checks that path for
/// containment before DownloadFile writes the bytes and ends the response. File icons are cached as
/// bitmaps in the site's Images folder, one per upper-cased extension. ResponseFile is a separate
/// helper that streams a file in 10 KB chunks with a delay between them and starts at a Range
/// header offset.
/// </summary>
public class Documents_DownloadFiles: System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.Profile.DefaultProfile Profile{get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }}
    
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return (System.Web.HttpApplication)(this.Context.ApplicationInstance);
        }
    }

    protected void Page_Load(object sender, System.EventArgs e) {
    }
}
public class Documents_ShowOfflineFile: System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.HtmlControls.HtmlInputText txt_UserNo;
    protected System.Web.UI.HtmlControls.HtmlInputText txt_userTName;
    protected System.Web.UI.WebControls.TreeView treeFolderList;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.Profile.DefaultProfile Profile{get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }}
    
    protected System.Web.HttpApplication ApplicationInstance {get {
            return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
        }}
    
    /// <summary>
    /// Runs only on the first request, so the tree is not rebuilt on the selection postback.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        if ((this.IsPostBack == false)) {
            string UserNo;
            string Sender;
            string Id;
            string isFolder;
            UserNo = Request["UserNo"];
            Sender = Request["Sender"];
            Id = Request["Id"];
            isFolder = Request["IsFolder"];
            // txt_UserNo receives the Sender value; UserNo itself only feeds the folder path.
            this.txt_UserNo.Value = Sender;
            this.txt_userTName.Value = Request["UserTName"];
            this.LoadFileList(UserNo, Sender, Id);
        }
    }
    
    /// <summary>
    /// 读取文件清单
    /// </summary>
    /// <param name="userno">UserNo</param>
    /// <param name="sender">Sender</param>
    /// <param name="id">处理文件夹</param>
    private void LoadFileList(string userno, string sender, string id) {
        string UserFilePath;
        UserFilePath = (((this.GetDocumentPath() + (System.IO.Path.DirectorySeparatorChar + "OutlineFiles" + System.IO.Path.DirectorySeparatorChar + userno)) 
                    + (System.IO.Path.DirectorySeparatorChar + sender)) 
                    + (System.IO.Path.DirectorySeparatorChar + id));
        // The folder passed is userno\sender, so the listed path must stay inside that user's
        // sender folder.
        if ((this.IsUnderOutlineFiles(UserFilePath, (userno + (System.IO.Path.DirectorySeparatorChar + sender))) == false)) {
            return;
        }
        if ((System.IO.Directory.Exists(UserFilePath) == false)) {
            return;
        }
        string[] Dir;
        int DirCount;
        // Returns every descendant directory as a full path, at any depth.
        Dir = System.IO.Directory.GetDirectories(UserFilePath, "*.*", System.IO.SearchOption.AllDirectories);
        for (DirCount = 0; (DirCount < Dir.Length); DirCount = (DirCount + 1)) {
            Dir[DirCount] = Dir[DirCount].Replace((UserFilePath + System.IO.Path.DirectorySeparatorChar), "");
        }
        for (int i = 0; (i < Dir.Length); i = (i + 1)) {
            string[] rootDir;
            System.Web.UI.WebControls.TreeNode parentNode;
            int itemIndex;
            System.Web.UI.WebControls.TreeNode currentNode;
            string[] subFileList;
            int fileIndex;
            System.IO.FileInfo fileInfo;
            System.Web.UI.WebControls.TreeNode fileNode;
            // a\b splits into [a, b]; the first segment picks or creates a root node, the rest
            // walk down the tree.
            rootDir = Dir[i].Split(System.IO.Path.DirectorySeparatorChar);
            parentNode = null;
            foreach (System.Web.UI.WebControls.TreeNode item in this.treeFolderList.Nodes) {
                // Matching uses ToolTip because it holds the raw name, while Text holds the
                // HTML-encoded one.
                if ((item.ToolTip == rootDir[0])) {
                    parentNode = item;
                    break;
                }
            }
            if ((parentNode == null)) {
                parentNode = new System.Web.UI.WebControls.TreeNode(System.Web.HttpUtility.HtmlEncode(rootDir[0]));
                parentNode.ToolTip = rootDir[0];
                parentNode.ImageUrl ="../Images/folder.png";
                this.treeFolderList.Nodes.Add(parentNode);
            }
            // Missing intermediate nodes are created on the way, so the tree is correct whatever
            // order GetDirectories returns parents and children in.
            for (itemIndex = 1; (itemIndex < rootDir.Length); itemIndex = (itemIndex + 1)) {
                currentNode = null;
                foreach (System.Web.UI.WebControls.TreeNode item in parentNode.ChildNodes) {
                    if ((item.ToolTip == rootDir[itemIndex])) {
                        currentNode = item;
                        break;
                    }
                }
                if ((currentNode == null)) {
                    currentNode = new System.Web.UI.WebControls.TreeNode(System.Web.HttpUtility.HtmlEncode(rootDir[itemIndex]));
                    currentNode.ToolTip = rootDir[itemIndex];
                    currentNode.ImageUrl ="../Images/folder.png";
                    parentNode.ChildNodes.Add(currentNode);
                }
                parentNode = currentNode;
                // Nested folder nodes do not post back when clicked; root folder nodes keep the
                // default select action and are filtered out in the selection handler.
                parentNode.SelectAction = System.Web.UI.WebControls.TreeNodeSelectAction.None;
                parentNode.ImageUrl ="../Images/folder.png";
            }
            // Files directly inside each directory become children of that directory's node.
            subFileList = System.IO.Directory.GetFiles(System.IO.Path.Combine(UserFilePath, Dir[i]), "*.*", System.IO.SearchOption.TopDirectoryOnly);
            for (fileIndex = 0; (fileIndex < subFileList.Length); fileIndex = (fileIndex + 1)) {
                fileInfo = new System.IO.FileInfo(subFileList[fileIndex]);
                fileNode = new System.Web.UI.WebControls.TreeNode(System.Web.HttpUtility.HtmlEncode(fileInfo.Name));
                // ToolTip holds the full file path; the selection handler reads it back to know
                // what to download.
                fileNode.ToolTip = subFileList[fileIndex];
                fileNode.ImageUrl = this.FileNameImagePath(fileInfo.Name);
                parentNode.ChildNodes.Add(fileNode);
            }
        }
        string[] subFile;
        // Files directly under the listed folder become root-level nodes, added after all folder
        // nodes.
        subFile = System.IO.Directory.GetFiles(UserFilePath, "*.*", System.IO.SearchOption.TopDirectoryOnly);
        for (int i = 0; (i < subFile.Length); i = (i + 1)) {
            System.IO.FileInfo fileInfo;
            System.Web.UI.WebControls.TreeNode fileNode;
            fileInfo = new System.IO.FileInfo(subFile[i]);
            fileNode = new System.Web.UI.WebControls.TreeNode(System.Web.HttpUtility.HtmlEncode(fileInfo.Name));
            fileNode.ToolTip = subFile[i];
            fileNode.ImageUrl = this.FileNameImagePath(fileInfo.Name);
            this.treeFolderList.Nodes.Add(fileNode);
        }
    }
    
    private string FileNameImagePath(string filename) {
        string fileExtension;
        string tempFileName;
        System.Drawing.Icon icon;
        System.Drawing.Bitmap fileBitmap;
        // Example: report.pdf gives .PDF, so the icon is Images\Icon.PDF.bmp; a name without
        // extension gives an empty extension and shares Icon.bmp.
        fileExtension = System.IO.Path.GetExtension(filename).ToUpper();
        tempFileName = System.IO.Path.Combine(this.Server.MapPath(".."), "Images", "Icon" 
                    + (fileExtension + ".bmp"));
        // The icon for an extension is extracted and written to disk only when no bitmap for it
        // exists yet; later calls reuse the file.
        if ((System.IO.File.Exists(tempFileName) == false)) {
            icon = CysabexStudioClass.Drawing.CysabexFileIcon.GetFileIcon(filename, CysabexStudioClass.Drawing.CysabexFileIcon.IconSize.ExtraLarge, false);
            fileBitmap = icon.ToBitmap();
            fileBitmap.Save(tempFileName);
            fileBitmap.Dispose();
            icon.Dispose();
        }
        // The returned URL is relative to the page, matching the file written under
        // MapPath("..")\Images.
        return ("../Images/Icon" + (fileExtension + ".bmp"));
    }
    
    protected void treeFolderList_SelectedNodeChanged(object sender, System.EventArgs e) {
        // Root folder nodes can post back; their ToolTip is a folder name rather than a file path,
        // so the file checks below stop them.
        if ((this.treeFolderList.SelectedNode.ToolTip == "")) {
            return;
        }
        if ((System.IO.File.Exists(this.treeFolderList.SelectedNode.ToolTip) == false)) {
            return;
        }
        // With an empty folder, the check only requires the file to lie somewhere under
        // OutlineFiles, not under a particular user's folder.
        if ((this.IsUnderOutlineFiles(this.treeFolderList.SelectedNode.ToolTip, "") == false)) {
            return;
        }
        this.DownloadFile(this.treeFolderList.SelectedNode.ToolTip);
    }
    
    /// <summary>
    /// path 是否在 OutlineFiles 下的 folder 目录中(folder 须为 OutlineFiles 下的原样子目录,如 用户\发送者)
    /// </summary>
    private bool IsUnderOutlineFiles(string path, string folder) {
        try {
            // Normalized OutlineFiles path with exactly one trailing separator, so prefix tests
            // cannot match a sibling with a longer name.
            string outlinePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(this.GetDocumentPath(), "OutlineFiles")).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string basePath = System.IO.Path.GetFullPath(outlinePath + folder).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(path).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            return (basePath == (outlinePath + folder).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar) && fullPath.StartsWith(basePath, System.StringComparison.OrdinalIgnoreCase);
        }
        catch {
            // Any exception, such as a null document path or invalid path characters, counts as
            // not contained.
            return false;
        }
    }
    
    /// <summary>
    /// 获取文档传送目录
    /// </summary>
    /// <returns>文档传送目录</returns>
    private string GetDocumentPath() {
        string BasePath;
        string XmlFile;
        string ReturnValue;
        System.Data.DataTable documentConfig;
        BasePath = Server.MapPath("..");
        // Drops the last folder of the mapped path, e.g. D:\Web\Site\ becomes D:\Web, so the
        // config file is read from D:\Web\DocumentConfig\DocumentConfig.xml.
        BasePath = BasePath.Substring(0, BasePath.TrimEnd(System.IO.Path.DirectorySeparatorChar).LastIndexOf(System.IO.Path.DirectorySeparatorChar));
        XmlFile = System.IO.Path.Combine(BasePath, "DocumentConfig", "DocumentConfig.xml");
        ReturnValue = null;
        if ((System.IO.File.Exists(XmlFile) == false)) {
            return null;
        }
        documentConfig = new System.Data.DataTable();
        try {
            System.Data.DataRow[] SelectRow;
            documentConfig.ReadXml(XmlFile);
            // Uses the ItemValue of the first row whose ItemName is DocumentPath; with no such row
            // the result stays null.
            SelectRow = documentConfig.Select("ItemName ='DocumentPath'");
            if ((SelectRow.Length > 0)) {
                ReturnValue = SelectRow[0]["ItemValue"].ToString();
            }
        }
        catch {
        }
        // A read or parse error is swallowed above, so callers get null just as when the file is
        // missing.
        documentConfig.Dispose();
        return ReturnValue;
    }
    
    /// <summary>
    /// 下载离线文件
    /// </summary>
    protected void DownloadFile(string FilePath) {
        string filename;
        byte[] data;
        // The download name is the part after the last directory separator.
        filename = FilePath.Substring((FilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1));
        // The whole file is read into memory before any response output, with its length cast to
        // int for the buffer size.
        using (System.IO.FileStream fs = new System.IO.FileStream(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)) {
            int fsLen = ((int)(fs.Length));
            data = new byte[fsLen];
            fs.Read(data, 0, fsLen);
        }

        // clear response
        Response.Clear();
        // set header flush buffer to true
        Response.Buffer = true;
        Response.BufferOutput = true;
        // the HTTP content type for file attachment
        Response.ContentType = "application/x-download";
        // set download file name
        Response.AddHeader("Content-Disposition", ("attachment; filename=" 
                        + filename));
        // set cache control header
        Response.CacheControl = "public";
        // write data to output
        Response.OutputStream.Write(data, 0, data.Length);
        // Ends the request so no page markup is appended after the file bytes.
        Response.End();
    }
    
    /// <summary>
    /// 下载真实文件
    /// </summary>
    public bool ResponseFile(System.Web.HttpRequest _Request, 
            System.Web.HttpResponse _Response, string _fileName, 
            string _fullPath, long _speed) {
        // _speed is the target rate in bytes per second; a zero value makes the delay division
        // throw, which the outer catch turns into false.
        try {
            using (System.IO.FileStream _stream = new System.IO.FileStream(_fullPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)) {
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(_stream)) {
                    long _totalBytes;
                    long _startBytes;
                    int _packSize;
                    int _sleep;
                    int _predictTime;
                    int i;
                    try {
                        _Response.AddHeader("Accept-Ranges", "bytes");
                        _Response.Buffer = false;
                        _totalBytes = _stream.Length;
                        _startBytes = 0;
                        _packSize = 1024 * 10;
                        // 10K bytes
                        _sleep = ((int)(System.Math.Floor(((double)(((1000 * _packSize) / _speed) + 1)))));
                        if ((_Request.Headers["Range"] != null)) {
                            _Response.StatusCode = 206;
                            string[] _range;
                            // Range bytes=500- splits into [bytes, 500, empty], so the start
                            // offset is 500; any end value is not used.
                            _range = _Request.Headers["Range"].Split(new char[] {
                                        '=',
                                        '-'});
                            _startBytes = System.Convert.ToInt64(_range[1]);
                        }
                        _Response.AddHeader("Content-Length", (_totalBytes - _startBytes).ToString());
                        if ((_startBytes != 0)) {
                            _Response.AddHeader("Content-Range", string.Format(" bytes {0}-{1}/{2}", _startBytes, (_totalBytes - 1), _totalBytes));
                        }
                        _Response.AddHeader("Connection", "Keep-Alive");
                        _Response.ContentType = "application/octet-stream";
                        _Response.AddHeader("Content-Disposition", ("attachment;filename=" + System.Web.HttpUtility.UrlEncode(_fileName, System.Text.Encoding.UTF8)));
                        br.BaseStream.Seek(_startBytes, System.IO.SeekOrigin.Begin);
                        // Chunk count: 25000 bytes from offset 0 gives 25000/10240 = 2, plus 1 is
                        // 3 reads, the last returning the remaining 4520 bytes; an exact multiple
                        // of the chunk size ends with an empty read.
                        _predictTime = ((int)(System.Math.Floor(((double)(((_totalBytes - _startBytes) / _packSize) + 1)))));
                        for (i = 0; (i < _predictTime); i = (i + 1)) {
                            if (_Response.IsClientConnected) {
                                _Response.BinaryWrite(br.ReadBytes(_packSize));
                                System.Threading.Thread.Sleep(_sleep);
                            } else {
                                // Jumping the counter to the end stops sending once the client
                                // disconnects.
                                i = _predictTime;
                            }
                        }
                    }
                    catch {
                        return false;
                    }
                    finally {
                        br.Close();
                        // Streams are closed here on both success and failure; the enclosing using
                        // blocks close them again.
                        _stream.Close();
                    }
                }
            }
        }
        catch {
            return false;
        }
        return true;
    }
}
