using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace BririTo.CysabexForm
{
    partial class CysabexStudioForm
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
            this.components = new System.ComponentModel.Container();
            this.captionMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.还原ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.移动MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.最小化ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.最大化ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.关闭ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panCaption = new BririTo.CysabexImagePanels();
            this.panlIcon = new BririTo.CysabexImagePanels();
            this.labText = new BririTo.CysabexLable();
            this.pan_ControlBox = new BririTo.CysabexImageFlowLayoutPanel();
            this.btnClose = new BririTo.CysabexImageButtons();
            this.btnNormal = new BririTo.CysabexImageButtons();
            this.btnMin = new BririTo.CysabexImageButtons();
            this.captionMenu.SuspendLayout();
            this.panCaption.SuspendLayout();
            this.pan_ControlBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // captionMenu
            // 
            this.captionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.还原ToolStripMenuItem,
            this.移动MToolStripMenuItem,
            this.最小化ToolStripMenuItem,
            this.最大化ToolStripMenuItem,
            this.toolStripSeparator1,
            this.关闭ToolStripMenuItem});
            this.captionMenu.Name = "captionMenu";
            this.captionMenu.Size = new System.Drawing.Size(139, 120);
            this.captionMenu.Opened += new System.EventHandler(this.captionMenu_Opened);
            // 
            // 还原ToolStripMenuItem
            // 
            this.还原ToolStripMenuItem.Name = "还原ToolStripMenuItem";
            this.还原ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.还原ToolStripMenuItem.Text = "还原(&R)";
            this.还原ToolStripMenuItem.Click += new System.EventHandler(this.还原ToolStripMenuItem_Click);
            // 
            // 移动MToolStripMenuItem
            // 
            this.移动MToolStripMenuItem.Enabled = false;
            this.移动MToolStripMenuItem.Name = "移动MToolStripMenuItem";
            this.移动MToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.移动MToolStripMenuItem.Text = "移动(&M)";
            // 
            // 最小化ToolStripMenuItem
            // 
            this.最小化ToolStripMenuItem.Name = "最小化ToolStripMenuItem";
            this.最小化ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.最小化ToolStripMenuItem.Text = "最小化(&N)";
            this.最小化ToolStripMenuItem.Click += new System.EventHandler(this.最小化ToolStripMenuItem_Click);
            // 
            // 最大化ToolStripMenuItem
            // 
            this.最大化ToolStripMenuItem.Name = "最大化ToolStripMenuItem";
            this.最大化ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.最大化ToolStripMenuItem.Text = "最大化(&X)";
            this.最大化ToolStripMenuItem.Click += new System.EventHandler(this.最大化ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(135, 6);
            // 
            // 关闭ToolStripMenuItem
            // 
            this.关闭ToolStripMenuItem.Name = "关闭ToolStripMenuItem";
            this.关闭ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
            this.关闭ToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.关闭ToolStripMenuItem.Text = "关闭";
            this.关闭ToolStripMenuItem.Click += new System.EventHandler(this.关闭ToolStripMenuItem_Click);
            // 
            // panCaption
            // 
            this.panCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panCaption.BackColor = System.Drawing.Color.Transparent;
            this.panCaption.ContextMenuStrip = this.captionMenu;
            this.panCaption.Controls.Add(this.panlIcon);
            this.panCaption.Controls.Add(this.labText);
            this.panCaption.Controls.Add(this.pan_ControlBox);
            this.panCaption.Cursor = System.Windows.Forms.Cursors.Default;
            this.panCaption.IsFull = false;
            this.panCaption.Location = new System.Drawing.Point(5, 1);
            this.panCaption.Name = "panCaption";
            this.panCaption.CysabexAutoSize = true;
            this.panCaption.CysabexBackImage = null;
            this.panCaption.Size = new System.Drawing.Size(185, 24);
            this.panCaption.TabIndex = 4;
            this.panCaption.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panCaption_MouseDoubleClick);
            this.panCaption.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panCaption_MouseMove);
            this.panCaption.Resize += new System.EventHandler(this.panCaption_Resize);
            // 
            // panlIcon
            // 
            this.panlIcon.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.panlIcon.BackColor = System.Drawing.Color.Transparent;
            this.panlIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panlIcon.IsFull = false;
            this.panlIcon.Location = new System.Drawing.Point(3, 3);
            this.panlIcon.Name = "panlIcon";
            this.panlIcon.CysabexAutoSize = false;
            this.panlIcon.CysabexBackImage = null;
            this.panlIcon.Size = new System.Drawing.Size(16, 16);
            this.panlIcon.TabIndex = 0;
            this.panlIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panlIcon_MouseClick);
            this.panlIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panlIcon_MouseDoubleClick);
            // 
            // labText
            // 
            this.labText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labText.AutoSize = true;
            this.labText.BackColor = System.Drawing.Color.Transparent;
            this.labText.Location = new System.Drawing.Point(25, 5);
            this.labText.Name = "labText";
            this.labText.Size = new System.Drawing.Size(53, 12);
            this.labText.TabIndex = 14;
            this.labText.Text = "窗体标题";
            this.labText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panCaption_MouseDoubleClick);
            this.labText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panCaption_MouseMove);
            // 
            // pan_ControlBox
            // 
            this.pan_ControlBox.Controls.Add(this.btnClose);
            this.pan_ControlBox.Controls.Add(this.btnNormal);
            this.pan_ControlBox.Controls.Add(this.btnMin);
            this.pan_ControlBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.pan_ControlBox.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pan_ControlBox.Location = new System.Drawing.Point(100, 0);
            this.pan_ControlBox.Name = "pan_ControlBox";
            this.pan_ControlBox.CysabexBackImage = null;
            this.pan_ControlBox.Size = new System.Drawing.Size(85, 24);
            this.pan_ControlBox.TabIndex = 18;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.Location = new System.Drawing.Point(68, 0);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.MouseLeaveImage = null;
            this.btnClose.MouseMoveImage = null;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(17, 15);
            this.btnClose.TabIndex = 16;
            this.btnClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnClose_MouseClick);
            // 
            // btnNormal
            // 
            this.btnNormal.BackColor = System.Drawing.Color.Transparent;
            this.btnNormal.Location = new System.Drawing.Point(51, 0);
            this.btnNormal.Margin = new System.Windows.Forms.Padding(0);
            this.btnNormal.MouseLeaveImage = null;
            this.btnNormal.MouseMoveImage = null;
            this.btnNormal.Name = "btnNormal";
            this.btnNormal.Size = new System.Drawing.Size(17, 15);
            this.btnNormal.TabIndex = 15;
            this.btnNormal.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnNormal_MouseClick);
            // 
            // btnMin
            // 
            this.btnMin.BackColor = System.Drawing.Color.Transparent;
            this.btnMin.Location = new System.Drawing.Point(34, 0);
            this.btnMin.Margin = new System.Windows.Forms.Padding(0);
            this.btnMin.MouseLeaveImage = null;
            this.btnMin.MouseMoveImage = null;
            this.btnMin.Name = "btnMin";
            this.btnMin.Size = new System.Drawing.Size(17, 15);
            this.btnMin.TabIndex = 5;
            this.btnMin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnMin_MouseClick);
            // 
            // CysabexStudioForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(194, 160);
            this.Controls.Add(this.panCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CysabexStudioForm";
            this.Padding = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.Text = "CysabexForm";
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CysabexForm_MouseMove);
            this.Resize += new System.EventHandler(this.CysabexForm_Resize);
            this.MouseLeave += new System.EventHandler(this.CysabexForm_MouseLeave);
            this.TextChanged += new System.EventHandler(this.CysabexForm_TextChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CysabexForm_Paint);
            this.Load += new System.EventHandler(this.CysabexForm_Load);
            this.SizeChanged += new System.EventHandler(this.CysabexForm_SizeChanged);
            this.captionMenu.ResumeLayout(false);
            this.panCaption.ResumeLayout(false);
            this.panCaption.PerformLayout();
            this.pan_ControlBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CysabexImagePanels panCaption;
        private CysabexImagePanels panlIcon;
        private CysabexLable labText;
        private ContextMenuStrip captionMenu;
        private ToolStripMenuItem 还原ToolStripMenuItem;
        private ToolStripMenuItem 移动MToolStripMenuItem;
        private ToolStripMenuItem 最小化ToolStripMenuItem;
        private ToolStripMenuItem 最大化ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 关闭ToolStripMenuItem;
        private CysabexImageButtons btnMin;
        private CysabexImageButtons btnNormal;
        private CysabexImageButtons btnClose;
        private CysabexImageFlowLayoutPanel pan_ControlBox;
    }
}
