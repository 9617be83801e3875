namespace SelnoRex
{
	partial class CysabexVoiceControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CysabexVoiceControl));
            this.btn_Accept = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Refuse = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_Sender = new System.Windows.Forms.Panel();
            this.pan_Recver = new System.Windows.Forms.Panel();
            this.pan_Voice = new System.Windows.Forms.Panel();
            this.tkSoundOut = new System.Windows.Forms.TrackBar();
            this.btn_Close = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tkSoundInPause = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel_Sender.SuspendLayout();
            this.pan_Recver.SuspendLayout();
            this.pan_Voice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkSoundOut)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Accept
            // 
            this.btn_Accept.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Accept.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_Accept.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Accept.Image = ((System.Drawing.Image)(resources.GetObject("btn_Accept.Image")));
            this.btn_Accept.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_Accept.Location = new System.Drawing.Point(52, 81);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new System.Drawing.Size(70, 23);
            this.btn_Accept.TabIndex = 0;
            this.btn_Accept.Text = "接受  ";
            this.btn_Accept.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Accept.UseVisualStyleBackColor = false;
            this.btn_Accept.Click += new System.EventHandler(this.btn_Accept_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Cancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
            this.btn_Cancel.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_Cancel.Location = new System.Drawing.Point(52, 73);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "取消  ";
            this.btn_Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Refuse
            // 
            this.btn_Refuse.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Refuse.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_Refuse.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Refuse.Image = ((System.Drawing.Image)(resources.GetObject("btn_Refuse.Image")));
            this.btn_Refuse.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_Refuse.Location = new System.Drawing.Point(52, 115);
            this.btn_Refuse.Name = "btn_Refuse";
            this.btn_Refuse.Size = new System.Drawing.Size(70, 23);
            this.btn_Refuse.TabIndex = 2;
            this.btn_Refuse.Text = "拒绝  ";
            this.btn_Refuse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Refuse.UseVisualStyleBackColor = false;
            this.btn_Refuse.Click += new System.EventHandler(this.btn_Refuse_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.panel_Sender);
            this.flowLayoutPanel1.Controls.Add(this.pan_Recver);
            this.flowLayoutPanel1.Controls.Add(this.pan_Voice);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(186, 439);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // panel_Sender
            // 
            this.panel_Sender.Controls.Add(this.label2);
            this.panel_Sender.Controls.Add(this.btn_Cancel);
            this.panel_Sender.Location = new System.Drawing.Point(3, 3);
            this.panel_Sender.Name = "panel_Sender";
            this.panel_Sender.Size = new System.Drawing.Size(177, 107);
            this.panel_Sender.TabIndex = 0;
            this.panel_Sender.Visible = false;
            // 
            // pan_Recver
            // 
            this.pan_Recver.Controls.Add(this.label3);
            this.pan_Recver.Controls.Add(this.btn_Refuse);
            this.pan_Recver.Controls.Add(this.btn_Accept);
            this.pan_Recver.Location = new System.Drawing.Point(3, 116);
            this.pan_Recver.Name = "pan_Recver";
            this.pan_Recver.Size = new System.Drawing.Size(177, 149);
            this.pan_Recver.TabIndex = 1;
            this.pan_Recver.Visible = false;
            // 
            // pan_Voice
            // 
            this.pan_Voice.Controls.Add(this.label4);
            this.pan_Voice.Controls.Add(this.label1);
            this.pan_Voice.Controls.Add(this.tkSoundInPause);
            this.pan_Voice.Controls.Add(this.tkSoundOut);
            this.pan_Voice.Controls.Add(this.btn_Close);
            this.pan_Voice.Location = new System.Drawing.Point(3, 271);
            this.pan_Voice.Name = "pan_Voice";
            this.pan_Voice.Size = new System.Drawing.Size(177, 168);
            this.pan_Voice.TabIndex = 2;
            this.pan_Voice.Visible = false;
            // 
            // tkSoundOut
            // 
            this.tkSoundOut.Location = new System.Drawing.Point(48, 63);
            this.tkSoundOut.Name = "tkSoundOut";
            this.tkSoundOut.Size = new System.Drawing.Size(82, 42);
            this.tkSoundOut.TabIndex = 123;
            this.tkSoundOut.TabStop = false;
            this.tkSoundOut.Value = 4;
            this.tkSoundOut.Scroll += new System.EventHandler(this.tkSoundOut_Scroll);
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btn_Close.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btn_Close.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_Close.Image = ((System.Drawing.Image)(resources.GetObject("btn_Close.Image")));
            this.btn_Close.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_Close.Location = new System.Drawing.Point(52, 135);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(70, 23);
            this.btn_Close.TabIndex = 2;
            this.btn_Close.Text = "挂断  ";
            this.btn_Close.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_Close.UseVisualStyleBackColor = false;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 125;
            this.label1.Text = "音量:";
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
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(115, 26);
            this.label3.TabIndex = 127;
            this.label3.Text = "对方发启语音请求，\r\n等待您的回应....";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(115, 13);
            this.label4.TabIndex = 128;
            this.label4.Text = "正在进行语音通讯...";
            // 
            // tkSoundInPause
            // 
            this.tkSoundInPause.AutoSize = true;
            this.tkSoundInPause.BackColor = System.Drawing.Color.Transparent;
            this.tkSoundInPause.Location = new System.Drawing.Point(54, 100);
            this.tkSoundInPause.Name = "tkSoundInPause";
            this.tkSoundInPause.Size = new System.Drawing.Size(50, 17);
            this.tkSoundInPause.TabIndex = 124;
            this.tkSoundInPause.TabStop = false;
            this.tkSoundInPause.Text = "静音";
            this.tkSoundInPause.UseVisualStyleBackColor = false;
            this.tkSoundInPause.CheckedChanged += new System.EventHandler(this.tkSoundInPause_CheckedChanged);
            // 
            // CysabexVoiceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "CysabexVoiceControl";
            this.Size = new System.Drawing.Size(186, 439);
            this.Load += new System.EventHandler(this.CysabexVoiceControl_Load);
            this.SizeChanged += new System.EventHandler(this.CysabexVoiceControl_SizeChanged);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panel_Sender.ResumeLayout(false);
            this.panel_Sender.PerformLayout();
            this.pan_Recver.ResumeLayout(false);
            this.pan_Recver.PerformLayout();
            this.pan_Voice.ResumeLayout(false);
            this.pan_Voice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkSoundOut)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button btn_Accept;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_Refuse;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Panel panel_Sender;
		private System.Windows.Forms.Panel pan_Recver;
		private System.Windows.Forms.Panel pan_Voice;
		private System.Windows.Forms.Button btn_Close;
		private System.Windows.Forms.TrackBar tkSoundOut;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox tkSoundInPause;
	}
}
