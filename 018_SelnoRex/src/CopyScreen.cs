/*
 * An invisible, maximized, topmost form that hands screen capture to CopyScreenTools.exe and
 * reports the result through DialogResult. On load it runs the tool with a unique temporary .jpg
 * path and waits for it to exit. If the file exists, the form copies the image into myimg and
 * deletes the file.
 */
namespace SelnoRex
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.IO;

    public class CopyScreen : Form
    {
        public Image myimg;
        private IContainer components = null;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 退出截屏ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 取消ToolStripMenuItem;
        private ToolStripMenuItem 截取ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 另存ToolStripMenuItem;
        private Button button1;
        private Button button2;

        public CopyScreen()
        {
            InitializeComponent();
        }

        private void CopyScreen_Load(object sender, EventArgs e)
        {
            runCopyScreen();
        }

        private void runCopyScreen()
        {
            // A GUID file name keeps each capture from overwriting another.
            string filepath = ClientStaticDataClass.GetUserTempFileFolder + @"\" + System.Guid.NewGuid().ToString("N") + ".jpg";

            ProcessStartInfo theReadStartInfo =
                new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CopyScreenTools.exe"));

            // The path is quoted so that spaces in the temp folder arrive as one argument.
            theReadStartInfo.Arguments = "\"" + filepath + "\"";

            Process p = Process.Start(theReadStartInfo);

            // The UI thread blocks here until the capture tool exits.
            p.WaitForExit();
            p.Dispose();

            if (File.Exists(filepath))
            {

                // Image.FromFile locks the file until the image is disposed. A full-size
                // GetThumbnailImage copy outlives the using block, so File.Delete can then
                // succeed.
                using (Image img = Image.FromFile(filepath))
                {
                    myimg = img.GetThumbnailImage(img.Width, img.Height, null, IntPtr.Zero);
                }
                File.Delete(filepath);
                // With the form shown modally, setting DialogResult closes it; OK means myimg
                // holds the capture.
                this.DialogResult = DialogResult.OK;
                return;
            }

            // If no file was written, the capture produced nothing, and the caller gets Cancel.
            this.DialogResult = DialogResult.Cancel;
        }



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
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.截取ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.另存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.退出截屏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.取消ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.截取ToolStripMenuItem,
            this.另存ToolStripMenuItem,
            this.toolStripSeparator2,
            this.退出截屏ToolStripMenuItem,
            this.toolStripSeparator1,
            this.取消ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(139, 112);
            // 
            // 截取ToolStripMenuItem
            // 
            this.截取ToolStripMenuItem.Name = "截取ToolStripMenuItem";
            this.截取ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
            this.截取ToolStripMenuItem.Text = "截取";
            // 
            // 另存ToolStripMenuItem
            // 
            this.另存ToolStripMenuItem.Name = "另存ToolStripMenuItem";
            this.另存ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
            this.另存ToolStripMenuItem.Text = "另存";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(135, 6);
            // 
            // 退出截屏ToolStripMenuItem
            // 
            this.退出截屏ToolStripMenuItem.Name = "退出截屏ToolStripMenuItem";
            this.退出截屏ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
            this.退出截屏ToolStripMenuItem.Text = "退出截屏";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(135, 6);
            // 
            // 取消ToolStripMenuItem
            // 
            this.取消ToolStripMenuItem.Name = "取消ToolStripMenuItem";
            this.取消ToolStripMenuItem.Size = new System.Drawing.Size(138, 24);
            this.取消ToolStripMenuItem.Text = "取消";
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(-13333, -12500);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 29);
            this.button1.TabIndex = 2;
            this.button1.Text = "退出";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(-1333, -1250);
            this.button2.Margin = new System.Windows.Forms.Padding(4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 29);
            this.button2.TabIndex = 3;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // CopyScreen
            // 
            this.AcceptButton = this.button2;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(951, 659);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CopyScreen";
            this.Opacity = 0D;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.CopyScreen_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
