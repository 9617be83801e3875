/*
 * Runs a document panel with a folder tree on the left and a details list on the right. The tree
 * is built from server folder paths, the list shows the files of the selected folder, and both are
 * fed by the _DocumentClass service object that ConnectServer creates and every server call uses.
 * Tree nodes hang under a fixed root named "..", so a node's server path is _DocumentRootPath plus
 * its FullPath with the leading "..\\" removed, while the list's Tag keeps the absolute folder of
 * the files it shows. Menu clicks, label edits and drags become service calls or open the upload
 * and download dialogs, and most of them end in RefreshDocuments or GetFiles to reload. Dragging
 * files out drops empty placeholder files and watches every drive for where one lands, then
 * downloads there; _UserIsUploadFile, set by SetRoleControl, gates every editing path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using CysabexStudioClass;
using CysabexStudioClass.Drawing;

namespace SelnoRex
{
    public partial class Document_Pro_Control : UserControl
    {
        #region 类变量及初始化参数

        /// <summary>
        /// 文档服务类对象
        /// </summary>
        public ClientDocumentServiceClass _DocumentClass;
        /// <summary>
        /// 文档根目录路径
        /// </summary>
        public string _DocumentRootPath;
        /// <summary>
        /// 文档类型
        /// </summary>
        public int _DocumentType = 1;
        /// <summary>
        /// 是否已经连接
        /// </summary>
        public bool _IsConnected = false;
        /// <summary>
        /// 文档子路径
        /// </summary>
        public string _DocumentSubKey = "";
        /// <summary>
        /// 根节点
        /// </summary>
        TreeNode _RootNode;
        /// <summary>
        /// 用户是否可以上传文件到服务器
        /// </summary>
        public bool _UserIsUploadFile = true;

        /// <summary>
        /// 构造
        /// </summary>
        public Document_Pro_Control()
        {
            // The designer setup must run first, because the root node below is later given the
            // context menu and added to the tree that InitializeComponent creates.
            InitializeComponent();

            //根节点设置
            this._RootNode = new TreeNode();
            // The root is created once and reused by every rebuild. Its name ".." plus the
            // TreeView's backslash separator makes every child FullPath start with "..\\", which
            // the path code strips. For example, a node Q1 under Reports has FullPath
            // "..\\Reports\\Q1", which becomes "Reports\\Q1".
            this._RootNode.Name = "..";
            this._RootNode.Text = "..";

        }


        #endregion

        #region 文档界面初始化及设置

        /// <summary>
        /// 文档管理加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Document_Pro_Control_Load(object sender, EventArgs e)
        {
            //初始化排序内存类
            this.lvwColumnSorter = new ListViewColumnSorterClass();
            // The sorter is attached once here, so every later call to Sort and every item added
            // afterwards follows the column and order that the ColumnClick handler stores in it.
            this.lv_doc_FileList.ListViewItemSorter = lvwColumnSorter;

            //添加系统文件夹图标
            try
            {
                // The folder icon is stored under the key "Folder", which every folder node's
                // ImageKey refers to. If loading the icon fails, the error is swallowed and the
                // folders are shown without that image.
                this.imageList1.Images.Add("Folder", CysabexFileIcon.GetFolderIcon(CysabexFileIcon.IconSize.Small, CysabexFileIcon.FolderType.Closed));
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置角色可用权限
        /// </summary>
        public void SetRoleControl(bool userupload)
        {
            // The flag is kept as well as the menu state, because label edits, drag and drop, and
            // the Upload and UploadFolder methods check it directly rather than relying on the
            // disabled menu items. Refresh, download and cancel stay enabled for every role.
            this._UserIsUploadFile = userupload;
            this.新建文件夹ToolStripMenuItem.Enabled = _UserIsUploadFile;
            this.重命名ToolStripMenuItem.Enabled = _UserIsUploadFile;
            this.上传ToolStripMenuItem.Enabled = _UserIsUploadFile;
            this.toolStripMenuItem1.Enabled = _UserIsUploadFile;
            this.删除ToolStripMenuItem.Enabled = _UserIsUploadFile;
        }

        #endregion

        #region 文档连接与操作

        /// <summary>
        /// 连接文档服务器
        /// </summary>
        /// <param name="serveip"></param>
        /// <returns></returns>
        public bool ConnectServer(string serveip)
        {
            // A new service object replaces any earlier one on each call. Every other member
            // dereferences _DocumentClass without a null check, so this must run before any
            // listing or editing; until then those calls throw and most of them end in their empty
            // catch blocks.
            this._DocumentClass = new ClientDocumentServiceClass();
            // The connection result is only recorded and returned. Nothing in this control reads
            // _IsConnected, so a failed connection does not stop later calls from reaching the
            // service object.
            this._IsConnected = this._DocumentClass.ConnectToServcer(serveip);
            return this._IsConnected;
        }

        #endregion

        #region 列表排序功能

        /// <summary>
        /// 文件列表排序内存
        /// </summary>
        private ListViewColumnSorterClass lvwColumnSorter;

        /// <summary>
        /// 文件列表排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lv_doc_FileList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The sort state toggles. A second click on the same column flips between ascending
            // and descending, and a click on another column starts that column ascending. For
            // example, clicking column 1, then 1 again, then 2 gives size ascending, then size
            // descending, then creation time ascending.
            try
            {
                //如果点击的是当前列，则变换当前列的排序状态。
                if (e.Column == this.lvwColumnSorter.SortColumn)
                {
                    //如果当前的排序状态是正序，则改为逆序，否则改为正序
                    if (this.lvwColumnSorter.Order == SortOrder.Ascending)
                    {
                        // This is the same column as last time and it was ascending, so it is now
                        // reversed.
                        this.lvwColumnSorter.Order = SortOrder.Descending;
                    }
                    else
                    {
                        this.lvwColumnSorter.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    // 设置点击列为排序列，并指定为正序排序
                    this.lvwColumnSorter.SortColumn = e.Column;
                    // A newly chosen column always starts ascending, whatever order the previous
                    // column had.
                    this.lvwColumnSorter.Order = SortOrder.Ascending;
                }

                // 用默认的排序器自动进行排序
                this.lv_doc_FileList.Sort();
            }
            catch
            {
            }
        }

        #endregion

        #region 文档列表

        #region 文档目录及文件列表

        /// <summary>
        /// 刷新当前文档列表信息
        /// </summary>
        public void RefreshDocuments()
        {
            // The list is reloaded from a path relative to the document root: an empty string for
            // the root or when nothing is selected, otherwise the selected node's path. The tree
            // is handled differently in the two cases; the root case rebuilds it fully, while the
            // other case only adds new children under the selected node.
            string tempstr = null;
            if (this.treeFolderList.SelectedNode != null)
            {
                // Comparing by reference works because _RootNode is one persistent object that is
                // re-added on every full rebuild.
                if (this.treeFolderList.SelectedNode == this._RootNode)
                {
                    tempstr = "";
                    this.GetFolderList();
                }
                else
                {
                    // For example, a FullPath of "..\\A\\B" gives the relative path "A\\B" that
                    // GetFiles appends to the root path.
                    tempstr = this.treeFolderList.SelectedNode.FullPath.Replace("..\\", "");
                    this.GetFolderList(this.treeFolderList.SelectedNode);
                }
            }
            else
            {
                tempstr = "";
                this.GetFolderList();
            }

            // This runs after the tree step in both branches, so the list always shows the folder
            // the refresh was aimed at, even if the full rebuild cleared the selection.
            this.GetFiles(tempstr);
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 刷新ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.RefreshDocuments();
        }

        /// <summary>
        /// 获取文档文件夹目录
        /// </summary>
        public void GetFolderList()
        {
            try
            {
                // Clearing the TreeView only detaches _RootNode; the child nodes it holds survive.
                // They are cleared as well, so the rebuild shows only the folders the server returns.
                this.treeFolderList.Nodes.Clear();
                this._RootNode.Nodes.Clear();
                // The tree is disabled while it is rebuilt and enabled again on both normal exits,
                // the null result and the end of the loop.
                this.treeFolderList.Enabled = false;
                this.lv_doc_FileList.Items.Clear();
                // Only the root sits at the top level; every server folder is placed beneath it.
                this.treeFolderList.Nodes.Add(this._RootNode);
                this._RootNode.ContextMenuStrip = this.MenuStripDocument;
                // Each returned entry is taken as a backslash-separated path relative to
                // _DocumentRootPath. A nested folder therefore arrives as one string and not as a
                // tree.
                string[] tempfolders = this._DocumentClass.GetFolders(ClientStaticDataClass.UserNo, this._DocumentRootPath, this._DocumentType);
                // A null result leaves just the root, which is still enabled and selectable.
                if (tempfolders == null)
                {
                    this.treeFolderList.Enabled = true;
                    return;
                }

                //如果文件夹都已经被添加，则忽略
                foreach (string folders in tempfolders)
                {
                    // The entry is split into its segments. For example, "A\\B\\C" creates or
                    // reuses A under the root, then B under A, then C under B. Listing "A" and
                    // "A\\B" separately gives the same tree, because each level is found by its
                    // key before being created.
                    string[] tempstrs = folders.Split('\\');
                    // The Nodes indexer looks nodes up by Name, so keeping Name equal to the
                    // folder text is what lets existing nodes be reused instead of duplicated.
                    TreeNode oldtn = this._RootNode.Nodes[tempstrs[0]];
                    //若当前文件夹不存在则新建
                    if (oldtn == null)
                    {
                        oldtn = new TreeNode(tempstrs[0]);
                        oldtn.Name = tempstrs[0];
                        oldtn.ImageKey = "Folder";
                        oldtn.SelectedImageKey = oldtn.ImageKey;
                        oldtn.ContextMenuStrip = this.MenuStripDocument;
                        this._RootNode.Nodes.Add(oldtn);
                    }

                    // The walk starts at index 1 because segment 0 was placed directly under the
                    // root. After each level, oldtn moves down to the node just found or created.
                    for (int i = 1; i < tempstrs.Length; i++)
                    {
                        //子文件夹
                        TreeNode lastnode = oldtn.Nodes[tempstrs[i]];

                        //若当前文件夹不存在则新建
                        if (lastnode == null)
                        {
                            lastnode = new TreeNode(tempstrs[i]);
                            lastnode.Name = tempstrs[i];
                            lastnode.ImageKey = "Folder";
                            lastnode.SelectedImageKey = "Folder";
                            lastnode.ContextMenuStrip = this.MenuStripDocument;
                            oldtn.Nodes.Add(lastnode);
                        }
                        oldtn = lastnode;
                    }
                }
                // Expanding the root shows the first-level folders right after a rebuild. Deeper
                // levels stay collapsed until the user opens them.
                this._RootNode.Expand();
                this.treeFolderList.Enabled = true;
            }
            catch (Exception exx)
            {
                this.treeFolderList.Enabled = true;
                ClientStaticDataClass.LogWrite("获取文档目录失败:" + exx.ToString());
            }
        }

        /// <summary>
        /// 获取文档文件夹目录
        /// </summary>
        private void GetFolderList(TreeNode showtn)
        {
            try
            {
                //获取当前文本路径
                string tempstr = null;
                // This is the partial refresh for one node. The server is asked for the folders
                // under that node's absolute path, and the answers are merged under the node
                // without clearing the rest of the tree.
                if (showtn == this._RootNode)
                {
                    tempstr = this._DocumentRootPath;
                }
                else
                {
                    // The absolute server path is the root path, a backslash, and the node path
                    // without "..\\". For example, root R and node "..\\A\\B" give "R\\A\\B".
                    tempstr = this._DocumentRootPath + "\\" + showtn.FullPath.Replace("..\\", "");
                }

                //当前目录下的子文件夹
                string[] tempfolders = this._DocumentClass.GetFolders(ClientStaticDataClass.UserNo, tempstr, this._DocumentType);
                if (tempfolders == null)
                {
                    return;
                }

                //如果文件夹都已经被添加，则忽略
                foreach (string folders in tempfolders)
                {
                    string[] tempstrs = folders.Split('\\');
                    // Lookups and creation are relative to showtn, so the entries returned here
                    // are read as paths below the selected folder, not below the document root.
                    TreeNode oldtn = showtn.Nodes[tempstrs[0]];
                    //若当前文件夹不存在则新建
                    if (oldtn == null)
                    {
                        oldtn = new TreeNode(tempstrs[0]);
                        oldtn.Name = tempstrs[0];
                        oldtn.ImageKey = "Folder";
                        oldtn.SelectedImageKey = oldtn.ImageKey;
                        oldtn.ContextMenuStrip = this.MenuStripDocument;
                        showtn.Nodes.Add(oldtn);
                    }

                    for (int i = 1; i < tempstrs.Length; i++)
                    {
                        //子文件夹
                        TreeNode lastnode = oldtn.Nodes[tempstrs[i]];

                        //若当前文件夹不存在则新建
                        if (lastnode == null)
                        {
                            lastnode = new TreeNode(tempstrs[i]);
                            lastnode.Name = tempstrs[i];
                            lastnode.ImageKey = "Folder";
                            lastnode.SelectedImageKey = "Folder";
                            lastnode.ContextMenuStrip = this.MenuStripDocument;
                            oldtn.Nodes.Add(lastnode);
                        }
                        oldtn = lastnode;
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region 目录树操作

        /// <summary>
        /// 目录树选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeFolderList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Left clicks are left to the TreeView's own selection. Any other button, such as a
            // right click that opens the context menu, first selects the clicked node, so the menu
            // commands act on that node and not on the previous selection.
            if (e.Button != MouseButtons.Left)
            {
                // Setting SelectedNode raises AfterSelect, so a right click also loads that
                // folder's files into the list.
                this.treeFolderList.SelectedNode = e.Node;
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// 目录树双击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeFolderList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A double click on the root re-expands it. Other nodes keep the TreeView's default
            // double-click behaviour.
            if (e.Node == this._RootNode)
            {
                this._RootNode.Expand();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// 重命名文件夹检测条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeFolderList_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The root ".." is never renamed because its name is what the path code strips. Users
            // without edit rights cannot start a rename at all.
            if (e.Node == this._RootNode || !this._UserIsUploadFile)
            {
                e.CancelEdit = true;
                return;
            }
        }


        /// <summary>
        /// 重命名文件夹完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeFolderList_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when the user ends the edit without changing the text, and empty when
            // they clear it. Both cases cancel the edit, so the node keeps its old text.
            if (e.Label == null || e.Label == "")
            {
                e.CancelEdit = true;
                return;
            }
            // A name that differs only in surrounding spaces counts as unchanged and makes no
            // server call.
            if (e.Label.Trim() == e.Node.Text.Trim())
            {
                e.CancelEdit = true;
                return;
            }

            //获取当前文本路径
            string tempstr = null;
            // The rename is sent with the parent folder's absolute path and the old and new names.
            // A first-level folder's parent is the root, which maps to _DocumentRootPath itself.
            if (e.Node.Parent == this._RootNode)
            {
                tempstr = this._DocumentRootPath;
            }
            else
            {
                tempstr = this._DocumentRootPath + "\\" + e.Node.Parent.FullPath.Replace("..\\", "");
            }

            // If the server refuses, the edit is cancelled and the tree keeps the old label, so
            // tree and server stay in step.
            if (!this._DocumentClass.ModifyFolder(e.Node.Text, e.Label.Trim(), tempstr, ClientStaticDataClass.UserNo, this._DocumentType))
            {
                e.CancelEdit = true;
                return;
            }
            // Name and Text are set to the trimmed name the server stored, so later key lookups
            // in GetFolderList find this node under its new name. The edit is cancelled so the
            // TreeView does not put the untrimmed label back over Text.
            e.Node.Name = e.Label.Trim();
            e.CancelEdit = true;
            e.Node.Text = e.Node.Name;
        }

        #endregion

        #region 新建文件夹

        /// <summary>
        /// 新建文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 新建文件夹ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CreateFolder();
        }

        /// <summary>
        /// 新建文件夹过程
        /// </summary>
        public void CreateFolder()
        {
            try
            {
                //获取当前文本路径
                string tempstr = null;
                // The new folder goes into the selected tree node, the root mapping to
                // _DocumentRootPath. With no selection, reading FullPath throws, and the catch
                // logs the failure.
                if (this.treeFolderList.SelectedNode == this._RootNode)
                {
                    tempstr = this._DocumentRootPath;
                }
                else
                {
                    tempstr = this._DocumentRootPath + "\\" + this.treeFolderList.SelectedNode.FullPath.Replace("..\\", "");
                }

                // The path is worked out before the dialog opens, so the folder is created where
                // the selection was when the command started.
                Document_Folder dbox = new Document_Folder();
                if (dbox.ShowDialog(this) != DialogResult.OK)
                {
                    dbox.Dispose();
                    return;
                }

                // The name from the dialog is passed on unchanged; the overload below does the
                // server call and the refresh.
                this.CreateFolder(dbox.FolderName, tempstr);
                dbox.Dispose();

            }
            catch (Exception exx)
            {
                ClientStaticDataClass.LogWrite("新建文件夹失败:" + exx.ToString());
            }
        }

        /// <summary>
        /// 新建文件夹过程
        /// </summary>
        public void CreateFolder(string folder , string path)
        {
            // On success the whole view is reloaded through RefreshDocuments, so the new folder
            // appears as a tree node. On failure a warning is shown and the tree is left as it
            // was.
            try
            {
                //创建新的文件夹
                if (this._DocumentClass.CreateFolder(folder, path, ClientStaticDataClass.UserNo, this._DocumentType))
                {
                    this.RefreshDocuments();
                }
                else
                {
                    string showinfo = "新建文件夹失败!";
                    // The Chinese text is the default; any other selected language replaces it
                    // with the string stored under key 660.
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        showinfo = CysabexSetLanguage.GetShowString(660);
                    }
                    Dialog.ShowMsgBox(showinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception exx)
            {
                ClientStaticDataClass.LogWrite("新建文件夹失败:" + exx.ToString());
            }
        }

        #endregion

        #region 获取文档文件列表

        /// <summary>
        /// 文件目录树选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeFolderList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Each change of selection reloads the list with the folder's path relative to the
            // document root. The root node gives the empty relative path.
            try
            {
                //获取路径
                string tempstr = null;
                // The root is matched by reference, because its FullPath ".." has no "..\\" prefix
                // to strip.
                if (e.Node == this._RootNode)
                {
                    tempstr = "";
                }
                else
                {
                    tempstr = e.Node.FullPath.Replace("..\\", "");
                }

                //获取该路径下的文件列表
                this.GetFiles(tempstr);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取文档文件列表
        /// </summary>
        /// <returns></returns>
        public void GetFiles(string path)
        {
            try
            {
                this.lv_doc_FileList.Items.Clear();

                // Tag records the absolute server folder now on display. Rename, delete and drop
                // read the folder from here instead of from the tree, so they act on what the list
                // actually shows.
                this.lv_doc_FileList.Tag = this._DocumentRootPath + "\\" + path;

                // The returned table must have FileName, FileSize, CreateTime and Creater columns.
                // A null table leaves the list empty, with Tag already set.
                DataTable tempdt = this._DocumentClass.GetFiles(ClientStaticDataClass.UserNo, this._DocumentRootPath + "\\" + path, this._DocumentType);
                if (tempdt == null)
                {
                    return;
                }

                for (int i = 0; i < tempdt.Rows.Count; i++)
                {
                    //系统获取与文件后缀相关联的图标，并增加到图标列表中。
                    string filename = tempdt.Rows[i]["FileName"].ToString();
                    // Icons are cached per extension. The first file with a given extension
                    // fetches the shell icon and stores it under that key, and later files reuse
                    // it. For example, three .docx files cause one icon lookup.
                    string fileExtension = System.IO.Path.GetExtension(filename);
                    if (!this.imageList1.Images.ContainsKey(fileExtension))
                    {
                        this.imageList1.Images.Add(fileExtension, CysabexFileIcon.GetFileIcon(filename, CysabexFileIcon.IconSize.Small, false));
                    }

                    //列表绑定数据
                    ListViewItem tempitem = new ListViewItem();
                    // Name and Text both hold the file name. Text is what rename, delete, drag and
                    // download send to the server as the file's identity.
                    tempitem.Name = filename;
                    tempitem.Text = filename;
                    tempitem.SubItems.Add(tempdt.Rows[i]["FileSize"].ToString());
                    tempitem.SubItems.Add(tempdt.Rows[i]["CreateTime"].ToString());
                    tempitem.SubItems.Add(tempdt.Rows[i]["Creater"].ToString());
                    tempitem.ImageKey = fileExtension;
                    this.lv_doc_FileList.Items.Add(tempitem);
                }
                tempdt.Dispose();
            }
            catch
            {
            }
        }

        #endregion

        #region 文件名修改

        /// <summary>
        /// 重命名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 重命名ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // SourceControl tells which control opened the context menu, since the same menu
                // is attached to the list and to every tree node. The rename then starts an edit
                // on the list's first selected item or on the selected folder node.
                if (this.MenuStripDocument.SourceControl is ListView)
                {
                    // With nothing selected, indexing SelectedItems throws, and the empty catch
                    // turns the command into a no-op.
                    this.lv_doc_FileList.SelectedItems[0].BeginEdit();
                }
                else
                {
                    this.treeFolderList.SelectedNode.BeginEdit();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 重命名检测条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lv_doc_FileList_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Only the edit rights decide here; the server call and the checks on the new name
            // happen in AfterLabelEdit.
            if (!this._UserIsUploadFile )
            {
                e.CancelEdit = true;
                return;
            }
        }

        /// <summary>
        /// 文件重命名完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lv_doc_FileList_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            try
            {
                //输入框判断
                if (e.Label == null || e.Label == "")
                {
                    e.CancelEdit = true;
                    return;
                }

                // The handler renames the first selected item rather than e.Item, so it needs a
                // selection; it assumes the edited item is also the selected one.
                if (this.lv_doc_FileList.SelectedItems.Count == 0)
                {
                    e.CancelEdit = true;
                    return;
                }
                // As with folders, a name that differs only in surrounding spaces makes no server
                // call.
                if (e.Label.Trim() == this.lv_doc_FileList.SelectedItems[0].Text.Trim())
                {
                    e.CancelEdit = true;
                    return;
                }

                // The folder comes from the list's Tag, the absolute path set by GetFiles, so the
                // rename does not depend on the tree selection.
                string path = this.lv_doc_FileList.Tag.ToString();

                //修改文件名称
                if (!this._DocumentClass.ModifyFileName(this.lv_doc_FileList.SelectedItems[0].Text, e.Label.Trim(), path, ClientStaticDataClass.UserNo, this._DocumentType))
                {
                    e.CancelEdit = true;
                    return;
                }

                // Name follows the accepted label, and the ListView updates Text itself once the
                // edit is not cancelled. A refused rename cancels, so the old name stays visible.
                this.lv_doc_FileList.SelectedItems[0].Name = e.Label;
            }
            catch
            {
            }
        } 

        #endregion

        #region 删除文件或文件夹

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A menu opened from the list deletes the selected files; a menu opened from a tree
            // node deletes the selected folder.
            this.DeleteFile(MenuStripDocument.SourceControl is ListView );
        }

        /// <summary>
        /// 删除文档
        /// </summary>
        public void DeleteFile()
        {
            // Keyboard or external callers get file mode when the list has the focus and folder
            // mode otherwise.
            this.DeleteFile(this.lv_doc_FileList.Focused);
        }

        /// <summary>
        /// 删除文档
        /// </summary>
        /// <param name="IsFileOrFolder">是否是文件操作</param>
        public void DeleteFile(bool IsFileOrFolder)
        {
            try
            {
                // Both messages default to Chinese and are swapped for the strings under keys 192
                // and 196 when another language is selected.
                string iteminfo = "是否删除当前选中的文档?";
                string failinfo = "删除失败!";
                //中英文切换操作判断
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    iteminfo = CysabexSetLanguage.GetShowString(192);
                    failinfo = CysabexSetLanguage.GetShowString(196);
                }

                // Nothing is deleted unless the user answers Yes.
                if (Dialog.ShowMsgBox(iteminfo, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                
                //因显示列表清空操作带有延临界区，会造成对象的失效而崩溃，此处使用页面标签调取目录数据。
                string folderpath = this.lv_doc_FileList.Tag.ToString();
               // In file mode the items and their names are captured first, in the same order. The
               // list items are removed only after the server confirms, so a refused delete leaves
               // the list unchanged.
               if (IsFileOrFolder)
               {
                   if (this.lv_doc_FileList.SelectedItems.Count == 0)
                   {
                       return;
                   }

                   //获取列表选中项
                   Queue<ListViewItem> itemqueue = new Queue<ListViewItem>();
                   // The names are copied out because the server needs plain strings, while the
                   // queue keeps the ListViewItem objects for removal afterwards.
                   string[] filenames = new string[this.lv_doc_FileList.SelectedItems.Count];
                   for (int i = 0; i < filenames.Length; i++)
                   {
                       itemqueue.Enqueue(this.lv_doc_FileList.SelectedItems[i]);
                       filenames[i] = this.lv_doc_FileList.SelectedItems[i].Text;
                   }
                   // All selected files are sent in one call with the folder from Tag and
                   // _DocumentSubKey. A false result shows the failure message and removes
                   // nothing.
                   if (!this._DocumentClass.DeleteFiles(filenames, folderpath, ClientStaticDataClass.UserNo, this._DocumentType, this._DocumentSubKey))
                   {
                       Dialog.ShowMsgBox(failinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                       return;
                   }
                    //移除列表项
                   while (itemqueue.Count > 0)
                   {
                       // Removing from the saved queue rather than from SelectedItems keeps the
                       // loop from walking a collection that shrinks with each removal.
                       ListViewItem tempitem = itemqueue.Dequeue();
                       tempitem.Remove();
                   }
               }
               else
               {
                   // The root can never be deleted, so folder mode returns quietly there.
                   if (this.treeFolderList.SelectedNode == this._RootNode)
                   {
                       return;
                   }
                   // In folder mode the Tag path is replaced by the selected node's absolute path,
                   // so the folder deleted is the selected one even if the list shows another.
                   folderpath = this._DocumentRootPath + "\\" + this.treeFolderList.SelectedNode.FullPath.Replace("..\\" , "");

                   //获取路径，告知服务器删除
                   if (this._DocumentClass.DeleteFolders(folderpath, ClientStaticDataClass.UserNo, this._DocumentType , this._DocumentSubKey))
                   {
                       //清除列表与目录
                       this.lv_doc_FileList.Tag = "";
                       // After a folder is deleted, Tag is emptied and the list cleared, and then
                       // the node is removed. Those files no longer exist, and no later command
                       // can use the deleted folder through Tag.
                       this.lv_doc_FileList.Items.Clear();

                       //刷新列表
                       this.treeFolderList.SelectedNode.Remove();
                   }
                   else
                   {
                       // The tree is only changed on success; a refused delete leaves the node in
                       // place.
                       Dialog.ShowMsgBox(failinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                   }
               }
            }
            catch (Exception exx)
            {
                ClientStaticDataClass.LogWrite("删除文档操作失败:" + exx.ToString());
            }
        }

        #endregion

        #region 文档文件拖动

        /// <summary>
        /// 拖动文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lv_doc_FileList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                // Dragging files out needs the server online, a left-button drag, a ListViewItem,
                // a list selection and a selected folder. The folder is needed because the
                // download later builds its server path from the selected node.
                if (!ClientStaticDataClass.ServerOnline)
                {
                    return;
                }
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                if (!(e.Item is ListViewItem))
                {
                    return;
                }

                if (this.lv_doc_FileList.SelectedItems.Count == 0 || this.treeFolderList.SelectedNode == null)
                {
                    return;
                }
                // One placeholder path is built per selected file inside the user's receive temp
                // folder, keeping each file's own name. That name is what the shell will place at
                // the drop location.
                string[] tempfiles = new string[this.lv_doc_FileList.SelectedItems.Count];
                for (int i = 0; i < tempfiles.Length; i++)
                {
                    tempfiles[i] = ClientStaticDataClass.GetUserRecvFileTempFolder + "\\" + this.lv_doc_FileList.SelectedItems[i].Text;
                    // Missing placeholders are created as empty files. FileMode.OpenOrCreate with
                    // write access makes a zero-length file when none exists, and an existing file
                    // of that name is left as it is.
                    if (!System.IO.File.Exists(tempfiles[i]))
                    {
                        //创建空的临时文件
                        System.IO.FileStream fs = new System.IO.FileStream(tempfiles[i], System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                        fs.Close();
                        fs.Dispose();
                    }
                }
                // Watchers are started before the drag so that when the shell moves the
                // placeholder somewhere, the Created or Changed event reveals the destination
                // folder. Only the first selected file's name is watched.
                this.StartWatcher(this.lv_doc_FileList.SelectedItems[0].Text);
                // The placeholders are offered as a FileDrop list with the Move effect. Drop
                // targets in this control recognise them by the temp folder in their paths.
                DataObject dragdataobject = new DataObject(DataFormats.FileDrop, tempfiles);
                // DoDragDrop blocks until the drag ends, so the watchers stay active for the whole
                // drag and the shell's move of the placeholder.
                this.DoDragDrop(dragdataobject, DragDropEffects.Move);
                // Watching ends once the drag is over; if an event has already fired,
                // DownloadFile_fun has stopped the watchers itself.
                this.StopWatcher();
            }
            catch (Exception exx)
            {
                ClientStaticDataClass.LogWrite("文档文件拖动异常:" + exx.ToString());
            }
        }

        #region 文档目录树拖释

        /// <summary>
        /// 拖动进入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeFolderList_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // Drops onto the tree need the server online and edit rights. Otherwise Effect is
                // left as it was, so the tree does not offer to accept them.
                if (!ClientStaticDataClass.ServerOnline)
                {
                    return;
                }
                if (!this._UserIsUploadFile)
                {
                    return;
                }
                // Only FileDrop data is handled. Other data formats give null, and an empty list
                // gives nothing to drop.
                string[] dragFilePath = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (dragFilePath == null)
                {
                    return;
                }
                if (dragFilePath.Length == 0)
                {
                    return;
                }
                // A first path inside the receive temp folder means the drag came from this
                // control's own placeholders, so it becomes a Move between server folders. Any
                // other source becomes a Copy, which uploads. Only the first path decides for the
                // whole drop.
                if (dragFilePath[0].IndexOf(ClientStaticDataClass.GetUserRecvFileTempFolder) != -1)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            catch (Exception exx)
            {
                ClientStaticDataClass.LogWrite("文档目录拖异常:" + exx.ToString());
            }
        }

        /// <summary>
        /// 拖动结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeFolderList_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (!ClientStaticDataClass.ServerOnline)
                {
                    return;
                }
                if (!this._UserIsUploadFile)
                {
                    return;
                }
                // The drop point arrives in screen coordinates and must be converted to tree
                // coordinates before GetNodeAt can find the target folder. A drop on empty space
                // has no node and does nothing.
                Point tempp = this.treeFolderList.PointToClient(new Point(e.X, e.Y));
                TreeNode toNode = this.treeFolderList.GetNodeAt(tempp.X, tempp.Y);
                if (toNode == null)
                {
                    return;
                }

                //获取当前文本路径
                string topath = null;
                // The target folder's absolute path is built in the usual way, with the root
                // mapping to _DocumentRootPath.
                if (toNode == this._RootNode)
                {
                    topath = this._DocumentRootPath;
                }
                else
                {
                    topath = this._DocumentRootPath + "\\" + toNode.FullPath.Replace("..\\", "");
                }

                //获取当前文本路径
                string oldpath = null;
                // The source folder is the one still selected in the tree, because the list items
                // being dragged were loaded from it.
                if (this.treeFolderList.SelectedNode == this._RootNode)
                {
                    oldpath = this._DocumentRootPath;
                }
                else if (this.treeFolderList.SelectedNode != null)
                {
                    oldpath = this._DocumentRootPath + "\\" + this.treeFolderList.SelectedNode.FullPath.Replace("..\\", "");
                }
                string[] dragFilePath = e.Data.GetData(DataFormats.FileDrop) as string[];
                // The effect chosen in DragEnter decides the action: Move moves the dragged files
                // on the server between the two folders, and anything else uploads the local paths
                // to the target.
                if (e.Effect == DragDropEffects.Move)
                {
                    this.MoveFiles(dragFilePath, oldpath, topath);
                }
                else
                {
                    // External files and folders are uploaded to the folder under the cursor, not
                    // to the selected one.
                    this.Upload(dragFilePath, topath);
                }
                // Selecting the target afterwards raises AfterSelect, so the list shows the folder
                // that just received the files.
                this.treeFolderList.SelectedNode = toNode;
            }
            catch (Exception exx)
            {
                ClientStaticDataClass.LogWrite("文档目录拖动异常:" + exx.ToString());
            }
        }

        /// <summary>
        /// 移动指定文件到新目录
        /// </summary>
        /// <param name="files">文件伦盘符名称</param>
        /// <param name="oldpath">原目录</param>
        /// <param name="topath">目标目录</param>
        /// <returns></returns>
        public bool MoveFiles(string[] files, string oldpath, string topath)
        {
            // The method returns true for a drop onto the same folder without touching anything;
            // otherwise it returns the server's result, or false if anything throws.
            bool success = false;
            try
            {
                // Plain string comparison: the same folder reached by the same node gives
                // identical paths, so nothing is moved.
                if (oldpath == topath)
                {
                    return true;
                }

                for (int i = 0; i < files.Length; i++)
                {
                    //删除指定文件
                    try
                    {
                        // The local placeholders are deleted first, each in its own try, so one
                        // locked or missing file does not stop the rest.
                        System.IO.File.Delete(files[i]);
                    }
                    catch
                    {
                    }

                    // Each entry is cut down to its file name in place, which changes the caller's
                    // array. For example, "<temp>\\a.txt" becomes "a.txt", the name the server
                    // knows in oldpath.
                    files[i] = System.IO.Path.GetFileName(files[i]);
                }
                // All names go to the server in one move call from oldpath to topath, with an
                // empty sub key.
                success = this._DocumentClass.MoveFiles(files, oldpath, topath, ClientStaticDataClass.UserNo, this._DocumentType, "");
            }
            catch
            {
            }
            return success;
        } 
        #endregion

        #region 另存为文件

        /// <summary>
        /// 文件监控列表
        /// </summary>
        private List<System.IO.FileSystemWatcher> FileSystemWatcherList = new List<System.IO.FileSystemWatcher>();

        /// <summary>
        /// 拖出文件是否等待下载
        /// </summary>
        private bool _DragDownloadPending = false;

        /// <summary>
        /// 开始监控拖出的文件
        /// </summary>
        /// <param name="filename">指定文件名称</param>
        private void StartWatcher(string filename)
        {
            //先停止已有的文件监控
            StopWatcher();
            this._DragDownloadPending = true;

            // One watcher is created for each drive returned by DriveList, with subdirectories
            // included, because the drop could land anywhere. Any earlier watchers were already
            // stopped, so only the current drag's name is watched.
            Queue<string> tempqueue = CysabexTools.DriveList();
            while (tempqueue.Count > 0)
            {
                try
                {
                    // A drive that cannot be watched, such as one that is not ready, throws here,
                    // and the catch skips it; the other drives are still watched.
                    System.IO.FileSystemWatcher tempfsw = new System.IO.FileSystemWatcher(tempqueue.Dequeue());
                    // Subdirectories must be included, or only drops into a drive's top folder
                    // would be seen.
                    tempfsw.IncludeSubdirectories = true;
                    tempfsw.SynchronizingObject = this;
                    //监视创建文件事件
                    tempfsw.Created += new System.IO.FileSystemEventHandler(Fsw_Changed);
                    //监视文件修改事件
                    tempfsw.Changed += new System.IO.FileSystemEventHandler(Fsw_Changed);
                    // The filter is the bare file name, so an event is raised only for files with
                    // exactly that name anywhere on the drive.
                    tempfsw.Filter = filename;
                    // Each watcher is added to the list before it is enabled, so StopWatcher can
                    // disable and dispose every watcher that could raise an event.
                    this.FileSystemWatcherList.Add(tempfsw);
                    tempfsw.EnableRaisingEvents = true;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 停止文件监控
        /// </summary>
        public void StopWatcher()
        {
            //停止文件监控
            try
            {
                // Each watcher is switched off before its handlers are removed and it is disposed,
                // so no further Created or Changed calls arrive.
                foreach (System.IO.FileSystemWatcher fsw in this.FileSystemWatcherList)
                {
                    fsw.EnableRaisingEvents = false;
                    fsw.Created -= new System.IO.FileSystemEventHandler(Fsw_Changed);
                    fsw.Changed -= new System.IO.FileSystemEventHandler(Fsw_Changed);
                    fsw.Dispose();
                }
            }
            catch
            {
            }
            // The list is cleared outside the try, so it is emptied even if disposing one watcher
            // threw part way through the loop.
            this.FileSystemWatcherList.Clear();
        }

        /// <summary>
        /// 文件改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Fsw_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            // The directory of the changed file is taken as the user's chosen drop location. For
            // example, a placeholder that appears as "D:\\Work\\a.txt" sends the download to
            // "D:\\Work".
            if (!this._DragDownloadPending)
            {
                return;
            }
            this._DragDownloadPending = false;
            this.DownloadFile_fun(System.IO.Path.GetDirectoryName(e.FullPath));
        }

        /// <summary>
        /// 下载文件操作过程
        /// </summary>
        /// <param name="obj"></param>
        private void DownloadFile_fun(object obj)
        {
            // Watching stops before the download starts, because writing the real files into the
            // drop folder would raise more events for the same name and start the download again.
            this.StopWatcher();

            // The download uses the list's current selection as the set of files to fetch, so
            // every selected file goes to the drop folder, not only the watched one.
            if (this.lv_doc_FileList.SelectedItems.Count == 0)
            {
                return;
            }

            //指定要下载的文件名
            string[] filenames = new string[this.lv_doc_FileList.SelectedItems.Count];
            for (int i = 0; i < filenames.Length; i++)
            {
                filenames[i] = this.lv_doc_FileList.SelectedItems[i].Text;
            }

            //获取当前文本路径
            string path = null;
            // The server folder comes from the selected tree node, the same folder the dragged
            // list items came from.
            if (this.treeFolderList.SelectedNode == this._RootNode)
            {
                path = this._DocumentRootPath;
            }
            else
            {
                path = this._DocumentRootPath + "\\" + this.treeFolderList.SelectedNode.FullPath.Replace("..\\", "");
            }

            // Passing null for the save name keeps each file's own name in the target folder,
            // which overwrites the empty placeholder that triggered this.
            this.DownloadFile(filenames, null, path, obj.ToString(), null);
        }

        #endregion
        #endregion

        #region 列表文件拖释

        /// <summary>
        /// 拖动进入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lv_doc_FileList_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // The list accepts the same FileDrop data as the tree and uses the same rule:
                // placeholders from the temp folder mean Move, anything else means Copy. There is
                // no online or rights check here; Upload does the rights check.
                string[] dragFilePath = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (dragFilePath == null)
                {
                    return;
                }
                if (dragFilePath.Length == 0)
                {
                    return;
                }
                if (dragFilePath[0].IndexOf(ClientStaticDataClass.GetUserRecvFileTempFolder) != -1)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            catch (Exception exx)
            {
                ClientStaticDataClass.LogWrite("文档拖入文件准备异常:" + exx.ToString());
            }
        }

        /// <summary>
        /// 拖动结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lv_doc_FileList_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Drops onto the list act on the folder it is showing, taken from Tag, and not on
                // any item under the cursor.
                string[] dragFilePath = e.Data.GetData(DataFormats.FileDrop) as string[];
                if (dragFilePath == null)
                {
                    return;
                }
                // A Move drop onto the list means the user dragged this list's files back onto it.
                // Only the empty placeholders are deleted, and nothing is uploaded or moved on the
                // server.
                if (e.Effect == DragDropEffects.Move)
                {
                    //拖动保存的操作
                    for (int i = 0; i < dragFilePath.Length; i++)
                    {
                        //删除指定文件
                        try
                        {
                            System.IO.File.Delete(dragFilePath[i]);
                        }
                        catch
                        {
                        }
                    }
                    return;
                }

                // A Copy drop uploads the dropped paths into the folder the list is showing.
                string topath = this.lv_doc_FileList.Tag.ToString();
                this.Upload(dragFilePath, topath);
            }
            catch (Exception exx)
            {
                ClientStaticDataClass.LogWrite("文档拖入文件异常:" + exx.ToString());
            }
        }

        #endregion


        #region 文档文件上传操作


        #region 文件文件上传

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 上传ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both upload commands open a picker first and then call the matching overload with
            // the selected tree folder as the target.
            this.Upload();
        }

        /// <summary>
        /// 上传文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.UploadFolder();
        }

        #region 文件上传

        /// <summary>
        /// 上传文件
        /// </summary>
        public void Upload()
        {
            try
            {
                //获取当前文本路径
                string topath = null;
                // The target is the selected folder. With no selection, reading FullPath throws,
                // and the empty catch ends the command.
                if (this.treeFolderList.SelectedNode == this._RootNode)
                {
                    topath = this._DocumentRootPath;
                }
                else
                {
                    topath = this._DocumentRootPath + "\\" + this.treeFolderList.SelectedNode.FullPath.Replace("..\\", "");
                }

                // The filter shows every file, and several files can be chosen. The chosen paths
                // go through the same overload as dropped files.
                OpenFileDialog dia = new OpenFileDialog();
                dia.Filter = "*.*|*.*";
                dia.Multiselect = true;
                if (dia.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                this.Upload(dia.FileNames, topath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="files"></param>
        /// <param name="toPath"></param>
        public void Upload(string[] files, string toPath)
        {
            try
            {
                // Null or empty input returns silently; the rights message is shown only when
                // there is something to upload.
                if (files == null)
                {
                    return;
                }
                if (files.Length == 0)
                {
                    return;
                }

                //判断用户是否有上传权限
                if (!this._UserIsUploadFile)
                {
                    //权限不足，无法上传文件!
                    string showstr = "权限不足，无法上传文件!";
                    //中英文切换操作判断
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        // Without edit rights the user sees a warning, in Chinese by default or
                        // from key 762 in another language, and nothing is sent.
                        showstr = CysabexSetLanguage.GetShowString(762);
                    }
                    Dialog.ShowMsgBox(showstr, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Paths are split into existing files and existing folders. A path that is neither
                // ends the whole upload without a message, even if the others exist.
                List<string> files_list = new List<string>();
                List<string> folder_list = new List<string>();
                foreach (string path in files)
                {
                    if (System.IO.File.Exists(path))
                    {
                        files_list.Add(path);
                    }
                    else if (System.IO.Directory.Exists(path))
                    {
                        folder_list.Add(path);
                    }
                    else
                    {
                        return;
                    }
                }

                // Files take priority. If there is at least one file, only the files are uploaded
                // and any folders in the same drop are skipped; otherwise only the first folder is
                // uploaded. For example, [a.txt, D1] uploads a.txt, and [D1, D2] uploads D1.
                if (files_list.Count > 0)
                {
                    string[] tempfiles = new string[files_list.Count];
                    for (int i = 0; i < files_list.Count; i++)
                    {
                        tempfiles[i] = files_list[i];
                    }
                    this.Upload_Fun(tempfiles, null, toPath);
                }
                else if (folder_list.Count > 0)
                {
                    // Only one folder goes to the dialog, which takes it as a single folder path.
                    this.Upload_Fun(null, folder_list[0], toPath);
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// 上传文件夹
        /// </summary>
        public void UploadFolder()
        {
            if (this.treeFolderList.SelectedNode == null)
            {
                return;
            }
            //获取当前文本路径
            string topath = null;
            // The target folder is fixed from the tree selection before the folder browser opens.
            if (this.treeFolderList.SelectedNode == this._RootNode)
            {
                topath = this._DocumentRootPath;
            }
            else
            {
                topath = this._DocumentRootPath + "\\" + this.treeFolderList.SelectedNode.FullPath.Replace("..\\", "");
            }

            FolderBrowserDialog dia = new FolderBrowserDialog();
            if (dia.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // A cancelled browser returns before this point, so the overload always gets a real
            // selected path.
            this.UploadFolder(dia.SelectedPath, topath);
        }

        /// <summary>
        /// 上传文件夹
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="toPath"></param>
        public void UploadFolder(string folder, string toPath)
        {
            //判断用户是否有上传权限
            if (!this._UserIsUploadFile)
            {
                //权限不足，无法上传文件!
                string showstr = "权限不足，无法上传文件!";
                //中英文切换操作判断
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    // The same warning as in Upload, keyed 762, blocks folder uploads for users
                    // without edit rights.
                    showstr = CysabexSetLanguage.GetShowString(762);
                }
                Dialog.ShowMsgBox(showstr, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Folder uploads go through the same dialog path as file uploads, with no file list.
            this.Upload_Fun(null, folder, toPath);
        }

        /// <summary>
        /// 上传过程
        /// </summary>
        /// <param name="files"></param>
        /// <param name="folder"></param>
        /// <param name="toPath"></param>
        private void Upload_Fun(string[] files, string folder, string toPath)
        {
            try
            {
                // Exactly one of files or folder is expected; with neither there is nothing to
                // send and no dialog opens.
                if (files == null && folder == null)
                {
                    return;
                }

                //获取当前配置
                Document_Upload dbox = new Document_Upload();

                // The dialog's server address depends on _DocumentType. Type 1 looks it up by user
                // number with true, type 3 by the root path with false, and types 0, 4 and any
                // other value leave the dialog's own default.
                switch (this._DocumentType)
                {
                    case 1:
                        dbox._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(ClientStaticDataClass.UserNo, true);
                        break;
                    case 3:
                        dbox._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(this._DocumentRootPath, false);
                        break;
                    case 0:
                    case 4:
                        break;
                }


                // The dialog gets the source, the type and the absolute target path. The transfer
                // itself happens inside the modal dialog.
                dbox._SendFolderPath = folder;
                dbox._SendFiles = files;
                dbox._DocumentType = this._DocumentType;
                dbox._ToPath = toPath;
                dbox.StartPosition = FormStartPosition.CenterParent;
                // ShowDialog blocks until the dialog closes. Its result is ignored, so the view is
                // refreshed whether the upload finished or not.
                dbox.ShowDialog(this);
                // The full refresh makes new folders and files visible.
                this.RefreshDocuments();
                // If the refresh left nothing selected, the first top-level node, the root, is
                // selected. That raises AfterSelect and fills the list with the root's files.
                if (this.treeFolderList.SelectedNode == null)
                {
                    this.treeFolderList.SelectedNode = this.treeFolderList.Nodes[0];
                }
            }
            catch (Exception exx)
            {
                ClientStaticDataClass.LogWrite("文档上传文件异常:" + exx.ToString());
            }
        }

        #endregion

        #endregion

        #endregion

        #region 文档文件下载操作

        #region 双击文件预览
        /// <summary>
        /// 双击文件预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lv_doc_FileList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // A double click previews only the first selected file. It is downloaded from the
                // selected tree folder and then opened.
                if (this.lv_doc_FileList.SelectedItems.Count == 0)
                {
                    return;
                }
                //获取当前文本路径
                string path = null;
                if (this.treeFolderList.SelectedNode == this._RootNode)
                {
                    path = this._DocumentRootPath;
                }
                else
                {
                    path = this._DocumentRootPath + "\\" + this.treeFolderList.SelectedNode.FullPath.Replace("..\\", "");
                }

                string filename = this.lv_doc_FileList.SelectedItems[0].Text;
                // A fresh GUID in "N" form, 32 hex digits with no hyphens, plus the original
                // extension gives a unique local name. For example, "plan.xlsx" becomes "<receive
                // folder>\\<32 hex>.xlsx", so repeated previews never overwrite each other and the
                // extension keeps the file-type association for opening.
                string savefilename = ClientStaticDataClass.AutoRecvFiles_Path + "\\" + Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(filename);
                // The directory and the full name are both passed so the dialog saves to that
                // exact file, which DownloadFile_Fun then opens.
                this.DownloadFile_Fun(new string[] { filename }, null, path, System.IO.Path.GetDirectoryName(savefilename), savefilename);
            }
            catch
            {
            }
        }


        #endregion

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 下载ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Download();
        }

        /// <summary>
        /// 下载文件或文件夹
        /// </summary>
        public void Download()
        {
            // List selection means a file download; with no selected item but a selected tree
            // node, the folder is downloaded. With neither there is nothing to download.
            if (lv_doc_FileList.SelectedItems.Count == 0 &&
                this.treeFolderList.SelectedNode == null)
            {
                return;
            }

            bool tempflag = true;
            if (lv_doc_FileList.SelectedItems.Count == 0)
            {
                tempflag = false;
            }

            // true asks DownloadFilePro for file mode and false for folder mode, matching
            // DeleteFile's flag.
            this.DownloadFilePro(tempflag);
        }

        #region 下载文档文件

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="IsFileOrFolder">是否是文件操作</param>
        public void DownloadFilePro(bool IsFileOrFolder)
        {
            try
            {
                //获取当前文本路径
                string path = null;
                // The server folder is the selected node's absolute path. In file mode the
                // selected files belong to that folder, and in folder mode it is the folder to
                // download.
                if (this.treeFolderList.SelectedNode == this._RootNode)
                {
                    path = this._DocumentRootPath;
                }
                else
                {
                    path = this._DocumentRootPath + "\\" + this.treeFolderList.SelectedNode.FullPath.Replace("..\\", "");
                }

                SaveFileDialog dia = new SaveFileDialog();
                dia.InitialDirectory = ClientStaticDataClass.AutoRecvFiles_Path;
                dia.RestoreDirectory = true;
                dia.Filter = "*.*|*.*";
                // The later assignment is the one in effect, so the dialog opens in the last save
                // folder that was remembered.
                dia.InitialDirectory = ClientStaticDataClass.LastSaveFilePath;
                dia.RestoreDirectory = true;

                if (IsFileOrFolder)
                {
                    if (lv_doc_FileList.SelectedItems.Count == 0)
                    {
                        return;
                    }
                    // The dialog is pre-filled with the first selected file's name, and the filter
                    // is built from its extension.
                    dia.FileName = lv_doc_FileList.SelectedItems[0].Text;
                    string tempstr = System.IO.Path.GetExtension(lv_doc_FileList.SelectedItems[0].Text);
                    dia.Filter = "*" + tempstr + "|*" + tempstr;

                    if (dia.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    try
                    {
                        // The chosen folder is remembered in memory and in the config, so the next
                        // save dialog opens there. A failure to store it does not stop the
                        // download.
                        ClientStaticDataClass.LastSaveFilePath = System.IO.Path.GetDirectoryName(dia.FileName);
                        SystemConfig.SaveConfig("LastSaveFilePath", ClientStaticDataClass.LastSaveFilePath);
                    }
                    catch
                    {
                    }

                        // Every selected file is downloaded, not only the one named in the dialog.
                        string[] downloadfilenames = new string[lv_doc_FileList.SelectedItems.Count];
                        for (int i = 0; i < downloadfilenames.Length; i++)
                        {
                            downloadfilenames[i] = lv_doc_FileList.SelectedItems[i].Text;
                        }

                        // With one file the full name from the dialog is used, so the user can
                        // rename it on save. With several, only the chosen directory is used, and
                        // each file keeps its server name.
                        if (downloadfilenames.Length == 1)
                        {
                            this.DownloadFile(downloadfilenames, null, path, System.IO.Path.GetDirectoryName(dia.FileName), dia.FileName);
                        }
                        else
                        {
                            this.DownloadFile(downloadfilenames, null, path, System.IO.Path.GetDirectoryName(dia.FileName), null);
                        }
                }
                else
                {
                    // The root cannot be downloaded as a folder.
                    if (this.treeFolderList.SelectedNode == this._RootNode)
                    {
                        return;
                    }
                    // The dialog's file name is used as a local folder name, pre-filled with the
                    // tree folder's name. For example, choosing "D:\\Out\\Reports" creates that
                    // directory and downloads into it.
                    dia.FileName = this.treeFolderList.SelectedNode.Text;
                    if (dia.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    try
                    {
                        ClientStaticDataClass.LastSaveFilePath = System.IO.Path.GetDirectoryName(dia.FileName);
                        SystemConfig.SaveConfig("LastSaveFilePath", ClientStaticDataClass.LastSaveFilePath);
                    }
                    catch
                    {
                    }
                    // CreateDirectory also creates missing parents and does nothing if the folder
                    // already exists.
                    System.IO.Directory.CreateDirectory(dia.FileName);
                    // Folder mode passes no file list and the node's server path as path, so the
                    // download covers that whole folder.
                    this.DownloadFile(null, "", path, dia.FileName , null);
                }

            }
            catch (Exception exx)
            {
                ClientStaticDataClass.LogWrite("右键菜单下载文件异常:" + exx.ToString());
            }
        }

        /// <summary>
        /// 下载文档文件
        /// </summary>
        /// <param name="files">文件</param>
        /// <param name="folder">文件夹</param>
        /// <param name="path">服务器目录</param>
        /// <param name="savepath">本地保存目录</param>
        public void DownloadFile(string[] files, string folder, string path, string savepath, string savefilename)
        {
            //下载窗体
            Document_Download dbox = new Document_Download();

            // The server address follows the same rule as in Upload_Fun: type 1 by user number,
            // type 3 by root path, other types unset.
            switch (this._DocumentType)
            {
                case 1:
                    dbox._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(ClientStaticDataClass.UserNo, true);
                    break;
                case 3:
                    dbox._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(this._DocumentRootPath, false);
                    break;
                case 0:
                case 4:
                    break;
            }


            // The transfer mode is read from the service object; the web branch below needs a byte
            // count and a concrete file list before the dialog opens.
            dbox._IsWebDownload = this._DocumentClass.IsWebDownload;
            dbox._SendFiles = files;
            dbox._SendFolderPath = folder;
            dbox._ServerPath = path;
            dbox._Savepath = savepath;
            dbox._DocumentType = this._DocumentType;
            // A null save name means the files keep their server names inside _Savepath.
            dbox._DownLoadFileSaveName = savefilename;

            string showinfo = "下载失败!";
            //中英文切换操作判断
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                showinfo = CysabexSetLanguage.GetShowString(188);
            }
            
            // For web downloads the total size is asked for first. A result of zero or less is
            // taken as failure, the failure message is shown and no dialog opens.
            if (dbox._IsWebDownload)
            {
                dbox._WebDownloadFileCountLenght = this._DocumentClass.GetFileCountLength(ClientStaticDataClass.UserNo, path, this._DocumentType, files, folder);
                if (dbox._WebDownloadFileCountLenght <= 0)
                {
                    // The message box runs through Invoke and MyShowMsgBox_Fun, so it is shown on
                    // the thread that owns this control.
                    this.Invoke(new MainHome.MyShowMsgBox(MyShowMsgBox_Fun), new object[] { showinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                    return;
                }

                //确认下载文件路径
                if (dbox._SendFiles == null)
                {
                    // A folder download with no file list gets its list from GetAllFolders, so the
                    // dialog always has concrete entries to fetch over the web.
                    dbox._SendFiles = this._DocumentClass.GetAllFolders(ClientStaticDataClass.UserNo, path, this._DocumentType, folder);
                }
            }

            // Any result other than OK, including the user closing the dialog, is reported as a
            // failed download.
            DialogResult dr = dbox.ShowDialog(this);
            dbox.Dispose();
            if (dr != DialogResult.OK)
            {
                this.Invoke(new MainHome.MyShowMsgBox(MyShowMsgBox_Fun), new object[] { showinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                return;
            }

            // The success message defaults to Chinese and uses key 187 in any other language;
            // failures use key 188.
            showinfo = "已下载!";
            //中英文切换操作判断
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                showinfo = CysabexSetLanguage.GetShowString(187);
            }
            // The Asterisk icon marks this as information, unlike the Warning icon used for
            // failures.
            this.Invoke(new MainHome.MyShowMsgBox(MyShowMsgBox_Fun), new object[] { showinfo, MessageBoxButtons.OK, MessageBoxIcon.Asterisk });
        }

        /// <summary>
        /// 下载文档文件并预览
        /// </summary>
        /// <param name="files">文件</param>
        /// <param name="folder">文件夹</param>
        /// <param name="path">服务器目录</param>
        /// <param name="savepath">本地保存目录</param>
        public void DownloadFile_Fun(string[] files, string folder, string path, string savepath, string savefilename)
        {
            // This follows DownloadFile's steps, but on success it opens the saved file instead of
            // showing a message, and all errors are swallowed.
            try
            {
                //下载窗体
                Document_Download dbox = new Document_Download();

                switch (this._DocumentType)
                {
                    case 1:
                        dbox._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(ClientStaticDataClass.UserNo, true);
                        break;
                    case 3:
                        dbox._DocumentServerAddress = ClientServerDataClass.ClientGetDocumentServerAddress(this._DocumentRootPath, false);
                        break;
                    case 0:
                    case 4:
                        break;
                }


                // The web branch needs the size check and the file list exactly as in
                // DownloadFile.
                dbox._IsWebDownload = this._DocumentClass.IsWebDownload;
                dbox._SendFiles = files;
                dbox._SendFolderPath = folder;
                dbox._ServerPath = path;
                dbox._Savepath = savepath;
                dbox._DocumentType = this._DocumentType;
                dbox._DownLoadFileSaveName = savefilename;

                //下载失败提示
                string showinfo = "下载失败!";
                //中英文切换操作判断
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    showinfo = CysabexSetLanguage.GetShowString(188);
                }

                if (dbox._IsWebDownload)
                {
                    // The total size is checked before the dialog; zero or less means there is
                    // nothing to fetch, and the failure message is shown.
                    dbox._WebDownloadFileCountLenght = this._DocumentClass.GetFileCountLength(ClientStaticDataClass.UserNo, path, this._DocumentType, files, folder);
                    if (dbox._WebDownloadFileCountLenght <= 0)
                    {
                        this.Invoke(new MainHome.MyShowMsgBox(MyShowMsgBox_Fun), new object[] { showinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                        return;
                    }

                    //确认下载文件路径
                    if (dbox._SendFiles == null)
                    {
                        dbox._SendFiles = this._DocumentClass.GetAllFolders(ClientStaticDataClass.UserNo, path, this._DocumentType, folder);
                    }
                }

                // A cancelled or failed dialog shows the failure message, and nothing is opened.
                DialogResult dr = dbox.ShowDialog(this);
                dbox.Dispose();
                if (dr != DialogResult.OK)
                {
                    this.Invoke(new MainHome.MyShowMsgBox(MyShowMsgBox_Fun), new object[] { showinfo, MessageBoxButtons.OK, MessageBoxIcon.Warning });
                    return;
                }

                // Process.Start with a file path opens it in the program associated with its
                // extension, which is why the preview name keeps the extension.
                Process.Start(savefilename);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Matches the signature of the MainHome.MyShowMsgBox delegate, so the download methods can
        /// run this message box through Invoke and get its result back.
        /// </summary>
        public DialogResult MyShowMsgBox_Fun(string infos, MessageBoxButtons btn, MessageBoxIcon icon)
        {
            return Dialog.ShowMsgBox(infos, btn, icon);
        }

        #endregion

        #endregion

        #endregion

        #region 多语言

       /// <summary>
       /// 设置界面信息
       /// </summary>
        public void SetLanguage()
        {
            // The designer's Chinese texts are replaced with strings looked up by numeric key. Any
            // failure leaves the remaining texts unchanged.
            try
            {
                //设置列表信息
                CysabexSetLanguage.SetControlText(this.lv_doc_FileList.Columns[0], 75);
                // Columns are indexed in their collection order (name, size, creation time,
                // creator), which stays the same when the user drags columns into another display
                // order.
                CysabexSetLanguage.SetControlText(this.lv_doc_FileList.Columns[1], 76);
                CysabexSetLanguage.SetControlText(this.lv_doc_FileList.Columns[2], 77);
                CysabexSetLanguage.SetControlText(this.lv_doc_FileList.Columns[3], 714);
                CysabexSetLanguage.SetControlText(this.刷新ToolStripMenuItem, 62);
                CysabexSetLanguage.SetControlText(this.新建文件夹ToolStripMenuItem, 101);
                CysabexSetLanguage.SetControlText(this.重命名ToolStripMenuItem, 651);
                CysabexSetLanguage.SetControlText(this.toolStripMenuItem1, 731);
                CysabexSetLanguage.SetControlText(this.上传ToolStripMenuItem, 102);
                CysabexSetLanguage.SetControlText(this.下载ToolStripMenuItem, 103);
                CysabexSetLanguage.SetControlText(this.删除ToolStripMenuItem, 104);
                CysabexSetLanguage.SetControlText(this.取消ToolStripMenuItem1, 272);
            }
            catch
            {
            }
        }


        #endregion
    }
}
