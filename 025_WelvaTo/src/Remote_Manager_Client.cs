/*
 * A Windows Forms window for remote upkeep of a department tree and the users in each department,
 * with every server call going through _RemoteManager. On load it shows a login dialog that is
 * handed this form; if the dialog does not return OK the window closes, otherwise the tree is
 * built from one GetWorkGroupList table. Selecting a node fetches that department's users into the
 * list, whose Tag keeps the department id for later user edits and reloads. Add and modify dialogs
 * also receive this form, and the tree or list is refetched only when they return OK, while
 * deletes and disabling change the local views only after the server reports success.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SelnoRex_Remote_Manager_Interface;
using CysabexStudioClass;

namespace WelvaTo
{
    public class Remote_Manager_Client : Form
    {
        /// <summary>
        /// Owns the two context menus and the image list, so Dispose releases them along with the
        /// form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 添加ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 修改ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem 禁用帐号ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem 取消ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 添加ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 添加部门ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 添加子部门ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 修改ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem 取消ToolStripMenuItem1;
        /// <summary>
        /// Its keys "user" and "group" are the ImageKey values that the loaders give to list items
        /// and tree nodes.
        /// </summary>
        public System.Windows.Forms.ImageList imageuserlist;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Each node's Name holds a WorkGroupId and its Tag holds the DataRow it was built from;
        /// the handlers read both back.
        /// </summary>
        private System.Windows.Forms.TreeView treeGroupList;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem 添加部门ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 添加子部门ToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton15;
        private System.Windows.Forms.ToolStripButton toolStripButton16;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Each item's Name is the UserNo, its ToolTipText holds the account state as "1" or "0",
        /// and the list's own Tag holds the id of the department last loaded.
        /// </summary>
        private System.Windows.Forms.ListView listUserList;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem 添加用户ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripButton toolStripButton17;
        private System.Windows.Forms.ToolStripButton toolStripButton19;
        /// <summary>
        /// Starts hidden; contextMenuStrip1_Opening shows either this item or the disable item,
        /// never both.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 启用帐号ToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The context menu items reuse the toolbar buttons' Click handlers, so changing
        /// toolStripButton15, 16, 17 or 19 handlers also changes the right-click menus.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Remote_Manager_Client));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.禁用帐号ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.取消ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.添加部门ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.添加子部门ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.修改ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.取消ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageuserlist = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeGroupList = new System.Windows.Forms.TreeView();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.添加部门ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.添加子部门ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton15 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton16 = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.listUserList = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton3 = new System.Windows.Forms.ToolStripDropDownButton();
            this.添加用户ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton17 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton19 = new System.Windows.Forms.ToolStripButton();
            this.启用帐号ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加ToolStripMenuItem,
            this.修改ToolStripMenuItem,
            this.删除ToolStripMenuItem,
            this.toolStripSeparator13,
            this.禁用帐号ToolStripMenuItem,
            this.启用帐号ToolStripMenuItem,
            this.toolStripSeparator14,
            this.取消ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 170);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // 添加ToolStripMenuItem
            // 
            this.添加ToolStripMenuItem.Name = "添加ToolStripMenuItem";
            this.添加ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.添加ToolStripMenuItem.Text = "添加";
            this.添加ToolStripMenuItem.Click += new System.EventHandler(this.添加用户ToolStripMenuItem2_Click);
            // 
            // 修改ToolStripMenuItem
            // 
            this.修改ToolStripMenuItem.Name = "修改ToolStripMenuItem";
            this.修改ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.修改ToolStripMenuItem.Text = "修改";
            this.修改ToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton17_Click);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton19_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(121, 6);
            // 
            // 禁用帐号ToolStripMenuItem
            // 
            this.禁用帐号ToolStripMenuItem.Name = "禁用帐号ToolStripMenuItem";
            this.禁用帐号ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.禁用帐号ToolStripMenuItem.Text = "禁用帐号";
            this.禁用帐号ToolStripMenuItem.Click += new System.EventHandler(this.禁用帐号ToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(121, 6);
            // 
            // 取消ToolStripMenuItem
            // 
            this.取消ToolStripMenuItem.Name = "取消ToolStripMenuItem";
            this.取消ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.取消ToolStripMenuItem.Text = "取消";
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加ToolStripMenuItem1,
            this.修改ToolStripMenuItem1,
            this.删除ToolStripMenuItem1,
            this.toolStripSeparator7,
            this.取消ToolStripMenuItem1});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(101, 98);
            // 
            // 添加ToolStripMenuItem1
            // 
            this.添加ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加部门ToolStripMenuItem1,
            this.添加子部门ToolStripMenuItem1});
            this.添加ToolStripMenuItem1.Name = "添加ToolStripMenuItem1";
            this.添加ToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.添加ToolStripMenuItem1.Text = "添加";
            // 
            // 添加部门ToolStripMenuItem1
            // 
            this.添加部门ToolStripMenuItem1.Name = "添加部门ToolStripMenuItem1";
            this.添加部门ToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.添加部门ToolStripMenuItem1.Text = "添加部门";
            this.添加部门ToolStripMenuItem1.Click += new System.EventHandler(this.添加部门ToolStripMenuItem_Click);
            // 
            // 添加子部门ToolStripMenuItem1
            // 
            this.添加子部门ToolStripMenuItem1.Name = "添加子部门ToolStripMenuItem1";
            this.添加子部门ToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.添加子部门ToolStripMenuItem1.Text = "添加子部门";
            this.添加子部门ToolStripMenuItem1.Click += new System.EventHandler(this.添加子部门ToolStripMenuItem_Click);
            // 
            // 修改ToolStripMenuItem1
            // 
            this.修改ToolStripMenuItem1.Name = "修改ToolStripMenuItem1";
            this.修改ToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.修改ToolStripMenuItem1.Text = "修改";
            this.修改ToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton15_Click);
            // 
            // 删除ToolStripMenuItem1
            // 
            this.删除ToolStripMenuItem1.Name = "删除ToolStripMenuItem1";
            this.删除ToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.删除ToolStripMenuItem1.Text = "删除";
            this.删除ToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton16_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(121, 6);
            // 
            // 取消ToolStripMenuItem1
            // 
            this.取消ToolStripMenuItem1.Name = "取消ToolStripMenuItem1";
            this.取消ToolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.取消ToolStripMenuItem1.Text = "取消";
            // 
            // imageuserlist
            // 
            this.imageuserlist.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageuserlist.ImageStream")));
            this.imageuserlist.TransparentColor = System.Drawing.Color.Transparent;
            this.imageuserlist.Images.SetKeyName(0, "user");
            this.imageuserlist.Images.SetKeyName(1, "group");
            this.imageuserlist.Images.SetKeyName(2, "role1");
            this.imageuserlist.Images.SetKeyName(3, "role2");
            this.imageuserlist.Images.SetKeyName(4, "msggroup");
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(287, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 465);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeGroupList);
            this.panel1.Controls.Add(this.toolStrip3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(287, 465);
            this.panel1.TabIndex = 6;
            // 
            // treeGroupList
            // 
            this.treeGroupList.AllowDrop = true;
            this.treeGroupList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeGroupList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeGroupList.HideSelection = false;
            this.treeGroupList.ImageIndex = 0;
            this.treeGroupList.ImageList = this.imageuserlist;
            this.treeGroupList.Location = new System.Drawing.Point(0, 25);
            this.treeGroupList.Name = "treeGroupList";
            this.treeGroupList.SelectedImageIndex = 0;
            this.treeGroupList.Size = new System.Drawing.Size(287, 440);
            this.treeGroupList.TabIndex = 1;
            this.treeGroupList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeGroupList_AfterSelect);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripButton15,
            this.toolStripButton16});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(287, 25);
            this.toolStrip3.TabIndex = 0;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加部门ToolStripMenuItem,
            this.添加子部门ToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(61, 22);
            this.toolStripDropDownButton1.Text = "添加";
            this.toolStripDropDownButton1.ToolTipText = "添加部门";
            // 
            // 添加部门ToolStripMenuItem
            // 
            this.添加部门ToolStripMenuItem.Name = "添加部门ToolStripMenuItem";
            this.添加部门ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.添加部门ToolStripMenuItem.Text = "添加部门";
            this.添加部门ToolStripMenuItem.Click += new System.EventHandler(this.添加部门ToolStripMenuItem_Click);
            // 
            // 添加子部门ToolStripMenuItem
            // 
            this.添加子部门ToolStripMenuItem.Name = "添加子部门ToolStripMenuItem";
            this.添加子部门ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.添加子部门ToolStripMenuItem.Text = "添加子部门";
            this.添加子部门ToolStripMenuItem.Click += new System.EventHandler(this.添加子部门ToolStripMenuItem_Click);
            // 
            // toolStripButton15
            // 
            this.toolStripButton15.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton15.Image")));
            this.toolStripButton15.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton15.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton15.Name = "toolStripButton15";
            this.toolStripButton15.Size = new System.Drawing.Size(54, 22);
            this.toolStripButton15.Text = "修改";
            this.toolStripButton15.ToolTipText = "修改部门信息";
            this.toolStripButton15.Click += new System.EventHandler(this.toolStripButton15_Click);
            // 
            // toolStripButton16
            // 
            this.toolStripButton16.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton16.Image")));
            this.toolStripButton16.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton16.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton16.Name = "toolStripButton16";
            this.toolStripButton16.Size = new System.Drawing.Size(54, 22);
            this.toolStripButton16.Text = "删除";
            this.toolStripButton16.ToolTipText = "删除选中的部门";
            this.toolStripButton16.Click += new System.EventHandler(this.toolStripButton16_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.listUserList);
            this.panel2.Controls.Add(this.toolStrip4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(290, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(566, 465);
            this.panel2.TabIndex = 8;
            // 
            // listUserList
            // 
            this.listUserList.AllowDrop = true;
            this.listUserList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listUserList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9});
            this.listUserList.ContextMenuStrip = this.contextMenuStrip1;
            this.listUserList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listUserList.FullRowSelect = true;
            this.listUserList.HideSelection = false;
            this.listUserList.Location = new System.Drawing.Point(0, 25);
            this.listUserList.Name = "listUserList";
            this.listUserList.Size = new System.Drawing.Size(566, 440);
            this.listUserList.SmallImageList = this.imageuserlist;
            this.listUserList.TabIndex = 3;
            this.listUserList.UseCompatibleStateImageBehavior = false;
            this.listUserList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "用户名";
            this.columnHeader5.Width = 120;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "姓名";
            this.columnHeader6.Width = 120;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "性别";
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "职位";
            this.columnHeader8.Width = 120;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "电话";
            this.columnHeader9.Width = 120;
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton3,
            this.toolStripButton17,
            this.toolStripButton19});
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(566, 25);
            this.toolStrip4.TabIndex = 6;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // toolStripDropDownButton3
            // 
            this.toolStripDropDownButton3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加用户ToolStripMenuItem2});
            this.toolStripDropDownButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton3.Image")));
            this.toolStripDropDownButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton3.Name = "toolStripDropDownButton3";
            this.toolStripDropDownButton3.Size = new System.Drawing.Size(61, 22);
            this.toolStripDropDownButton3.Text = "添加";
            this.toolStripDropDownButton3.ToolTipText = "添加用户";
            // 
            // 添加用户ToolStripMenuItem2
            // 
            this.添加用户ToolStripMenuItem2.Name = "添加用户ToolStripMenuItem2";
            this.添加用户ToolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
            this.添加用户ToolStripMenuItem2.Text = "添加用户";
            this.添加用户ToolStripMenuItem2.Click += new System.EventHandler(this.添加用户ToolStripMenuItem2_Click);
            // 
            // toolStripButton17
            // 
            this.toolStripButton17.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton17.Image")));
            this.toolStripButton17.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton17.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton17.Name = "toolStripButton17";
            this.toolStripButton17.Size = new System.Drawing.Size(54, 22);
            this.toolStripButton17.Tag = "Modify";
            this.toolStripButton17.Text = "修改";
            this.toolStripButton17.ToolTipText = "修改用户信息";
            this.toolStripButton17.Click += new System.EventHandler(this.toolStripButton17_Click);
            // 
            // toolStripButton19
            // 
            this.toolStripButton19.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton19.Image")));
            this.toolStripButton19.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton19.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton19.Name = "toolStripButton19";
            this.toolStripButton19.Size = new System.Drawing.Size(54, 22);
            this.toolStripButton19.Tag = "Del";
            this.toolStripButton19.Text = "删除";
            this.toolStripButton19.ToolTipText = "删除选中用户";
            this.toolStripButton19.Click += new System.EventHandler(this.toolStripButton19_Click);
            // 
            // 启用帐号ToolStripMenuItem
            // 
            this.启用帐号ToolStripMenuItem.Name = "启用帐号ToolStripMenuItem";
            this.启用帐号ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.启用帐号ToolStripMenuItem.Text = "启用帐号";
            this.启用帐号ToolStripMenuItem.Visible = false;
            this.启用帐号ToolStripMenuItem.Click += new System.EventHandler(this.启用帐号ToolStripMenuItem_Click);
            // 
            // Remote_Manager_Client
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(856, 465);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Remote_Manager_Client";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "部门分组远程维护";
            this.Load += new System.EventHandler(this.Remote_Manager_Client_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.ResumeLayout(false);
        }

        public Remote_Manager_Client()
        {
            InitializeComponent();
        }

        public Remote_Manager_Interface _RemoteManager;
        /// <summary>
        /// Root department id: the tree shows its descendants, and toolStripButton16_Click refuses
        /// to delete it.
        /// </summary>
        public string _WorkGroupId;
        public string _UserNo;

        public string _ServerIp;

        private void Remote_Manager_Client_Load(object sender, EventArgs e)
        {
            //进行登录验证
            LoginForm _LoginForm = new LoginForm();
            _LoginForm.MT = this;
            // The login dialog has already been handed this form through MT; LoadWorkGroupList
            // needs _RemoteManager and _WorkGroupId in place before it runs.
            if (_LoginForm.ShowDialog(this) != DialogResult.OK)
            {
                this.Close();
                return;
            }
            LoadWorkGroupList();
        }

        /// <summary>
        /// 加载部门信息
        /// </summary>
        private void LoadWorkGroupList()
        {
            // The empty catch means a failed remote call or a missing column gives no message to
            // the user.
            try
            {
                listUserList.Items.Clear();
                // Both views are cleared first. An exception caught below therefore leaves an
                // empty tree, not a stale one.
                treeGroupList.Nodes.Clear();
                DataTable GroupListDT = _RemoteManager.GetWorkGroupList();

                //取一级部门
                DataRow[] rowlist = GroupListDT.Select("PWorkGroupId = '" + _WorkGroupId + "'", "SortNum");
                // The queue keeps the SortNum order until the nodes are attached under the root.
                Queue<TreeNode> QTN = new Queue<TreeNode>();
                for (int i = 0; i < rowlist.Length; i++)
                {
                    TreeNode Ctn = new TreeNode();
                    Ctn.Name = rowlist[i]["WorkGroupId"].ToString();
                    Ctn.Text = rowlist[i]["WorkGroupName"].ToString();
                    Ctn.Tag = rowlist[i];
                    Ctn.ImageKey = "group";
                    Ctn.SelectedImageKey = Ctn.ImageKey;
                    Ctn.ContextMenuStrip = this.contextMenuStrip2;
                    QTN.Enqueue(Ctn);
                    // The children are filled in before this node is placed under the root.
                    GetWorkgroupTN(GroupListDT, Ctn);
                }

                // The root keeps Name = _WorkGroupId even when no row matches; it then has empty
                // Text and a null Tag, so modify_workgroup does nothing for it. It gets no context
                // menu.
                TreeNode Gtn = new TreeNode();
                Gtn.Name = _WorkGroupId;
                rowlist = GroupListDT.Select("WorkGroupId='" + _WorkGroupId + "'");
                if (rowlist.Length > 0)
                {
                    Gtn.Name = _WorkGroupId;
                    Gtn.Text = rowlist[0]["WorkGroupName"].ToString();
                    Gtn.Tag = rowlist[0];
                }

                Gtn.ImageKey = "group";
                Gtn.SelectedImageKey = Gtn.ImageKey;
                Gtn.Nodes.AddRange(QTN.ToArray());
                this.treeGroupList.Nodes.Add(Gtn);
                // Rebuilding clears the earlier expand state and selection, so the whole tree is
                // expanded each time.
                this.treeGroupList.ExpandAll();
            }
            catch { }
        }

        /// <summary>
        /// 取下级部门
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="Gtn"></param>
        private void GetWorkgroupTN(DataTable dt, TreeNode Gtn)
        {
            // Depth-first recursion: the rows whose PWorkGroupId equals this node's Name become
            // its children, each child built fully before the next. For example, A's children B
            // (SortNum 2) and C (SortNum 1) are added as C, B. The parent links must contain no
            // cycle, because the recursion has no depth limit. An exception stops this level and
            // leaves the node without children, with no message.
            try
            {
                Queue<TreeNode> QTN = new Queue<TreeNode>();
                DataRow[] rowlist = dt.Select("PWorkGroupId = '" + Gtn.Name + "'", "SortNum");
                for (int i = 0; i < rowlist.Length; i++)
                {
                    TreeNode Ctn = new TreeNode();
                    Ctn.Name = rowlist[i]["WorkGroupId"].ToString();
                    Ctn.Text = rowlist[i]["WorkGroupName"].ToString();
                    Ctn.Tag = rowlist[i];
                    Ctn.ImageKey = "group";
                    Ctn.SelectedImageKey = Ctn.ImageKey;
                    QTN.Enqueue(Ctn);
                    Ctn.ContextMenuStrip = this.contextMenuStrip2;
                    GetWorkgroupTN(dt, Ctn);
                }
                // Copying out of the queue keeps the SortNum order for AddRange.
                TreeNode[] TN = new TreeNode[QTN.Count];
                for (int i = 0; i < TN.Length; i++)
                {
                    TN[i] = QTN.Dequeue();
                }
                Gtn.Nodes.AddRange(TN);
            }
            catch
            { }
        }

        private void treeGroupList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Any node, the root included, loads the users of the department whose id is in its
            // Name.
            this.GetUserList(e.Node.Name);
        }

        /// <summary>
        /// 取部门下的用户
        /// </summary>
        /// <param name="workid"></param>
        private void GetUserList(string workid)
        {
            // The list is cleared before the call, so a failure or a null table leaves it empty.
            this.listUserList.Items.Clear();
            try
            {
                DataTable tempdt = this._RemoteManager.GetWorkGroupUserList(workid);
                // On null the Tag keeps the id of the previous department, and later user edits
                // use that id.
                if (tempdt == null) return;
                this.listUserList.Tag = workid;

                Queue<ListViewItem> QLIV = new Queue<ListViewItem>();
                for (int i = 0; i < tempdt.Rows.Count; i++)
                {
                    ListViewItem LIV = new ListViewItem();
                    // Name is the lookup key used by Items[...] in the enable handler and by the
                    // server delete and state calls.
                    LIV.Name = tempdt.Rows[i]["UserNo"].ToString();
                    LIV.Text = tempdt.Rows[i]["UserNo"].ToString();
                    LIV.SubItems.Add(tempdt.Rows[i]["UserTName"].ToString());
                    // Codes 0, 1 and 2 each add one sex column. Any other code adds an empty
                    // sex column, so the position and phone values keep their columns.
                    switch (tempdt.Rows[i]["UserSex"].ToString())
                    {
                        case "0":
                            LIV.SubItems.Add("保密");
                            break;
                        case "1":
                            LIV.SubItems.Add("男");
                            break;
                        case "2":
                            LIV.SubItems.Add("女");
                            break;
                        default:
                            LIV.SubItems.Add("");
                            break;
                    }
                    LIV.SubItems.Add(tempdt.Rows[i]["UserZW"].ToString());
                    LIV.SubItems.Add(tempdt.Rows[i]["UserTel"].ToString());

                    // A non-numeric UserLevel throws to the outer catch, which shows the exception
                    // text. No items are added then, because they are added only after the loop.
                    // Levels outside 1–4 keep the default colour.
                    int Leavel = int.Parse(tempdt.Rows[i]["UserLevel"].ToString());
                    switch (Leavel)
                    {
                        case 1:
                            LIV.ForeColor = Color.Red;
                            break;
                        case 2:
                            LIV.ForeColor = Color.Blue;
                            break;
                        case 3:
                            LIV.ForeColor = Color.Green;
                            break;
                        case 4:
                            LIV.ForeColor = Color.Sienna;
                            break;
                    }
                    LIV.ImageKey = "user";
                    // UserState may arrive as "True"/"False" or as digits; both become 0 or 1. A
                    // disabled account (0) turns silver over any level colour. If parsing fails,
                    // ToolTipText stays empty, so the context menu offers "enable".
                    try
                    {
                        String userstate = tempdt.Rows[i]["UserState"].ToString();
                        if (userstate.ToLower() == "true") userstate = "1";
                        if (userstate.ToLower() == "false") userstate = "0";
                        int ustate = int.Parse(userstate);
                        if (ustate == 0)
                        {
                            LIV.ForeColor = Color.Silver;
                        }
                        LIV.ToolTipText = ustate.ToString();
                    }
                    catch { }
                    QLIV.Enqueue(LIV);
                }
                tempdt.Dispose();
                ListViewItem[] v = new ListViewItem[QLIV.Count];
                for (int i = 0; i < v.Length; i++)
                {
                    v[i] = QLIV.Dequeue();
                }
                // All items are added in one AddRange after the loop, never some of them.
                this.listUserList.Items.AddRange(v);
            }
            catch (Exception ex)
            {
                Dialog.ShowMsgBox(ex.ToString());
            }
        }

        private void 添加部门ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // No PId is set, so this path adds a department without a parent id from the tree.
            AddWorkGroup _AddWorkGroup = new AddWorkGroup();
            _AddWorkGroup.MT = this;
            if (_AddWorkGroup.ShowDialog(this) != DialogResult.OK) return;
            // A full reload also clears the user list, since LoadWorkGroupList empties both views.
            LoadWorkGroupList();
        }

        private void 添加子部门ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.treeGroupList.SelectedNode == null) return;
            AddWorkGroup _AddWorkGroup = new AddWorkGroup();
            _AddWorkGroup.MT = this;
            // The new department's parent is the selected node's id.
            _AddWorkGroup.PId = treeGroupList.SelectedNode.Name;
            if (_AddWorkGroup.ShowDialog(this) != DialogResult.OK) return;
            LoadWorkGroupList();
        }

        private void toolStripButton15_Click(object sender, EventArgs e)
        {
            //修改部门
            modify_workgroup();
        }

        /// <summary>
        /// 修改部门
        /// </summary>
        private void modify_workgroup()
        {
            // Nodes without a DataRow Tag are ignored; this includes the root when no row matched
            // it.
            if (this.treeGroupList.SelectedNode == null) return;
            DataRow Drow = treeGroupList.SelectedNode.Tag as DataRow;
            if (Drow == null) return;
            AddWorkGroup _AddWorkGroup = new AddWorkGroup();
            _AddWorkGroup.MT = this;
            _AddWorkGroup._WorkGroupId = this.treeGroupList.SelectedNode.Name;
            _AddWorkGroup._PWorkGroupId = Drow["PWorkGroupId"].ToString();
            _AddWorkGroup._WorkGroupName = Drow["WorkGroupName"].ToString();
            // SortNum must parse as an integer; any other value throws here, and this method does
            // not catch it.
            _AddWorkGroup._WorkSortNum = int.Parse(Drow["SortNum"].ToString());
            _AddWorkGroup._WorkGroupDetail = Drow["WorkGroupRemark"].ToString();
            if (_AddWorkGroup.ShowDialog(this) != DialogResult.OK)
            {
                // The dialog is disposed only on this path; after OK the whole tree is rebuilt
                // instead.
                _AddWorkGroup.Dispose();
                return;
            }
            LoadWorkGroupList();
        }

        private void toolStripButton16_Click(object sender, EventArgs e)
        {
            //删除部门
            if (this.treeGroupList.SelectedNode == null) return;
            // The checks run in order: the root is never deleted, then a department with children,
            // then one with users, and only then is the user asked to confirm.
            if (this.treeGroupList.SelectedNode.Name == this._WorkGroupId) return;
            if (this.treeGroupList.SelectedNode.Nodes.Count > 0)
            {
                Dialog.ShowMsgBox("当前部门下存在子部门，无法进行删除!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DataTable UserDT = this._RemoteManager.GetWorkGroupUserList(this.treeGroupList.SelectedNode.Name);
            // A null user table stops the delete with no message.
            if (UserDT == null) return;
            if (UserDT.Rows.Count > 0)
            {
                Dialog.ShowMsgBox("当前部门已指定用户，无法进行删除!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (Dialog.ShowMsgBox("是否删除当前部门？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            string wid = null;
            wid = this.treeGroupList.SelectedNode.Name;
            bool OK = this._RemoteManager.WorkGroupDelete(wid);
            if (!OK)
            {
                Dialog.ShowMsgBox("删除失败!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // After the server delete succeeds, only the local node is removed and the list
            // cleared, without refetching the tree.
            this.listUserList.Items.Clear();
            this.treeGroupList.SelectedNode.Remove();
        }

        private void 添加用户ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (this.treeGroupList.SelectedNode == null) return;
            AddUser _AddUser = new AddUser();
            _AddUser.MT = this;
            try
            {
                // The new user is placed in the selected department, and on OK that department's
                // users are refetched.
                _AddUser._WorkGroupId = this.treeGroupList.SelectedNode.Name;
            }
            catch { }
            if (_AddUser.ShowDialog(this) != DialogResult.OK) return;
            this.GetUserList(_AddUser._WorkGroupId);
        }

        private void toolStripButton17_Click(object sender, EventArgs e)
        {
            //修改用户
            if (this.listUserList.SelectedItems.Count == 0) return;
            AddUser _AddUser = new AddUser();
            _AddUser.MT = this;
            _AddUser._UserNo = this.listUserList.SelectedItems[0].Name;
            try
            {
                // The department comes from the list's Tag (the last department loaded), not from
                // the tree selection. A null Tag throws, the exception is swallowed, and
                // _WorkGroupId is left unset.
                _AddUser._WorkGroupId = this.listUserList.Tag.ToString();
            }
            catch { }
            if (_AddUser.ShowDialog(this) != DialogResult.OK) return;
            this.GetUserList(_AddUser._WorkGroupId);
        }

        private void toolStripButton19_Click(object sender, EventArgs e)
        {
            //删除用户
            if (this.listUserList.SelectedItems.Count == 0) return;
            if (Dialog.ShowMsgBox("是否删除当前用户？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // Every selected user goes into one UserDel call after a single confirmation. Names
            // and items are collected before any removal, because removing items changes
            // SelectedItems.
            string[] no = new string[listUserList.SelectedItems.Count];
            Queue<ListViewItem> OItem = new Queue<ListViewItem>();
            for (int i = 0; i < listUserList.SelectedItems.Count; i++)
            {
                no[i] = listUserList.SelectedItems[i].Name;
                OItem.Enqueue(listUserList.SelectedItems[i]);
            }
            bool OK = this._RemoteManager.UserDel(no);
            if (!OK)
            {
                Dialog.ShowMsgBox("用户删除失败!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Items are removed locally only after the server reports success; on failure the list
            // is unchanged.
            while (OItem.Count > 0)
            {
                OItem.Dequeue().Remove();
            }
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // With nothing selected, the items keep the visibility they were last given.
            if (this.listUserList.SelectedItems.Count == 0) return;
            // Only the first selected item decides: "1" shows "disable", and any other value,
            // including an empty one, shows "enable".
            if (this.listUserList.SelectedItems[0].ToolTipText == "1")
            {
                this.禁用帐号ToolStripMenuItem.Visible = true;
                this.启用帐号ToolStripMenuItem.Visible = false;
            }
            else
            {
                this.禁用帐号ToolStripMenuItem.Visible = false;
                this.启用帐号ToolStripMenuItem.Visible = true;
            }
        }

        private void 禁用帐号ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listUserList.SelectedItems.Count == 0) return;
            if (Dialog.ShowMsgBox("是否禁用当前用户？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // Only the first selected user is disabled, with state 0, even when several are
            // selected.
            string[] no = new string[1];
            no[0] = this.listUserList.SelectedItems[0].Name;
            bool OK = this._RemoteManager.UserSetState(no, 0);
            if (!OK)
            {
                Dialog.ShowMsgBox("禁用失败!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The local item is updated to match GetUserList's rendering of state 0, with no
            // refetch.
            this.listUserList.SelectedItems[0].ForeColor = Color.Silver;
            this.listUserList.SelectedItems[0].ToolTipText = "0";
            Dialog.ShowMsgBox("当前用户已禁用!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void 启用帐号ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listUserList.SelectedItems.Count == 0) return;
            if (Dialog.ShowMsgBox("是启用当前用户？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            string[] no = new string[1];
            no[0] = this.listUserList.SelectedItems[0].Name;
            // State 1 is sent for the first selected user only.
            bool OK = this._RemoteManager.UserSetState(no, 1);
            if (!OK)
            {
                Dialog.ShowMsgBox("启用失败!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The list is refetched here because the colour of an enabled account depends on
            // UserLevel; the user is then reselected by its Name key.
            this.GetUserList(this.listUserList.Tag.ToString());
            this.listUserList.Items[no[0]].Selected = true;
            Dialog.ShowMsgBox("当前用户已启用!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
