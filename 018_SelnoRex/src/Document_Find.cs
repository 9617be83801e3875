/*
 * A modal find dialog that collects a non-empty name. On OK it stores the text in _FindFileName
 * and sets DialogResult, which closes the form so the caller can read the field.
 */
using System;
using System.Windows.Forms;
using CysabexStudioClass;
using BririTo;

namespace SelnoRex
{
	public class Document_Find : Form
	{
		/// <summary>
		/// Set only when the dialog ends with OK.
		/// </summary>
		public string _FindFileName;

		private System.ComponentModel.IContainer components;

		private CysabexXPStyleButton BtnOk;

		private Label label1;

		private TextBox txt_FileName;

		public Document_Find()
		{
			this.InitializeComponent();
		}

		private void Document_Find_Load(object sender, System.EventArgs e)
		{
			// Localized texts are applied only when a non-default language is selected.
			if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
			{
				this.SetLanguage();
			}
		}

		private void BtnOk_Click(object sender, System.EventArgs e)
		{
			// Empty input is ignored and the dialog stays open.
			if (this.txt_FileName.Text == "")
			{
				return;
			}
			this._FindFileName = this.txt_FileName.Text;
			this.DialogResult = DialogResult.OK;
		}

		public void SetLanguage()
		{
			try
			{
				CysabexSetLanguage.SetControlText(this, 712);
				CysabexSetLanguage.SetControlText(this.BtnOk, 712);
				CysabexSetLanguage.SetControlText(this.label1, 281);
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.BtnOk = new CysabexXPStyleButton();
			this.label1 = new Label();
			this.txt_FileName = new TextBox();
			base.SuspendLayout();
			this.BtnOk.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.BtnOk.BackColor = System.Drawing.Color.FromArgb(0, 240, 240, 240);
			this.BtnOk.DefaultScheme = true;
			this.BtnOk.DialogResult = DialogResult.None;
			this.BtnOk.Hint = "";
			this.BtnOk.Location = new System.Drawing.Point(274, 9);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Scheme = CysabexXPStyleButton.Schemes.Blue;
			this.BtnOk.Size = new System.Drawing.Size(59, 26);
			this.BtnOk.TabIndex = 121;
			this.BtnOk.Text = "查找";
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 119;
			this.label1.Text = "名称:";
			this.txt_FileName.BackColor = System.Drawing.Color.White;
			this.txt_FileName.BorderStyle = BorderStyle.FixedSingle;
			this.txt_FileName.Location = new System.Drawing.Point(49, 12);
			this.txt_FileName.MaxLength = 15;
			this.txt_FileName.Name = "txt_FileName";
			this.txt_FileName.Size = new System.Drawing.Size(211, 21);
			this.txt_FileName.TabIndex = 120;
			base.AcceptButton = this.BtnOk;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(345, 47);
			base.Controls.Add(this.BtnOk);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.txt_FileName);
			base.Font = new System.Drawing.Font("Tahoma", 8.25f);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Document_Find";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "查找";
			base.Load += new System.EventHandler(this.Document_Find_Load);
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
