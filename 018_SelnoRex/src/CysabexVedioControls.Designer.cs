namespace SelnoRex
{
    partial class CysabexVedioControls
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CysabexVedioControls));
            this.Camera_Window = new CysabexCamCapture.CameraWindow();
            this.cysabexImagePanels2 = new BririTo.CysabexImagePanels();
            this.UserShowImage = new System.Windows.Forms.PictureBox();
            this.btnSaveImage = new BririTo.CysabexImageFlatPanel();
            this.cysabexImagePanels3 = new BririTo.CysabexImagePanels();
            this.MyPhoto = new System.Windows.Forms.PictureBox();
            this.cysabexImageFlatPanel1 = new BririTo.CysabexImageFlatPanel();
            this.btn_Close = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tkSoundOut = new System.Windows.Forms.TrackBar();
            this.tkSoundInPause = new System.Windows.Forms.CheckBox();
            this.pan_Vedio = new System.Windows.Forms.Panel();
            this.btn_SelectVedio = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_Sender = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.pan_Recver = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_Refuse = new System.Windows.Forms.Button();
            this.btn_Accept = new System.Windows.Forms.Button();
            this.cysabexImagePanels2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UserShowImage)).BeginInit();
            this.cysabexImagePanels3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MyPhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkSoundOut)).BeginInit();
            this.pan_Vedio.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel_Sender.SuspendLayout();
            this.pan_Recver.SuspendLayout();
            this.SuspendLayout();
            // 
            // Camera_Window
            // 
            this.Camera_Window.Camera = null;
            this.Camera_Window.Location = new System.Drawing.Point(0, 0);
            this.Camera_Window.Name = "Camera_Window";
            this.Camera_Window.TabIndex = 0;
            this.Camera_Window.ImageCaptured += new CysabexCamCapture.CameraWindow.CysabexCamCapturesEventHandler(this.Camera_Window_ImageCaptured);
            // 
            // cysabexImagePanels2
            // 
            this.cysabexImagePanels2.BackColor = System.Drawing.Color.Transparent;
            this.cysabexImagePanels2.Controls.Add(this.UserShowImage);
            this.cysabexImagePanels2.IsFull = false;
            this.cysabexImagePanels2.Location = new System.Drawing.Point(4, 3);
            this.cysabexImagePanels2.Name = "cysabexImagePanels2";
            this.cysabexImagePanels2.CysabexAutoSize = false;
            this.cysabexImagePanels2.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("cysabexImagePanels2.CysabexBackImage")));
            this.cysabexImagePanels2.Size = new System.Drawing.Size(300, 230);
            this.cysabexImagePanels2.TabIndex = 128;
            // 
            // UserShowImage
            // 
            this.UserShowImage.BackColor = System.Drawing.Color.DimGray;
            this.UserShowImage.Location = new System.Drawing.Point(4, 4);
            this.UserShowImage.Name = "UserShowImage";
            this.UserShowImage.Size = new System.Drawing.Size(290, 220);
            this.UserShowImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.UserShowImage.TabIndex = 125;
            this.UserShowImage.TabStop = false;
            // 
            // btnSaveImage
            // 
            this.btnSaveImage.BackColor = System.Drawing.Color.Transparent;
            this.btnSaveImage.BackColor_MouseLever = System.Drawing.Color.Black;
            this.btnSaveImage.BackColor_MouseMove = System.Drawing.Color.Black;
            this.btnSaveImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveImage.BackgroundImage")));
            this.btnSaveImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSaveImage.Location = new System.Drawing.Point(281, 230);
            this.btnSaveImage.Name = "btnSaveImage";
            this.btnSaveImage.CysabexBackImage = null;
            this.btnSaveImage.CysabexBorderColor = System.Drawing.Color.DarkOliveGreen;
            this.btnSaveImage.Size = new System.Drawing.Size(18, 18);
            this.btnSaveImage.TabIndex = 134;
            this.btnSaveImage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnSaveImage_MouseClick);
            // 
            // cysabexImagePanels3
            // 
            this.cysabexImagePanels3.BackColor = System.Drawing.Color.Transparent;
            this.cysabexImagePanels3.Controls.Add(this.MyPhoto);
            this.cysabexImagePanels3.IsFull = false;
            this.cysabexImagePanels3.Location = new System.Drawing.Point(143, 255);
            this.cysabexImagePanels3.Name = "cysabexImagePanels3";
            this.cysabexImagePanels3.CysabexAutoSize = false;
            this.cysabexImagePanels3.CysabexBackImage = ((System.Drawing.Image)(resources.GetObject("cysabexImagePanels3.CysabexBackImage")));
            this.cysabexImagePanels3.Size = new System.Drawing.Size(160, 130);
            this.cysabexImagePanels3.TabIndex = 129;
            // 
            // MyPhoto
            // 
            this.MyPhoto.BackColor = System.Drawing.Color.Gainsboro;
            this.MyPhoto.Location = new System.Drawing.Point(5, 5);
            this.MyPhoto.Name = "MyPhoto";
            this.MyPhoto.Size = new System.Drawing.Size(150, 120);
            this.MyPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.MyPhoto.TabIndex = 113;
            this.MyPhoto.TabStop = false;
            // 
            // cysabexImageFlatPanel1
            // 
            this.cysabexImageFlatPanel1.BackColor = System.Drawing.Color.Transparent;
            this.cysabexImageFlatPanel1.BackColor_MouseLever = System.Drawing.Color.Black;
            this.cysabexImageFlatPanel1.BackColor_MouseMove = System.Drawing.Color.Black;
            this.cysabexImageFlatPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cysabexImageFlatPanel1.BackgroundImage")));
            this.cysabexImageFlatPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.cysabexImageFlatPanel1.Location = new System.Drawing.Point(281, 383);
            this.cysabexImageFlatPanel1.Name = "cysabexImageFlatPanel1";
            this.cysabexImageFlatPanel1.CysabexBackImage = null;
            this.cysabexImageFlatPanel1.CysabexBorderColor = System.Drawing.Color.DarkOliveGreen;
            this.cysabexImageFlatPanel1.Size = new System.Drawing.Size(18, 18);
            this.cysabexImageFlatPanel1.TabIndex = 135;
            this.cysabexImageFlatPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cysabexImageFlatPanel1_MouseClick);
            // 
            // btn_Close
            // 
            this.btn_Close.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_Close.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Close.Image = ((System.Drawing.Image)(resources.GetObject("btn_Close.Image")));
            this.btn_Close.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_Close.Location = new System.Drawing.Point(39, 357);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(70, 23);
            this.btn_Close.TabIndex = 130;
            this.btn_Close.Text = "挂断  ";
            this.btn_Close.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 270);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 132;
            this.label1.Text = "音量:";
            // 
            // tkSoundOut
            // 
            this.tkSoundOut.Location = new System.Drawing.Point(42, 267);
            this.tkSoundOut.Name = "tkSoundOut";
            this.tkSoundOut.Size = new System.Drawing.Size(82, 45);
            this.tkSoundOut.TabIndex = 131;
            this.tkSoundOut.TabStop = false;
            this.tkSoundOut.Value = 4;
            this.tkSoundOut.Scroll += new System.EventHandler(this.tkSoundOut_Scroll);
            // 
            // tkSoundInPause
            // 
            this.tkSoundInPause.AutoSize = true;
            this.tkSoundInPause.BackColor = System.Drawing.Color.Transparent;
            this.tkSoundInPause.Location = new System.Drawing.Point(12, 314);
            this.tkSoundInPause.Name = "tkSoundInPause";
            this.tkSoundInPause.Size = new System.Drawing.Size(50, 17);
            this.tkSoundInPause.TabIndex = 133;
            this.tkSoundInPause.TabStop = false;
            this.tkSoundInPause.Text = "静音";
            this.tkSoundInPause.UseVisualStyleBackColor = false;
            this.tkSoundInPause.CheckedChanged += new System.EventHandler(this.tkSoundInPause_CheckedChanged);
            // 
            // pan_Vedio
            // 
            this.pan_Vedio.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pan_Vedio.Controls.Add(this.btnSaveImage);
            this.pan_Vedio.Controls.Add(this.cysabexImageFlatPanel1);
            this.pan_Vedio.Controls.Add(this.btn_SelectVedio);
            this.pan_Vedio.Controls.Add(this.cysabexImagePanels2);
            this.pan_Vedio.Controls.Add(this.tkSoundInPause);
            this.pan_Vedio.Controls.Add(this.cysabexImagePanels3);
            this.pan_Vedio.Controls.Add(this.label1);
            this.pan_Vedio.Controls.Add(this.btn_Close);
            this.pan_Vedio.Controls.Add(this.tkSoundOut);
            this.pan_Vedio.Location = new System.Drawing.Point(0, 268);
            this.pan_Vedio.Margin = new System.Windows.Forms.Padding(0);
            this.pan_Vedio.Name = "pan_Vedio";
            this.pan_Vedio.Size = new System.Drawing.Size(306, 1200);
            this.pan_Vedio.TabIndex = 4;
            this.pan_Vedio.Visible = false;
            // 
            // btn_SelectVedio
            // 
            this.btn_SelectVedio.AutoSize = true;
            this.btn_SelectVedio.Location = new System.Drawing.Point(5, 236);
            this.btn_SelectVedio.Name = "btn_SelectVedio";
            this.btn_SelectVedio.Size = new System.Drawing.Size(55, 13);
            this.btn_SelectVedio.TabIndex = 6;
            this.btn_SelectVedio.TabStop = true;
            this.btn_SelectVedio.Text = "视频设备";
            this.btn_SelectVedio.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_SelectVedio_MouseClick);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.Add(this.panel_Sender);
            this.flowLayoutPanel1.Controls.Add(this.pan_Recver);
            this.flowLayoutPanel1.Controls.Add(this.pan_Vedio);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(310, 456);
            this.flowLayoutPanel1.TabIndex = 5;
            this.flowLayoutPanel1.SizeChanged += new System.EventHandler(this.flowLayoutPanel1_SizeChanged);
            // 
            // panel_Sender
            // 
            this.panel_Sender.Controls.Add(this.label2);
            this.panel_Sender.Controls.Add(this.btn_Cancel);
            this.panel_Sender.Location = new System.Drawing.Point(0, 3);
            this.panel_Sender.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.panel_Sender.Name = "panel_Sender";
            this.panel_Sender.Size = new System.Drawing.Size(303, 107);
            this.panel_Sender.TabIndex = 5;
            this.panel_Sender.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 13);
            this.label2.TabIndex = 126;
            this.label2.Text = "等待对方接受请求...";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Cancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
            this.btn_Cancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_Cancel.Location = new System.Drawing.Point(34, 73);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "取消  ";
            this.btn_Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // pan_Recver
            // 
            this.pan_Recver.Controls.Add(this.label3);
            this.pan_Recver.Controls.Add(this.btn_Refuse);
            this.pan_Recver.Controls.Add(this.btn_Accept);
            this.pan_Recver.Location = new System.Drawing.Point(0, 116);
            this.pan_Recver.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.pan_Recver.Name = "pan_Recver";
            this.pan_Recver.Size = new System.Drawing.Size(306, 149);
            this.pan_Recver.TabIndex = 6;
            this.pan_Recver.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(203, 13);
            this.label3.TabIndex = 127;
            this.label3.Text = "对方发启视频请求，等待您的回应....";
            // 
            // btn_Refuse
            // 
            this.btn_Refuse.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Refuse.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_Refuse.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Refuse.Image = ((System.Drawing.Image)(resources.GetObject("btn_Refuse.Image")));
            this.btn_Refuse.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_Refuse.Location = new System.Drawing.Point(124, 79);
            this.btn_Refuse.Name = "btn_Refuse";
            this.btn_Refuse.Size = new System.Drawing.Size(70, 23);
            this.btn_Refuse.TabIndex = 2;
            this.btn_Refuse.Text = "拒绝  ";
            this.btn_Refuse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Refuse.UseVisualStyleBackColor = false;
            this.btn_Refuse.Click += new System.EventHandler(this.btn_Refuse_Click);
            // 
            // btn_Accept
            // 
            this.btn_Accept.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Accept.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_Accept.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Accept.Image = ((System.Drawing.Image)(resources.GetObject("btn_Accept.Image")));
            this.btn_Accept.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_Accept.Location = new System.Drawing.Point(34, 79);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new System.Drawing.Size(70, 23);
            this.btn_Accept.TabIndex = 0;
            this.btn_Accept.Text = "接受  ";
            this.btn_Accept.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Accept.UseVisualStyleBackColor = false;
            this.btn_Accept.Click += new System.EventHandler(this.btn_Accept_Click);
            // 
            // CysabexVedioControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "CysabexVedioControls";
            this.Size = new System.Drawing.Size(310, 456);
            this.Load += new System.EventHandler(this.CysabexVedioControls_Load);
            this.cysabexImagePanels2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UserShowImage)).EndInit();
            this.cysabexImagePanels3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MyPhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tkSoundOut)).EndInit();
            this.pan_Vedio.ResumeLayout(false);
            this.pan_Vedio.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel_Sender.ResumeLayout(false);
            this.panel_Sender.PerformLayout();
            this.pan_Recver.ResumeLayout(false);
            this.pan_Recver.PerformLayout();
            this.ResumeLayout(false);

        }

        private CysabexCamCapture.CameraWindow Camera_Window;
        private BririTo.CysabexImagePanels cysabexImagePanels2;
        private System.Windows.Forms.PictureBox UserShowImage;
        private BririTo.CysabexImagePanels cysabexImagePanels3;
        private System.Windows.Forms.PictureBox MyPhoto;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar tkSoundOut;
        private System.Windows.Forms.CheckBox tkSoundInPause;
        private BririTo.CysabexImageFlatPanel btnSaveImage;
        private System.Windows.Forms.Panel pan_Vedio;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel_Sender;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Panel pan_Recver;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_Refuse;
        private System.Windows.Forms.Button btn_Accept;
        private System.Windows.Forms.LinkLabel btn_SelectVedio;
        private BririTo.CysabexImageFlatPanel cysabexImageFlatPanel1;
    }
}
