using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Drawing;
using System.Drawing.Imaging;
using SelnoRex;


namespace SelnoRex
{
    partial class RemoteDesktopControl : UserControl
    {
        /// <summary>
        /// 设计器管理的组件容器。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.picMScreen = new System.Windows.Forms.PictureBox();
            this.txtKeyInput = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMScreen)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(57)))), ((int)(((byte)(71)))));
            this.panel1.Controls.Add(this.picMScreen);
            this.panel1.Controls.Add(this.txtKeyInput);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(304, 334);
            this.panel1.TabIndex = 3;
            this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picMScreen_MouseClick);
            this.panel1.SizeChanged += new System.EventHandler(this.panel1_SizeChanged);
            // 
            // picMScreen
            // 
            this.picMScreen.BackColor = System.Drawing.Color.DimGray;
            this.picMScreen.Cursor = System.Windows.Forms.Cursors.No;
            this.picMScreen.Location = new System.Drawing.Point(0, 0);
            this.picMScreen.Name = "picMScreen";
            this.picMScreen.Size = new System.Drawing.Size(300, 300);
            this.picMScreen.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picMScreen.TabIndex = 0;
            this.picMScreen.TabStop = false;
            this.picMScreen.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMScreen_MouseMove);
            this.picMScreen.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.picMScreen_MouseDoubleClick);
            this.picMScreen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picMScreen_MouseClick);
            this.picMScreen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMScreen_MouseDown);
            this.picMScreen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMScreen_MouseUp);
            this.picMScreen.SizeChanged += new System.EventHandler(this.panel1_SizeChanged);
            // 
            // txtKeyInput
            // 
            this.txtKeyInput.Location = new System.Drawing.Point(104, 233);
            this.txtKeyInput.Name = "txtKeyInput";
            this.txtKeyInput.ReadOnly = true;
            this.txtKeyInput.Size = new System.Drawing.Size(100, 21);
            this.txtKeyInput.TabIndex = 2;
            this.txtKeyInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKeyInput_KeyDown);
            this.txtKeyInput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtKeyInput_KeyUp);
            // 
            // RemoteDesktopControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "RemoteDesktopControl";
            this.Size = new System.Drawing.Size(304, 334);
            this.Load += new System.EventHandler(this.RemoteDesktopControl_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMScreen)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private Panel panel1;
        private PictureBox picMScreen;
        private TextBox txtKeyInput;
    }
}
