/*
 * Shows another user's shared folders in a tree and the chosen folder's files in a list, and turns
 * each user action into a message passed to MT.SendDataToServer, addressed to Stn._UserNo. Replies
 * come in from outside through the public Load methods, which move onto the UI thread and redraw
 * the tree or list. The shared state is _SelectedTreeNode. Nearly every action walks from it up to
 * its root share node, whose Name is the share id and whose Text length is cut off FullPath to get
 * the path inside the share. Changing actions run only when that root's Tag is "1", and they
 * update the screen only after WaitCommandFinish's modal wait returns true. Uploads and downloads
 * first ask for a server address, then hand the work to a transfer control docked at the bottom,
 * and the rest of the panel stays disabled until that control is disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Management;
using System.IO;
using System.Net.Sockets;
using LordaRa;
using SelnoRex_RMT_Data;
using CysabexStudioClass;
using BririTo;
using BelreRio;
namespace SelnoRex
{
  public class UserShareShowControls : UserControl
  {

    public string _UserNo = null;              //用户编号
    public MainHome MT = null;
    /// <summary>
    /// Its _UserNo goes into ToUserNo of every message this panel builds, so it must be set before
    /// any request is sent.
    /// </summary>
    public CysabexUserTreeNode Stn = null;
    /// <summary>
    /// The folder whose files the list shows. Only treeFolderList_NodeMouseClick assigns a node,
    /// and the reload paths reset it to null, which makes most actions return early.
    /// </summary>
    private TreeNode _SelectedTreeNode = null;
    /// <summary>
    /// Watchers created by StartWatcher for one drag-out. StopWatcher disposes and empties them, so
    /// only one drag's set is alive at a time.
    /// </summary>
    List<FileSystemWatcher> FileSystemWatcherList = new List<FileSystemWatcher>();
    /// <summary>
    /// Holds the column and direction the file list sorts by; it is created in Load and changed by
    /// column clicks.
    /// </summary>
    ListViewColumnSorterClass lvwColumnSorter;

    /// <summary>
    /// These signatures exist so the methods below can be handed to Control.Invoke when they are
    /// called off the UI thread.
    /// </summary>
    private delegate void MyEventArgsFun(object sender, EventArgs e);
    private delegate void MyFileFun(string shareid, string oldfile, string newfile);
    private delegate void MyLoadFiles(string path, string[] files, string[] fileLength);
    private delegate void MyLoadShareList(DataTable dt);
    private delegate void MyLoadShareSubFolderList(string shareid, string[] folderlist);

    #region Load

    public UserShareShowControls()
    {
      //
      // The InitializeComponent() call is required for Windows Forms designer support.
      //
      InitializeComponent();

      // Unregisters the panel once it is disposed; the call sits in a try so a failure there
      // cannot break disposal.
      this.Disposed += new EventHandler(UserShareShowControls_Disposed);
    }

    void UserShareShowControls_Load(object sender, EventArgs e)
    {
      // The sorter is attached before any files load, so items added later are placed by its
      // column and order.
      this.lvwColumnSorter = new ListViewColumnSorterClass();
      this.lv_doc_FileList.ListViewItemSorter = this.lvwColumnSorter;

      try
      {
        // Adds the closed-folder icon under the key "Folder", which every folder node uses as its
        // ImageKey; a failure to fetch the icon is swallowed.
        imageList1.Images.Add("Folder", CysabexStudioClass.Drawing.CysabexFileIcon.GetFolderIcon(CysabexStudioClass.Drawing.CysabexFileIcon.IconSize.Large, CysabexStudioClass.Drawing.CysabexFileIcon.FolderType.Closed));
      }
      catch { }

      // Subscribing an empty handler keeps OnClose non-null, so raising it from the exit button
      // does not throw a NullReferenceException when no outside code has subscribed.
      this.OnClose += new OnCloseHandler(UserShareShowControls_OnClose);

      // The designer texts are Chinese, so labels are replaced only when another language is
      // selected.
      if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
      {
        SetLanguage();
      }
    }

    void UserShareShowControls_Disposed(object sender, EventArgs e)
    {
      try
      {
        UserShareStaticClass.UserControls_Remove(this);
      }
      catch { }
    }

    #endregion

    #region UI Change
    // Color //

    public void StyleColor(Color color)
    {
      this.panel1.BackColor = color;
      this.splitter1.BackColor = color;
    }

    #endregion

    #region Close

    public delegate void OnCloseHandler(object sender, EventArgs e);
    public event OnCloseHandler OnClose;
    void UserShareShowControls_OnClose(object sender, EventArgs e)
    {

    }


    void toolStripButton4_Click(object sender, EventArgs e)
    {
      OnClose(this, new EventArgs());
    }

    #endregion

    void toolStripButton3_Click(object sender, EventArgs e)
    {
      // The prompt is Chinese by default and is swapped for a looked-up string when another
      // language is active; every message box in this class follows the same pattern.
      string Strbb = "是否刷新？";
      if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
      {
        Strbb = CysabexSetLanguage.GetShowString(191);
      }
      if (CysabexStudioClass.Dialog.ShowMsgBox(Strbb, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.OK) return;

      SendRequest_GetShare();
    }

    /// <summary>
    /// Starts a full reload. The tree, the file list and the selection are cleared first, so
    /// nothing stale stays on screen while the reply is awaited.
    /// </summary>
    public void SendRequest_GetShare()
    {
      try
      {
        _SelectedTreeNode = null;
        treeFolderList.Nodes.Clear();
        lv_doc_FileList.Items.Clear();

        BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
        // Each request gets a fresh id. The command code in OtherData says what is asked, and
        // Detail stays empty here, unlike the per-share request sent on double-click.
        ms.Id = Guid.NewGuid().ToString("N");
        ms.DataHead = "USFD";
        ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetFolderList).ToString();   // 表示获取共享列表
        ms.UserNo = ClientStaticDataClass.UserNo;
        ms.ToUserNo = Stn._UserNo;
        MT.SendDataToServer(ms);
      }
      catch { }
    }

    /// <summary>
    /// Rebuilds the root level from the reply table. It may be called on another thread, so it
    /// first re-enters itself on the UI thread through Invoke.
    /// </summary>
    public void LoadShareList(DataTable dt)
    {
      try
      {
        if (this.InvokeRequired)
        {
          this.Invoke(new MyLoadShareList(LoadShareList), new object[] { dt });
          return;
        }

        _SelectedTreeNode = null;
        treeFolderList.Nodes.Clear();
        lv_doc_FileList.Items.Clear();

        for (int i = 0; i < dt.Rows.Count; i++)
        {
          // ShareId becomes the node Name. That Name is both the key for Nodes[shareid] lookups
          // and the share id sent in every later request.
          string sid = dt.Rows[i]["ShareId"].ToString();
          TreeNode rootNode = new TreeNode();
          rootNode.Name = sid;
          // Only the display name is shown, and its length is what every path calculation cuts
          // from FullPath.
          rootNode.Text = dt.Rows[i]["ShareFolderShowName"].ToString();
          rootNode.ImageKey = "Share";
          rootNode.SelectedImageKey = "Share";
          // Tag keeps the ShareType text. Every changing operation checks that it equals "1"
          // before doing anything.
          rootNode.Tag = dt.Rows[i]["ShareType"].ToString();
          // This fixed tooltip text marks a share root; rename and delete test for it and refuse
          // to act on share roots.
          rootNode.ToolTipText = "SelnoRex_ShareName_Node";
          rootNode.ContextMenuStrip = this.contextMenuStrip1;
          treeFolderList.Nodes.Add(rootNode);
        }
      }
      catch (Exception ex)
      {
        ClientStaticDataClass.LogWrite("刷新共享目录异常:" + ex.ToString());
      }
    }

    /// <summary>
    /// Asks for the subfolders of a share root, and only then. The node must be the selected one
    /// and must have no parent. If it already has children, it must be expanded, so a collapsed
    /// share that is already loaded sends nothing.
    /// </summary>
    void treeFolderList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      if (e.Node != treeFolderList.SelectedNode) return;

      if (e.Node.Parent != null) return;

      if (e.Node.Nodes.Count != 0 && !e.Node.IsExpanded) return;

      try
      {
        BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
        ms.Id = Guid.NewGuid().ToString("N");                   // 唯一命令标识
        ms.DataHead = "USFD";
        // Putting the share id in Detail narrows the same GetShareList command to that one share.
        ms.Detail = Encoding.UTF8.GetBytes(e.Node.Name);
        ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetFolderList).ToString();   // 表示获取共享列表
        ms.UserNo = ClientStaticDataClass.UserNo;
        ms.ToUserNo = Stn._UserNo;
        MT.SendDataToServer(ms);
      }
      catch { }
    }

    /// <summary>
    /// Merges relative folder paths into the tree under the share node keyed by shareid; a reply
    /// for a share that is no longer in the tree is ignored.
    /// </summary>
    public void LoadSubFolderList(string shareid, string[] dirlist)
    {
      try
      {
        if (this.InvokeRequired)
        {
          this.Invoke(new MyLoadShareSubFolderList(LoadSubFolderList), new object[] { shareid, dirlist });
          return;
        }

        TreeNode tn = this.treeFolderList.Nodes[shareid];
        if (tn == null) return;
        foreach (string s in dirlist)
        {
          TreeNode root = treeFolderList.Nodes[shareid];
          // Each entry is split on backslashes and walked from the share root, and only missing
          // levels are created. For example, "A\B" then "A\C" give one node A with children B and
          // C, and receiving the same list twice adds nothing.
          string[] temp = s.Split(new char[] { '\\' });
          for (int i = 0; i < temp.Length; i++)
          {
            TreeNode node = root.Nodes[temp[i]];
            if (node == null)
            {
              node = new TreeNode(temp[i]);
              node.Name = temp[i];
              node.ImageKey = "Folder";
              node.SelectedImageKey = "Folder";
              node.ContextMenuStrip = this.contextMenuStrip1;
              root.Nodes.Add(node);
            }
            root = node;
          }
        }
        tn.Expand();
      }
      catch (Exception ex)
      {
        ClientStaticDataClass.LogWrite("生存子目录结构异常:" + ex.ToString());
      }
    }

    /// <summary>
    /// Undoes any selection change not made by the click handler, such as moving with the keyboard,
    /// so SelectedNode stays equal to _SelectedTreeNode.
    /// </summary>
    void treeFolderList_AfterSelect(object sender, TreeViewEventArgs e)
    {
      if (e.Node != _SelectedTreeNode)
      {
        treeFolderList.SelectedNode = _SelectedTreeNode;
        return;
      }
    }

    void treeFolderList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      try
      {
        // Clicking the folder that is already current sends nothing.
        if (_SelectedTreeNode == e.Node) return;

        // _SelectedTreeNode must be set before SelectedNode. Setting SelectedNode raises
        // AfterSelect, which would otherwise snap the selection back to the old node.
        _SelectedTreeNode = e.Node;
        treeFolderList.SelectedNode = e.Node;


        // The old files are removed at once; the new ones appear when LoadFiles receives the
        // reply.
        lv_doc_FileList.Items.Clear();


        // Turns FullPath into a path inside the share by finding the root and cutting off its
        // display name. For root "Docs" and node "Docs\A\B" the result is "\A\B"; for the root
        // itself it is empty.
        string path = e.Node.FullPath;
        TreeNode rootnode = e.Node.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = e.Node;
        }
        path = path.Substring(rootnode.Text.Length);

        try
        {
          BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
          // In this request Id carries the share id rather than a fresh id, and Detail carries the
          // path inside the share.
          ms.Id = rootnode.Name;
          ms.DataHead = "USFD";
          ms.Detail = Encoding.UTF8.GetBytes(path);
          ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetFileList).ToString();
          ms.UserNo = ClientStaticDataClass.UserNo;
          ms.ToUserNo = Stn._UserNo;
          MT.SendDataToServer(ms);
        }
        catch { }
      }
      catch (Exception ex)
      {
        ClientStaticDataClass.LogWrite("得到目录下的文件列表(请求)异常" + ex.ToString());
      }
    }

    /// <summary>
    /// Fills the list from a folder reply. A reply whose path differs from the selected node's
    /// FullPath is dropped, so a slow answer for a folder the user has left cannot overwrite the
    /// current list.
    /// </summary>
    public void LoadFiles(string path, string[] files, string[] filesLength)
    {
      try
      {
        if (this.InvokeRequired)
        {
          this.Invoke(new MyLoadFiles(LoadFiles), new object[] { path, files, filesLength });
          return;
        }

        if (_SelectedTreeNode == null) return;

        if (_SelectedTreeNode.FullPath != path) return;

        lv_doc_FileList.Items.Clear();

        for (int i = 0; i < files.Length; i++)
        {
          string file = files[i];
          // Icons are cached in the image list by extension, so each extension is fetched once and
          // every file sharing it reuses that image.
          String extension = Path.GetExtension(file);
          if (!imageList1.Images.ContainsKey(extension))
          {
            imageList1.Images.Add(extension, CysabexStudioClass.Drawing.CysabexFileIcon.GetFileIcon(file, CysabexStudioClass.Drawing.CysabexFileIcon.IconSize.Large, false));
          }

          ListViewItem rootNode = new ListViewItem();

          // Name equals the file name so that Items[name] lookups find the item, as the rename
          // duplicate check relies on; the size text is shown as given in the second column.
          rootNode.Name = file;
          rootNode.Text = file;
          rootNode.SubItems.Add(filesLength[i]);
          rootNode.ImageKey = extension;
          lv_doc_FileList.Items.Add(rootNode);
        }
      }
      catch { }
    }

    #region 新建文件夹

    void 新建文件夹ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      NewFolder();
    }

    /// <summary>
    /// Creates a folder under the selected node after asking for a name; nothing is sent unless the
    /// root share's Tag is "1".
    /// </summary>
    void NewFolder()
    {
      if (_SelectedTreeNode == null) return;

      TreeNode rootnode = _SelectedTreeNode.Parent;
      if (rootnode != null)
      {
        while (rootnode.Parent != null)
          rootnode = rootnode.Parent;
      }
      else
      {
        rootnode = _SelectedTreeNode;
      }

      if (rootnode.Tag == null) return;

      if (rootnode.Tag.ToString() != "1") return;

      UserShare_NewFolder ufn = new UserShare_NewFolder();
      // Centers the dialog over this panel in screen coordinates. For example, a 400-wide panel at
      // screen X 100 and a 200-wide dialog give Left = 100 + (400 - 200) / 2 = 200.
      Point p = this.PointToScreen(new Point());
      ufn.Left = p.X + (this.Width - ufn.Width) / 2;
      ufn.Top = p.Y + (this.Height - ufn.Height) / 2;

      if (ufn.ShowDialog() != DialogResult.OK)
      {
        ufn.Dispose();
        return;
      }

      string foldername = ufn._FolderName;
      ufn.Dispose();

      string path = _SelectedTreeNode.FullPath;
      // The new path is the relative path plus the name. With the name "New", the share root gives
      // "\New" and "Docs\A" gives "\A\New".
      path = path.Substring(rootnode.Text.Length) + "\\" + foldername;

      try
      {
        string id = Guid.NewGuid().ToString("N");
        BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
        ms.Id = id;
        ms.DataHead = "USFD";
        // Detail holds the share id and the path separated by a newline; the other changing
        // commands extend this layout with more newline-separated fields.
        ms.Detail = Encoding.UTF8.GetBytes(rootnode.Name + "\n" + path);
        ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetCreateFolder).ToString();
        ms.UserNo = ClientStaticDataClass.UserNo;
        ms.ToUserNo = Stn._UserNo;

        if (!MT.SendDataToServer(ms))
        {
          ShowErrorMsg();
          return;
        }

        // Blocks on a modal wait for this id. The node is added only after both the send and the
        // wait succeed, so a failed command leaves the tree unchanged.
        if (!WaitCommandFinish(id))
        {
          ShowErrorMsg();
          return;
        }

        TreeNode tn = new TreeNode(foldername);
        tn.Name = foldername;
        tn.ImageKey = "Folder";
        tn.SelectedImageKey = tn.ImageKey;
        _SelectedTreeNode.Nodes.Add(tn);
      }
      catch (Exception ex)
      {
        ClientStaticDataClass.LogWrite("发送创建文件夹请求异常:" + ex.ToString());
      }
    }

    #endregion

    #region 重命名

    /// <summary>
    /// Starts in-place editing for folders only; share roots are excluded by their tooltip marker,
    /// and the tree's edit events repeat these checks.
    /// </summary>
    void 重命名ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (_SelectedTreeNode == null) return;

      if (_SelectedTreeNode.ToolTipText == "SelnoRex_ShareName_Node") return;

      _SelectedTreeNode.BeginEdit();
    }

    /// <summary>
    /// Runs after the user finishes typing, and a null Label means nothing changed, so nothing is
    /// sent. Every refusal sets CancelEdit, which keeps the old text.
    /// </summary>
    void treeFolderList_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      if (e.Label == null) return;

      if (_SelectedTreeNode == null)
      {
        e.CancelEdit = true;
        return;
      }

      if (e.Node.ToolTipText == "SelnoRex_ShareName_Node")
      {
        e.CancelEdit = true;
        return;
      }

      if (e.Node != _SelectedTreeNode)
      {
        e.CancelEdit = true;
        return;
      }

      TreeNode rootnode = _SelectedTreeNode.Parent;
      if (rootnode != null)
      {
        while (rootnode.Parent != null)
          rootnode = rootnode.Parent;
      }
      else
      {
        rootnode = _SelectedTreeNode;
      }

      if (rootnode.Tag == null)
      {
        e.CancelEdit = true;
        return;
      }

      if (rootnode.Tag.ToString() != "1")
      {
        e.CancelEdit = true;
        return;
      }

      string path = _SelectedTreeNode.FullPath;
      path = path.Substring(rootnode.Text.Length);
      // During this event e.Node.Text still holds the old name, so the new path swaps only the
      // last segment: "\A\Old" with label "New" becomes "\A\New".
      string path2 = path.Substring(0, path.Length - e.Node.Text.Length) + e.Label;

      try
      {
        string id = Guid.NewGuid().ToString("N");
        BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
        ms.Id = id;
        ms.DataHead = "USFD";
        // Sends the share id, the old path and the new path on three lines.
        ms.Detail = Encoding.UTF8.GetBytes(rootnode.Name + "\n" + path + "\n" + path2);
        ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetRenameFolder).ToString();
        ms.UserNo = ClientStaticDataClass.UserNo;
        ms.ToUserNo = Stn._UserNo;

        if (!MT.SendDataToServer(ms))
        {
          e.CancelEdit = true;
          ShowErrorMsg();
          return;
        }

        if (!WaitCommandFinish(id))
        {
          e.CancelEdit = true;
          ShowErrorMsg();
          return;
        }

        // Only Name is set here; the tree applies the new Text itself because CancelEdit stays
        // false. Name has to follow the label so that lookups by key keep matching.
        _SelectedTreeNode.Name = e.Label;
      }
      catch (Exception ex)
      {
        ClientStaticDataClass.LogWrite("发送修改文件名请求异常:" + ex.ToString());
      }
    }

    /// <summary>
    /// Refuses editing before it starts in the same cases the after-edit handler checks; any
    /// exception also cancels.
    /// </summary>
    void treeFolderList_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      try
      {
        if (_SelectedTreeNode == null)
        {
          e.CancelEdit = true;
          return;
        }

        if (e.Node.ToolTipText == "SelnoRex_ShareName_Node")
        {
          e.CancelEdit = true;
          return;
        }

        if (e.Node != _SelectedTreeNode)
        {
          e.CancelEdit = true;
          return;
        }

        TreeNode rootnode = _SelectedTreeNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = _SelectedTreeNode;
        }


        if (rootnode.Tag == null)
        {
          e.CancelEdit = true;
          return;
        }

        if (rootnode.Tag.ToString() != "1") e.CancelEdit = true;
      }
      catch
      {
        e.CancelEdit = true;
      }
    }

    /// <summary>
    /// Allows file renames only inside a share whose root Tag is "1"; unlike the tree, nothing else
    /// is checked before editing begins.
    /// </summary>
    void lv_doc_FileList_BeforeLabelEdit(object sender, LabelEditEventArgs e)
    {
      try
      {
        if (_SelectedTreeNode == null)
        {
          e.CancelEdit = true;
          return;
        }

        TreeNode rootnode = _SelectedTreeNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = _SelectedTreeNode;
        }

        if (rootnode.Tag == null)
        {
          e.CancelEdit = true;
          return;
        }

        if (rootnode.Tag.ToString() != "1") e.CancelEdit = true;
      }
      catch { }
    }

    void lv_doc_FileList_AfterLabelEdit(object sender, LabelEditEventArgs e)
    {
      try
      {
        if (_SelectedTreeNode == null)
        {
          e.CancelEdit = true;
          return;
        }

        TreeNode rootnode = _SelectedTreeNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = _SelectedTreeNode;
        }

        if (rootnode.Tag == null)
        {
          e.CancelEdit = true;
          return;
        }

        if (rootnode.Tag.ToString() != "1")
        {
          e.CancelEdit = true;
          return;
        }

        if (e.Label == null)
        {
          e.CancelEdit = true;
          return;
        }

        // Items[key] matches item Names, so a label equal to another listed file's name is refused
        // before anything is sent.
        if (lv_doc_FileList.Items[e.Label] != null)
        {
          e.CancelEdit = true;
          return;
        }

        string path = _SelectedTreeNode.FullPath;
        path = path.Substring(rootnode.Text.Length);

        try
        {
          string id = Guid.NewGuid().ToString("N");
          BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
          ms.Id = id;
          ms.DataHead = "USFD";
          // The old and new paths are the folder path plus the selected item's text, and the
          // folder path plus the label. For folder "\A", renaming "x.txt" to "y.txt" sends
          // "\A\x.txt" and "\A\y.txt".
          ms.Detail = Encoding.UTF8.GetBytes(rootnode.Name + "\n" + path + "\\" + lv_doc_FileList.SelectedItems[0].Text + "\n" + path + "\\" + e.Label);
          ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetRenameFile).ToString();
          ms.UserNo = ClientStaticDataClass.UserNo;
          ms.ToUserNo = Stn._UserNo;

          if (!MT.SendDataToServer(ms))
          {
            e.CancelEdit = true;
            ShowErrorMsg();
            return;
          }

          if (!WaitCommandFinish(id))
          {
            e.CancelEdit = true;
            ShowErrorMsg();
            return;
          }

          // Name follows the new label, matching how LoadFiles keys its items.
          lv_doc_FileList.SelectedItems[0].Name = e.Label;
        }
        catch (Exception ex)
        {
          ClientStaticDataClass.LogWrite("发送修改文件名请求异常:" + ex.ToString());
        }
      }
      catch { }
    }

    #endregion

    #region 删除文件，文件夹

    /// <summary>
    /// Deletes the selected folder after the user confirms; share roots and shares whose Tag is not
    /// "1" are left alone.
    /// </summary>
    void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      #region Del Folder
      try
      {
        if (_SelectedTreeNode == null) return;

        if (_SelectedTreeNode.ToolTipText == "SelnoRex_ShareName_Node") return;

        TreeNode rootnode = _SelectedTreeNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = _SelectedTreeNode;
        }


        if (rootnode.Tag == null) return;

        if (rootnode.Tag.ToString() != "1") return;

        string Strbb = "是否删除文件夹？";
        if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
        {
          Strbb = CysabexSetLanguage.GetShowString(208);
        }
        if (CysabexStudioClass.Dialog.ShowMsgBox(Strbb, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

        string path = _SelectedTreeNode.FullPath;
        path = path.Substring(rootnode.Text.Length);

        try
        {
          string id = Guid.NewGuid().ToString("N");
          BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
          ms.Id = id;
          ms.DataHead = "USFD";
          // The third line is "False" for this folder request and "True" for the file-list request
          // below; both use the same DelFile command.
          ms.Detail = Encoding.UTF8.GetBytes(rootnode.Name + "\n" + path + "\nFalse");
          ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetDeleteFile).ToString();
          ms.UserNo = ClientStaticDataClass.UserNo;
          ms.ToUserNo = Stn._UserNo;

          if (!MT.SendDataToServer(ms))
          {
            ShowErrorMsg();
            return;
          }

          if (!WaitCommandFinish(id))
          {
            ShowErrorMsg();
            return;
          }

          lv_doc_FileList.Items.Clear();
          _SelectedTreeNode.Remove();

          _SelectedTreeNode.Remove();
          // If the tree now has a selected node, a synthetic left click goes through the normal
          // click handler so the list shows that node's files.
          if (treeFolderList.SelectedNode != null)
          {
            TreeNodeMouseClickEventArgs tmc = new TreeNodeMouseClickEventArgs(treeFolderList.SelectedNode, MouseButtons.Left, 1, 0, 0);
            treeFolderList_NodeMouseClick(treeFolderList, tmc);
          }
        }
        catch (Exception ex)
        {
          ClientStaticDataClass.LogWrite("请求删除文件夹异常:" + ex.ToString());
        }
      }
      catch { }
      #endregion
    }

    /// <summary>
    /// The toolbar delete acts on files only when the file list has focus and something is
    /// selected; otherwise it goes to the folder delete.
    /// </summary>
    void toolStripButton2_Click(object sender, EventArgs e)
    {
      try
      {
        if (_SelectedTreeNode == null) return;

        #region Select TreeNode Focused

        if (!lv_doc_FileList.Focused)
        {
          删除ToolStripMenuItem_Click(删除ToolStripMenuItem, new EventArgs());
          return;
        }

        #endregion

        if (lv_doc_FileList.SelectedItems.Count == 0) return;

        TreeNode rootnode = _SelectedTreeNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = _SelectedTreeNode;
        }



        if (rootnode.Tag == null) return;

        if (rootnode.Tag.ToString() != "1") return;

        string Strbb = "是否删除文件？";
        if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
        {
          Strbb = CysabexSetLanguage.GetShowString(192);
        }
        if (CysabexStudioClass.Dialog.ShowMsgBox(Strbb, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

        string path = _SelectedTreeNode.FullPath;
        path = path.Substring(rootnode.Text.Length);

        try
        {
          string id = Guid.NewGuid().ToString("N");

          string files = null;

          // Selected items are queued so they can be removed after the server confirms; removing
          // them while enumerating SelectedItems would change the collection under the loop.
          Queue<ListViewItem> listqueue = new Queue<ListViewItem>();
          foreach (ListViewItem li in lv_doc_FileList.SelectedItems)
          {
            listqueue.Enqueue(li);
            // Paths are joined with tabs and the final tab is cut off afterwards. For folder "\A"
            // with x.txt and y.txt the field becomes "\A\x.txt" + tab + "\A\y.txt".
            files += path + "\\" + li.Text + "\t";
          }

          files = files.Substring(0, files.Length - 1);

          BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
          ms.Id = id;
          ms.DataHead = "USFD";
          ms.Detail = Encoding.UTF8.GetBytes(rootnode.Name + "\n" + files + "\nTrue");
          ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetDeleteFile).ToString();
          ms.UserNo = ClientStaticDataClass.UserNo;
          ms.ToUserNo = Stn._UserNo;

          if (!MT.SendDataToServer(ms))
          {
            ShowErrorMsg();
            return;
          }

          if (!WaitCommandFinish(id))
          {
            ShowErrorMsg();
            return;
          }

          while (listqueue.Count > 0)
          {
            listqueue.Dequeue().Remove();
          }
        }
        catch (Exception ex)
        {
          ClientStaticDataClass.LogWrite("请求删除文件异常:" + ex.ToString());
        }
      }
      catch { }
    }

    #endregion

    #region Drag Files or Folders

    /// <summary>
    /// Drags files out of the panel. An empty placeholder is made in the receive temp folder for
    /// each selected name and offered as a FileDrop move. Watchers look for where the first name
    /// lands, and when one fires the real download starts into that folder.
    /// </summary>
    void lv_doc_FileList_ItemDrag(object sender, ItemDragEventArgs e)
    {
      if (_SelectedTreeNode == null) return;

      string[] files = new string[lv_doc_FileList.SelectedItems.Count];
      for (int i = 0; i < files.Length; i++)
      {
        files[i] = ClientStaticDataClass.GetUserRecvFileTempFolder + "\\" + lv_doc_FileList.SelectedItems[i].Text;
        if (!File.Exists(files[i]))
        {
          // Existing files are left as they are; only missing names get a zero-length file.
          FileStream fsss = new FileStream(files[i], FileMode.OpenOrCreate, FileAccess.Write);
          fsss.Close();
          fsss.Dispose();
        }
      }

      // Watchers are started before DoDragDrop, which blocks until the drag ends, and are stopped
      // right after it returns.
      this.StartWatcher(lv_doc_FileList.SelectedItems[0].Text);

      DataObject d = new DataObject(DataFormats.FileDrop, files);
      this.DoDragDrop(d, DragDropEffects.Move);

      this.StopWatcher();
    }

    /// <summary>
    /// Tree nodes dragged within the tree count as moves. A file drop whose first path contains the
    /// temp receive folder is this panel's own placeholder and also counts as a move. Any other
    /// file drop is a copy, which means an upload.
    /// </summary>
    void treeFolderList_DragEnter(object sender, DragEventArgs e)
    {
      try
      {
        #region TreeNode

        if ((e.Data.GetData("System.Windows.Forms.TreeNode")) is TreeNode)
        {
          e.Effect = DragDropEffects.Move;
          return;
        }

        #endregion

        #region File

        object o = e.Data.GetData("FileDrop");
        if (o == null) return;

        string[] st = o as string[];
        if (st == null) return;

        if (st[0].IndexOf(ClientStaticDataClass.GetUserRecvFileTempFolder) != -1)
        {
          e.Effect = DragDropEffects.Move;
          return;
        }
        else
        {
          e.Effect = DragDropEffects.Copy;
          return;
        }

        #endregion
      }
      catch { }
    }

    /// <summary>
    /// Finds the node under the pointer and its root share; a drop outside any node, or onto a
    /// share whose Tag is not "1", shows an error.
    /// </summary>
    void treeFolderList_DragDrop(object sender, DragEventArgs e)
    {
      try
      {
        Point p = treeFolderList.PointToClient(new Point(e.X, e.Y));

        TreeNode overNode = treeFolderList.GetNodeAt(p.X, p.Y);

        if (overNode == null)
        {
          ShowErrorMsg();
          return;
        }

        TreeNode prontnode = overNode.Parent;
        if (prontnode != null)
        {
          while (prontnode.Parent != null)
            prontnode = prontnode.Parent;
        }
        else
        {
          prontnode = overNode;
        }

        if (prontnode.Tag == null)
        {
          ShowErrorMsg();
          return;
        }

        if (prontnode.Tag.ToString() != "1")
        {
          ShowErrorMsg();
          return;
        }

        // A dragged tree node means a folder move; otherwise the data has to be a FileDrop list.
        TreeNode treeNode = e.Data.GetData("System.Windows.Forms.TreeNode") as TreeNode;
        if (treeNode != null)
        {
          this.MoveFolder(prontnode, overNode, treeNode);
          return;
        }

        object o = e.Data.GetData("FileDrop");
        if (o == null)
        {
          ShowErrorMsg();
          return;
        }

        string[] st = o as string[];
        if (st == null)
        {
          ShowErrorMsg();
          return;
        }

        // Placeholders dropped back on the tree become a move on the server, and the drag's
        // watchers are stopped first.
        if (e.Effect == DragDropEffects.Move)
        {
          this.StopWatcher();
          this.MoveFiles(prontnode, overNode, st);
        }
        else
        {
          // Copies are uploads into the folder under the pointer, not the selected one; its path
          // inside the share is derived the same way as everywhere else.
          string sharename = overNode.FullPath;
          sharename = sharename.Substring(prontnode.Text.Length);
          tree_File_DragDrop_Fun(prontnode.Name, sharename, st);
        }
      }
      catch { }
    }

    #endregion

    #region Move Files OR Floder

    /// <summary>
    /// Moves the dragged files from the selected folder to overNode; dropping onto the current
    /// folder does nothing.
    /// </summary>
    void MoveFiles(TreeNode pratn, TreeNode overNode, string[] files)
    {
      try
      {
        if (_SelectedTreeNode == null)
        {
          ShowErrorMsg();
          return;
        }

        if (_SelectedTreeNode == overNode) return;

        TreeNode rootnode = _SelectedTreeNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = _SelectedTreeNode;
        }

        // Files can move only within the share they came from; a drop on another share shows an
        // error.
        if (pratn != rootnode)
        {
          ShowErrorMsg();
          return;
        }

        if (rootnode.Tag == null)
        {
          ShowErrorMsg();
          return;
        }

        if (rootnode.Tag.ToString() != "1")
        {
          ShowErrorMsg();
          return;
        }

        string path = _SelectedTreeNode.FullPath;
        path = path.Substring(rootnode.Text.Length);
        string path2 = overNode.FullPath;
        path2 = path2.Substring(pratn.Text.Length);
        string file = null;
        string file2 = null;

        for (int i = 0; i < files.Length; i++)
        {
          // Strips the temp-folder prefix to leave bare names, then builds tab-joined old and new
          // paths. A drop path of the temp folder plus "\x.txt", moved from "\A" to "\B", gives
          // "\A\x.txt" and "\B\x.txt".
          file += path + "\\" + files[i].Replace(ClientStaticDataClass.GetUserRecvFileTempFolder + "\\", "") + "\t";
          file2 += path2 + "\\" + files[i].Replace(ClientStaticDataClass.GetUserRecvFileTempFolder + "\\", "") + "\t";
        }

        file = file.Substring(0, file.Length - 1);
        file2 = file2.Substring(0, file2.Length - 1);



        string id = Guid.NewGuid().ToString("N");
        BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
        ms.Id = id;
        ms.DataHead = "USFD";
        ms.Detail = Encoding.UTF8.GetBytes(rootnode.Name + "\n" + file + "\n" + file2);
        ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetFileMove).ToString();
        ms.UserNo = ClientStaticDataClass.UserNo;
        ms.ToUserNo = Stn._UserNo;

        if (!MT.SendDataToServer(ms))
        {
          ShowErrorMsg();
          return;
        }

        if (!WaitCommandFinish(id))
        {
          ShowErrorMsg();
          return;
        }

        // After confirmation the selected items, which are the ones that were dragged, are taken
        // off the list through a queue.
        Queue<ListViewItem> listqueue = new Queue<ListViewItem>();
        foreach (ListViewItem li in lv_doc_FileList.SelectedItems)
        {
          listqueue.Enqueue(li);
        }

        while (listqueue.Count > 0)
        {
          listqueue.Dequeue().Remove();
        }
      }
      catch (Exception ex)
      {
        ClientStaticDataClass.LogWrite("发送修改文件名请求异常:" + ex.ToString());
      }
    }

    /// <summary>
    /// Only a left-button drag starts a folder move, and the node itself is the drag data.
    /// </summary>
    void treeFolderList_ItemDrag(object sender, ItemDragEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        this.DoDragDrop(e.Item, DragDropEffects.Move);
      }
    }

    /// <summary>
    /// Makes the moved folder a child of the target node. The new path is the target's path plus
    /// the folder name, so "\A\C" dropped on "\B" becomes "\B\C"; if that equals the old path,
    /// nothing is sent.
    /// </summary>
    void MoveFolder(TreeNode pratn, TreeNode voerNode, TreeNode moveNode)
    {
      try
      {
        if (voerNode == moveNode) return;

        TreeNode rootnode = moveNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = moveNode;
        }

        if (rootnode.Tag == null)
        {
          ShowErrorMsg();
          return;
        }

        if (rootnode.Tag.ToString() != "1")
        {
          ShowErrorMsg();
          return;
        }

        string path = moveNode.FullPath;
        path = path.Substring(rootnode.Text.Length);
        string path2 = voerNode.FullPath;
        path2 = path2.Substring(pratn.Text.Length) + "\\" + moveNode.Text;

        if (path == path2) return;


        string id = Guid.NewGuid().ToString("N");
        BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
        ms.Id = id;
        ms.DataHead = "USFD";
        ms.Detail = Encoding.UTF8.GetBytes(rootnode.Name + "\n" + path + "\n" + path2);
        ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetFolderMove).ToString();
        ms.UserNo = ClientStaticDataClass.UserNo;
        ms.ToUserNo = Stn._UserNo;

        if (!MT.SendDataToServer(ms))
        {
          ShowErrorMsg();
          return;
        }

        if (!WaitCommandFinish(id))
        {
          ShowErrorMsg();
          return;
        }

        // The node is moved in the tree only after the server confirms.
        moveNode.Remove();
        voerNode.Nodes.Add(moveNode);
      }
      catch (Exception ex)
      {
        ClientStaticDataClass.LogWrite("移动目录时产生异常:" + ex.ToString());
      }
    }

    #endregion

    #region 上传

    void 上传ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Upload_Files(null);
    }

    void 文件ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Upload_Files(null);
    }

    void 文件夹ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Upload_Folder(null);
    }

    /// <summary>
    /// Same move-or-copy rule as the tree: the panel's own placeholders are moves, and anything
    /// else is an upload copy.
    /// </summary>
    void lv_doc_FileList_DragEnter(object sender, DragEventArgs e)
    {
      string[] st = e.Data.GetData("FileDrop") as string[];
      if (st == null) return;
      if (st.Length == 0) return;
      // IndexOf is a substring test, so any path that contains the temp folder text counts as a
      // placeholder.
      if (st[0].IndexOf(ClientStaticDataClass.GetUserRecvFileTempFolder) != -1)
      {
        e.Effect = DragDropEffects.Move;
        return;
      }
      else
      {
        e.Effect = DragDropEffects.Copy;
        return;
      }
    }

    /// <summary>
    /// A move onto the list is one of the panel's own placeholders, so those files are deleted
    /// locally and nothing is sent.
    /// </summary>
    void lv_doc_FileList_DragDrop(object sender, DragEventArgs e)
    {
      string[] st = e.Data.GetData("FileDrop") as string[];
      if (st == null) return;

      if (e.Effect == DragDropEffects.Move)
      {
        for (int i = 0; i < st.Length; i++)
          try { File.Delete(st[i]); }
          catch { }
        return;
      }

      lv_File_DragDrop_Fun(st);
    }

    /// <summary>
    /// Accepts either one folder or any number of plain files; a multi-item drop that contains a
    /// folder is refused with an error before anything is sent.
    /// </summary>
    void lv_File_DragDrop_Fun(string[] st)
    {
      if (st.Length > 1)
      {
        foreach (string dpath in st)
        {
          if (Directory.Exists(dpath))
          {
            ShowErrorMsg();
            return;
          }
        }
      }

      if (Directory.Exists(st[0]))
      {
        Upload_Folder(st[0]);
      }
      else
      {
        Upload_Files(st);
      }
    }

    /// <summary>
    /// Same rules as the list drop, but the target share and path come from the node under the
    /// pointer.
    /// </summary>
    void tree_File_DragDrop_Fun(string shareid, string sharepath, string[] st)
    {
      if (st.Length > 1)
      {
        foreach (string dpath in st)
        {
          if (Directory.Exists(dpath))
          {
            ShowErrorMsg();
            return;
          }
        }
      }

      if (Directory.Exists(st[0]))
      {
        Upload_Fun(shareid, sharepath, null, st[0]);
      }
      else
      {
        Upload_Fun(shareid, sharepath, st, null);
      }
    }

    /// <summary>
    /// Uploads into the selected folder. A null list opens a dialog to pick files, and cancelling
    /// it sends nothing.
    /// </summary>
    void Upload_Files(string[] files)
    {
      if (_SelectedTreeNode == null) return;

      if (files == null)
      {
        OpenFileDialog ofd = new OpenFileDialog();
        ofd.Filter = "*.*|*.*";
        ofd.Multiselect = true;
        if (ofd.ShowDialog(this) != DialogResult.OK)
        {
          ofd.Dispose();
          return;
        }

        files = ofd.FileNames;
        ofd.Dispose();
      }

      // Passing null as the folder marks this as a file upload.
      Upload_Fun(files, null);
    }

    /// <summary>
    /// A null folder opens a folder picker, and cancelling it sends nothing.
    /// </summary>
    void Upload_Folder(string folder)
    {
      if (_SelectedTreeNode == null) return;

      if (folder == null)
      {
        FolderBrowserDialog ofd = new FolderBrowserDialog();
        if (ofd.ShowDialog() != DialogResult.OK)
        {
          ofd.Dispose();
          return;
        }

        folder = ofd.SelectedPath;
        ofd.Dispose();
      }

      Upload_Fun(null, folder);
    }

    /// <summary>
    /// Works out the share id and relative path of the selected folder, and refuses shares whose
    /// Tag is not "1" before any transfer starts.
    /// </summary>
    void Upload_Fun(string[] files, string folder)
    {
      try
      {
        TreeNode rootnode = _SelectedTreeNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = _SelectedTreeNode;
        }

        if (rootnode.Tag == null)
        {
          ShowErrorMsg();
          return;
        }

        if (rootnode.Tag.ToString() != "1")
        {
          ShowErrorMsg();
          return;
        }

        string path = _SelectedTreeNode.FullPath;
        path = path.Substring(rootnode.Text.Length);

        Upload_Fun(rootnode.Name, path, files, folder);
      }
      catch { }
    }

    /// <summary>
    /// Asks for an upload under a new command id, then hands that id, the target share and path,
    /// and the server address to a transfer control.
    /// </summary>
    void Upload_Fun(string shareid, string sharepath, string[] files, string folder)
    {
      try
      {
        // File upload
        string commandid = Guid.NewGuid().ToString("N");
        string ip = null;
        // 0 means no server address was found and -1 means the request could not be sent; only a
        // positive result starts a transfer.
        int rt = SendFileRequest(UserShareStaticClass.UserShareCommand.GetUpload, out ip, commandid, shareid);

        switch (rt)
        {
          case -1:
            ShowErrorMsg();
            break;
          case 0:
            ShowErrorMsg();
            break;
          default:
            UserShare_Upload usupload = new UserShare_Upload();
            usupload._CommandId = commandid;
            usupload._ShareId = shareid;
            usupload._SharePath = sharepath;
            usupload._UploadFiles = files;
            usupload._ServerIP = ip;
            usupload._UploadFolder = folder;
            // _IsFileOrFolder is true for a file list and false for a folder, matching which of
            // files and folder is non-null.
            if (files == null)
            {
              usupload._IsFileOrFolder = false;
            }
            else
            {
              usupload._IsFileOrFolder = true;
            }
            // The control is shown only if it connects; on failure it is disposed without ever
            // being added.
            if (!usupload.ConnectToServer())
            {
              usupload.Dispose();
              ShowErrorMsg();
              return;
            }
            // The toolbar, tree and list stay disabled while the control lives, and this Disposed
            // handler enables them again, so it must be attached before the control can be
            // disposed.
            usupload.Disposed += new EventHandler(usupload_Disposed);
            this.Controls.Add(usupload);
            usupload.Dock = DockStyle.Bottom;
            usupload.SendToBack();
            #region Tool button Enbled

            this.toolStrip1.Enabled = false;
            this.treeFolderList.Enabled = false;
            this.lv_doc_FileList.Enabled = false;

            #endregion
            break;
        }
      }
      catch (Exception ex)
      {
        ClientStaticDataClass.LogWrite("上传文件方法错误:" + ex.ToString());
      }
    }

    /// <summary>
    /// Can be raised on another thread, so it re-enters on the UI thread before touching any
    /// control.
    /// </summary>
    void usupload_Disposed(object sender, EventArgs e)
    {
      try
      {
        if (this.InvokeRequired)
        {
          this.Invoke(new MyEventArgsFun(usupload_Disposed), new object[] { sender, e });
          return;
        }

        #region Tool button Enbled

        this.toolStrip1.Enabled = true;
        this.treeFolderList.Enabled = true;
        this.lv_doc_FileList.Enabled = true;

        #endregion

        try
        {
          UserShare_Upload us = sender as UserShare_Upload;
          if (us == null) return;

          if (us._IsFinish)
          {
            // After a finished file upload, the folder listing is requested again with the same
            // request a folder click sends, using the share id as Id; folder uploads skip this.
            if (us._UploadFolder == null)
            {
              #region Notify to Shrea Other Client

              try
              {
                BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();

                ms.Id = us._ShareId;
                ms.DataHead = "USFD";
                ms.Detail = Encoding.UTF8.GetBytes(us._SharePath);
                ms.OtherData = ((int)UserShareStaticClass.UserShareCommand.GetFileList).ToString();
                ms.UserNo = ClientStaticDataClass.UserNo;
                ms.ToUserNo = Stn._UserNo;
                MT.SendDataToServer(ms);
              }
              catch { }

              #endregion
            }

            string Strbb = "上传完成!";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
              Strbb = CysabexSetLanguage.GetShowString(175);
            }
            CysabexStudioClass.Dialog.ShowMsgBox(Strbb, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          }
          else
          {
            ShowErrorMsg();
          }
        }
        catch { }
      }
      catch { }
    }

    #endregion

    #region Download

    /// <summary>
    /// Watches every listed drive, including subfolders, for a file with the given name being
    /// created or changed; drives that cannot be watched are skipped.
    /// </summary>
    void StartWatcher(string filename)
    {
      StopWatcher();
      Queue<string> drivelist = CysabexTools.DriveList();
      while (drivelist.Count > 0)
      {
        try
        {
          FileSystemWatcher Fsw = new FileSystemWatcher(drivelist.Dequeue());
          Fsw.IncludeSubdirectories = true;
          Fsw.Created += new FileSystemEventHandler(Fsw_Changed);
          Fsw.Changed += new FileSystemEventHandler(Fsw_Changed);
          Fsw.Filter = filename;
          FileSystemWatcherList.Add(Fsw);
          Fsw.EnableRaisingEvents = true;
        }
        catch { }
      }
    }

    /// <summary>
    /// Disables, unhooks and disposes each watcher, then empties the list; with nothing running it
    /// only clears an empty list.
    /// </summary>
    public void StopWatcher()
    {
      try
      {
        try
        {
          foreach (FileSystemWatcher fsw in FileSystemWatcherList)
          {
            fsw.EnableRaisingEvents = false;
            fsw.Created -= new FileSystemEventHandler(Fsw_Changed);
            fsw.Changed -= new FileSystemEventHandler(Fsw_Changed);
            fsw.Dispose();
          }
        }
        catch { }
        FileSystemWatcherList.Clear();
      }
      catch { }
    }

    /// <summary>
    /// Runs on a watcher thread. It takes the folder of the matching file, stops all watchers so
    /// only the first event counts, and starts the download on the UI thread.
    /// </summary>
    void Fsw_Changed(object sender, FileSystemEventArgs e)
    {
      try
      {
        string fi = Path.GetDirectoryName(e.FullPath);

        StopWatcher();
        this.Invoke(new MainHome.MyVoidStringFun(DownLoad_Fsw_Changed_Fun), new object[] { fi });
      }
      catch { }
    }

    /// <summary>
    /// Downloads the selected files into the folder where the placeholder appeared. For a single
    /// file the save path becomes a file path, so folder "D:\Out" with "x.txt" gives
    /// "D:\Out\x.txt"; several files keep the folder path, the form Download_Files_Fun expects.
    /// </summary>
    void DownLoad_Fsw_Changed_Fun(string savepath)
    {
      try
      {
        if (_SelectedTreeNode == null) return;

        TreeNode rootnode = _SelectedTreeNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = _SelectedTreeNode;
        }

        string path = _SelectedTreeNode.FullPath;
        path = path.Substring(rootnode.Text.Length);

        string[] files = new string[lv_doc_FileList.SelectedItems.Count];
        for (int i = 0; i < lv_doc_FileList.SelectedItems.Count; i++)
        {
          files[i] = path + "\\" + lv_doc_FileList.SelectedItems[i].Text;
        }
        if (files.Length == 1)
        {
          savepath = Path.Combine(savepath, lv_doc_FileList.SelectedItems[0].Text);
        }

        Download_Files_Fun(rootnode.Name, files, savepath);
      }
      catch { }
    }


    #endregion

    void lv_doc_FileList_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left) return;

      toolStripButton1_Click(null, new EventArgs());
    }

    void 下载ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (_SelectedTreeNode == null) return;

      Download_Folder();
    }

    /// <summary>
    /// Downloads the folder when the tree has focus or no file is selected; otherwise it downloads
    /// the selected files.
    /// </summary>
    void toolStripButton1_Click(object sender, EventArgs e)
    {
      try
      {
        if (_SelectedTreeNode == null) return;

        #region Select TreeNode Focused

        if (treeFolderList.Focused)
        {
          Download_Folder();
          return;
        }

        #endregion

        if (lv_doc_FileList.SelectedItems.Count == 0)
        {
          Download_Folder();
          return;
        }

        Download_Files();
      }
      catch { }
    }

    #region Download

    void Download_Files()
    {
      try
      {
        TreeNode rootnode = _SelectedTreeNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = _SelectedTreeNode;
        }

        string path = _SelectedTreeNode.FullPath;
        path = path.Substring(rootnode.Text.Length);

        string[] files = new string[lv_doc_FileList.SelectedItems.Count];
        for (int i = 0; i < lv_doc_FileList.SelectedItems.Count; i++)
        {
          files[i] = path + "\\" + lv_doc_FileList.SelectedItems[i].Text;
        }

        Download_Files_Fun(rootnode.Name, files, null);
      }
      catch { }
    }

    /// <summary>
    /// With no savepath, a save dialog named after the first file decides the target. A single file
    /// is saved to the chosen file name, and several files go to that name's folder.
    /// </summary>
    void Download_Files_Fun(string pname, string[] files, string savepath)
    {
      try
      {
        #region Save File

        if (savepath == null)
        {
          SaveFileDialog sfdd = new SaveFileDialog();
          sfdd.FileName = Path.GetFileName(files[0].Replace('\\', Path.DirectorySeparatorChar));
          string okename = Path.GetExtension(files[0]);
          sfdd.Filter = okename + "|" + okename;
          sfdd.RestoreDirectory = true;
          sfdd.InitialDirectory = @"C:\";
          if (sfdd.ShowDialog() != DialogResult.OK)
          {
            sfdd.Dispose();
            return;
          }
          if (files.Length > 1)
            savepath = Path.GetDirectoryName(sfdd.FileName);
          else
            savepath = sfdd.FileName;
        }

        #endregion

        string commandid = Guid.NewGuid().ToString("N");
        string ip = null;
        int rt = SendFileRequest(UserShareStaticClass.UserShareCommand.GetDownload, out ip, commandid, pname);

        switch (rt)
        {
          case -1:
            ShowErrorMsg();
            break;
          case 0:
            ShowErrorMsg();
            break;
          default:
            UserShare_Download usshat = new UserShare_Download();
            usshat._CommandId = commandid;
            usshat._DownloadSavePath = savepath;
            usshat._ServerIP = ip;
            usshat._DownloadFiles = files;
            usshat._ShareId = pname;
            // True marks a file-list download; Download_Folder_Fun sets false and fills
            // _DownloadFolder instead.
            usshat._IsFileOrFolder = true;
            if (!usshat.ConnectToServer())
            {
              usshat.Dispose();
              ShowErrorMsg();
              return;
            }
            usshat.Disposed += new EventHandler(ussh_Disposed);
            this.Controls.Add(usshat);
            usshat.Dock = DockStyle.Bottom;
            usshat.SendToBack();
            #region Tool button Enbled

            this.toolStrip1.Enabled = false;
            this.treeFolderList.Enabled = false;
            this.lv_doc_FileList.Enabled = false;

            #endregion
            break;
        }
      }
      catch (Exception ex)
      {
        ClientStaticDataClass.LogWrite("共享目录，下载文件异常:" + ex.ToString());
      }
    }

    void Download_Folder()
    {
      try
      {
        TreeNode rootnode = _SelectedTreeNode.Parent;
        if (rootnode != null)
        {
          while (rootnode.Parent != null)
            rootnode = rootnode.Parent;
        }
        else
        {
          rootnode = _SelectedTreeNode;
        }

        string path = _SelectedTreeNode.FullPath;
        path = path.Substring(rootnode.Text.Length);

        Download_Folder_Fun(rootnode.Name, path, null);
      }
      catch { }
    }

    void Download_Folder_Fun(string shareid, string sharepath, string savepath)
    {
      try
      {

        #region Save File

        if (savepath == null)
        {
          SaveFileDialog sfdd = new SaveFileDialog();
          sfdd.Filter = "*.*|*.*";
          sfdd.FileName = _SelectedTreeNode.Text;
          sfdd.RestoreDirectory = true;
          sfdd.InitialDirectory = @"C:\";
          if (sfdd.ShowDialog() != DialogResult.OK)
          {
            sfdd.Dispose();
            return;
          }
          // Joins the folder and name of the chosen path back together, giving the full path the
          // user picked.
          savepath = Path.Combine(Path.GetDirectoryName(sfdd.FileName), Path.GetFileName(sfdd.FileName));
        }

        #endregion

        string commandid = Guid.NewGuid().ToString("N");
        string ip = null;
        int rt = SendFileRequest(UserShareStaticClass.UserShareCommand.GetDownload, out ip, commandid, shareid);

        switch (rt)
        {
          case -1:
            ShowErrorMsg();
            break;
          case 0:
            ShowErrorMsg();
            break;
          default:
            UserShare_Download usshat = new UserShare_Download();
            usshat._CommandId = commandid;
            usshat._DownloadSavePath = savepath;
            usshat._ServerIP = ip;
            usshat._DownloadFolder = sharepath;
            usshat._ShareId = shareid;
            usshat._IsFileOrFolder = false;
            if (!usshat.ConnectToServer())
            {
              usshat.Dispose();
              ShowErrorMsg();
              return;
            }
            usshat.Disposed += new EventHandler(ussh_Disposed);
            this.Controls.Add(usshat);
            usshat.Dock = DockStyle.Bottom;
            usshat.SendToBack();
            #region Tool button Enbled

            this.toolStrip1.Enabled = false;
            this.treeFolderList.Enabled = false;
            this.lv_doc_FileList.Enabled = false;

            #endregion
            break;
        }
      }
      catch (Exception ex)
      {
        ClientStaticDataClass.LogWrite("共享目录，下载目录异常:" + ex.ToString());
      }
    }

    void ussh_Disposed(object sender, EventArgs e)
    {
      try
      {
        if (this.InvokeRequired)
        {
          this.Invoke(new MyEventArgsFun(ussh_Disposed), new object[] { sender, e });
          return;
        }

        #region Tool button Enbled

        this.toolStrip1.Enabled = true;
        this.treeFolderList.Enabled = true;
        this.lv_doc_FileList.Enabled = true;

        #endregion

        try
        {
          UserShare_Download us = sender as UserShare_Download;
          if (us == null) return;

          if (us._IsFinish)
          {
            string Strbb = "下载结束!";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
              Strbb = CysabexSetLanguage.GetShowString(187);
            }
            CysabexStudioClass.Dialog.ShowMsgBox(Strbb, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          }
          else
          {
            ShowErrorMsg();
          }
        }
        catch { }
      }
      catch { }
    }





    /// <summary>
    /// Sends the upload or download request with the share id and the server address on two lines
    /// of Detail; the out address is null whenever 0 is returned.
    /// </summary>
    int SendFileRequest(UserShareStaticClass.UserShareCommand FileType, out string serverip, string commandid, string shareid)
    {
      serverip = null;
      try
      {
        serverip = ClientServerDataClass.ClientGetMappinPortServerAddress();
        if (serverip == null) return 0;

        BelreRio.SelnoRex_Msg_Sturct ms = new BelreRio.SelnoRex_Msg_Sturct();
        ms.Id = commandid;
        ms.DataHead = "USFD";
        ms.Detail = Encoding.UTF8.GetBytes(shareid + "\n" + serverip);
        ms.OtherData = ((int)FileType).ToString();
        ms.UserNo = ClientStaticDataClass.UserNo;
        ms.ToUserNo = Stn._UserNo;

        if (!MT.SendDataToServer(ms))
        {
          ShowErrorMsg();
          return -1;
        }

        return 1;

      }
      catch { }

      return -1;
    }

    #endregion

    /// <summary>
    /// Shows a modal wait dialog for this command id, centered on the panel, and reports true only
    /// when it closes with OK; any other result or an exception counts as failure.
    /// </summary>
    bool WaitCommandFinish(string cmdid)
    {
      try
      {
        UserShare_Command_Wait uscwait = new UserShare_Command_Wait();
        uscwait._WaitCommandId = cmdid;

        Point p = this.PointToScreen(new Point());
        uscwait.Left = p.X + (this.Width - uscwait.Width) / 2;
        uscwait.Top = p.Y + (this.Height - uscwait.Height) / 2;

        if (uscwait.ShowDialog() == DialogResult.OK)
        {
          uscwait.Dispose();
          return true;
        }

        uscwait.Dispose();
        return false;
      }
      catch { }

      return false;
    }

    /// <summary>
    /// The shared failure box; every refused or failed action in this class ends here.
    /// </summary>
    void ShowErrorMsg()
    {
      string Strbb = "操作失败!";
      if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
      {
        Strbb = CysabexSetLanguage.GetShowString(660);
      }
      CysabexStudioClass.Dialog.ShowMsgBox(Strbb, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }



    #region 单击列头排序

    void lv_doc_FileList_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      try
      {
        // Determine if clicked column is already the column that is being sorted.
        if (e.Column == lvwColumnSorter.SortColumn)
        {
          // Reverse the current sort direction for this column.
          if (lvwColumnSorter.Order == System.Windows.Forms.SortOrder.Ascending)
          {
            lvwColumnSorter.Order = System.Windows.Forms.SortOrder.Descending;
          }
          else
          {
            lvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
          }
        }
        else
        {
          // Set the column number that is to be sorted; default to ascending.
          lvwColumnSorter.SortColumn = e.Column;
          lvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
        }

        // Perform the sort with these new sort options.
        this.lv_doc_FileList.Sort();
      }
      catch { }
    }

    #endregion

    //---------------------------------------------- 切换语言 ----------------------------------------------//

    #region SetLanguage

    /// <summary>
    /// 切换语言处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void MT_OnSetLanguage(object sender, EventArgs e)
    {
      SetLanguage();
    }

    /// <summary>
    /// 切换语言
    /// </summary>
    public void SetLanguage()
    {
      // Applies translated text to each toolbar button, menu item and column header by string id;
      // a failure partway leaves the remaining labels unchanged.
      try
      {
        CysabexSetLanguage.SetControlText(this.toolStripDropDownButton1, 701);
        CysabexSetLanguage.SetControlText(toolStripButton1, 103);
        CysabexSetLanguage.SetControlText(文件ToolStripMenuItem, 102);
        CysabexSetLanguage.SetControlText(文件夹ToolStripMenuItem, 702);
        CysabexSetLanguage.SetControlText(toolStripButton3, 62);
        CysabexSetLanguage.SetControlText(toolStripButton2, 104);
        CysabexSetLanguage.SetControlText(toolStripButton4, 11);
        CysabexSetLanguage.SetControlText(上传ToolStripMenuItem, 701);
        CysabexSetLanguage.SetControlText(下载ToolStripMenuItem, 103);
        CysabexSetLanguage.SetControlText(新建文件夹ToolStripMenuItem, 101);
        CysabexSetLanguage.SetControlText(重命名ToolStripMenuItem, 651);
        CysabexSetLanguage.SetControlText(删除ToolStripMenuItem, 104);
        CysabexSetLanguage.SetControlText(取消ToolStripMenuItem, 272);
        CysabexSetLanguage.SetControlText(this.lv_doc_FileList.Columns[0], 75);
        CysabexSetLanguage.SetControlText(this.lv_doc_FileList.Columns[1], 76);
      }
      catch { }
    }

    #endregion

    #region Windows Form Designer generated code

    private IContainer components = null;
    private ImageList imageList1;
    private ToolStrip toolStrip1;
    private ToolStripDropDownButton toolStripDropDownButton1;
    private ToolStripMenuItem 文件ToolStripMenuItem;
    private ToolStripMenuItem 文件夹ToolStripMenuItem;
    private ToolStripButton toolStripButton1;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton toolStripButton3;
    private ToolStripButton toolStripButton2;
    private TreeView treeFolderList;
    private Splitter splitter1;
    private ListView lv_doc_FileList;
    private ColumnHeader col_FileName;
    private ColumnHeader col_FileSize;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripButton toolStripButton4;
    private Panel panel1;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem 新建文件夹ToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem 重命名ToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItem 删除ToolStripMenuItem;
    private ToolStripMenuItem 上传ToolStripMenuItem;
    private ToolStripMenuItem 下载ToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem 取消ToolStripMenuItem;

    /// <summary>
    /// Disposes the designer container, which owns the image list and the context menu.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer setup. The tree and the list both allow drops and label editing, and the image
    /// list's first image is keyed "Share" for share roots. The tree and list event handlers above
    /// are wired here.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserShareShowControls));
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
      this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.文件夹ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
      this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
      this.treeFolderList = new System.Windows.Forms.TreeView();
      this.splitter1 = new System.Windows.Forms.Splitter();
      this.lv_doc_FileList = new System.Windows.Forms.ListView();
      this.col_FileName = new System.Windows.Forms.ColumnHeader();
      this.col_FileSize = new System.Windows.Forms.ColumnHeader();
      this.panel1 = new System.Windows.Forms.Panel();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.上传ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.下载ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.新建文件夹ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.重命名ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.取消ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStrip1.SuspendLayout();
      this.contextMenuStrip1.SuspendLayout();
      this.SuspendLayout();
      //
      // imageList1
      //
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "Share");
      //
      // toolStrip1
      //
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripDropDownButton1,
        this.toolStripButton1,
        this.toolStripSeparator1,
        this.toolStripButton3,
        this.toolStripButton2,
        this.toolStripSeparator2,
        this.toolStripButton4});
      this.toolStrip1.Location = new System.Drawing.Point(0, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(441, 31);
      this.toolStrip1.TabIndex = 143;
      this.toolStrip1.Text = "toolStrip1";
      //
      // toolStripDropDownButton1
      //
      this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.文件ToolStripMenuItem,
        this.文件夹ToolStripMenuItem});
      this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
      this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
      this.toolStripDropDownButton1.Size = new System.Drawing.Size(68, 28);
      this.toolStripDropDownButton1.Text = "上传";
      //
      // 文件ToolStripMenuItem
      //
      this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
      this.文件ToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
      this.文件ToolStripMenuItem.Text = "文件";
      this.文件ToolStripMenuItem.Click += new System.EventHandler(this.文件ToolStripMenuItem_Click);
      //
      // 文件夹ToolStripMenuItem
      //
      this.文件夹ToolStripMenuItem.Name = "文件夹ToolStripMenuItem";
      this.文件夹ToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
      this.文件夹ToolStripMenuItem.Text = "文件夹";
      this.文件夹ToolStripMenuItem.Click += new System.EventHandler(this.文件夹ToolStripMenuItem_Click);
      //
      // toolStripButton1
      //
      this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
      this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButton1.Name = "toolStripButton1";
      this.toolStripButton1.Size = new System.Drawing.Size(59, 28);
      this.toolStripButton1.Tag = "Download";
      this.toolStripButton1.Text = "下载";
      this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
      //
      // toolStripSeparator1
      //
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
      //
      // toolStripButton3
      //
      this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
      this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButton3.Name = "toolStripButton3";
      this.toolStripButton3.Size = new System.Drawing.Size(59, 28);
      this.toolStripButton3.Tag = "Refresh";
      this.toolStripButton3.Text = "刷新";
      this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
      //
      // toolStripButton2
      //
      this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
      this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButton2.Name = "toolStripButton2";
      this.toolStripButton2.Size = new System.Drawing.Size(59, 28);
      this.toolStripButton2.Tag = "Del";
      this.toolStripButton2.Text = "删除";
      this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
      //
      // toolStripSeparator2
      //
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
      //
      // toolStripButton4
      //
      this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
      this.toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.toolStripButton4.Name = "toolStripButton4";
      this.toolStripButton4.Size = new System.Drawing.Size(59, 28);
      this.toolStripButton4.Tag = "Exit";
      this.toolStripButton4.Text = "退出";
      this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
      //
      // treeFolderList
      //
      this.treeFolderList.AllowDrop = true;
      this.treeFolderList.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.treeFolderList.Dock = System.Windows.Forms.DockStyle.Left;
      this.treeFolderList.HideSelection = false;
      this.treeFolderList.ImageIndex = 0;
      this.treeFolderList.ImageList = this.imageList1;
      this.treeFolderList.Indent = 19;
      this.treeFolderList.ItemHeight = 18;
      this.treeFolderList.LabelEdit = true;
      this.treeFolderList.Location = new System.Drawing.Point(0, 32);
      this.treeFolderList.Name = "treeFolderList";
      this.treeFolderList.SelectedImageIndex = 0;
      this.treeFolderList.ShowNodeToolTips = true;
      this.treeFolderList.ShowRootLines = false;
      this.treeFolderList.Size = new System.Drawing.Size(138, 389);
      this.treeFolderList.TabIndex = 144;
      this.treeFolderList.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeFolderList_NodeMouseDoubleClick);
      this.treeFolderList.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeFolderList_AfterLabelEdit);
      this.treeFolderList.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeFolderList_DragDrop);
      this.treeFolderList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeFolderList_AfterSelect);
      this.treeFolderList.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeFolderList_DragEnter);
      this.treeFolderList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeFolderList_NodeMouseClick);
      this.treeFolderList.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeFolderList_BeforeLabelEdit);
      this.treeFolderList.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeFolderList_ItemDrag);
      //
      // splitter1
      //
      this.splitter1.BackColor = System.Drawing.Color.LightSkyBlue;
      this.splitter1.Location = new System.Drawing.Point(138, 32);
      this.splitter1.Name = "splitter1";
      this.splitter1.Size = new System.Drawing.Size(1, 389);
      this.splitter1.TabIndex = 145;
      this.splitter1.TabStop = false;
      //
      // lv_doc_FileList
      //
      this.lv_doc_FileList.AllowColumnReorder = true;
      this.lv_doc_FileList.AllowDrop = true;
      this.lv_doc_FileList.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.lv_doc_FileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.col_FileName,
        this.col_FileSize});
      this.lv_doc_FileList.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lv_doc_FileList.FullRowSelect = true;
      this.lv_doc_FileList.HideSelection = false;
      this.lv_doc_FileList.LabelEdit = true;
      this.lv_doc_FileList.LargeImageList = this.imageList1;
      this.lv_doc_FileList.Location = new System.Drawing.Point(139, 32);
      this.lv_doc_FileList.Name = "lv_doc_FileList";
      this.lv_doc_FileList.Size = new System.Drawing.Size(302, 389);
      this.lv_doc_FileList.SmallImageList = this.imageList1;
      this.lv_doc_FileList.TabIndex = 146;
      this.lv_doc_FileList.UseCompatibleStateImageBehavior = false;
      this.lv_doc_FileList.View = System.Windows.Forms.View.Details;
      this.lv_doc_FileList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_doc_FileList_MouseDoubleClick);
      this.lv_doc_FileList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_doc_FileList_AfterLabelEdit);
      this.lv_doc_FileList.DragDrop += new System.Windows.Forms.DragEventHandler(this.lv_doc_FileList_DragDrop);
      this.lv_doc_FileList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lv_doc_FileList_ColumnClick);
      this.lv_doc_FileList.DragEnter += new System.Windows.Forms.DragEventHandler(this.lv_doc_FileList_DragEnter);
      this.lv_doc_FileList.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_doc_FileList_BeforeLabelEdit);
      this.lv_doc_FileList.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lv_doc_FileList_ItemDrag);
      //
      // col_FileName
      //
      this.col_FileName.Text = "文件名称";
      this.col_FileName.Width = 200;
      //
      // col_FileSize
      //
      this.col_FileSize.Text = "大小 (字节)";
      this.col_FileSize.Width = 80;
      //
      // panel1
      //
      this.panel1.BackColor = System.Drawing.Color.LightSkyBlue;
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 31);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(441, 1);
      this.panel1.TabIndex = 147;
      //
      // contextMenuStrip1
      //
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.上传ToolStripMenuItem,
        this.下载ToolStripMenuItem,
        this.toolStripSeparator3,
        this.新建文件夹ToolStripMenuItem,
        this.重命名ToolStripMenuItem,
        this.toolStripSeparator4,
        this.删除ToolStripMenuItem,
        this.toolStripSeparator5,
        this.取消ToolStripMenuItem});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(153, 176);
      //
      // 上传ToolStripMenuItem
      //
      this.上传ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("上传ToolStripMenuItem.Image")));
      this.上传ToolStripMenuItem.Name = "上传ToolStripMenuItem";
      this.上传ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.上传ToolStripMenuItem.Text = "上传";
      this.上传ToolStripMenuItem.Click += new System.EventHandler(this.上传ToolStripMenuItem_Click);
      //
      // 下载ToolStripMenuItem
      //
      this.下载ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("下载ToolStripMenuItem.Image")));
      this.下载ToolStripMenuItem.Name = "下载ToolStripMenuItem";
      this.下载ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.下载ToolStripMenuItem.Text = "下载";
      this.下载ToolStripMenuItem.Click += new System.EventHandler(this.下载ToolStripMenuItem_Click);
      //
      // toolStripSeparator3
      //
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
      //
      // 新建文件夹ToolStripMenuItem
      //
      this.新建文件夹ToolStripMenuItem.Name = "新建文件夹ToolStripMenuItem";
      this.新建文件夹ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.新建文件夹ToolStripMenuItem.Text = "新建文件夹";
      this.新建文件夹ToolStripMenuItem.Click += new System.EventHandler(this.新建文件夹ToolStripMenuItem_Click);
      //
      // 重命名ToolStripMenuItem
      //
      this.重命名ToolStripMenuItem.Name = "重命名ToolStripMenuItem";
      this.重命名ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.重命名ToolStripMenuItem.Text = "重命名";
      this.重命名ToolStripMenuItem.Click += new System.EventHandler(this.重命名ToolStripMenuItem_Click);
      //
      // toolStripSeparator4
      //
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new System.Drawing.Size(149, 6);
      //
      // 删除ToolStripMenuItem
      //
      this.删除ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("删除ToolStripMenuItem.Image")));
      this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
      this.删除ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.删除ToolStripMenuItem.Text = "删除";
      this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
      //
      // toolStripSeparator5
      //
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      this.toolStripSeparator5.Size = new System.Drawing.Size(149, 6);
      //
      // 取消ToolStripMenuItem
      //
      this.取消ToolStripMenuItem.Name = "取消ToolStripMenuItem";
      this.取消ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.取消ToolStripMenuItem.Text = "取消";
      //
      // UserShareShowControls
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lv_doc_FileList);
      this.Controls.Add(this.splitter1);
      this.Controls.Add(this.treeFolderList);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.toolStrip1);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F);
      this.Name = "UserShareShowControls";
      this.Size = new System.Drawing.Size(441, 421);
      this.Load += new System.EventHandler(this.UserShareShowControls_Load);
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.contextMenuStrip1.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
