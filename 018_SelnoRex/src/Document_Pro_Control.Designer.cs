namespace SelnoRex
{
    partial class Document_Pro_Control
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Document_Pro_Control));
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
            this.重命名ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.上传ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.下载ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.取消ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStripDocument.SuspendLayout();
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
            this.treeFolderList.Location = new System.Drawing.Point(1, 1);
            this.treeFolderList.Name = "treeFolderList";
            this.treeFolderList.SelectedImageIndex = 0;
            this.treeFolderList.ShowNodeToolTips = true;
            this.treeFolderList.ShowRootLines = false;
            this.treeFolderList.Size = new System.Drawing.Size(156, 473);
            this.treeFolderList.TabIndex = 10;
            this.treeFolderList.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeFolderList_NodeMouseDoubleClick);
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
            this.splitter1.Location = new System.Drawing.Point(157, 1);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1, 473);
            this.splitter1.TabIndex = 11;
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
            this.lv_doc_FileList.Location = new System.Drawing.Point(158, 1);
            this.lv_doc_FileList.Name = "lv_doc_FileList";
            this.lv_doc_FileList.Size = new System.Drawing.Size(513, 473);
            this.lv_doc_FileList.SmallImageList = this.imageList1;
            this.lv_doc_FileList.TabIndex = 13;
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
            this.重命名ToolStripMenuItem,
            this.toolStripSeparator25,
            this.上传ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.下载ToolStripMenuItem,
            this.toolStripSeparator23,
            this.删除ToolStripMenuItem,
            this.toolStripSeparator24,
            this.取消ToolStripMenuItem1});
            this.MenuStripDocument.Name = "MenuStripDocument";
            this.MenuStripDocument.Size = new System.Drawing.Size(135, 204);
            // 
            // 刷新ToolStripMenuItem
            // 
            this.刷新ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("刷新ToolStripMenuItem.Image")));
            this.刷新ToolStripMenuItem.Name = "刷新ToolStripMenuItem";
            this.刷新ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.刷新ToolStripMenuItem.Text = "刷新";
            this.刷新ToolStripMenuItem.Click += new System.EventHandler(this.刷新ToolStripMenuItem_Click);
            // 
            // 新建文件夹ToolStripMenuItem
            // 
            this.新建文件夹ToolStripMenuItem.Name = "新建文件夹ToolStripMenuItem";
            this.新建文件夹ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.新建文件夹ToolStripMenuItem.Text = "新建文件夹";
            this.新建文件夹ToolStripMenuItem.Click += new System.EventHandler(this.新建文件夹ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(131, 6);
            // 
            // 重命名ToolStripMenuItem
            // 
            this.重命名ToolStripMenuItem.Name = "重命名ToolStripMenuItem";
            this.重命名ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.重命名ToolStripMenuItem.Text = "重命名";
            this.重命名ToolStripMenuItem.Click += new System.EventHandler(this.重命名ToolStripMenuItem_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.toolStripSeparator25.Size = new System.Drawing.Size(131, 6);
            // 
            // 上传ToolStripMenuItem
            // 
            this.上传ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("上传ToolStripMenuItem.Image")));
            this.上传ToolStripMenuItem.Name = "上传ToolStripMenuItem";
            this.上传ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.上传ToolStripMenuItem.Text = "上传文件";
            this.上传ToolStripMenuItem.Click += new System.EventHandler(this.上传ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(134, 22);
            this.toolStripMenuItem1.Text = "上传文件夹";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // 下载ToolStripMenuItem
            // 
            this.下载ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("下载ToolStripMenuItem.Image")));
            this.下载ToolStripMenuItem.Name = "下载ToolStripMenuItem";
            this.下载ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.下载ToolStripMenuItem.Text = "下载";
            this.下载ToolStripMenuItem.Click += new System.EventHandler(this.下载ToolStripMenuItem_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(131, 6);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("删除ToolStripMenuItem.Image")));
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.toolStripSeparator24.Size = new System.Drawing.Size(131, 6);
            // 
            // 取消ToolStripMenuItem1
            // 
            this.取消ToolStripMenuItem1.Name = "取消ToolStripMenuItem1";
            this.取消ToolStripMenuItem1.Size = new System.Drawing.Size(134, 22);
            this.取消ToolStripMenuItem1.Text = "取消";
            // 
            // Document_Pro_Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightBlue;
            this.Controls.Add(this.lv_doc_FileList);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.treeFolderList);
            this.Name = "Document_Pro_Control";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(672, 475);
            this.Load += new System.EventHandler(this.Document_Pro_Control_Load);
            this.MenuStripDocument.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView treeFolderList;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ListView lv_doc_FileList;
        private System.Windows.Forms.ContextMenuStrip MenuStripDocument;
        private System.Windows.Forms.ToolStripMenuItem 刷新ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 新建文件夹ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 重命名ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 上传ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader col_FileName;
        private System.Windows.Forms.ColumnHeader col_FileSize;
        private System.Windows.Forms.ColumnHeader col_FileCreateTime;
        private System.Windows.Forms.ColumnHeader col_FileCreater;
        private System.Windows.Forms.ToolStripMenuItem 下载ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripMenuItem 取消ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
    }
}
