namespace SelnoRex
{
    partial class Document_Control
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Document_Control));
            this.treeFolderList = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.lv_doc_FileList = new System.Windows.Forms.ListView();
            this.col_FileName = new System.Windows.Forms.ColumnHeader();
            this.col_FileSize = new System.Windows.Forms.ColumnHeader();
            this.col_FileCreateTime = new System.Windows.Forms.ColumnHeader();
            this.col_FileCreater = new System.Windows.Forms.ColumnHeader();
            this.MenuStripDocument = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.刷新ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新建文件夹ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.查找ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重命名ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.上传ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.下载ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.取消ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Close = new BririTo.CysabexImageFlatPanel();
            this.btn_FindFile = new BririTo.CysabexImageFlatPanel();
            this.MenuStripDocument.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            this.treeFolderList.Location = new System.Drawing.Point(1, 19);
            this.treeFolderList.Name = "treeFolderList";
            this.treeFolderList.SelectedImageIndex = 0;
            this.treeFolderList.ShowNodeToolTips = true;
            this.treeFolderList.Size = new System.Drawing.Size(156, 447);
            this.treeFolderList.TabIndex = 9;
            this.treeFolderList.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeFolderList_AfterLabelEdit);
            this.treeFolderList.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeFolderList_DragDrop);
            this.treeFolderList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeFolderList_AfterSelect);
            this.treeFolderList.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeFolderList_DragEnter);
            this.treeFolderList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeFolderList_NodeMouseClick);
            this.treeFolderList.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeFolderList_BeforeLabelEdit);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(157, 19);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1, 447);
            this.splitter1.TabIndex = 10;
            this.splitter1.TabStop = false;
            // 
            // lv_doc_FileList
            // 
            this.lv_doc_FileList.AllowColumnReorder = true;
            this.lv_doc_FileList.AllowDrop = true;
            this.lv_doc_FileList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lv_doc_FileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_FileName,
            this.col_FileSize,
            this.col_FileCreateTime,
            this.col_FileCreater});
            this.lv_doc_FileList.ContextMenuStrip = this.MenuStripDocument;
            this.lv_doc_FileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_doc_FileList.FullRowSelect = true;
            this.lv_doc_FileList.HideSelection = false;
            this.lv_doc_FileList.LabelEdit = true;
            this.lv_doc_FileList.LargeImageList = this.imageList1;
            this.lv_doc_FileList.Location = new System.Drawing.Point(158, 19);
            this.lv_doc_FileList.Name = "lv_doc_FileList";
            this.lv_doc_FileList.Size = new System.Drawing.Size(531, 447);
            this.lv_doc_FileList.SmallImageList = this.imageList1;
            this.lv_doc_FileList.TabIndex = 12;
            this.lv_doc_FileList.UseCompatibleStateImageBehavior = false;
            this.lv_doc_FileList.View = System.Windows.Forms.View.Details;
            this.lv_doc_FileList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_doc_FileList_MouseDoubleClick);
            this.lv_doc_FileList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lv_doc_FileList_AfterLabelEdit);
            this.lv_doc_FileList.SizeChanged += new System.EventHandler(this.lv_doc_FileList_SizeChanged);
            this.lv_doc_FileList.DragDrop += new System.Windows.Forms.DragEventHandler(this.lv_doc_FileList_DragDrop);
            this.lv_doc_FileList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lv_doc_FileList_ColumnClick);
            this.lv_doc_FileList.DragEnter += new System.Windows.Forms.DragEventHandler(this.lv_doc_FileList_DragEnter);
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
            this.col_FileSize.Width = 85;
            // 
            // col_FileCreateTime
            // 
            this.col_FileCreateTime.Text = "创建时间";
            this.col_FileCreateTime.Width = 125;
            // 
            // col_FileCreater
            // 
            this.col_FileCreater.Text = "创建人";
            this.col_FileCreater.Width = 100;
            // 
            // MenuStripDocument
            // 
            this.MenuStripDocument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.刷新ToolStripMenuItem,
            this.新建文件夹ToolStripMenuItem,
            this.toolStripSeparator1,
            this.查找ToolStripMenuItem,
            this.重命名ToolStripMenuItem,
            this.toolStripSeparator25,
            this.toolStripMenuItem1,
            this.上传ToolStripMenuItem,
            this.下载ToolStripMenuItem,
            this.toolStripSeparator23,
            this.删除ToolStripMenuItem,
            this.toolStripSeparator24,
            this.取消ToolStripMenuItem1});
            this.MenuStripDocument.Name = "MenuStripDocument";
            this.MenuStripDocument.Size = new System.Drawing.Size(137, 226);
            this.MenuStripDocument.Opened += new System.EventHandler(this.MenuStripDocument_Opened);
            // 
            // 刷新ToolStripMenuItem
            // 
            this.刷新ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("刷新ToolStripMenuItem.Image")));
            this.刷新ToolStripMenuItem.Name = "刷新ToolStripMenuItem";
            this.刷新ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.刷新ToolStripMenuItem.Text = "刷新";
            this.刷新ToolStripMenuItem.Click += new System.EventHandler(this.刷新ToolStripMenuItem_Click);
            // 
            // 新建文件夹ToolStripMenuItem
            // 
            this.新建文件夹ToolStripMenuItem.Name = "新建文件夹ToolStripMenuItem";
            this.新建文件夹ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.新建文件夹ToolStripMenuItem.Text = "新建文件夹";
            this.新建文件夹ToolStripMenuItem.Click += new System.EventHandler(this.新建文件夹ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(133, 6);
            // 
            // 查找ToolStripMenuItem
            // 
            this.查找ToolStripMenuItem.Name = "查找ToolStripMenuItem";
            this.查找ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.查找ToolStripMenuItem.Text = "查找";
            this.查找ToolStripMenuItem.Visible = false;
            this.查找ToolStripMenuItem.Click += new System.EventHandler(this.查找ToolStripMenuItem_Click);
            // 
            // 重命名ToolStripMenuItem
            // 
            this.重命名ToolStripMenuItem.Name = "重命名ToolStripMenuItem";
            this.重命名ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.重命名ToolStripMenuItem.Text = "重命名";
            this.重命名ToolStripMenuItem.Click += new System.EventHandler(this.重命名ToolStripMenuItem_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.toolStripSeparator25.Size = new System.Drawing.Size(133, 6);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.toolStripMenuItem1.Text = "上传文件夹";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // 上传ToolStripMenuItem
            // 
            this.上传ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("上传ToolStripMenuItem.Image")));
            this.上传ToolStripMenuItem.Name = "上传ToolStripMenuItem";
            this.上传ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.上传ToolStripMenuItem.Text = "上传文件";
            this.上传ToolStripMenuItem.Click += new System.EventHandler(this.上传ToolStripMenuItem_Click);
            // 
            // 下载ToolStripMenuItem
            // 
            this.下载ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("下载ToolStripMenuItem.Image")));
            this.下载ToolStripMenuItem.Name = "下载ToolStripMenuItem";
            this.下载ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.下载ToolStripMenuItem.Text = "下载";
            this.下载ToolStripMenuItem.Click += new System.EventHandler(this.下载ToolStripMenuItem_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(133, 6);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("删除ToolStripMenuItem.Image")));
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.toolStripSeparator24.Size = new System.Drawing.Size(133, 6);
            // 
            // 取消ToolStripMenuItem1
            // 
            this.取消ToolStripMenuItem1.Name = "取消ToolStripMenuItem1";
            this.取消ToolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.取消ToolStripMenuItem1.Text = "取消";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Azure;
            this.panel1.Controls.Add(this.btn_FindFile);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btn_Close);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.panel1.Size = new System.Drawing.Size(688, 18);
            this.panel1.TabIndex = 13;
            this.panel1.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "群组文档:";
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.Color.Transparent;
            this.btn_Close.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btn_Close.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btn_Close.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Close.BackgroundImage")));
            this.btn_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_Close.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Close.Location = new System.Drawing.Point(668, 0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Padding = new System.Windows.Forms.Padding(1);
            this.btn_Close.CysabexBackImage = null;
            this.btn_Close.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_Close.Size = new System.Drawing.Size(18, 18);
            this.btn_Close.TabIndex = 9;
            this.btn_Close.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Close_MouseClick);
            // 
            // btn_FindFile
            // 
            this.btn_FindFile.BackColor = System.Drawing.Color.Transparent;
            this.btn_FindFile.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btn_FindFile.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btn_FindFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_FindFile.BackgroundImage")));
            this.btn_FindFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_FindFile.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_FindFile.Location = new System.Drawing.Point(650, 0);
            this.btn_FindFile.Name = "btn_FindFile";
            this.btn_FindFile.Padding = new System.Windows.Forms.Padding(1, 1, 100, 1);
            this.btn_FindFile.CysabexBackImage = null;
            this.btn_FindFile.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_FindFile.Size = new System.Drawing.Size(18, 18);
            this.btn_FindFile.TabIndex = 11;
            this.btn_FindFile.Click += new System.EventHandler(this.查找ToolStripMenuItem_Click);
            // 
            // Document_Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightBlue;
            this.Controls.Add(this.lv_doc_FileList);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.treeFolderList);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "Document_Control";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(690, 467);
            this.Load += new System.EventHandler(this.Document_Control_Load);
            this.MenuStripDocument.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView treeFolderList;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ListView lv_doc_FileList;
        private System.Windows.Forms.ColumnHeader col_FileName;
        private System.Windows.Forms.ColumnHeader col_FileSize;
        private System.Windows.Forms.ColumnHeader col_FileCreateTime;
        private System.Windows.Forms.ColumnHeader col_FileCreater;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip MenuStripDocument;
        private System.Windows.Forms.ToolStripMenuItem 刷新ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 新建文件夹ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        private System.Windows.Forms.ToolStripMenuItem 上传ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 下载ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripMenuItem 取消ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.Panel panel1;
        private BririTo.CysabexImageFlatPanel btn_Close;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 重命名ToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem 查找ToolStripMenuItem;
        private BririTo.CysabexImageFlatPanel btn_FindFile;
    }
}
