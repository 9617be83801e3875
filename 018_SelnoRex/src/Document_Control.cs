/*
 * Shows a remote document store as a folder tree beside a file list, and turns user actions into
 * calls on _DocumentClass, which ConnectServer must create before any other operation runs. Tree
 * selection drives the list: AfterSelect passes the selected node's backslash FullPath to
 * GetFiles, and most actions read the selected node to decide which server folder they affect.
 * When DocumentRootId is set, it either prefixes that path or replaces it. Uploads and downloads
 * are handed to the Document_Upload and Document_Download dialogs. Dragging files out to the
 * desktop works in three steps: drop empty placeholder files from the GetUserRecvFileTempFolder
 * directory, watch for where they land, then download the real files into that directory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CysabexStudioClass.Drawing;

namespace SelnoRex
{
    public partial class Document_Control : UserControl
    {
        //文档服务器
        public ClientDocumentServiceClass _DocumentClass = null;
        public string DocumentServerIp = null;
        /// <summary>
        /// Passed unchanged to the upload dialog as its _ToNo value; nothing else here reads it.
        /// </summary>
        public string DocumentShowId = null;
        /// <summary>
        /// Sent with every server query and operation. The value 3 is also the only one for which
        /// the context menu shows the find item.
        /// </summary>
        public int DocumentType = 1;
        /// <summary>
        /// Set by GetFiles to the exact path it queried, so it holds the root id when a caller
        /// substituted DocumentRootId for the folder path.
        /// </summary>
        public string DocumentSelectedPath = null;
        /// <summary>
        /// Passed only to the server delete calls for files and folders.
        /// </summary>
        public string DocumentSubKey = "";
        /// <summary>
        /// When non-null, scopes the control to one server subtree. GetFolder and uploads prefix it
        /// to paths, while downloads, deletes and file renames use it in place of the selected
        /// folder path. The server address is looked up from it instead of from the user number.
        /// </summary>
        public string DocumentRootId = null;
        //文件列表排序
        private ListViewColumnSorterClass lvwColumnSorter;
        //获取当前选择的目录
        public TreeNode DocumentSelectedNode
        {
            // Null until a node is selected; each root reload in GetFolder(string) ends by
            // selecting the ".." placeholder node.
            get { return treeFolderList.SelectedNode; }
        }
        //显示目录
        public bool ShowFolder
        {
            get { return treeFolderList.Visible; }
            set
            {
                // The splitter and the upload-folder menu item always follow the tree's
                // visibility, so hiding the tree also removes the only menu entry that uploads
                // whole folders.
                treeFolderList.Visible = value;
                splitter1.Visible = treeFolderList.Visible;
                toolStripMenuItem1.Visible = treeFolderList.Visible;
            }
        }
        //显示工具栏
        public bool ShowTools
        {
            get { return panel1.Visible; }
            set
            {
                // panel1 is the header bar with the label, find and close buttons; Upload_Fun also
                // uses its visibility to decide whether to run the duplicate-name check.
                panel1.Visible = value;
            }
        }
        //用户是否能上传文件
        private bool _UserIsUploadFile = true;
        /// <summary>
        /// Checked by every upload entry point and by DeleteFile(bool); when false they show the
        /// permission message and return before touching the server.
        /// </summary>
        public bool UserIsUploadFile
        {
            get { return _UserIsUploadFile; }
            set { _UserIsUploadFile = value; }
        }
        //监视文件改变
        private List<FileSystemWatcher> FileSystemWatcherList = new List<FileSystemWatcher>();
        //拖出文件是否还等待下载
        private bool _DragDownloadPending = false;
        public event OnCloseHandler OnClose;
        public delegate void OnCloseHandler(object sender, EventArgs e);
        private void Document_Control_OnClose(object sender, EventArgs e)
        {

        }
        //关闭文档界面
        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            // Raises OnClose for the host; the control does not hide or dispose itself here, so
            // closing is entirely up to the subscribers.
            OnClose(this, new EventArgs());
        }

        public event OnUploadedHandler OnUploaded;
        public delegate void OnUploadedHandler(object sender, string filename);
        private void Document_Control_OnUploaded(object sender, string filename)
        {

        }

        public Document_Control()
        {
            InitializeComponent();
            // Subscribing these empty handlers guarantees both events always have a target, which
            // the unguarded raises in btn_Close_MouseClick and Upload_Fun rely on.
            OnClose += Document_Control_OnClose;
            OnUploaded += Document_Control_OnUploaded;
        }

        private void Document_Control_Load(object sender, EventArgs e)
        {
            // The sorter is attached once here; lv_doc_FileList_ColumnClick only changes its
            // SortColumn and Order and then calls Sort.
            lvwColumnSorter = new ListViewColumnSorterClass();
            this.lv_doc_FileList.ListViewItemSorter = lvwColumnSorter;
            //设置目录图标
            try
            {
                // Registered under the key "Folder", which every tree node created below uses as
                // ImageKey. If the icon cannot be obtained, the empty catch leaves nodes without
                // an image rather than failing the load.
                imageList1.Images.Add("Folder", CysabexFileIcon.GetFolderIcon(CysabexFileIcon.IconSize.Small, CysabexFileIcon.FolderType.Open));
            }
            catch { }

            // The designer texts are the Chinese ones, so SetLanguage runs only when another
            // language is selected.
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                SetLanguage();
            }
        }
        //连接服务器
        public bool ConnectServer(string serveip)
        {
            // Replaces any previous service object and returns whether the connection succeeded.
            // Every other method dereferences _DocumentClass, so this has to run first.
            _DocumentClass = new ClientDocumentServiceClass();
            return _DocumentClass.ConnectToServcer(serveip);
        }
        //目录右键打开
        private void MenuStripDocument_Opened(object sender, EventArgs e)
        {
            // In root-scoped mode, creating folders and uploading folders are hidden. Nothing in
            // this handler makes them visible again; only the ShowFolder setter can re-show the
            // upload-folder item.
            if (DocumentRootId != null)
            {
                新建文件夹ToolStripMenuItem.Visible = false;
                toolStripMenuItem1.Visible = false;
            }
            // Re-evaluated on each opening, so changing DocumentType at run time takes effect the
            // next time the menu opens.
            if (DocumentType == 3)
            {
                查找ToolStripMenuItem.Visible = true;
            }
            else
            {
                查找ToolStripMenuItem.Visible = false;
            }
        }
        //刷新文件目录列表宽度
        private void lv_doc_FileList_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                int width = 0;
                // Sums the widths of every column except the first, which then takes the remaining
                // width.
                for (int i = 1; i < lv_doc_FileList.Columns.Count; i++)
                {
                    width = width + lv_doc_FileList.Columns[i].Width;
                }
                // 26 pixels are kept back beside the other columns. Example with the designer
                // widths 85+125+100=310: a list 531 wide gives 531-310-26=195 for the name column,
                // while a list 400 wide gives 64, which is raised to 150 below.
                width = lv_doc_FileList.Width - width - 26;
                if (width < 150)
                {
                    width = 150;
                }

                lv_doc_FileList.Columns[0].Width = width;
            }
            catch
            {
            }
        }
        //获取目录
        public void GetFolder(string path)
        {
            try
            {
                // Disabling the tree makes treeFolderList_AfterSelect return early, so selection
                // changes during the rebuild do not trigger file queries.
                treeFolderList.Enabled = false;
                lv_doc_FileList.Items.Clear();

                // The ".." node stands for the root of the store. It is created once and then
                // reused, and top-level folders are added beside it rather than under it.
                TreeNode rootNode = treeFolderList.Nodes[".."];
                if (rootNode == null)
                {
                    rootNode = new TreeNode("..");
                    rootNode.Name = "..";
                    rootNode.ImageKey = "Folder";
                    rootNode.SelectedImageKey = rootNode.ImageKey;
                    treeFolderList.Nodes.Add(rootNode);
                }
                // Old top-level folders are dropped, so the rebuild shows only the folders the
                // server returns.
                treeFolderList.Nodes.Clear();
                treeFolderList.Nodes.Add(rootNode);

                if (DocumentRootId != null)
                {
                    // With DocumentRootId "R1" and path "", the server is asked for "R1\" so
                    // folders come back relative to that subtree.
                    path = DocumentRootId + "\\" + path;
                }

                // The server returns folder paths relative to the queried path, with backslashes
                // between the levels.
                string[] allfolders = _DocumentClass.GetFolders(ClientStaticDataClass.UserNo, path, DocumentType);
                // With no folders returned, only the root node remains and is selected, which lets
                // AfterSelect list the root files.
                if (allfolders == null)
                {
                    treeFolderList.Enabled = true;
                    treeFolderList.SelectedNode = rootNode;
                    return;
                }
                foreach (string sf in allfolders)
                {
                    // Example: "Docs\Reports" splits into "Docs" and "Reports". "Docs" is found or
                    // created at the top level, and "Reports" is found or created beneath it.
                    string[] ssf = sf.Split('\\');

                    // The string indexer looks nodes up by Name and returns null when none
                    // matches. Existing nodes are therefore reused, and folders sharing a prefix
                    // never create duplicate branches.
                    TreeNode lastnd = treeFolderList.Nodes[ssf[0]];
                    if (lastnd == null)
                    {
                        lastnd = new TreeNode(ssf[0]);
                        lastnd.Name = ssf[0];
                        lastnd.ImageKey = "Folder";
                        lastnd.SelectedImageKey = lastnd.ImageKey;
                        // Each folder node gets the shared context menu; the ".." root node does
                        // not.
                        lastnd.ContextMenuStrip = MenuStripDocument;
                        treeFolderList.Nodes.Add(lastnd);
                    }

                    for (int i = 1; i < ssf.Length; i++)
                    {
                        TreeNode fnd = lastnd.Nodes[ssf[i]];
                        if (fnd == null)
                        {
                            fnd = new TreeNode(ssf[i]);
                            fnd.Name = ssf[i];
                            fnd.ImageKey = "Folder";
                            fnd.SelectedImageKey = "Folder";
                            fnd.ContextMenuStrip = MenuStripDocument;
                            lastnd.Nodes.Add(fnd);
                        }
                        // Moves one level deeper so the next path segment is attached under the
                        // node just found or created.
                        lastnd = fnd;
                    }
                }

                // The tree is re-enabled before the root is selected. Otherwise AfterSelect would
                // still see it disabled and skip loading the root listing.
                treeFolderList.Enabled = true;

                treeFolderList.SelectedNode = rootNode;
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档获取目录异常:" + er.ToString());
            }
        }
        //刷新当前目录
        public void GetFolder(TreeNode wtn)
        {
            // Refreshes only the subtree under wtn. wtn.FullPath joins node texts with the tree's
            // default backslash separator, which matches the server's path format.
            try
            {
                treeFolderList.Enabled = false;
                string[] allfolders =
                    _DocumentClass.GetFolders(ClientStaticDataClass.UserNo, wtn.FullPath, DocumentType);
                if (allfolders == null)
                {
                    treeFolderList.Enabled = true;
                    return;
                }
                foreach (string sf in allfolders)
                {
                    string[] ssf = sf.Split('\\');
                    TreeNode lastnd = wtn;
                    // Unlike the root reload, every segment starts from index 0 here, because the
                    // returned paths are relative to wtn and all belong beneath it.
                    for (int i = 0; i < ssf.Length; i++)
                    {
                        TreeNode fnd = lastnd.Nodes[ssf[i]];
                        if (fnd == null)
                        {
                            fnd = new TreeNode(ssf[i]);
                            fnd.Name = ssf[i];
                            fnd.ImageKey = "Folder";
                            fnd.SelectedImageKey = "Folder";
                            fnd.ContextMenuStrip = MenuStripDocument;
                            lastnd.Nodes.Add(fnd);
                        }
                        lastnd = fnd;
                    }
                }
                // Expanding shows the refreshed children; existing nodes are kept, so folders
                // deleted on the server elsewhere are not removed by this refresh.
                wtn.Expand();
                treeFolderList.Enabled = true;
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档刷新目录异常:" + er.ToString());
            }
        }
        //获取文件列表
        private void treeFolderList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // A disabled tree means GetFolder is rebuilding it or a drop is retargeting the
                // selection, and no listing is wanted.
                if (!treeFolderList.Enabled) return;
                if (e.Node.Name != "..")
                {
                    GetFiles(e.Node.FullPath);
                }
                else
                {
                    // The ".." node lists the top of the store, which is the root id folder when
                    // the control is root-scoped and the empty path otherwise.
                    if (DocumentRootId != null)
                    {
                        GetFiles(DocumentRootId);
                    }
                    else
                    {
                        GetFiles("");
                    }
                }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档查询文件异常:" + er.ToString());
            }
        }
        //获取文件
        public void GetFiles(string path)
        {
            try
            {
                // Recorded before the query, so it changes even when the server returns nothing.
                DocumentSelectedPath = path;
                lv_doc_FileList.Items.Clear();
                // The table is expected to have FileName, FileSize, CreateTime and Creater
                // columns; a null table leaves the list empty.
                DataTable dt = _DocumentClass.GetFiles(ClientStaticDataClass.UserNo, path, DocumentType);
                if (dt == null) return;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string filename = dt.Rows[i]["FileName"].ToString();
                    string ext = System.IO.Path.GetExtension(filename);
                    // Icons are cached per extension, so the first file with each extension
                    // supplies the icon for all later files that share it.
                    if (!imageList1.Images.ContainsKey(ext))
                    {
                        imageList1.Images.Add(ext, CysabexFileIcon.GetFileIcon(filename, CysabexFileIcon.IconSize.Small, false));
                    }
                    ListViewItem lvi = new ListViewItem();
                    // Using the file name as the item Name lets Upload_Fun find an existing file
                    // through the Items string indexer.
                    lvi.Name = filename;
                    lvi.Text = filename;
                    // Subitems follow the column order size, creation time, creator;
                    // lv_doc_FileList_AfterLabelEdit reads the creator as SubItems[3].
                    lvi.SubItems.Add(dt.Rows[i]["FileSize"].ToString());
                    lvi.SubItems.Add(dt.Rows[i]["CreateTime"].ToString());
                    lvi.SubItems.Add(dt.Rows[i]["Creater"].ToString());
                    lvi.ImageKey = ext;
                    lv_doc_FileList.Items.Add(lvi);
                }

                //修复不能选择
                try
                {
                    // Ensures a node is selected and the tree has focus, because later actions
                    // read SelectedNode without always checking it for null.
                    if (treeFolderList.SelectedNode == null)
                    {
                        treeFolderList.SelectedNode = treeFolderList.Nodes[0];
                    }
                    treeFolderList.Focus();
                }
                catch { }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档生成文件异常:" + er.ToString());
            }
        }
        //刷新目录
        private void 刷新ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshDocument();
        }
        //创建目录
        private void 新建文件夹ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateFolder();
        }
        //删除文件或目录
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu is shared by both controls. Opening it from the file list deletes the
            // selected files, while opening it from the tree deletes the selected folder.
            DeleteFile(MenuStripDocument.SourceControl is ListView ? true : false);
        }
        //上传文件
        private void 上传ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UploadFile();
        }
        //上传目录
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            UploadFolder();
        }
        //下载文件或目录
        private void 下载ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same SourceControl test picks a file download for the list and a folder download
            // for the tree.
            DownloadFilePro(MenuStripDocument.SourceControl is ListView ? true : false);
        }
        //目录列表右键菜单
        private void treeFolderList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Right-clicking does not select a node by itself, so the clicked node is selected
            // here. Context menu actions then apply to it, and the change also reloads the file
            // list through AfterSelect.
            if (treeFolderList.SelectedNode != e.Node)
            {
                treeFolderList.SelectedNode = e.Node;
            }
        }
        //拖入文件
        private void treeFolderList_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // While offline, no effect is set, so the tree does not accept the drop.
                if (!ClientStaticDataClass.ServerOnline)
                    return;
                string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (files == null) return;
                if (files.Length == 0) return;
                // Only the first path is tested. Paths inside the temp receive folder are the
                // placeholders created by lv_doc_FileList_ItemDrag, which means a drag from this
                // list and a server move. Any other files are copied in as an upload.
                if (files[0].IndexOf(ClientStaticDataClass.GetUserRecvFileTempFolder) != -1)
                {
                    e.Effect = DragDropEffects.Move;
                    return;
                }

                e.Effect = DragDropEffects.Copy;
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档目录拖异常:" + er.ToString());
            }
        }
        //拖入文件
        private void treeFolderList_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (!ClientStaticDataClass.ServerOnline)
                    return;
                // Drop coordinates arrive in screen space and must be converted before hit-testing
                // the tree.
                Point clientPoint = this.treeFolderList.PointToClient(new Point(e.X, e.Y));
                TreeNode node = this.treeFolderList.GetNodeAt(clientPoint.X, clientPoint.Y);
                // Dropping on empty tree space does nothing.
                if (node == null) return;
                string toPath = null;
                if (node.Name == "..")
                {
                    toPath = "";
                }
                else
                {
                    toPath = node.FullPath;
                }
                string fromPath = null;
                // The source folder is the one still selected, which is the folder whose listing
                // the drag started from.
                if (treeFolderList.SelectedNode != null && treeFolderList.SelectedNode.Name == "..")
                {
                    fromPath = "";
                }
                else if (treeFolderList.SelectedNode != null)
                {
                    fromPath = treeFolderList.SelectedNode.FullPath;
                }

                // The target is selected with the tree disabled so AfterSelect does not list it.
                // MoveFiles or the upload refresh loads the listing afterwards.
                treeFolderList.Enabled = false;
                treeFolderList.SelectedNode = node;
                treeFolderList.Enabled = true;
                string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (e.Effect == DragDropEffects.Move)
                {
                    MoveFiles(files, fromPath, toPath);
                    return;
                }
                UploadFile(files, toPath);
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档目录拖动异常:" + er.ToString());
            }
        }
        //拖出文件
        private void lv_doc_FileList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (!ClientStaticDataClass.ServerOnline)
                    return;
                // Only left-button drags of list items start, and only with a selection and a
                // selected folder, because the folder is needed later to resolve server paths.
                if (e.Button != MouseButtons.Left) return;
                if (!(e.Item is ListViewItem)) return;
                if (lv_doc_FileList.SelectedItems.Count == 0) return;
                if (treeFolderList.SelectedNode == null) return;

                String[] files = new String[lv_doc_FileList.SelectedItems.Count];
                for (int i = 0; i < files.Length; i++)
                {
                    // Builds one local placeholder path per selected item in the temp receive
                    // folder, using the displayed file name.
                    files[i] = ClientStaticDataClass.GetUserRecvFileTempFolder + "\\" + lv_doc_FileList.SelectedItems[i].Text;
                    if (!File.Exists(files[i]))
                    {
                        // Creates a zero-length file when none exists, so the shell has a real
                        // file to accept; an existing file of that name is left untouched.
                        FileStream fs = new FileStream(files[i], FileMode.OpenOrCreate, FileAccess.Write);
                        fs.Close();
                        fs.Dispose();
                    }
                }
                // The watchers are filtered to the first selected name, so the drop target is
                // found through that file's arrival alone.
                StartWatcher(lv_doc_FileList.SelectedItems[0].Text);

                DataObject dat = new DataObject(DataFormats.FileDrop, files);
                // DoDragDrop blocks until the drag ends. Stopping the watchers afterwards ensures
                // none outlive a drag that landed nowhere.
                DoDragDrop(dat, DragDropEffects.Move);
                StopWatcher();
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档文件拖动异常:" + er.ToString());
            }
        }
        //拖入文件
        private void lv_doc_FileList_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                String[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (files == null) return;
                // A Move effect means the placeholders were dropped back on this list. They are
                // just deleted locally, and the server is not touched.
                if (e.Effect == DragDropEffects.Move)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        try
                        {
                            File.Delete(files[i]);
                        }
                        catch { }
                    }
                    return;
                }
                // Any other dropped files are uploaded into the selected folder, or to the root
                // when ".." is selected.
                if (treeFolderList.SelectedNode == null) return;

                string toPath = null;
                if (treeFolderList.SelectedNode.Name == "..")
                {
                    toPath = "";
                }
                else
                {
                    toPath = treeFolderList.SelectedNode.FullPath;
                }
                UploadFile(files, toPath);
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档拖入文件异常:" + er.ToString());
            }
        }
        //拖入文件
        private void lv_doc_FileList_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                String[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (files == null) return;
                if (files.Length == 0) return;

                if (files[0].IndexOf(ClientStaticDataClass.GetUserRecvFileTempFolder) != -1)
                {
                    e.Effect = DragDropEffects.Move;
                    return;
                }

                e.Effect = DragDropEffects.Copy;
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档拖入文件准备异常:" + er.ToString());
            }
        }
        //双击选择的文件
        private void lv_doc_FileList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Downloads the selected files, or the selected folder when no file is selected.
            DownloadFile();
        }
        //上传文件
        public void UploadFile()
        {
            if (!_UserIsUploadFile)
            {
                string Info="权限不足，无法上传文件!";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    Info = CysabexSetLanguage.GetShowString(762);
                }
                CysabexStudioClass.Dialog.ShowMsgBox(Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The target stays "" (the root) when nothing or the ".." node is selected.
            string toPath = "";
            if (treeFolderList.SelectedNode != null)
            {
                if (treeFolderList.SelectedNode.Name != "..")
                {
                    toPath = treeFolderList.SelectedNode.FullPath;
                }
            }
            OpenFileDialog op = new OpenFileDialog();
            op.Filter = "*.*|*.*";
            // Multiple files can be picked; they go to UploadFile(string[], string) as one batch.
            op.Multiselect = true;
            if (op.ShowDialog() != DialogResult.OK) return;
            UploadFile(op.FileNames, toPath);
        }
        //上传文件
        public void UploadFile(string[] files, string toPath)
        {
            if (!_UserIsUploadFile)
            {
                string Info = "权限不足，无法上传文件!";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    Info = CysabexSetLanguage.GetShowString(762);
                }
                CysabexStudioClass.Dialog.ShowMsgBox(Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                if (files == null) return;
                if (files.Length == 0) return;
                List<string> allfile = new List<string>();
                List<string> allfolder = new List<string>();
                // Every entry must exist locally as a file or a folder; a single missing path
                // makes the whole call return without uploading anything.
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        allfile.Add(file);
                    }
                    else if (Directory.Exists(file))
                    {
                        allfolder.Add(file);
                    }
                    else
                    {
                        return;
                    }
                }
                // When any plain files are present, only they are uploaded. Dropping a.txt
                // together with a folder sends a.txt alone.
                if (allfile.Count > 0)
                {
                    string[] fn = new string[allfile.Count];
                    for (int i = 0; i < allfile.Count; i++)
                    {
                        fn[i] = allfile[i];
                    }
                    Upload_Fun(fn, null, toPath);
                    return;
                }
                //上传文件夹
                if (allfolder.Count > 0)
                {
                    // Folders are handled only when no files were given, and then only the first
                    // folder of the set is uploaded.
                    UploadFolder(allfolder[0], toPath);
                }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档上传文件准备异常:" + er.ToString());
            }
        }
        //上传目录
        public void UploadFolder()
        {
            if (!_UserIsUploadFile)
            {
                string Info = "权限不足，无法上传文件!";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    Info = CysabexSetLanguage.GetShowString(762);
                }
                CysabexStudioClass.Dialog.ShowMsgBox(Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string toPath = "";
            if (treeFolderList.SelectedNode != null)
            {
                if (treeFolderList.SelectedNode.Name != "..")
                {
                    toPath = treeFolderList.SelectedNode.FullPath;
                }
            }
            FolderBrowserDialog op = new FolderBrowserDialog();
            if (op.ShowDialog() != DialogResult.OK) return;
            UploadFolder(op.SelectedPath, toPath);
        }
        //上传目录
        public void UploadFolder(string folder, string toPath)
        {
            if (!_UserIsUploadFile)
            {
                string Info = "权限不足，无法上传文件!";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    Info = CysabexSetLanguage.GetShowString(762);
                }
                CysabexStudioClass.Dialog.ShowMsgBox(Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                // A folder that no longer exists is ignored silently; exceptions are also
                // swallowed without logging.
                if (!Directory.Exists(folder)) return;
                Upload_Fun(null, folder, toPath);
            }
            catch { }
        }
        //上传文件功能
        private void Upload_Fun(string[] files,string folder,string toPath)
        {
            try
            {
                //如果该目录下已存在文件则无法上传
                if (panel1.Visible && files != null && Array.Exists(files, f => lv_doc_FileList.Items[Path.GetFileName(f)] != null))
                {
                    string Info = "文件已存在，无法上传同名文件!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        Info = CysabexSetLanguage.GetShowString(805);
                    }
                    CysabexStudioClass.Dialog.ShowMsgBox(Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (!_UserIsUploadFile)
                {
                    string Info = "权限不足，无法上传文件!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        Info = CysabexSetLanguage.GetShowString(762);
                    }
                    CysabexStudioClass.Dialog.ShowMsgBox(Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (files == null && folder == null) return;
                // In root-scoped mode, folder uploads return without any message.
                if (DocumentRootId != null && folder != null) return;

                Document_Upload up = new Document_Upload();

                // The upload server is looked up from the root id in scoped mode, and otherwise
                // from the current user's number.
                if (DocumentRootId != null)
                {
                    up._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(DocumentRootId, false);
                }
                else
                {
                    up._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(ClientStaticDataClass.UserNo, true);
                }

                up._SendFolderPath = folder;
                up._SendFiles = files;
                up._DocumentType = DocumentType;
                if (DocumentRootId != null)
                {
                    // Example: root id "R1" and toPath "Docs" give "R1\Docs"; an upload to the
                    // root gives "R1\".
                    up._ToPath = DocumentRootId + "\\" + toPath;
                }
                else
                {
                    up._ToPath = toPath;
                }
                up._ToNo = DocumentShowId;
                up.StartPosition = FormStartPosition.CenterParent;
                // The dialog performs the transfer. OnUploaded fires only on OK and receives the
                // local path of the folder or of the first file.
                if (up.ShowDialog(this) == DialogResult.OK)
                {
                    //因为文件在此上传后不会返回服务器地址所以暂时弄回文件名称方便后面判断是否为文件使用。
                    try
                    {
                        if (folder != null)
                        {
                            OnUploaded(this, folder);
                        }
                        else
                        {
                            OnUploaded(this, files[0]);
                        }
                    }
                    catch { }

                }
                // In scoped mode, SetFileInfo is called for every file name after the dialog
                // closes, only when it returned OK.
                if (DocumentRootId != null && up.DialogResult == DialogResult.OK)
                {
                    if (files != null)
                    {
                        foreach (string f in files)
                        {
                            _DocumentClass.SetFileInfo(Path.GetFileName(f), DocumentRootId, ClientStaticDataClass.UserNo, DocumentType);
                        }

                    }
                }
                up.Dispose();

                // After a file upload, the selection handler runs again to reload the listing.
                // After a folder upload, the tree is rebuilt from the root, or refreshed under the
                // selected folder.
                if (files != null)
                {
                    TreeViewEventArgs t = new TreeViewEventArgs(treeFolderList.SelectedNode);
                    treeFolderList_AfterSelect(treeFolderList, t);
                }
                else
                {
                    if (treeFolderList.SelectedNode.Name == "..")
                    {
                        GetFolder("");
                    }
                    else
                    {
                        GetFolder(treeFolderList.SelectedNode);
                    }
                }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档上传文件异常:" + er.ToString());
            }
        }
        //开启监视
        private void StartWatcher(string filename)
        {
            // Clearing old watchers first keeps at most one set active.
            StopWatcher();
            _DragDownloadPending = true;
            // One recursive watcher is created for each path returned by DriveList, so a
            // placeholder landing anywhere below those paths is seen.
            Queue<string> robj = CysabexStudioClass.CysabexTools.DriveList();
            while (robj.Count > 0)
            {
                try
                {
                    // A path that cannot be watched is skipped by the empty catch, and the
                    // remaining paths still get watchers.
                    FileSystemWatcher fsw = new FileSystemWatcher(robj.Dequeue());
                    fsw.IncludeSubdirectories = true;
                    fsw.Created += new FileSystemEventHandler(Fsw_Changed);
                    fsw.Changed += new FileSystemEventHandler(Fsw_Changed);
                    // The filter is the exact placeholder name, so only files with that name raise
                    // events.
                    fsw.Filter = filename;
                    FileSystemWatcherList.Add(fsw);
                    fsw.EnableRaisingEvents = true;
                }
                catch { }
            }
        }
        //停止监视
        public void StopWatcher()
        {
            try
            {
                try
                {
                    // Removing handlers with newly created delegates works because delegates
                    // compare equal when target and method match.
                    foreach (FileSystemWatcher fsw in FileSystemWatcherList)
                    {
                        fsw.EnableRaisingEvents = false;
                        fsw.Created -= new FileSystemEventHandler(Fsw_Changed);
                        fsw.Changed -= new FileSystemEventHandler(Fsw_Changed);
                        fsw.Dispose();
                    }
                }
                catch { }
                // The list is cleared even if disabling or disposing a watcher threw partway
                // through.
                FileSystemWatcherList.Clear();
            }
            catch { }
        }
        //拖动文件到其它文件夹
        private void Fsw_Changed(object sender, FileSystemEventArgs e)
        {
            // The folder holding the newly seen placeholder is taken as the drop destination. With
            // no SynchronizingObject set, this is raised on a thread-pool thread and is passed on
            // to the UI thread.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new FileSystemEventHandler(Fsw_Changed), sender, e);
                    return;
                }
                // Created and Changed both fire for the placeholder, so only the first event
                // starts the download.
                if (!_DragDownloadPending) return;
                _DragDownloadPending = false;
                DownloadFile_fun(Path.GetDirectoryName(e.FullPath));
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("文档拖出文件异常:" + er.ToString());
            }
        }
        //拖动文件
        private void DownloadFile_fun(object obj)
        {
            // The watchers are stopped once the first event has arrived; Fsw_Changed lets only
            // that first event through.
            StopWatcher();
            if (lv_doc_FileList.SelectedItems.Count == 0) return;
            String[] files = new String[lv_doc_FileList.SelectedItems.Count];
            for (int i = 0; i < files.Length; i++)
            {
                // The names come from the list's selection at the moment the event fires.
                files[i] = lv_doc_FileList.SelectedItems[i].Text;
            }
            string path = null;
            if (treeFolderList.SelectedNode.Name == "..")
            {
                path = "";
            }
            else
            {
                path = treeFolderList.SelectedNode.FullPath;
            }
            if (DocumentRootId != null)
            {
                // In root-scoped mode, the root id replaces the folder path for the download.
                path = DocumentRootId;
            }
            // Passing no save name keeps each file's server name inside the destination folder.
            DownloadFile(files, null, path, obj.ToString(), null);
        }
        //保存下载文档
        public void DownloadFile(string savepath)
        {
            // Saves the selected files straight into savepath, without asking the user.
            if (lv_doc_FileList.SelectedItems.Count == 0) return;
            String[] files = new String[lv_doc_FileList.SelectedItems.Count];
            for (int i = 0; i < files.Length; i++)
            {
                files[i] = lv_doc_FileList.SelectedItems[i].Text;
            }
            string path = null;
            if (treeFolderList.SelectedNode.Name == "..")
            {
                path = "";
            }
            else
            {
                path = treeFolderList.SelectedNode.FullPath;
            }
            if (DocumentRootId != null)
            {
                path = DocumentRootId;
            }
            DownloadFile(files, null, path, savepath, null);
        }
        //下载文档
        public void DownloadFile()
        {
            try
            {
                // With no file selected, the selected tree folder is downloaded instead.
                bool IsFileOrFolder = true;
                if (lv_doc_FileList.SelectedItems.Count == 0)
                {
                    IsFileOrFolder = false;
                }
                DownloadFilePro(IsFileOrFolder);
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("下载异常:" + er.ToString());
            }
        }
        //下载文档
        public void DownloadFilePro(bool IsFileOrFolder)
        {
            try
            {
                string path = "";
                if (treeFolderList.SelectedNode != null)
                {
                    if (treeFolderList.SelectedNode.Name != "..")
                    {
                        path = treeFolderList.SelectedNode.FullPath;
                    }
                }
                if (DocumentRootId != null)
                {
                    // In root-scoped mode, the root id becomes the server path for both branches
                    // below.
                    path = DocumentRootId;
                }

                SaveFileDialog op = new SaveFileDialog();
                op.InitialDirectory = ClientStaticDataClass.AutoRecvFiles_Path;
                op.RestoreDirectory = true;
                op.Filter = "*.*|*.*";

                // This overrides the InitialDirectory set above, so the dialog opens in the last
                // save folder.
                op.InitialDirectory = ClientStaticDataClass.LastSaveFilePath;

                op.RestoreDirectory = true;
                if (IsFileOrFolder)
                {
                    if (lv_doc_FileList.SelectedItems.Count == 0) return;
                    op.FileName = lv_doc_FileList.SelectedItems[0].Text;
                    string ExtName = Path.GetExtension(lv_doc_FileList.SelectedItems[0].Text);
                    // The filter is narrowed to the first selected file's extension, so the
                    // suggested name keeps that extension.
                    op.Filter = "*" + ExtName + "|*" + ExtName;
                    if (op.ShowDialog() != DialogResult.OK) return;
                    try
                    {
                        // Remembers the chosen folder in memory and in the configuration; a
                        // failure to save is ignored.
                        ClientStaticDataClass.LastSaveFilePath = Path.GetDirectoryName(op.FileName);
                        SystemConfig.SaveConfig("LastSaveFilePath", ClientStaticDataClass.LastSaveFilePath);
                    }
                    catch { }
                    String[] files = new String[lv_doc_FileList.SelectedItems.Count];
                    for (int i = 0; i < files.Length; i++)
                    {
                        files[i] = lv_doc_FileList.SelectedItems[i].Text;
                    }
                    // One file is saved under the name the user typed. For several files only the
                    // chosen folder is used, and each file keeps its server name.
                    if (files.Length == 1)
                    {
                        DownloadFile(files, null, path, Path.GetDirectoryName(op.FileName), op.FileName);
                    }
                    else
                    {
                        DownloadFile(files, null, path, Path.GetDirectoryName(op.FileName), null);
                    }
                }
                else
                {
                    // The ".." root cannot be downloaded as a folder.
                    if (treeFolderList.SelectedNode.Name == "..") return;
                    op.FileName = treeFolderList.SelectedNode.Text;
                    if (op.ShowDialog() != DialogResult.OK) return;
                    try
                    {
                        ClientStaticDataClass.LastSaveFilePath = Path.GetDirectoryName(op.FileName);
                        SystemConfig.SaveConfig("LastSaveFilePath", ClientStaticDataClass.LastSaveFilePath);
                    }
                    catch { }
                    // The server path is turned into the selected folder's parent. "Reports" at
                    // the top level gives "", and "Docs\Reports" is cut at its last backslash to
                    // "Docs", while the folder itself is sent by name.
                    if (path == treeFolderList.SelectedNode.Text)
                    {
                        path = "";
                    }
                    if (path.IndexOf("\\") != -1)
                    {
                        path = path.Substring(0, path.LastIndexOf("\\"));
                    }
                    DownloadFile(null, treeFolderList.SelectedNode.Text, path, Path.GetDirectoryName(op.FileName), null);
                }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("右键菜单下载文件异常:" + er.ToString());
            }
        }
        //下载文档
        public void DownloadFile(string[] files, string folder, string path, string savepath, string savefilename)
        {
            // Builds the download dialog; files and folder are alternatives, and the callers
            // always set one of them to null.
            Document_Download down = new Document_Download();
            if (DocumentRootId != null)
            {
                down._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(DocumentRootId, false);
            }
            else
            {
                down._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(ClientStaticDataClass.UserNo, true);
            }
            // For web downloads, the server is first asked for the size or count of what is to be
            // fetched.
            down._IsWebDownload = _DocumentClass.IsWebDownload;
            down._SendFiles = files;
            down._SendFolderPath = folder;
            down._ServerPath = path;
            down._Savepath = savepath;
            down._DocumentType = DocumentType;
            down._DownLoadFileSaveName = savefilename;
            string Info = "下载失败!";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                Info = CysabexSetLanguage.GetShowString(188);
            }
            if (down._IsWebDownload)
            {
                down._WebDownloadFileCountLenght = _DocumentClass.GetFileCountLength(ClientStaticDataClass.UserNo,path,DocumentType,files,folder);
                // A result of zero or less shows the failure message, and the download dialog
                // never opens.
                if (down._WebDownloadFileCountLenght <= 0)
                {
                    // Message boxes go through Invoke so they run on the control's thread, because
                    // this method is also reached from watcher callbacks.
                    this.Invoke(new MainHome.MyShowMsgBox(MyShowMsgBox_Fun), Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            // Cancelling or failing the dialog shows the failure message and skips the success
            // message.
            DialogResult dr = down.ShowDialog(this);
            down.Dispose();
            if (dr != DialogResult.OK)
            {
                this.Invoke(new MainHome.MyShowMsgBox(MyShowMsgBox_Fun), Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            Info = "已下载!";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                Info = CysabexSetLanguage.GetShowString(187);
            }
            this.Invoke(new MainHome.MyShowMsgBox(MyShowMsgBox_Fun), Info, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        //显示提示框
        public DialogResult MyShowMsgBox_Fun(string infos, MessageBoxButtons btn, MessageBoxIcon icon)
        {
            return CysabexStudioClass.Dialog.ShowMsgBox(infos, btn, icon);
        }
        //移动文档
        public bool MoveFiles(string[] files, string oldpath, string topath)
        {
            bool IsOk = false;
            try
            {
                // Deletes the dragged placeholders and reduces each entry to a bare file name;
                // this overwrites the caller's array.
                for (int i = 0; i < files.Length; i++)
                {
                    try
                    {
                        File.Delete(files[i]);
                    }
                    catch { }
                    files[i] = Path.GetFileName(files[i]);
                }
                // Dropping onto the source folder returns true after removing the placeholders,
                // without any server call or refresh.
                if (oldpath == topath) return true;
                // Both paths are tree paths without DocumentRootId. The listing is reloaded from
                // the target on success and from the source on failure; any exception returns
                // false.
                IsOk = _DocumentClass.MoveFiles(files, oldpath, topath,
                    ClientStaticDataClass.UserNo, DocumentType, "");
                if (IsOk)
                {
                    GetFiles(topath);
                }
                else
                {
                    GetFiles(oldpath);
                }
            }
            catch { }
            return IsOk;
        }
        //重命名文件
        private void 重命名ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lv_doc_FileList.SelectedItems.Count == 0) return;
            // Starts in-place editing of the first selected item; the new name is applied in
            // lv_doc_FileList_AfterLabelEdit.
            lv_doc_FileList.SelectedItems[0].BeginEdit();
        }
        //编辑名称
        private void treeFolderList_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (treeFolderList.SelectedNode != null)
            {
                // The test uses the selected node, not the node being edited; the ".." root is
                // never sent to the server as a folder name.
                if (treeFolderList.SelectedNode.Name == "..")
                {
                    e.CancelEdit = true;
                }
            }
        }
        //名称编辑完毕
        private void treeFolderList_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null label means the edit ended without a new text, and the node keeps its old
            // text.
            if (e.Label == null) return;
            if (e.Label.Trim() == e.Node.Text.Trim()) return;
            string path = "";
            // A top-level folder has no parent, so "" is sent as its location.
            if (e.Node.Parent != null)
            {
                path = e.Node.Parent.FullPath;
            }
            // The server receives the old text and the trimmed new name. When it refuses,
            // cancelling the edit restores the old label.
            if (!_DocumentClass.ModifyFolder(e.Node.Text, e.Label.Trim(), path, ClientStaticDataClass.UserNo, DocumentType))
            {
                e.CancelEdit = true;
                return;
            }
            // Name takes the trimmed name the server stored, so later key lookups find this node.
            e.Node.Name = e.Label.Trim();
        }
        //文件编辑完毕
        private void lv_doc_FileList_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Label == null)
            {
                e.CancelEdit = true;
                return;
            }
            if (lv_doc_FileList.SelectedItems.Count == 0)
            {
                e.CancelEdit = true;
                return;
            }
            // An unchanged name, compared after trimming, is cancelled so no server call is made.
            if (e.Label.Trim() == lv_doc_FileList.SelectedItems[0].Text.Trim())
            {
                e.CancelEdit = true;
                return;
            }
            // A file with a recorded creator can be renamed only by that user; files whose creator
            // column is empty can be renamed by anyone.
            if (lv_doc_FileList.SelectedItems[0].SubItems[3].Text != "")
            {
                if (lv_doc_FileList.SelectedItems[0].SubItems[3].Text != ClientStaticDataClass.UserNo)
                {
                    e.CancelEdit = true;
                    return;
                }
            }
            string path = "";
            if (treeFolderList.SelectedNode != null)
            {
                if (treeFolderList.SelectedNode.Name != "..")
                {
                    path = treeFolderList.SelectedNode.FullPath;
                }
            }
            if (DocumentRootId != null)
            {
                // In root-scoped mode, the rename is addressed to the root id instead of the
                // selected folder.
                path = DocumentRootId;
            }
            if (!_DocumentClass.ModifyFileName(lv_doc_FileList.SelectedItems[0].Text, e.Label.Trim(), path,
                ClientStaticDataClass.UserNo, DocumentType))
            {
                e.CancelEdit = true;
            }
        }
        //删除选择的文件
        public void DeleteFile()
        {
            try
            {
                // Deletes the selected files, or the selected folder when no file is selected.
                if (lv_doc_FileList.SelectedItems.Count == 0)
                {
                    DeleteFile(false);
                }
                else
                {
                    DeleteFile(true);
                }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("删除文档操作失败:" + er.ToString());
            }
        }
        //删除选择的文件
        public void DeleteFile(bool IsFileOrFolder)
        {
            try
            {
                //如果用户无权上传则无法删除
                if (!_UserIsUploadFile)
                {
                    string Info = "权限不足，无法上传文件!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        Info = CysabexSetLanguage.GetShowString(762);
                    }
                    CysabexStudioClass.Dialog.ShowMsgBox(Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                string info_Del = "是否删除当前选中的文档?";
                string info_err = "删除失败!";

                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    info_Del = CysabexSetLanguage.GetShowString(192);
                    info_err = CysabexSetLanguage.GetShowString(196);
                }
                // Nothing is deleted unless the user answers Yes.
                if (CysabexStudioClass.Dialog.ShowMsgBox(info_Del, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) != DialogResult.Yes) return;
                string path = "";
                if (treeFolderList.SelectedNode != null)
                {
                    if (treeFolderList.SelectedNode.Name != "..")
                    {
                        path = treeFolderList.SelectedNode.FullPath;
                    }
                }
                if (DocumentRootId != null)
                {
                    path = DocumentRootId;
                }
                if (IsFileOrFolder)
                {
                    if (lv_doc_FileList.SelectedItems.Count == 0) return;
                    String[] files = new String[lv_doc_FileList.SelectedItems.Count];
                    for (int i = 0; i < files.Length; i++)
                    {
                        files[i] = lv_doc_FileList.SelectedItems[i].Text;
                    }
                    // All selected files go to the server in one call; success reloads the listing
                    // from the same path.
                    if (_DocumentClass.DeleteFiles(files, path, ClientStaticDataClass.UserNo, DocumentType, DocumentSubKey))
                    {
                        GetFiles(path);
                    }
                    else
                    {
                        CysabexStudioClass.Dialog.ShowMsgBox(info_err, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    // The folder branch sends the folder path itself as the folder to delete.
                    if (treeFolderList.SelectedNode == null || treeFolderList.SelectedNode.Name == "..") return;
                    if (_DocumentClass.DeleteFolders(path, ClientStaticDataClass.UserNo, DocumentType, DocumentSubKey))
                    {
                        lv_doc_FileList.Items.Clear();
                        // On success, the node is removed locally instead of reloading the tree,
                        // and the file list is cleared.
                        treeFolderList.SelectedNode.Remove();
                    }
                    else
                    {
                        CysabexStudioClass.Dialog.ShowMsgBox(info_err, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("删除文档操作失败:" + er.ToString());
            }
        }
        //创建目录
        public void CreateFolder()
        {
            try
            {
                string path = "";
                if (treeFolderList.SelectedNode != null)
                {
                    if (treeFolderList.SelectedNode.Name != "..")
                    {
                        path = treeFolderList.SelectedNode.FullPath;
                    }
                }

                // The dialog receives the parent path. It is disposed when cancelled, or after
                // its FolderName is read below.
                Document_Folder FolderWindow = new Document_Folder();
                FolderWindow.FolderPath = path;
                if (FolderWindow.ShowDialog(this) != DialogResult.OK)
                {
                    FolderWindow.Dispose();
                    return;
                }
                CreateFolder(FolderWindow.FolderName, path);
                FolderWindow.Dispose();
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("新建文件夹失败:" + er.ToString());
            }
        }
        //创建目录
        public void CreateFolder(string folder, string path)
        {
            try
            {
                if (_DocumentClass.CreateFolder(folder, path, ClientStaticDataClass.UserNo, DocumentType))
                {
                    // A new subfolder refreshes only the selected node's subtree, while a new
                    // top-level folder rebuilds the tree from the root.
                    if (path != "")
                    {
                        GetFolder(treeFolderList.SelectedNode);
                    }
                    else
                    {
                        GetFolder("");
                    }
                }
                else
                {
                    string Info = "新建文件夹失败!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        Info = CysabexSetLanguage.GetShowString(660);
                    }
                    CysabexStudioClass.Dialog.ShowMsgBox(Info, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception er)
            {
                ClientStaticDataClass.LogWrite("新建文件夹失败:" + er.ToString());
            }
        }

        //刷新当前目录
        public void RefreshDocument()
        {
            string path = "";
            if (treeFolderList.SelectedNode != null)
            {
                if (treeFolderList.SelectedNode.Name != "..")
                {
                    path = treeFolderList.SelectedNode.FullPath;
                }
            }
            // Here the root id is used only when no folder is selected, unlike downloads, deletes
            // and renames, where it always replaces the folder path.
            if (path == "" && DocumentRootId != null)
            {
                path = DocumentRootId;
            }
            GetFiles(path);
            try
            {
                if (treeFolderList.SelectedNode == null)
                {
                    treeFolderList.SelectedNode = treeFolderList.Nodes[0];
                }
                treeFolderList.Focus();
            }
            catch { }
        }
        //列表排序
        private void lv_doc_FileList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                // Clicking the sorted column again flips the order, for example ascending to
                // descending. Clicking another column sorts by that column ascending.
                if (e.Column == lvwColumnSorter.SortColumn)
                {
                    if (lvwColumnSorter.Order == SortOrder.Ascending)
                    {
                        lvwColumnSorter.Order = SortOrder.Descending;
                    }
                    else
                    {
                        lvwColumnSorter.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    lvwColumnSorter.SortColumn = e.Column;
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
                this.lv_doc_FileList.Sort();
            }
            catch { }

        }

        //查找
        private void 查找ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Document_Find fm = new Document_Find();
                // The find dialog is owned by the parent form; cancelling leaves the selection
                // unchanged.
                if (fm.ShowDialog(ParentForm) != DialogResult.OK) return;
                FindFile(fm._FindFileName);
            }
            catch { }

        }
        //查找文件
        public void FindFile(string fileName)
        {
            try
            {
                foreach (ListViewItem tm in lv_doc_FileList.Items)
                {
                    // Matching is a case-sensitive substring test on the displayed name. Every
                    // match is selected and scrolled into view, and every other item is
                    // deselected.
                    if (tm.Text.IndexOf(fileName) == -1)
                    {
                        tm.Selected = false;
                    }
                    else
                    {
                        tm.Selected = true;
                        tm.EnsureVisible();
                    }
                }
            }
            catch { }
        }
        #region 语言
        //重置界面管理显示文本
        public void SetLanguage()
        {
            try
            {
                // Each control or column gets the text stored under its number for the selected
                // language; any exception leaves the remaining texts unchanged.
                CysabexSetLanguage.SetControlText(label1, 730);
                CysabexSetLanguage.SetControlText(lv_doc_FileList.Columns[0], 75);
                CysabexSetLanguage.SetControlText(lv_doc_FileList.Columns[1], 76);
                CysabexSetLanguage.SetControlText(lv_doc_FileList.Columns[2], 77);
                CysabexSetLanguage.SetControlText(lv_doc_FileList.Columns[3], 714);
                CysabexSetLanguage.SetControlText(刷新ToolStripMenuItem, 62);
                CysabexSetLanguage.SetControlText(新建文件夹ToolStripMenuItem, 101);
                CysabexSetLanguage.SetControlText(重命名ToolStripMenuItem, 651);
                CysabexSetLanguage.SetControlText(toolStripMenuItem1, 731);
                CysabexSetLanguage.SetControlText(上传ToolStripMenuItem, 102);
                CysabexSetLanguage.SetControlText(下载ToolStripMenuItem, 103);
                CysabexSetLanguage.SetControlText(删除ToolStripMenuItem, 104);
                CysabexSetLanguage.SetControlText(取消ToolStripMenuItem1, 272);
                CysabexSetLanguage.SetControlText(查找ToolStripMenuItem, 712);
            }
            catch { }
        }
        #endregion
    }
}
