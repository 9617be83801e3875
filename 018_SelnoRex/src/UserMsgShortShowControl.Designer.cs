namespace SelnoRex
{
    partial class UserMsgShortShowControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserMsgShortShowControl));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_PageDown = new System.Windows.Forms.Label();
            this.btn_PageUp = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comPages = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cysabexColorProgressBar1 = new BririTo.CysabexColorProgressBar();
            this.menu_Msg = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除消息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.撤回消息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.取消ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.menu_Msg.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(4);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(27, 28);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Size = new System.Drawing.Size(524, 546);
            this.webBrowser1.TabIndex = 2;
            this.webBrowser1.NewWindow += new System.ComponentModel.CancelEventHandler(this.webBrowser1_NewWindow);
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 558);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(524, 32);
            this.panel1.TabIndex = 18;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.flowLayoutPanel1.Controls.Add(this.btn_PageDown);
            this.flowLayoutPanel1.Controls.Add(this.btn_PageUp);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.comPages);
            this.flowLayoutPanel1.Controls.Add(this.label4);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(163, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(361, 32);
            this.flowLayoutPanel1.TabIndex = 18;
            // 
            // btn_PageDown
            // 
            this.btn_PageDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_PageDown.AutoSize = true;
            this.btn_PageDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_PageDown.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_PageDown.ForeColor = System.Drawing.Color.Blue;
            this.btn_PageDown.Location = new System.Drawing.Point(284, 7);
            this.btn_PageDown.Margin = new System.Windows.Forms.Padding(5, 5, 27, 5);
            this.btn_PageDown.Name = "btn_PageDown";
            this.btn_PageDown.Size = new System.Drawing.Size(50, 17);
            this.btn_PageDown.TabIndex = 15;
            this.btn_PageDown.Text = "下一页";
            this.btn_PageDown.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_PageDown_MouseClick);
            // 
            // btn_PageUp
            // 
            this.btn_PageUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_PageUp.AutoSize = true;
            this.btn_PageUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_PageUp.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_PageUp.ForeColor = System.Drawing.Color.Blue;
            this.btn_PageUp.Location = new System.Drawing.Point(224, 7);
            this.btn_PageUp.Margin = new System.Windows.Forms.Padding(13, 5, 5, 5);
            this.btn_PageUp.Name = "btn_PageUp";
            this.btn_PageUp.Size = new System.Drawing.Size(50, 17);
            this.btn_PageUp.TabIndex = 14;
            this.btn_PageUp.Text = "上一页";
            this.btn_PageUp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_PageUp_MouseClick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(184, 7);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 5, 5, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(22, 15);
            this.label3.TabIndex = 5;
            this.label3.Text = "页";
            // 
            // comPages
            // 
            this.comPages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comPages.FormattingEnabled = true;
            this.comPages.Location = new System.Drawing.Point(106, 2);
            this.comPages.Margin = new System.Windows.Forms.Padding(0);
            this.comPages.Name = "comPages";
            this.comPages.Size = new System.Drawing.Size(75, 23);
            this.comPages.TabIndex = 3;
            this.comPages.SelectedIndexChanged += new System.EventHandler(this.comPages_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(73, 7);
            this.label4.Margin = new System.Windows.Forms.Padding(5, 5, 3, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 15);
            this.label4.TabIndex = 4;
            this.label4.Text = "第:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(13, 8);
            this.label1.Margin = new System.Windows.Forms.Padding(13, 5, 5, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 17);
            this.label1.TabIndex = 16;
            this.label1.Text = "更多";
            this.label1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.label1_MouseClick);
            // 
            // cysabexColorProgressBar1
            // 
            this.cysabexColorProgressBar1.BackColor = System.Drawing.Color.White;
            this.cysabexColorProgressBar1.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.cysabexColorProgressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cysabexColorProgressBar1.Location = new System.Drawing.Point(0, 546);
            this.cysabexColorProgressBar1.Margin = new System.Windows.Forms.Padding(5);
            this.cysabexColorProgressBar1.MarqueeWidth = 6;
            this.cysabexColorProgressBar1.Maximum = ((ulong)(100ul));
            this.cysabexColorProgressBar1.Minimum = ((ulong)(0ul));
            this.cysabexColorProgressBar1.Name = "cysabexColorProgressBar1";
            this.cysabexColorProgressBar1.Padding = new System.Windows.Forms.Padding(1);
            this.cysabexColorProgressBar1.CysabexProgressColor = System.Drawing.Color.White;
            this.cysabexColorProgressBar1.CysabexProgressImgae = ((System.Drawing.Image)(resources.GetObject("cysabexColorProgressBar1.CysabexProgressImgae")));
            this.cysabexColorProgressBar1.Size = new System.Drawing.Size(524, 12);
            this.cysabexColorProgressBar1.Step = ((ulong)(1ul));
            this.cysabexColorProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.cysabexColorProgressBar1.TabIndex = 1003;
            this.cysabexColorProgressBar1.Value = ((ulong)(9ul));
            this.cysabexColorProgressBar1.Visible = false;
            // 
            // menu_Msg
            // 
            this.menu_Msg.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.删除消息ToolStripMenuItem,
            this.撤回消息ToolStripMenuItem,
            this.toolStripSeparator16,
            this.取消ToolStripMenuItem});
            this.menu_Msg.Name = "menu_Msg";
            this.menu_Msg.Size = new System.Drawing.Size(139, 82);
            // 
            // 删除消息ToolStripMenuItem
            // 
            this.删除消息ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("删除消息ToolStripMenuItem.Image")));
            this.删除消息ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.删除消息ToolStripMenuItem.Name = "删除消息ToolStripMenuItem";
            this.删除消息ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
            this.删除消息ToolStripMenuItem.Text = "消息删除";
            this.删除消息ToolStripMenuItem.Click += new System.EventHandler(this.删除消息ToolStripMenuItem_Click);
            // 
            // 撤回消息ToolStripMenuItem
            // 
            this.撤回消息ToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("撤回消息ToolStripMenuItem.Image")));
            this.撤回消息ToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.撤回消息ToolStripMenuItem.Name = "撤回消息ToolStripMenuItem";
            this.撤回消息ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
            this.撤回消息ToolStripMenuItem.Text = "撤回";
            this.撤回消息ToolStripMenuItem.Click += new System.EventHandler(this.撤回消息ToolStripMenuItem_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(135, 6);
            // 
            // 取消ToolStripMenuItem
            // 
            this.取消ToolStripMenuItem.Name = "取消ToolStripMenuItem";
            this.取消ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
            this.取消ToolStripMenuItem.Text = "取消";
            // 
            // UserMsgShortShowControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.cysabexColorProgressBar1);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "UserMsgShortShowControl";
            this.Size = new System.Drawing.Size(524, 590);
            this.Load += new System.EventHandler(this.UserMsgShortShowControl_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.menu_Msg.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label btn_PageDown;
        private System.Windows.Forms.Label btn_PageUp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comPages;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private BririTo.CysabexColorProgressBar cysabexColorProgressBar1;
        private System.Windows.Forms.ContextMenuStrip menu_Msg;
        private System.Windows.Forms.ToolStripMenuItem 删除消息ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 撤回消息ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripMenuItem 取消ToolStripMenuItem;
    }
}
