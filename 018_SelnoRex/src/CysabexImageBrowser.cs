/*
 * Shows an empty borderless window: construction only lays out a 481 by 329 client area in Tahoma,
 * loading does nothing, and disposal releases the component container when one exists.
 */
namespace SelnoRex
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class CysabexImageBrowser : Form
    {
        private System.ComponentModel.IContainer components = null;

        public CysabexImageBrowser()
        {
            this.InitializeComponent();
        }

        private void CysabexImageBrowser_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CysabexImageBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 329);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CysabexImageBrowser";
            this.Text = "CysabexImageBrowser";
            this.Load += new System.EventHandler(this.CysabexImageBrowser_Load);
            this.ResumeLayout(false);

        }
    }
}
