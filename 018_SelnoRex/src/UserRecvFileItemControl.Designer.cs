namespace SelnoRex
{
    partial class UserRecvFileItemControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserRecvFileItemControl));
            this.cysabexColorProgressBar1 = new BririTo.CysabexColorProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panl_ShowImage = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_Recv = new System.Windows.Forms.Label();
            this.btn_SaveAs = new System.Windows.Forms.Label();
            this.btn_Close = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // cysabexColorProgressBar1
            // 
            this.cysabexColorProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cysabexColorProgressBar1.BackColor = System.Drawing.Color.Transparent;
            this.cysabexColorProgressBar1.BorderColor = System.Drawing.Color.LightSkyBlue;
            this.cysabexColorProgressBar1.Location = new System.Drawing.Point(3, 41);
            this.cysabexColorProgressBar1.Maximum = ((ulong)(100ul));
            this.cysabexColorProgressBar1.Minimum = ((ulong)(0ul));
            this.cysabexColorProgressBar1.Name = "cysabexColorProgressBar1";
            this.cysabexColorProgressBar1.Padding = new System.Windows.Forms.Padding(1);
            this.cysabexColorProgressBar1.CysabexProgressColor = System.Drawing.Color.White;
            this.cysabexColorProgressBar1.CysabexProgressImgae = ((System.Drawing.Image)(resources.GetObject("cysabexColorProgressBar1.CysabexProgressImgae")));
            this.cysabexColorProgressBar1.Size = new System.Drawing.Size(174, 9);
            this.cysabexColorProgressBar1.Step = ((ulong)(1ul));
            this.cysabexColorProgressBar1.TabIndex = 12;
            this.cysabexColorProgressBar1.Value = ((ulong)(0ul));
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(38, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "0.00M/0.00M";
            this.label3.Visible = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.AutoSize = true;
            this.btn_Cancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Cancel.ForeColor = System.Drawing.Color.Blue;
            this.btn_Cancel.Location = new System.Drawing.Point(142, 53);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(31, 13);
            this.btn_Cancel.TabIndex = 11;
            this.btn_Cancel.Text = "拒绝";
            this.btn_Cancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Cancel_MouseClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(38, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "文件名";
            // 
            // panl_ShowImage
            // 
            this.panl_ShowImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panl_ShowImage.BackgroundImage")));
            this.panl_ShowImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panl_ShowImage.Location = new System.Drawing.Point(3, 5);
            this.panl_ShowImage.Name = "panl_ShowImage";
            this.panl_ShowImage.Size = new System.Drawing.Size(32, 32);
            this.panl_ShowImage.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "速度:0.00/秒";
            this.label4.Visible = false;
            // 
            // btn_Recv
            // 
            this.btn_Recv.AutoSize = true;
            this.btn_Recv.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Recv.ForeColor = System.Drawing.Color.Blue;
            this.btn_Recv.Location = new System.Drawing.Point(0, 53);
            this.btn_Recv.Name = "btn_Recv";
            this.btn_Recv.Size = new System.Drawing.Size(31, 13);
            this.btn_Recv.TabIndex = 15;
            this.btn_Recv.Text = "接收";
            this.btn_Recv.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Recv_MouseClick);
            // 
            // btn_SaveAs
            // 
            this.btn_SaveAs.AutoSize = true;
            this.btn_SaveAs.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_SaveAs.ForeColor = System.Drawing.Color.Blue;
            this.btn_SaveAs.Location = new System.Drawing.Point(41, 53);
            this.btn_SaveAs.Name = "btn_SaveAs";
            this.btn_SaveAs.Size = new System.Drawing.Size(43, 13);
            this.btn_SaveAs.TabIndex = 16;
            this.btn_SaveAs.Text = "另存为";
            this.btn_SaveAs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_SaveAs_MouseClick);
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.AutoSize = true;
            this.btn_Close.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_Close.ForeColor = System.Drawing.Color.Blue;
            this.btn_Close.Location = new System.Drawing.Point(118, 25);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(55, 13);
            this.btn_Close.TabIndex = 17;
            this.btn_Close.Text = "下次再收";
            this.btn_Close.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Close_MouseClick);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 1;
            this.toolTip1.AutoPopDelay = 50000;
            this.toolTip1.InitialDelay = 1;
            this.toolTip1.ReshowDelay = 1;
            this.toolTip1.ShowAlways = true;
            // 
            // UserRecvFileItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_SaveAs);
            this.Controls.Add(this.btn_Recv);
            this.Controls.Add(this.cysabexColorProgressBar1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panl_ShowImage);
            this.Controls.Add(this.label4);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "UserRecvFileItemControl";
            this.Size = new System.Drawing.Size(181, 66);
            this.Load += new System.EventHandler(this.UserRecvFileItemControl_Load);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserRecvFileItemControl_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BririTo.CysabexColorProgressBar cysabexColorProgressBar1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label btn_Cancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panl_ShowImage;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label btn_Recv;
        private System.Windows.Forms.Label btn_SaveAs;
        private System.Windows.Forms.Label btn_Close;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
