namespace SelnoRex
{
    partial class FaceSelectForm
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
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("默认表情", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("自定义表情", System.Windows.Forms.HorizontalAlignment.Left);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FaceSelectForm));
            this.FaceList = new System.Windows.Forms.ListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加表情ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除表情ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.备注ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.另存为ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.取消ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userfaceList = new System.Windows.Forms.ImageList(this.components);
            this.treeFaceGroup = new System.Windows.Forms.TreeView();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加分组ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除分组ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.重命名ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.取消ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.cysabexImagePanels1 = new BririTo.CysabexImagePanels();
            this.cysabexImageFlatPanel1 = new BririTo.CysabexImageFlatPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.cysabexImagePanels1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // FaceList
            // 
            this.FaceList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.FaceList.ContextMenuStrip = this.contextMenuStrip1;
            this.FaceList.Dock = System.Windows.Forms.DockStyle.Fill;
            listViewGroup1.Header = "默认表情";
            listViewGroup1.Name = "DefFace";
            listViewGroup2.Header = "自定义表情";
            listViewGroup2.Name = "CustFace";
            this.FaceList.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
            this.FaceList.HideSelection = false;
            this.FaceList.LargeImageList = this.userfaceList;
            this.FaceList.Location = new System.Drawing.Point(0, 0);
            this.FaceList.Name = "FaceList";
            this.FaceList.ShowGroups = false;
            this.FaceList.ShowItemToolTips = true;
            this.FaceList.Size = new System.Drawing.Size(395, 260);
            this.FaceList.SmallImageList = this.userfaceList;
            this.FaceList.TabIndex = 7;
            this.FaceList.TileSize = new System.Drawing.Size(32, 32);
            this.FaceList.UseCompatibleStateImageBehavior = false;
            this.FaceList.View = System.Windows.Forms.View.Tile;
            this.FaceList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.FaceList_MouseClick);
            this.FaceList.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.FaceList_ItemMouseHover);
            this.FaceList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FaceList_MouseMove);
            this.FaceList.MouseLeave += new System.EventHandler(this.FaceList_MouseLeave);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加表情ToolStripMenuItem,
            this.删除表情ToolStripMenuItem,
            this.备注ToolStripMenuItem,
            this.toolStripSeparator2,
            this.另存为ToolStripMenuItem,
            this.toolStripSeparator1,
            this.取消ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(151, 126);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            // 
            // 添加表情ToolStripMenuItem
            // 
            this.添加表情ToolStripMenuItem.Name = "添加表情ToolStripMenuItem";
            this.添加表情ToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.添加表情ToolStripMenuItem.Text = "添加表情";
            this.添加表情ToolStripMenuItem.Click += new System.EventHandler(this.添加表情ToolStripMenuItem_Click);
            // 
            // 删除表情ToolStripMenuItem
            // 
            this.删除表情ToolStripMenuItem.Name = "删除表情ToolStripMenuItem";
            this.删除表情ToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.删除表情ToolStripMenuItem.Text = "删除表情";
            this.删除表情ToolStripMenuItem.Click += new System.EventHandler(this.删除表情ToolStripMenuItem_Click);
            // 
            // 备注ToolStripMenuItem
            // 
            this.备注ToolStripMenuItem.Name = "备注ToolStripMenuItem";
            this.备注ToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.备注ToolStripMenuItem.Text = "备注/移动表情";
            this.备注ToolStripMenuItem.Click += new System.EventHandler(this.备注ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(147, 6);
            // 
            // 另存为ToolStripMenuItem
            // 
            this.另存为ToolStripMenuItem.Name = "另存为ToolStripMenuItem";
            this.另存为ToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.另存为ToolStripMenuItem.Text = "另存为";
            this.另存为ToolStripMenuItem.Click += new System.EventHandler(this.另存为ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(147, 6);
            // 
            // 取消ToolStripMenuItem
            // 
            this.取消ToolStripMenuItem.Name = "取消ToolStripMenuItem";
            this.取消ToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.取消ToolStripMenuItem.Text = "取消";
            // 
            // userfaceList
            // 
            this.userfaceList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.userfaceList.ImageSize = new System.Drawing.Size(24, 24);
            this.userfaceList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // treeFaceGroup
            // 
            this.treeFaceGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeFaceGroup.ContextMenuStrip = this.contextMenuStrip2;
            this.treeFaceGroup.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeFaceGroup.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.treeFaceGroup.HideSelection = false;
            this.treeFaceGroup.LabelEdit = true;
            this.treeFaceGroup.Location = new System.Drawing.Point(1, 24);
            this.treeFaceGroup.Name = "treeFaceGroup";
            this.treeFaceGroup.ShowLines = false;
            this.treeFaceGroup.ShowPlusMinus = false;
            this.treeFaceGroup.ShowRootLines = false;
            this.treeFaceGroup.Size = new System.Drawing.Size(78, 260);
            this.treeFaceGroup.TabIndex = 123;
            this.treeFaceGroup.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeFaceGroup_AfterLabelEdit);
            this.treeFaceGroup.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeFaceGroup_AfterSelect);
            this.treeFaceGroup.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeFaceGroup_NodeMouseClick);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加分组ToolStripMenuItem,
            this.删除分组ToolStripMenuItem,
            this.toolStripSeparator3,
            this.重命名ToolStripMenuItem,
            this.toolStripSeparator4,
            this.取消ToolStripMenuItem1});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(123, 104);
            // 
            // 添加分组ToolStripMenuItem
            // 
            this.添加分组ToolStripMenuItem.Name = "添加分组ToolStripMenuItem";
            this.添加分组ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.添加分组ToolStripMenuItem.Text = "添加分组";
            this.添加分组ToolStripMenuItem.Click += new System.EventHandler(this.添加分组ToolStripMenuItem_Click);
            // 
            // 删除分组ToolStripMenuItem
            // 
            this.删除分组ToolStripMenuItem.Name = "删除分组ToolStripMenuItem";
            this.删除分组ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.删除分组ToolStripMenuItem.Text = "删除分组";
            this.删除分组ToolStripMenuItem.Click += new System.EventHandler(this.删除分组ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(119, 6);
            // 
            // 重命名ToolStripMenuItem
            // 
            this.重命名ToolStripMenuItem.Name = "重命名ToolStripMenuItem";
            this.重命名ToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.重命名ToolStripMenuItem.Text = "重命名";
            this.重命名ToolStripMenuItem.Click += new System.EventHandler(this.重命名ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(119, 6);
            // 
            // 取消ToolStripMenuItem1
            // 
            this.取消ToolStripMenuItem1.Name = "取消ToolStripMenuItem1";
            this.取消ToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
            this.取消ToolStripMenuItem1.Text = "取消";
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.Color.LightSkyBlue;
            this.splitter2.Location = new System.Drawing.Point(79, 24);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(1, 260);
            this.splitter2.TabIndex = 124;
            this.splitter2.TabStop = false;
            // 
            // cysabexImagePanels1
            // 
            this.cysabexImagePanels1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cysabexImagePanels1.Controls.Add(this.cysabexImageFlatPanel1);
            this.cysabexImagePanels1.Controls.Add(this.label1);
            this.cysabexImagePanels1.Dock = System.Windows.Forms.DockStyle.Top;
            this.cysabexImagePanels1.IsFull = false;
            this.cysabexImagePanels1.Location = new System.Drawing.Point(1, 0);
            this.cysabexImagePanels1.Name = "cysabexImagePanels1";
            this.cysabexImagePanels1.CysabexAutoSize = false;
            this.cysabexImagePanels1.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("cysabexImagePanels1.CysabexBackImage")));
            this.cysabexImagePanels1.Size = new System.Drawing.Size(474, 24);
            this.cysabexImagePanels1.TabIndex = 125;
            // 
            // cysabexImageFlatPanel1
            // 
            this.cysabexImageFlatPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cysabexImageFlatPanel1.BackColor = System.Drawing.Color.Transparent;
            this.cysabexImageFlatPanel1.BackColor_MouseLever = System.Drawing.Color.Black;
            this.cysabexImageFlatPanel1.BackColor_MouseMove = System.Drawing.Color.Black;
            this.cysabexImageFlatPanel1.Location = new System.Drawing.Point(449, 3);
            this.cysabexImageFlatPanel1.Name = "cysabexImageFlatPanel1";
            this.cysabexImageFlatPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.cysabexImageFlatPanel1.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("cysabexImageFlatPanel1.CysabexBackImage")));
            this.cysabexImageFlatPanel1.CysabexBorderColor = System.Drawing.Color.White;
            this.cysabexImageFlatPanel1.Size = new System.Drawing.Size(20, 20);
            this.cysabexImageFlatPanel1.TabIndex = 21;
            this.cysabexImageFlatPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_CloseFacePanl_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(7, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "表情:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(232)))), ((int)(((byte)(246)))));
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(1, 285);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(474, 24);
            this.panel1.TabIndex = 126;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Cursor = System.Windows.Forms.Cursors.Default;
            this.label5.Enabled = false;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label5.ForeColor = System.Drawing.Color.Blue;
            this.label5.Location = new System.Drawing.Point(9, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(220, 18);
            this.label5.TabIndex = 15;
            this.label5.Text = "提示:利用鼠标右键，可进行表情维护。";
            this.label5.UseCompatibleTextRendering = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(232)))), ((int)(((byte)(246)))));
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.label4);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(302, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(172, 24);
            this.flowLayoutPanel1.TabIndex = 132;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(126, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "下一页";
            this.label3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.label3_MouseClick);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(75, 5);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "上一页";
            this.label2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.label2_MouseClick);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Cursor = System.Windows.Forms.Cursors.Default;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(62, 5);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 13);
            this.label4.TabIndex = 14;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(1, 284);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(474, 1);
            this.panel2.TabIndex = 127;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Location = new System.Drawing.Point(2, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 128;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pictureBox1);
            this.panel3.Controls.Add(this.FaceList);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(80, 24);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(395, 260);
            this.panel3.TabIndex = 129;
            // 
            // FaceSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(171)))), ((int)(((byte)(211)))));
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.treeFaceGroup);
            this.Controls.Add(this.cysabexImagePanels1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "FaceSelectForm";
            this.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.Size = new System.Drawing.Size(476, 310);
            this.Load += new System.EventHandler(this.FaceSelectForm_Load);
            this.VisibleChanged += new System.EventHandler(this.FaceSelectForm_VisibleChanged);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.cysabexImagePanels1.ResumeLayout(false);
            this.cysabexImagePanels1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView FaceList;
        private System.Windows.Forms.TreeView treeFaceGroup;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private BririTo.CysabexImagePanels cysabexImagePanels1;
        private BririTo.CysabexImageFlatPanel cysabexImageFlatPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ImageList userfaceList;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ToolStripMenuItem 添加表情ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除表情ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 备注ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 取消ToolStripMenuItem;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripMenuItem 另存为ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 添加分组ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除分组ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem 重命名ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem 取消ToolStripMenuItem1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private int PageShowNum = 80;
    }
}
