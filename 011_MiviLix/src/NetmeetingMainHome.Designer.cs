namespace MiviLix
{
    partial class NetmeetingMainHome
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("网络会议", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("登录", "Login");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetmeetingMainHome));
            this.panel1 = new System.Windows.Forms.Panel();
            this.listRoomList = new System.Windows.Forms.ListView();
            this.会议室 = new System.Windows.Forms.ColumnHeader();
            this.创建人 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel9 = new System.Windows.Forms.Panel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.toolbar_MsgGroup = new BririTo.CysabexImageFlowLayoutPanel();
            this.btn_AddRoom = new BririTo.CysabexImageFlatPanel();
            this.btn_DelRoom = new BririTo.CysabexImageFlatPanel();
            this.btn_Help = new BririTo.CysabexImageFlatPanel();
            this.btn_Out = new BririTo.CysabexImageFlatPanel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.toolbar_MsgGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.listRoomList);
            this.panel1.Controls.Add(this.panel9);
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Controls.Add(this.toolbar_MsgGroup);
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(253, 435);
            this.panel1.TabIndex = 0;
            // 
            // listRoomList
            // 
            this.listRoomList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listRoomList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.会议室,
            this.创建人});
            this.listRoomList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listRoomList.FullRowSelect = true;
            listViewGroup1.Header = "网络会议";
            listViewGroup1.Name = "listViewGroup1";
            this.listRoomList.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1});
            this.listRoomList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listRoomList.HideSelection = false;
            listViewItem1.Group = listViewGroup1;
            listViewItem1.Tag = "Login";
            this.listRoomList.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.listRoomList.Location = new System.Drawing.Point(4, 30);
            this.listRoomList.Name = "listRoomList";
            this.listRoomList.Size = new System.Drawing.Size(245, 302);
            this.listRoomList.SmallImageList = this.imageList1;
            this.listRoomList.TabIndex = 28;
            this.listRoomList.UseCompatibleStateImageBehavior = false;
            this.listRoomList.View = System.Windows.Forms.View.Details;
            this.listRoomList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listRoomList_MouseDoubleClick);
            // 
            // 会议室
            // 
            this.会议室.Text = "会议室";
            this.会议室.Width = 130;
            // 
            // 创建人
            // 
            this.创建人.Text = "创建人";
            this.创建人.Width = 80;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Room");
            this.imageList1.Images.SetKeyName(1, "Class");
            this.imageList1.Images.SetKeyName(2, "Setting");
            this.imageList1.Images.SetKeyName(3, "Login");
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.FromArgb(170, 197, 204);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel9.Location = new System.Drawing.Point(4, 332);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(245, 1);
            this.panel9.TabIndex = 23;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.richTextBox1.ForeColor = System.Drawing.Color.CadetBlue;
            this.richTextBox1.Location = new System.Drawing.Point(4, 333);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(245, 98);
            this.richTextBox1.TabIndex = 29;
            this.richTextBox1.Text = "  当前为多人网络会议插件.\n  客户端电脑需要安装flash player 10,下载地址: http://www.vendor.example/download/flashplay10.rar\n  官方网站:http://www.vendor.example";
            this.richTextBox1.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox1_LinkClicked);
            // 
            // toolbar_MsgGroup
            // 
            this.toolbar_MsgGroup.Controls.Add(this.btn_AddRoom);
            this.toolbar_MsgGroup.Controls.Add(this.btn_DelRoom);
            this.toolbar_MsgGroup.Controls.Add(this.btn_Help);
            this.toolbar_MsgGroup.Controls.Add(this.btn_Out);
            this.toolbar_MsgGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.toolbar_MsgGroup.Location = new System.Drawing.Point(4, 4);
            this.toolbar_MsgGroup.Name = "toolbar_MsgGroup";
            this.toolbar_MsgGroup.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.toolbar_MsgGroup.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("toolbar_MsgGroup.CysabexBackImage")));
            this.toolbar_MsgGroup.Size = new System.Drawing.Size(245, 26);
            this.toolbar_MsgGroup.TabIndex = 26;
            // 
            // btn_AddRoom
            // 
            this.btn_AddRoom.BackColor = System.Drawing.Color.Transparent;
            this.btn_AddRoom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_AddRoom.BackgroundImage")));
            this.btn_AddRoom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_AddRoom.Location = new System.Drawing.Point(3, 1);
            this.btn_AddRoom.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_AddRoom.Name = "btn_AddRoom";
            this.btn_AddRoom.CysabexBackImage = null;
            this.btn_AddRoom.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_AddRoom.Size = new System.Drawing.Size(24, 24);
            this.btn_AddRoom.TabIndex = 9;
            this.toolTip1.SetToolTip(this.btn_AddRoom, "创建会议室");
            this.btn_AddRoom.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_AddRoom_MouseClick);
            // 
            // btn_DelRoom
            // 
            this.btn_DelRoom.BackColor = System.Drawing.Color.Transparent;
            this.btn_DelRoom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_DelRoom.BackgroundImage")));
            this.btn_DelRoom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_DelRoom.Location = new System.Drawing.Point(33, 1);
            this.btn_DelRoom.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_DelRoom.Name = "btn_DelRoom";
            this.btn_DelRoom.CysabexBackImage = null;
            this.btn_DelRoom.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_DelRoom.Size = new System.Drawing.Size(24, 24);
            this.btn_DelRoom.TabIndex = 10;
            this.toolTip1.SetToolTip(this.btn_DelRoom, "删除会议室");
            this.btn_DelRoom.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_DelRoom_MouseClick);
            // 
            // btn_Help
            // 
            this.btn_Help.BackColor = System.Drawing.Color.Transparent;
            this.btn_Help.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Help.BackgroundImage")));
            this.btn_Help.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_Help.Location = new System.Drawing.Point(63, 1);
            this.btn_Help.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_Help.Name = "btn_Help";
            this.btn_Help.CysabexBackImage = null;
            this.btn_Help.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_Help.Size = new System.Drawing.Size(24, 24);
            this.btn_Help.TabIndex = 12;
            this.toolTip1.SetToolTip(this.btn_Help, "帮助");
            this.btn_Help.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Help_MouseClick);
            // 
            // btn_Out
            // 
            this.btn_Out.BackColor = System.Drawing.Color.Transparent;
            this.btn_Out.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Out.BackgroundImage")));
            this.btn_Out.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_Out.Location = new System.Drawing.Point(93, 1);
            this.btn_Out.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.btn_Out.Name = "btn_Out";
            this.btn_Out.CysabexBackImage = null;
            this.btn_Out.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
            this.btn_Out.Size = new System.Drawing.Size(24, 24);
            this.btn_Out.TabIndex = 11;
            this.toolTip1.SetToolTip(this.btn_Out, "退出服务器");
            this.btn_Out.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Out_MouseClick);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(170, 197, 204);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(4, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(245, 1);
            this.panel5.TabIndex = 21;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(170, 197, 204);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(4, 431);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(245, 1);
            this.panel4.TabIndex = 25;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(170, 197, 204);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(249, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1, 429);
            this.panel3.TabIndex = 18;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(170, 197, 204);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1, 429);
            this.panel2.TabIndex = 19;
            // 
            // NetmeetingMainHome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(253, 435);
            this.Controls.Add(this.panel1);
            this.Name = "NetmeetingMainHome";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "NetmeetingMainHome";
            this.Load += new System.EventHandler(this.NetmeetingMainHome_Load);
            this.panel1.ResumeLayout(false);
            this.toolbar_MsgGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel4;
        private BririTo.CysabexImageFlowLayoutPanel toolbar_MsgGroup;
        private BririTo.CysabexImageFlatPanel btn_AddRoom;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ListView listRoomList;
        private System.Windows.Forms.ColumnHeader 会议室;
        private System.Windows.Forms.ColumnHeader 创建人;
        private BririTo.CysabexImageFlatPanel btn_DelRoom;
        private BririTo.CysabexImageFlatPanel btn_Out;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private BririTo.CysabexImageFlatPanel btn_Help;
    }
}
