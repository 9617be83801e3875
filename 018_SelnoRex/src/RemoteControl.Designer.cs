using System;
using System.Windows.Forms;

namespace SelnoRex
{
    partial class RemoteControl
    {
        /// <summary>
        /// 设计器管理的组件容器。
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lnkRemoteCloseConnect = new System.Windows.Forms.LinkLabel();
            this.lnkRemoteControl = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.linkStopControl = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lnkRemoteCloseConnect
            // 
            this.lnkRemoteCloseConnect.AutoSize = true;
            this.lnkRemoteCloseConnect.Location = new System.Drawing.Point(3, 44);
            this.lnkRemoteCloseConnect.Name = "lnkRemoteCloseConnect";
            this.lnkRemoteCloseConnect.Padding = new System.Windows.Forms.Padding(0, 9, 0, 0);
            this.lnkRemoteCloseConnect.Size = new System.Drawing.Size(79, 22);
            this.lnkRemoteCloseConnect.TabIndex = 115;
            this.lnkRemoteCloseConnect.TabStop = true;
            this.lnkRemoteCloseConnect.Text = "关闭远程协助";
            this.lnkRemoteCloseConnect.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lnkRemoteCloseConnect_MouseClick);
            // 
            // lnkRemoteControl
            // 
            this.lnkRemoteControl.AutoSize = true;
            this.lnkRemoteControl.Location = new System.Drawing.Point(3, 0);
            this.lnkRemoteControl.Name = "lnkRemoteControl";
            this.lnkRemoteControl.Padding = new System.Windows.Forms.Padding(0, 9, 0, 0);
            this.lnkRemoteControl.Size = new System.Drawing.Size(55, 22);
            this.lnkRemoteControl.TabIndex = 114;
            this.lnkRemoteControl.TabStop = true;
            this.lnkRemoteControl.Text = "允许控制";
            this.lnkRemoteControl.Visible = false;
            this.lnkRemoteControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lnkRemoteControl_MouseClick);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.lnkRemoteControl);
            this.flowLayoutPanel1.Controls.Add(this.linkStopControl);
            this.flowLayoutPanel1.Controls.Add(this.lnkRemoteCloseConnect);
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.btnCancel);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 8);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(135, 290);
            this.flowLayoutPanel1.TabIndex = 116;
            // 
            // linkStopControl
            // 
            this.linkStopControl.AutoSize = true;
            this.linkStopControl.Enabled = false;
            this.linkStopControl.Location = new System.Drawing.Point(3, 22);
            this.linkStopControl.Name = "linkStopControl";
            this.linkStopControl.Padding = new System.Windows.Forms.Padding(0, 9, 0, 0);
            this.linkStopControl.Size = new System.Drawing.Size(55, 22);
            this.linkStopControl.TabIndex = 116;
            this.linkStopControl.TabStop = true;
            this.linkStopControl.Text = "停止受控";
            this.linkStopControl.Visible = false;
            this.linkStopControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.linkStopControl_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 66);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
            this.label1.Size = new System.Drawing.Size(91, 34);
            this.label1.TabIndex = 117;
            this.label1.Text = "远程协助\r\n等待对方回应...";
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(3, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Padding = new System.Windows.Forms.Padding(0, 9, 0, 0);
            this.btnCancel.Size = new System.Drawing.Size(31, 22);
            this.btnCancel.TabIndex = 118;
            this.btnCancel.TabStop = true;
            this.btnCancel.Text = "取消";
            this.btnCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnCancel_MouseClick);
            // 
            // RemoteControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "RemoteControl";
            this.Size = new System.Drawing.Size(149, 428);
            this.Load += new System.EventHandler(this.RemoteControl_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private LinkLabel lnkRemoteCloseConnect;
        private LinkLabel lnkRemoteControl;
        private FlowLayoutPanel flowLayoutPanel1;
        private LinkLabel linkStopControl;
        private Label label1;
        private LinkLabel btnCancel;
    }
}
