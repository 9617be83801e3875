namespace SelnoRex
{
    partial class MsgGroupListControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private delegate void MyTreeViewAddTreeNodes(System.Windows.Forms.TreeView tv, System.Windows.Forms.TreeNode[] stn);
        /// <summary>
        /// 当前管理器
        /// </summary>
        public MainHome MT = null;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgGroupListControl));
            this.toolbar_MsgGroup = new BririTo.CysabexImageFlowLayoutPanel();
            this.btn_SerachMsgGroup = new BririTo.CysabexImageFlatPanel();
            this.btn_AddMsgGroup = new BririTo.CysabexImageFlatPanel();
            this.btn_ExitMsgGroup = new BririTo.CysabexImageFlatPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.查找群组ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.新建群组ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.查看群资料ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.群组消息提示ToolStripMenuItem1111 = new System.Windows.Forms.ToolStripMenuItem();
            this.群组消息提示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.禁用群组消息提示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.退出解散群组ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.取消ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.treeMsgGroupList = new SelnoRex.CysabexTreeView();
            this.toolbar_MsgGroup.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolbar_MsgGroup
            // 
            this.toolbar_MsgGroup.Controls.Add(this.btn_SerachMsgGroup);
            this.toolbar_MsgGroup.Controls.Add(this.btn_AddMsgGroup);
            this.toolbar_MsgGroup.Controls.Add(this.btn_ExitMsgGroup);
            this.toolbar_MsgGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbar_MsgGroup.Location = new System.Drawing.Point(0, 0);
            this.toolbar_MsgGroup.Name = "toolbar_MsgGroup";
            this.toolbar_MsgGroup.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.toolbar_MsgGroup.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("toolbar_MsgGroup.CysabexBackImage")));
            this.toolbar_MsgGroup.Size = new System.Drawing.Size(251, 26);
            this.toolbar_MsgGroup.TabIndex = 11;
            // 
            // btn_SerachMsgGroup
            // 
            this.btn_SerachMsgGroup.BackColor = System.Drawing.Color.Transparent;
            this.btn_SerachMsgGroup.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btn_SerachMsgGroup.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btn_SerachMsgGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_SerachMsgGroup.BackgroundImage")));
            this.btn_SerachMsgGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_SerachMsgGroup.Location = new System.Drawing.Point(3, 1);
            this.btn_SerachMsgGroup.Margin = new System.Windows.Forms.Padding(3, 0, 2, 0);
            this.btn_SerachMsgGroup.Name = "btn_SerachMsgGroup";
            this.btn_SerachMsgGroup.CysabexBackImage = null;
            this.btn_SerachMsgGroup.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_SerachMsgGroup.Size = new System.Drawing.Size(24, 24);
            this.btn_SerachMsgGroup.TabIndex = 11;
            this.toolTip1.SetToolTip(this.btn_SerachMsgGroup, "查找群组");
            this.btn_SerachMsgGroup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_SerachMsgGroup_MouseClick);
            // 
            // btn_AddMsgGroup
            // 
            this.btn_AddMsgGroup.BackColor = System.Drawing.Color.Transparent;
            this.btn_AddMsgGroup.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btn_AddMsgGroup.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btn_AddMsgGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_AddMsgGroup.BackgroundImage")));
            this.btn_AddMsgGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_AddMsgGroup.Location = new System.Drawing.Point(32, 1);
            this.btn_AddMsgGroup.Margin = new System.Windows.Forms.Padding(3, 0, 2, 0);
            this.btn_AddMsgGroup.Name = "btn_AddMsgGroup";
            this.btn_AddMsgGroup.CysabexBackImage = null;
            this.btn_AddMsgGroup.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_AddMsgGroup.Size = new System.Drawing.Size(24, 24);
            this.btn_AddMsgGroup.TabIndex = 9;
            this.toolTip1.SetToolTip(this.btn_AddMsgGroup, "新建群组");
            this.btn_AddMsgGroup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_AddMsgGroup_MouseClick);
            // 
            // btn_ExitMsgGroup
            // 
            this.btn_ExitMsgGroup.BackColor = System.Drawing.Color.Transparent;
            this.btn_ExitMsgGroup.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btn_ExitMsgGroup.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btn_ExitMsgGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_ExitMsgGroup.BackgroundImage")));
            this.btn_ExitMsgGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_ExitMsgGroup.Location = new System.Drawing.Point(61, 1);
            this.btn_ExitMsgGroup.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_ExitMsgGroup.Name = "btn_ExitMsgGroup";
            this.btn_ExitMsgGroup.CysabexBackImage = null;
            this.btn_ExitMsgGroup.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_ExitMsgGroup.Size = new System.Drawing.Size(24, 24);
            this.btn_ExitMsgGroup.TabIndex = 10;
            this.toolTip1.SetToolTip(this.btn_ExitMsgGroup, "退出/解散群组");
            this.btn_ExitMsgGroup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_ExitMsgGroup_MouseClick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(251, 5);
            this.panel1.TabIndex = 12;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.查找群组ToolStripMenuItem,
            this.toolStripSeparator1,
            this.新建群组ToolStripMenuItem,
            this.查看群资料ToolStripMenuItem,
            this.群组消息提示ToolStripMenuItem1111,
            this.toolStripSeparator2,
            this.退出解散群组ToolStripMenuItem,
            this.toolStripSeparator3,
            this.取消ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(178, 154);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            // 
            // 查找群组ToolStripMenuItem
            // 
            this.查找群组ToolStripMenuItem.Name = "查找群组ToolStripMenuItem";
            this.查找群组ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.查找群组ToolStripMenuItem.Text = "查找群组";
            this.查找群组ToolStripMenuItem.Click += new System.EventHandler(this.查找群组ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(174, 6);
            // 
            // 新建群组ToolStripMenuItem
            // 
            this.新建群组ToolStripMenuItem.Name = "新建群组ToolStripMenuItem";
            this.新建群组ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.新建群组ToolStripMenuItem.Text = "新建群组";
            this.新建群组ToolStripMenuItem.Click += new System.EventHandler(this.新建群组ToolStripMenuItem_Click);
            // 
            // 查看群资料ToolStripMenuItem
            // 
            this.查看群资料ToolStripMenuItem.Name = "查看群资料ToolStripMenuItem";
            this.查看群资料ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.查看群资料ToolStripMenuItem.Text = "查看/设置群组资料";
            this.查看群资料ToolStripMenuItem.Click += new System.EventHandler(this.查看群资料ToolStripMenuItem_Click);
            // 
            // 群组消息提示ToolStripMenuItem1111
            // 
            this.群组消息提示ToolStripMenuItem1111.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.群组消息提示ToolStripMenuItem,
            this.禁用群组消息提示ToolStripMenuItem});
            this.群组消息提示ToolStripMenuItem1111.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.群组消息提示ToolStripMenuItem1111.Name = "群组消息提示ToolStripMenuItem1111";
            this.群组消息提示ToolStripMenuItem1111.Size = new System.Drawing.Size(177, 22);
            this.群组消息提示ToolStripMenuItem1111.Text = "群组消息提示";
            // 
            // 群组消息提示ToolStripMenuItem
            // 
            this.群组消息提示ToolStripMenuItem.Checked = true;
            this.群组消息提示ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.群组消息提示ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("群组消息提示ToolStripMenuItem.Image")));
            this.群组消息提示ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.群组消息提示ToolStripMenuItem.Name = "群组消息提示ToolStripMenuItem";
            this.群组消息提示ToolStripMenuItem.Size = new System.Drawing.Size(174, 24);
            this.群组消息提示ToolStripMenuItem.Text = "群组消息提示";
            this.群组消息提示ToolStripMenuItem.Click += new System.EventHandler(this.群组消息提示ToolStripMenuItem_Click);
            // 
            // 禁用群组消息提示ToolStripMenuItem
            // 
            this.禁用群组消息提示ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("禁用群组消息提示ToolStripMenuItem.Image")));
            this.禁用群组消息提示ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.禁用群组消息提示ToolStripMenuItem.Name = "禁用群组消息提示ToolStripMenuItem";
            this.禁用群组消息提示ToolStripMenuItem.Size = new System.Drawing.Size(174, 24);
            this.禁用群组消息提示ToolStripMenuItem.Text = "禁用群组消息提示";
            this.禁用群组消息提示ToolStripMenuItem.Click += new System.EventHandler(this.禁用群组消息提示ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(174, 6);
            // 
            // 退出解散群组ToolStripMenuItem
            // 
            this.退出解散群组ToolStripMenuItem.Name = "退出解散群组ToolStripMenuItem";
            this.退出解散群组ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.退出解散群组ToolStripMenuItem.Text = "退出/解散群组";
            this.退出解散群组ToolStripMenuItem.Click += new System.EventHandler(this.退出解散群组ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(174, 6);
            // 
            // 取消ToolStripMenuItem
            // 
            this.取消ToolStripMenuItem.Name = "取消ToolStripMenuItem";
            this.取消ToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.取消ToolStripMenuItem.Text = "取消";
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 1;
            this.toolTip1.AutoPopDelay = 50000;
            this.toolTip1.InitialDelay = 1;
            this.toolTip1.ReshowDelay = 1;
            this.toolTip1.ShowAlways = true;
            // 
            // treeMsgGroupList
            // 
            this.treeMsgGroupList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeMsgGroupList.ContextMenuStrip = this.contextMenuStrip1;
            this.treeMsgGroupList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeMsgGroupList.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.treeMsgGroupList.FullRowSelect = true;
            this.treeMsgGroupList.HideSelection = false;
            this.treeMsgGroupList.Indent = 23;
            this.treeMsgGroupList.IsShowStyle = true;
            this.treeMsgGroupList.ItemHeight = 23;
            this.treeMsgGroupList.Location = new System.Drawing.Point(0, 31);
            this.treeMsgGroupList.MouseMoveColor = System.Drawing.Color.Azure;
            this.treeMsgGroupList.Name = "treeMsgGroupList";
            this.treeMsgGroupList.ShowLines = false;
            this.treeMsgGroupList.ShowNodeToolTips = true;
            this.treeMsgGroupList.ShowPlusMinus = false;
            this.treeMsgGroupList.ShowRootLines = false;
            this.treeMsgGroupList.Size = new System.Drawing.Size(251, 401);
            this.treeMsgGroupList.TabIndex = 10;
            this.treeMsgGroupList.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeMsgGroupList_NodeMouseDoubleClick);
            this.treeMsgGroupList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeMsgGroupList_NodeMouseClick);
            // 
            // MsgGroupListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeMsgGroupList);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolbar_MsgGroup);
            this.Name = "MsgGroupListControl";
            this.Size = new System.Drawing.Size(251, 432);
            this.Load += new System.EventHandler(this.MsgGroupListControl_Load);
            this.toolbar_MsgGroup.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CysabexTreeView treeMsgGroupList;
        private System.Windows.Forms.Panel panel1;
        private BririTo.CysabexImageFlatPanel btn_ExitMsgGroup;
        private BririTo.CysabexImageFlatPanel btn_AddMsgGroup;
        private BririTo.CysabexImageFlowLayoutPanel toolbar_MsgGroup;
        private BririTo.CysabexImageFlatPanel btn_SerachMsgGroup;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 查找群组ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 新建群组ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出解散群组ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 取消ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 查看群资料ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem 群组消息提示ToolStripMenuItem1111;
        private System.Windows.Forms.ToolStripMenuItem 群组消息提示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 禁用群组消息提示ToolStripMenuItem;
    }
}
