/*
 * Shows emoticons in a paged tile list beside a tree of groups, and manages the image files behind
 * them. The first ShowFace call builds the group tree once, through a background thread that
 * marshals back to the UI thread; selecting a tree node then loads either the built-in set listed
 * in an XML manifest under the startup folder or the images of one custom group folder. Custom
 * groups are subfolders of the user's custom face folder, each face is one image file with an
 * optional companion ".xml" note, and every list item keeps its full file path in Name. Paging
 * state lives in the Tag values of label2, label3 and label4, while FaceList.Tag records whether
 * the built-in set (0) or a custom set (1) is shown. Context-menu actions change files on disk and
 * then rebuild the tree or the list, and they raise IsOpendOthrerWindow while a modal dialog is
 * open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SelnoRex;
using CysabexStudioClass;

namespace SelnoRex
{

    /// <summary>
    /// 表情选择界面
    /// </summary>
    public partial class FaceSelectForm : UserControl
    {

        public FaceSelectForm()
        {
            this.InitializeComponent();

            // Double buffering, together with painting only in WM_PAINT, cuts flicker when many
            // thumbnails are redrawn.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);


            // Subscribing an empty handler keeps the event non-null, so FaceList_MouseClick can
            // raise it without a null check even when no host has subscribed.
            this.OnSelectFace += new OnSelectFaceEventArgsHandler(this.FaceSelectForm_OnSelectFace);
        }

        /// <summary>
        /// Used with Invoke to run SetFace_Fun and LoadDefaltFace on the UI thread.
        /// </summary>
        public delegate void MyInvokeFun();

        /// <summary>
        /// SelectImagePath receives the full file path of the chosen face, taken from the list
        /// item's Name.
        /// </summary>
        public delegate void OnSelectFaceEventArgsHandler(object sender, string SelectImagePath);

        /// <summary>
        /// Set by the first ShowFace call so the group tree is built only once; later calls only
        /// reapply the language text.
        /// </summary>
        private bool IsLoadFaceGroup;


        #region " 用户自定义属性 "


        /// <summary>
        /// Close reads this value; when it is true and the control has no parent form, the
        /// resulting exception is swallowed there.
        /// </summary>
        private bool _IsWindows;
        /// <summary>
        /// 窗口是否是独立窗口
        /// 如果是独立窗口(True)，点关闭时会隐藏整个窗口
        /// 如果非独立窗口(False),那么点关闭会掩藏关闭本控件
        /// </summary>
        public bool IsWindows
        {
            set
            {
                this._IsWindows = value;
            }
            get
            {
                return this._IsWindows;
            }
        }

        /// <summary>
        /// Set to true just before each confirmation box, group dialog or file dialog opened from
        /// the context menus, and reset to false when that dialog closes; outside code can read it
        /// through the getter.
        /// </summary>
        private bool _IsOpendOthrerWindow;

        /// <summary>
        /// 是否已经打开了其他对话窗口，如果假，说明当前要关闭窗体
        /// </summary>
        public bool IsOpendOthrerWindow
        {
            get
            {
                return this._IsOpendOthrerWindow;
            }
        }

        #endregion

        #region " Load "


        /// <summary>
        /// 窗口Load事件(已无效)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FaceSelectForm_Load(object sender, EventArgs e)
        {
        }

        #endregion

        #region " 公共方法 "

        /// <summary>
        /// 显示表情
        /// </summary>
        public void ShowFace()
        {
            // Language text is reapplied on every call, not only the first, so a language change
            // between showings is picked up.
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                this.SetLanguage();
            }
            if (!this.IsLoadFaceGroup)
            {
                // The flag is set before the thread starts, so a second quick call cannot start
                // another load.
                this.IsLoadFaceGroup = true;
                // The background thread lets ShowFace return at once, and IsBackground keeps the
                // thread from holding the process open.
                Thread thsetuserface = new Thread(new ThreadStart(this.SetFace_Fun)); thsetuserface.IsBackground = true; thsetuserface.Start();
            }
        }

        private void SetFace_Fun()
        {
            try
            {
                // On the worker thread InvokeRequired is true, so after a 200 ms pause the method
                // calls itself on the UI thread, where InvokeRequired is false and the real work
                // runs.
                if (this.InvokeRequired)
                {
                    Thread.Sleep(200);
                    this.Invoke(new MyInvokeFun(this.SetFace_Fun));
                    return;
                }
                // The name is matched against group folder names (node Text); if a folder of that
                // name exists, its node is selected and AfterSelect loads it, otherwise no node is
                // selected and the list is not filled here.
                this.LoadFaceGroup("SelnoRex-1d");

                // Focus moves to the list so it takes keyboard input at once.
                this.FaceList.Focus();
            }
            catch { }
        }

        /// <summary>
        /// 刷新表情显示
        /// </summary>
        public void RefrashFace(string groupname)
        {
            //判断当前是否已经显示该分组,是则不刷新
            if (this.treeFaceGroup.SelectedNode != null && this.treeFaceGroup.SelectedNode.Name == groupname)
            {
                return;
            }
            // Rebuilding the tree reselects the group by its folder name, which reloads its faces
            // from page 1.
            this.LoadFaceGroup(groupname);
        }

        /// <summary>
        /// 隐藏所有
        /// </summary>
        public void HideAll()
        {
            // Hides the face-list menu and the group-tree menu if either is open.
            this.contextMenuStrip1.Hide();
            this.contextMenuStrip2.Hide();
        }




        #endregion

        #region " 事件及触发事件处理 "

        /// <summary>
        /// 选中事件
        /// </summary>
        public event OnSelectFaceEventArgsHandler OnSelectFace;
        /// <summary>
        /// 发生选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="SelectImagePath"></param>
        private void FaceSelectForm_OnSelectFace(object sender, string SelectImagePath)
        { }

        #endregion

        #region " 用户操作事件处理 "

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CloseFacePanl_MouseClick(object sender, MouseEventArgs e)
        {
            //判断是否是右键单击事件
            if (e.Button != MouseButtons.Left)
            {
                // Only the left button picks a face; right clicks are left to the context menu.
                return;
            }
            Close();
        }

        /// <summary>
        /// 列表选中
        /// </summary> 
        private void FaceList_MouseClick(object sender, MouseEventArgs e)
        {
            //判断是否是右键单击事件
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            try
            {
                // Exactly one selected item is required; with none or several, nothing is sent.
                if (this.FaceList.SelectedItems.Count == 0 || this.FaceList.SelectedItems.Count > 1)
                {
                    return;
                }
                // The item's Name is the full image path: under the startup DefaltFace folder for
                // built-ins and under a group folder for custom faces.
                this.OnSelectFace(this, FaceList.SelectedItems[0].Name.ToString());
                // The selection is cleared so the list shows nothing selected the next time it
                // appears.
                this.FaceList.SelectedItems[0].Selected = false;
                Close();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("表情选择异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void Close()
        {
            // Any exception, such as one from a missing parent form, is swallowed, so closing
            // never throws.
            try
            {
                //如果是独立窗口，关闭是隐藏整个窗口。如果是非独立窗口。关闭是隐藏自己
                if (this._IsWindows)
                {
                    this.ParentForm.Visible = false;
                }
                else
                {
                    this.Visible = false;
                }
            }
            catch { }
        }

        #endregion

        #region " 载入表情分组 "

        /// <summary>
        /// 载入表情分组
        /// </summary>
        private void LoadFaceGroup(string selectname)
        {
            try
            {
                // Clearing the tree also drops the selection, so assigning a new selected node
                // below always raises AfterSelect.
                this.treeFaceGroup.Nodes.Clear();
                // The built-in group is always the first node, and its Name "Defalt" is the key
                // that every handler checks to refuse rename and delete and to leave it out of
                // group lists.
                TreeNode defaltnode = new TreeNode();
                defaltnode.Name = "Defalt";
                string text = "默认表情";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    text = CysabexSetLanguage.GetShowString(306);
                }
                defaltnode.Text = text;
                this.treeFaceGroup.Nodes.Add(defaltnode);

                // CreateDirectory does nothing when the folder already exists, so on a first run
                // GetDirectories finds an empty root instead of throwing.
                System.IO.Directory.CreateDirectory(ClientStaticDataClass.GetUserCustomFaceFolder);

                String[] lastfolders = Directory.GetDirectories(ClientStaticDataClass.GetUserCustomFaceFolder, "*.*", SearchOption.TopDirectoryOnly);
                foreach (string tmpfolder in lastfolders)
                {
                    // Takes the last path part, so ".../Faces/Work" gives "Work";
                    // Name keeps the full path for file work, and Text keeps the short name for
                    // display and matching.
                    string foldername = Path.GetFileName(tmpfolder);
                    TreeNode childnode = new TreeNode();
                    childnode.Name = tmpfolder;
                    childnode.Text = foldername;
                    this.treeFaceGroup.Nodes.Add(childnode);
                    // Setting SelectedNode here fires AfterSelect, which loads that group's faces.
                    if (childnode.Text == selectname)
                    {
                        this.treeFaceGroup.SelectedNode = childnode;
                    }
                }
                // Only an empty name shows the built-in set, and the default node itself is not
                // selected in that case.
                if (selectname == "")
                {
                    this.LoadDefaltFace();
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("读取表情分组异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 分组被选中
        /// </summary> 
        private void treeFaceGroup_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The default node loads the manifest set; every other node's Name is a folder
                // path passed straight to LoadCustomFace.
                if (e.Node.Name == "Defalt")
                {
                    this.LoadDefaltFace();
                }
                else
                {
                    this.LoadCustomFace(e.Node.Name);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 载入自定义表情
        /// </summary>
        /// <param name="paths"></param>
        private void LoadCustomFace(string paths)
        {
            try
            {
                // Tag 1 marks a custom set, which enables the delete and note items in the face
                // menu.
                this.FaceList.Tag = 1;
                String[] lastfiles = Directory.GetFiles(paths, "*.*", SearchOption.TopDirectoryOnly);
                //有效表情列表
                List<string> tmpList = new List<string>();
                foreach (string tmpfile in lastfiles)
                {
                    string extext = System.IO.Path.GetExtension(tmpfile).ToUpper();
                    // The extension test is case-insensitive through ToUpper, so "smile.Png" is
                    // kept, while the companion ".xml" note files are skipped.
                    if (extext == ".BMP" || extext == ".JPG" || extext == ".PNG" || extext == ".GIF")
                    {
                        tmpList.Add(tmpfile);
                    }
                }

                //默认起始页
                int starpage = 1;
                //总页数
                int endPage = tmpList.Count / this.PageShowNum;
                // Ceiling division: with PageShowNum 80, 170 files give 170/80 = 2, plus one for
                // the remainder of 10, so 3 pages; an empty folder gives 0, which is then raised
                // to 1 so the label reads "1/1".
                if (tmpList.Count % this.PageShowNum != 0) endPage++;
                //如果是0页
                if (endPage == 0) endPage = 1;
                //页码控件中设置数据
                this.label4.Tag = tmpList;
                // The whole file list, the current page and the page count are parked in the Tag
                // values of the pager labels, and LoadCustomFace_Fun and both paging handlers read
                // them back, parsing through ToString so a string or an int both work.
                this.label2.Tag = starpage.ToString();
                this.label3.Tag = endPage;

                // Always starts at page 1 after a group change, a rename or a delete.
                this.LoadCustomFace_Fun();
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("加载自定义表情异常:" + ex.ToString());
            }
        }

        private void LoadCustomFace_Fun()
        {
            try
            {
                // Tag is null while the built-in set is shown, so nothing is rebuilt then.
                List<string> allFiles = this.label4.Tag as List<string>;
                if (allFiles == null) return;

                //清除上次操作                
                this.FaceList.Items.Clear();
                try
                {
                    for (int i = 0; i < this.userfaceList.Images.Count; i++)
                    {
                        this.userfaceList.Images[i].Dispose();
                    }
                }
                catch { }
                this.userfaceList.Images.Clear();

                //要显示的实际的表情
                List<string> showfaceFiles = new List<string>();
                //页面当前页
                int currpage = int.Parse(this.label2.Tag.ToString());
                //总页数
                int endpage = int.Parse(this.label3.Tag.ToString());
                // For page 3 of 170 files, endindex 3*80 = 240 is capped to 170 and the loop
                // starts at (3-1)*80 = 160, so the 10 faces at indexes 160 to 169 show.
                int endindex = currpage * this.PageShowNum;
                if (endindex > allFiles.Count)
                {
                    endindex = allFiles.Count;
                }
                for (int i = (currpage - 1) * this.PageShowNum; i < endindex; i++)
                {
                    showfaceFiles.Add(allFiles[i]);
                }
                // Shows the position as current/total, e.g. "3/3", beside the pager labels.
                this.label4.Text = currpage.ToString() + "/" + endpage.ToString();

                //开始加载表情控件
                List<ListViewItem> itemList = new List<ListViewItem>();
                foreach (string tmpfile in showfaceFiles)
                {
                    try
                    {
                        string extext = System.IO.Path.GetExtension(tmpfile).ToUpper();
                        if (extext == ".BMP" || extext == ".JPG" || extext == ".PNG" || extext == ".GIF")
                        {
                            // The file is opened only long enough to build a thumbnail at the
                            // ImageList size (24x24), then disposed so the file is not kept locked
                            // and can later be moved or deleted.
                            System.Drawing.Image img = System.Drawing.Image.FromFile(tmpfile);
                            this.userfaceList.Images.Add(System.IO.Path.GetFileName(tmpfile), img.GetThumbnailImage(this.userfaceList.ImageSize.Width, this.userfaceList.ImageSize.Height, null, IntPtr.Zero));
                            img.Dispose();
                        }
                        else
                        {
                            continue;
                        }
                        string detail = "";
                        try
                        {
                            // A face's note sits in "<image file>.xml", e.g. "a.png.xml", and is
                            // read as a DataTable whose first row's Detail column becomes the
                            // tooltip; a missing or unreadable note leaves the tooltip empty.
                            if (File.Exists(tmpfile + ".xml"))
                            {
                                System.Data.DataTable tabdet = new System.Data.DataTable("");
                                tabdet.ReadXml(tmpfile + ".xml");
                                detail = tabdet.Rows[0]["Detail"].ToString();
                                tabdet.Dispose();
                            }
                        }
                        catch { }
                        // Empty text with the file name as image key shows only the thumbnail, and
                        // file names in one folder are unique, so keys do not collide; Groups[1]
                        // is the custom group, though ShowGroups is off.
                        ListViewItem item = new ListViewItem("", System.IO.Path.GetFileName(tmpfile), this.FaceList.Groups[1]);                        
                        item.ToolTipText = detail;
                        item.Name = tmpfile;
                        // Tag 1 on each item mirrors FaceList.Tag for a custom face.
                        item.Tag = 1;
                        itemList.Add(item);
                    }
                    catch { }
                }
                ListViewItem[] addlist = itemList.ToArray();
                // All items are added in one call after the loop rather than one by one.
                this.FaceList.Items.AddRange(addlist);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("自定义表情分组出错:" + ex.ToString());
            }
        }

        /// <summary>
        /// 上一页
        /// </summary> 
        private void label2_MouseClick(object sender, MouseEventArgs e)
        {
            //判断是否是右键单击事件
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            try
            {
                // label2.Tag is null while built-in faces are shown, so paging does nothing then.
                if (this.label2.Tag == null)
                {
                    return;
                }
                if (int.Parse(this.label2.Tag.ToString()) == 1)
                {
                    return;
                }
                // Moves one page back and redraws; from page 2 of 3 this gives page 1, which holds
                // items 0 to 79.
                int currpage = int.Parse(this.label2.Tag.ToString()) - 1;
                if (currpage < 1)
                {
                    currpage = 1;
                }
                this.label2.Tag = currpage;
                this.LoadCustomFace_Fun();
            }
            catch { }
        }

        /// <summary>
        /// 下一页
        /// </summary> 
        private void label3_MouseClick(object sender, MouseEventArgs e)
        {
            //判断是否是右键单击事件
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            try
            {
                if (this.label2.Tag == null)
                {
                    return;
                }
                // On the last page nothing happens; otherwise page + 1 is clamped to the page
                // count read from label3.Tag.
                if (int.Parse(this.label2.Tag.ToString()) == int.Parse(this.label3.Tag.ToString()))
                {
                    return;
                }
                int currpage = int.Parse(this.label2.Tag.ToString()) + 1;
                if (currpage > int.Parse(this.label3.Tag.ToString()))
                {
                    currpage = int.Parse(this.label3.Tag.ToString());
                }
                // Stores an int where LoadCustomFace stored a string; both parse back to the same
                // value.
                this.label2.Tag = currpage;
                this.LoadCustomFace_Fun();
            }
            catch { }
        }

        #endregion

        #region " 载入默认表情 "

        /// <summary>
        /// 线程加载默认表情
        /// </summary>
        public void LoadDefaltFace_Thread()
        {
            // Lets a caller load the built-ins without blocking its own thread, because
            // LoadDefaltFace marshals itself to the UI thread.
            new Thread(new ThreadStart(this.LoadDefaltFace)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 载入默认表情
        /// </summary>
        private void LoadDefaltFace()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks the worker thread until the UI thread has finished the load.
                    this.Invoke(new MyInvokeFun(this.LoadDefaltFace));
                    return;
                }
                // Tag 0 marks the built-in set, which disables the delete and note items.
                this.FaceList.Tag = 0;

                // Clearing the pager text and the Tag values switches paging off, since both
                // paging handlers return when label2.Tag is null.
                this.label4.Text = "";
                this.label4.Tag = null;
                this.label2.Tag = null;
                this.label3.Tag = null;

                //清除上次操作
                this.FaceList.Items.Clear();
                try
                {
                    for (int i = 0; i < this.userfaceList.Images.Count; i++)
                    {
                        this.userfaceList.Images[i].Dispose();
                    }
                }
                catch { }
                this.userfaceList.Images.Clear();

                // Built-in faces live in a "DefaltFace" folder next to the executable and are
                // listed by "SelnoRex-DefaltFace.xml", whose rows give each file's Title and
                // Detail; a missing manifest throws and is logged, leaving the list empty.
                string pp = ClientStaticDataClass.GetSelnoRexDefaltFaceFolder;
                System.Data.DataTable tmp_dt = new System.Data.DataTable("");
                tmp_dt.ReadXml(Path.Combine(pp, "SelnoRex-DefaltFace.xml"));
                List<ListViewItem> itemList = new List<ListViewItem>();
                for (int i = 0; i < tmp_dt.Rows.Count; i++)
                {
                    try
                    {
                        //本地表情工作:
                        System.Drawing.Image img = System.Drawing.Image.FromFile(Path.Combine(pp, tmp_dt.Rows[i]["Title"].ToString()));
                        // Title serves both as the file name under the folder and as the image key
                        // that the item refers to.
                        this.userfaceList.Images.Add(tmp_dt.Rows[i]["Title"].ToString(), img.GetThumbnailImage(this.userfaceList.ImageSize.Width, this.userfaceList.ImageSize.Height, null, IntPtr.Zero));
                        img.Dispose();
                        // Groups[0] is the built-in group; all built-ins are shown at once,
                        // without paging.
                        ListViewItem item = new ListViewItem("", tmp_dt.Rows[i]["Title"].ToString(), this.FaceList.Groups[0]);
                        item.ToolTipText = tmp_dt.Rows[i]["Detail"].ToString();
                        item.Name = Path.Combine(pp, tmp_dt.Rows[i]["Title"].ToString());
                        item.Tag = 0;
                        itemList.Add(item);
                    }
                    catch { }
                }
                tmp_dt.Dispose();
                ListViewItem[] addlist = new ListViewItem[itemList.Count];
                for (int i = 0; i < itemList.Count; i++)
                {
                    addlist[i] = itemList[i];
                }
                this.FaceList.Items.AddRange(addlist);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("加载默认表情出错:" + ex.ToString());
            }
        }

        #endregion

        #region " 表情预览 "

        private void FaceList_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            try
            {
                // The file is read fully into memory and the image is built from a MemoryStream,
                // so the file on disk stays unlocked while it is previewed.
                this.pictureBox1.Visible = true;
                FileStream fs = new FileStream(e.Item.Name.ToString(), FileMode.Open, FileAccess.Read);
                byte[] imgbyte = new byte[fs.Length];
                fs.Read(imgbyte, 0, imgbyte.Length);
                fs.Close();
                fs.Dispose();
                MemoryStream ms = new System.IO.MemoryStream(imgbyte); ms.Position = 0;
                System.Drawing.Image img = System.Drawing.Image.FromStream(ms);
                System.Drawing.Image oldimg = this.pictureBox1.Image;
                this.pictureBox1.Image = img;
                if (oldimg != null) oldimg.Dispose();
                // Images larger than the 64x64 box are stretched to fit, and smaller ones are
                // centred at their own size.
                if (this.pictureBox1.Image.Width > this.pictureBox1.Width || this.pictureBox1.Image.Height > this.pictureBox1.Height)
                {
                    this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
                }
                else
                {
                    this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
                }
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("预览表情异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 控件改变时隐藏预览
        /// </summary> 
        private void FaceSelectForm_VisibleChanged(object sender, EventArgs e)
        {
            // Hides the preview whenever the control is shown or hidden, so an old preview is not
            // visible when the panel reopens.
            this.pictureBox1.Visible = false;
        }

        private void FaceList_MouseMove(object sender, MouseEventArgs e)
        {
            // The preview moves to the half away from the pointer: with the pointer in the lower
            // half it sits at top 2, otherwise, with a list height of 260 and a box of 64, at 260
            // - 64 - 2 = 194.
            if (e.Y > this.FaceList.Height / 2)
            {
                this.pictureBox1.Top = 2;
            }
            else
            {
                this.pictureBox1.Top = this.FaceList.Height - this.pictureBox1.Height - 2;
            }
        }

        private void FaceList_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox1.Visible = false;
        }

        #endregion

        #region " 右键菜单处理 表情列表 "

        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            // Built-in faces (Tag 0) cannot be deleted or annotated, while add, save-as and cancel
            // stay enabled.
            if (this.FaceList.Tag.ToString() == "0")
            {
                this.删除表情ToolStripMenuItem.Enabled = false;
                this.备注ToolStripMenuItem.Enabled = false;
            }
            else
            {
                this.删除表情ToolStripMenuItem.Enabled = true;
                this.备注ToolStripMenuItem.Enabled = true;
            }
        }

        #region " 右键 重命名表情分组 "

        private void treeFaceGroup_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // The built-in group cannot be renamed, and CancelEdit restores its label.
                if (e.Node.Name == "Defalt")
                {
                    e.CancelEdit = true;
                    return;
                }
                // Label is null when editing ended without a change, so nothing is moved.
                if (e.Label == null) return;
                // Renames the folder on disk; Directory.Move throws if a folder with the new name
                // exists or the name is invalid, and that error is logged.
                Directory.Move(e.Node.Name, ClientStaticDataClass.GetUserCustomFaceFolder + "\\" + e.Label);
                // Name must follow the folder, because every later file action uses the node Name
                // as the path.
                e.Node.Name = ClientStaticDataClass.GetUserCustomFaceFolder + "\\" + e.Label;
                // Reloads the renamed group's faces from the new path.
                this.LoadCustomFace(e.Node.Name);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("修改表情分组名称出错:" + ex.ToString());
            }
        }

        /// <summary>
        /// 右键菜单
        /// </summary>
        private void treeFaceGroup_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A right click does not select a tree node by default, so the clicked node is
            // selected here before the group menu acts on SelectedNode; this also raises
            // AfterSelect and loads that group.
            this.treeFaceGroup.SelectedNode = e.Node;
        }
        #endregion

        #region " 右键 删除分组 "
        /// <summary>
        /// 删除表情分组
        /// </summary> 
        private void 删除分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.treeFaceGroup.SelectedNode == null) return;
            // The built-in group has no folder and is never deleted.
            if (this.treeFaceGroup.SelectedNode.Name == "Defalt") return;

            string msgthing = "是否将选中的表情分组删除？";
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                msgthing = CysabexSetLanguage.GetShowString(575);
            }
            // The flag stays true only while the confirmation box is open.
            this._IsOpendOthrerWindow = true;
            if (Dialog.ShowMsgBox(msgthing, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                this._IsOpendOthrerWindow = false;
                return;
            }
            this._IsOpendOthrerWindow = false;
            // Deletes the folder recursively, with every face and note in it.
            Directory.Delete(this.treeFaceGroup.SelectedNode.Name, true);
            // An empty name rebuilds the tree and shows the built-in set.
            this.LoadFaceGroup("");
        }
        #endregion

        #region " 右键 重命名分组 "
        /// <summary>
        /// 重命名表情分组
        /// </summary> 
        private void 重命名ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.treeFaceGroup.SelectedNode == null) return;
            if (this.treeFaceGroup.SelectedNode.Name == "Defalt") return;
            // Starts in-place editing; the new name arrives in treeFaceGroup_AfterLabelEdit.
            this.treeFaceGroup.SelectedNode.BeginEdit();
        }
        #endregion

        #region " 右键 添加表情分组 "

        /// <summary> 
        /// 添加表情分组
        /// </summary> 
        private void 添加分组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this._IsOpendOthrerWindow = true;
            // The group dialog opens here without a group list; on OK, its FaceGroupSelectName is
            // the group to select once the tree is rebuilt.
            FaceSelectGroupForm frm = new FaceSelectGroupForm();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.LoadFaceGroup(frm.FaceGroupSelectName);
            }
            frm.Dispose();
            this._IsOpendOthrerWindow = false;
        }

        #endregion

        #region " 右键 菜单-添加表情 "

        private void 添加表情ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this._IsOpendOthrerWindow = true;
            System.Windows.Forms.OpenFileDialog dlg = new OpenFileDialog();
            dlg.RestoreDirectory = true;
            // The first filter limits the choice to the four extensions the list loads; "All
            // Format" lets any file through, but only those four extensions are shown later.
            dlg.Filter = "All Image(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG|All Format (*.*)|*.*";
            dlg.Multiselect = true;
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                dlg.Dispose();
                this._IsOpendOthrerWindow = false;
                return;
            }
            // Several files go to one group that is picked once; a single file goes through
            // FaceModifyForm instead.
            if (dlg.FileNames.Length > 1)
            {
                this.AddImages(dlg.FileNames);
            }
            else
            {
                this.AddImage(dlg.FileName);
            }
            dlg.Dispose();
            this._IsOpendOthrerWindow = false;
        }

        /// <summary>
        /// 添加表情
        /// </summary>
        /// <param name="imagepath">表情图片文件</param>
        private void AddImage(string imagepath)
        {
            FaceModifyForm frm = new FaceModifyForm();
            frm.ImageFilePath = imagepath;
            // The built-in node is left out of the group choices, and the selected custom group,
            // if any, is offered as the default.
            foreach (TreeNode item in this.treeFaceGroup.Nodes)
            {
                if (item.Name == "Defalt") continue;
                frm.FaceGroupList.Add(item.Text);
                if (item.IsSelected)
                {
                    frm.FaceGroupSelectName = item.Text;
                }
            }
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                frm.Dispose();
                return;
            }
            // On OK, the tree is rebuilt with the chosen group selected, which reloads that group.
            this.LoadFaceGroup(frm.FaceGroupSelectName);
            frm.Dispose();
        }

        /// <summary>
        /// 添加多张表情
        /// </summary>
        /// <param name="imgepaths">表情列表</param>
        private void AddImages(string[] imgepaths)
        {
            try
            {
                List<string> faceGroupList = new List<string>();
                string faceGroupSelectName = null;
                foreach (TreeNode item in this.treeFaceGroup.Nodes)
                {
                    if (item.Name == "Defalt") continue;
                    faceGroupList.Add(item.Text);
                    if (item.IsSelected)
                    {
                        faceGroupSelectName = item.Text;
                    }
                }
                FaceSelectGroupForm selgroup = new FaceSelectGroupForm();
                selgroup.FaceGroupList = faceGroupList;
                selgroup.FaceGroupSelectName = faceGroupSelectName;
                if (selgroup.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    selgroup.Dispose();
                    return;
                }
                faceGroupSelectName = selgroup.FaceGroupSelectName;
                selgroup.Dispose();
                foreach (string tmppath in imgepaths)
                {
                    // Each copy gets a new 32-hex-digit GUID name ("N" format) plus the source
                    // extension, so files that share a name from different sources do not replace
                    // each other.
                    string toSavePath = ClientStaticDataClass.GetUserCustomFaceFolder + "\\" + faceGroupSelectName + "\\" + Guid.NewGuid().ToString("N") + Path.GetExtension(tmppath);
                    File.Copy(tmppath, toSavePath, true);
                }
                // Rebuilding with the target group selected shows the newly copied faces.
                this.LoadFaceGroup(faceGroupSelectName);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("加入多张表情失败:" + ex.ToString());
            }
        }

        #endregion

        #region " 右键 菜单-删除表情 "

        private void 删除表情ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.FaceList.SelectedItems.Count == 0)
                {
                    return;
                }
                this._IsOpendOthrerWindow = true;
                string msgthing = "是否将选中的表情删除？";
                if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                {
                    msgthing = CysabexSetLanguage.GetShowString(576);
                }
                if (Dialog.ShowMsgBox(msgthing, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                {
                    this._IsOpendOthrerWindow = false;
                    return;
                }
                foreach (ListViewItem item in this.FaceList.SelectedItems)
                {
                    // Each face's note file is deleted too; File.Delete does not throw when the
                    // note does not exist.
                    File.Delete(item.Name);
                    File.Delete(item.Name + ".xml");
                }
                // With no tree selection, the built-in set is reloaded; otherwise the selected
                // group is reloaded from page 1.
                if (this.treeFaceGroup.SelectedNode == null)
                {
                    this.LoadDefaltFace();
                }
                else
                {
                    this.LoadCustomFace(this.treeFaceGroup.SelectedNode.Name);
                }
                this._IsOpendOthrerWindow = false;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("删除表情失败:" + ex.ToString());
            }
        }

        #endregion

        #region " 右键 菜单-备注及移动表情 "
        /// <summary>
        /// 修改表情或移动多个表情
        /// </summary>
        private void 备注ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.FaceList.SelectedItems.Count == 0)
            {
                return;
            }
            // One item opens the note editor; several items go straight to a move between groups.
            if (this.FaceList.SelectedItems.Count == 1)
            {
                this.ModifyFace(this.FaceList.SelectedItems[0].Name);
            }
            else
            {
                Queue<ListViewItem> items = new Queue<ListViewItem>();
                foreach (ListViewItem item in this.FaceList.SelectedItems)
                {
                    items.Enqueue(item);
                }
                this.MoveFace(items);
            }
        }

        /// <summary>
        /// 修改表情
        /// </summary>
        /// <param name="imagepath"></param>
        private void ModifyFace(string imagepath)
        {
            try
            {
                this._IsOpendOthrerWindow = true;
                FaceModifyForm frm = new FaceModifyForm();
                frm.ImageFilePath = imagepath;
                string selgroupname = null;
                foreach (TreeNode item in this.treeFaceGroup.Nodes)
                {
                    if (item.Name == "Defalt") continue;
                    frm.FaceGroupList.Add(item.Text);
                    if (item.IsSelected)
                    {
                        selgroupname = item.Text;
                        frm.FaceGroupSelectName = item.Text;
                    }
                }
                if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    frm.Dispose();
                    this._IsOpendOthrerWindow = false;
                    return;
                }
                // The group selected in the tree is kept when there is one, and the dialog's
                // choice is used only when no custom group was selected.
                if (selgroupname == null) selgroupname = frm.FaceGroupSelectName;
                // Rebuilding the tree reloads that group, so a changed note shows up as the
                // tooltip.
                this.LoadFaceGroup(selgroupname);
                frm.Dispose();
                this._IsOpendOthrerWindow = false;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("修改表情异常:" + ex.ToString());
            }
        }

        /// <summary>
        /// 移动表情
        /// </summary>
        /// <param name="itemlist"></param>
        private void MoveFace(Queue<ListViewItem> itemlist)
        {
            try
            {
                this._IsOpendOthrerWindow = true;
                List<string> faceGroupList = new List<string>();
                string faceGroupSelectName = null;
                foreach (TreeNode item in this.treeFaceGroup.Nodes)
                {
                    if (item.Name == "Defalt") continue;
                    faceGroupList.Add(item.Text);
                    if (item.IsSelected)
                    {
                        faceGroupSelectName = item.Text;
                    }
                }
                FaceSelectGroupForm selgroup = new FaceSelectGroupForm();
                selgroup.FaceGroupList = faceGroupList;
                selgroup.FaceGroupSelectName = faceGroupSelectName;
                if (selgroup.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    selgroup.Dispose();
                    this._IsOpendOthrerWindow = false;
                    return;
                }
                faceGroupSelectName = selgroup.FaceGroupSelectName;
                selgroup.Dispose();
                // Each face is moved into the chosen group folder under its own file name,
                // together with its note; File.Move throws if that name already exists there,
                // which ends the loop and is logged.
                while (itemlist.Count > 0)
                {
                    ListViewItem item = itemlist.Dequeue();
                    string topath = ClientStaticDataClass.GetUserCustomFaceFolder + "\\" + faceGroupSelectName + "\\" + Path.GetFileName(item.Name);
                    File.Move(item.Name, topath);
                    if (File.Exists(item.Name + ".xml")) File.Move(item.Name + ".xml", topath + ".xml");
                    // Removing the item drops it from the current view without reloading the
                    // folder.
                    item.Remove();
                }
                this._IsOpendOthrerWindow = false;
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("移动表情失败:" + ex.ToString());
            }
        }

        #endregion

        #region " 右键 菜单-另存为 "

        private void 另存为ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SaveFace();           
        }
        #endregion

        /// <summary>
        /// 表情另外为
        /// </summary>
        private void SaveFace()
        {
            try
            {
                if (this.FaceList.SelectedItems.Count == 0)
                {
                    return;
                }
                this._IsOpendOthrerWindow = true;
                System.Windows.Forms.SaveFileDialog dlg = new SaveFileDialog();
                dlg.RestoreDirectory = true;
                // The dialog proposes the first selected face's file name and filters on its
                // extension, e.g. ".png|.png".
                dlg.FileName = System.IO.Path.GetFileName(this.FaceList.SelectedItems[0].Name);
                dlg.Filter = System.IO.Path.GetExtension(this.FaceList.SelectedItems[0].Name) + "|" + System.IO.Path.GetExtension(this.FaceList.SelectedItems[0].Name);
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    dlg.Dispose();
                    this._IsOpendOthrerWindow = false;
                    return;
                }
                string tmppath = dlg.FileName;
                dlg.Dispose();
                string dirpath = System.IO.Path.GetDirectoryName(tmppath);
                // The first face goes to the path the user chose; the rest are copied beside it
                // under their own file names, replacing any file of the same name.
                for (int i = 0; i < this.FaceList.SelectedItems.Count; i++)
                {
                    ListViewItem item = this.FaceList.SelectedItems[i];
                    string savepath = null;
                    if (i == 0)
                    {
                        savepath = tmppath;
                    }
                    else
                    {
                        savepath = dirpath + "\\" + Path.GetFileName(item.Name);
                    }
                    try
                    {
                        File.Copy(item.Name, savepath, true);
                    }
                    catch
                    {
                        // The first failed copy shows a message and stops, and copies already made
                        // stay in place.
                        Dialog.ShowMsgBox("文件另外失败:" + savepath, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this._IsOpendOthrerWindow = false;
                        return;
                    }
                }
                this._IsOpendOthrerWindow = false;
            }
            catch { }
        }

        #endregion

        #region " 语言支持 "

        /// <summary>
        /// Each control gets the text stored under its number in CysabexSetLanguage, and the
        /// default group node, found by its "Defalt" key, gets the same text that LoadFaceGroup
        /// gives it.
        /// </summary>
        public void SetLanguage()
        {
            try
            {               
                CysabexSetLanguage.SetControlText(this.label1, 305);
                CysabexSetLanguage.SetControlText(this.label2, 648);
                CysabexSetLanguage.SetControlText(this.label3, 649);
                CysabexSetLanguage.SetControlText(this.label5, 650);

                CysabexSetLanguage.SetControlText(this.添加表情ToolStripMenuItem, 580);
                CysabexSetLanguage.SetControlText(this.删除表情ToolStripMenuItem, 104);
                CysabexSetLanguage.SetControlText(this.备注ToolStripMenuItem, 574);
                CysabexSetLanguage.SetControlText(this.另存为ToolStripMenuItem, 561);
                // Both cancel items, in the face menu and in the group menu, share one text entry.
                CysabexSetLanguage.SetControlText(this.取消ToolStripMenuItem, 105);

                CysabexSetLanguage.SetControlText(this.添加分组ToolStripMenuItem, 527);
                CysabexSetLanguage.SetControlText(this.删除分组ToolStripMenuItem, 528);
                CysabexSetLanguage.SetControlText(this.重命名ToolStripMenuItem, 651);
                CysabexSetLanguage.SetControlText(this.取消ToolStripMenuItem1, 105);

                TreeNode node = this.treeFaceGroup.Nodes["Defalt"];
                if(node!=null) node.Text= CysabexSetLanguage.GetShowString(306);
            }
            catch { }
        }

        #endregion
    }
}
