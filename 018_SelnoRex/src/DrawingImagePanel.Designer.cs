namespace SelnoRex
{
    partial class DrawingImagePanel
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawingImagePanel));
            this.btn_Ok = new System.Windows.Forms.LinkLabel();
            this.btn_Close = new System.Windows.Forms.LinkLabel();
            this.cysabexDrawingPanel1 = new BririTo.CysabexDrawingPanel();
            this.cysabexImagePanels1 = new BririTo.CysabexImagePanels();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cysabexImageFlatPanel1 = new BririTo.CysabexImageFlatPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.cysabexImagePanels1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Ok
            // 
            this.btn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Ok.AutoSize = true;
            this.btn_Ok.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_Ok.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_Ok.Location = new System.Drawing.Point(725, 548);
            this.btn_Ok.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(36, 17);
            this.btn_Ok.TabIndex = 127;
            this.btn_Ok.TabStop = true;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btn_Ok_LinkClicked);
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.AutoSize = true;
            this.btn_Close.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_Close.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.btn_Close.Location = new System.Drawing.Point(777, 548);
            this.btn_Close.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(36, 17);
            this.btn_Close.TabIndex = 128;
            this.btn_Close.TabStop = true;
            this.btn_Close.Text = "取消";
            this.btn_Close.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btn_Close_LinkClicked);
            // 
            // cysabexDrawingPanel1
            // 
            this.cysabexDrawingPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(161)))), ((int)(((byte)(211)))));
            this.cysabexDrawingPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cysabexDrawingPanel1.Location = new System.Drawing.Point(0, 30);
            this.cysabexDrawingPanel1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.cysabexDrawingPanel1.Name = "cysabexDrawingPanel1";
            this.cysabexDrawingPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.cysabexDrawingPanel1.Size = new System.Drawing.Size(827, 544);
            this.cysabexDrawingPanel1.SourceImage = null;
            this.cysabexDrawingPanel1.TabIndex = 0;
            // 
            // cysabexImagePanels1
            // 
            this.cysabexImagePanels1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cysabexImagePanels1.Controls.Add(this.panel2);
            this.cysabexImagePanels1.Controls.Add(this.panel1);
            this.cysabexImagePanels1.Controls.Add(this.cysabexImageFlatPanel1);
            this.cysabexImagePanels1.Controls.Add(this.label1);
            this.cysabexImagePanels1.Dock = System.Windows.Forms.DockStyle.Top;
            this.cysabexImagePanels1.IsFull = false;
            this.cysabexImagePanels1.Location = new System.Drawing.Point(0, 0);
            this.cysabexImagePanels1.Margin = new System.Windows.Forms.Padding(4);
            this.cysabexImagePanels1.Name = "cysabexImagePanels1";
            this.cysabexImagePanels1.CysabexAutoSize = false;
            this.cysabexImagePanels1.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("cysabexImagePanels1.CysabexBackImage")));
            this.cysabexImagePanels1.Size = new System.Drawing.Size(827, 30);
            this.cysabexImagePanels1.TabIndex = 130;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(161)))), ((int)(((byte)(211)))));
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1, 30);
            this.panel2.TabIndex = 131;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(41)))), ((int)(((byte)(161)))), ((int)(((byte)(211)))));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(826, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 30);
            this.panel1.TabIndex = 130;
            // 
            // cysabexImageFlatPanel1
            // 
            this.cysabexImageFlatPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cysabexImageFlatPanel1.BackColor = System.Drawing.Color.Transparent;
            this.cysabexImageFlatPanel1.BackColor_MouseLever = System.Drawing.Color.Black;
            this.cysabexImageFlatPanel1.BackColor_MouseMove = System.Drawing.Color.Black;
            this.cysabexImageFlatPanel1.Location = new System.Drawing.Point(794, 4);
            this.cysabexImageFlatPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.cysabexImageFlatPanel1.Name = "cysabexImageFlatPanel1";
            this.cysabexImageFlatPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.cysabexImageFlatPanel1.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("cysabexImageFlatPanel1.CysabexBackImage")));
            this.cysabexImageFlatPanel1.CysabexBorderColor = System.Drawing.Color.White;
            this.cysabexImageFlatPanel1.Size = new System.Drawing.Size(27, 25);
            this.cysabexImageFlatPanel1.TabIndex = 21;
            this.cysabexImageFlatPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cysabexImageFlatPanel1_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 8);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 17);
            this.label1.TabIndex = 129;
            this.label1.Text = "绘图板";
            // 
            // DrawingImagePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.LightSlateGray;
            this.CancelButton = this.btn_Close;
            this.ClientSize = new System.Drawing.Size(827, 574);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.cysabexDrawingPanel1);
            this.Controls.Add(this.cysabexImagePanels1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DrawingImagePanel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.DrawingImagePanel_Load);
            this.cysabexImagePanels1.ResumeLayout(false);
            this.cysabexImagePanels1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BririTo.CysabexDrawingPanel cysabexDrawingPanel1;
        private System.Windows.Forms.LinkLabel btn_Ok;
        private System.Windows.Forms.LinkLabel btn_Close;
        private System.Windows.Forms.Label label1;
        private BririTo.CysabexImagePanels cysabexImagePanels1;
        private BririTo.CysabexImageFlatPanel cysabexImageFlatPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
