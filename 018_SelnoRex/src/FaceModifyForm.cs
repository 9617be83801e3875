/*
 * Lets the user preview an emoticon image, edit its note and pick or type a group, then moves the
 * image into that group's folder with its note beside it. The caller sets FaceGroupList,
 * ImageFilePath and optionally FaceGroupSelectName before showing the form. The Load handler fills
 * the group box, shows the image and reads any existing note. BtnOk_Click checks the group name,
 * moves the image, rewrites the note file and closes the dialog with OK, or with Cancel on
 * failure. The caller then reads FaceGroupSelectName for the chosen group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Resources;

namespace SelnoRex
{
    public class FaceModifyForm : Form
    {
        private IContainer components = null;

        /// <summary>
        /// Group names offered in the combo box; they are only read in the Load handler, so they
        /// must be set before the form is shown.
        /// </summary>
        public List<string> FaceGroupList = new List<string>();
        public String ImageFilePath;
        /// <summary>
        /// Works both ways: on load it names the group to preselect, and after OK it holds the
        /// trimmed group name that was used.
        /// </summary>
        public String FaceGroupSelectName;
        private Label label3;
        private BririTo.CysabexComboBox txtFaceGroup;
        private Label label2;
        private TextBox textBox1;
        private PictureBox pictureBox1;
        private Label label1;
        private BririTo.CysabexXPStyleButton BtnCancel;
        private BririTo.CysabexXPStyleButton BtnOk;

        public FaceModifyForm()
        {
            InitializeComponent();
        }

        private void FaceModifyForm_Load(object sender, EventArgs e)
        {

            try
            {
                foreach (string tmpFaceGroup in FaceGroupList)
                {
                    txtFaceGroup.Items.Add(tmpFaceGroup);
                }

                // Setting Text rather than SelectedIndex lets a name that is not in FaceGroupList
                // still appear, so a new group can be given.
                if (FaceGroupSelectName != null)
                {
                    txtFaceGroup.Text = FaceGroupSelectName;
                }
                else
                {
                    if (txtFaceGroup.Items.Count > 0)
                    {
                        this.txtFaceGroup.SelectedIndex = 0;
                    }
                }


                // The whole file is read into memory and its stream closed before the image is
                // built, so no handle stays open when BtnOk_Click later moves the file.
                FileStream fileStream = new FileStream(ImageFilePath, FileMode.Open, FileAccess.Read);
                byte[] buffer1 = new byte[fileStream.Length];

                fileStream.Read(buffer1, 0, buffer1.Length);
                fileStream.Close();
                fileStream.Dispose();

                MemoryStream ms = new MemoryStream(buffer1);
                ms.Position = 0;
                Image iconimage = Image.FromStream(ms);
                pictureBox1.Image = iconimage;

                // Only images larger than the 64x64 box are shrunk; a 100x40 image is stretched,
                // while a 32x32 one is centred at full size.
                if (pictureBox1.Image.Width > pictureBox1.Width || pictureBox1.Image.Height > pictureBox1.Height)
                {
                    this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
                }
                else
                {
                    this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
                }
            }
            catch (Exception ee)
            {
                ClientStaticDataClass.LogWrite("读取表情失败:" + ee.ToString());
            }

            try
            {
                // The note sits in a side file named after the image plus ".xml"; only the Detail
                // column of its first row is shown.
                if (File.Exists(ImageFilePath + ".xml") == true)
                {
                    DataTable dataTableEmotion = new DataTable("");
                    dataTableEmotion.ReadXml(ImageFilePath + ".xml");
                    if (dataTableEmotion.Rows.Count > 0)
                    {
                        this.textBox1.Text = dataTableEmotion.Rows[0]["Detail"].ToString();
                    }
                    dataTableEmotion.Dispose();
                }
            }
            catch (Exception ee)
            {
                ClientStaticDataClass.LogWrite("读取表情备注失败:" + ee.ToString());
            }

            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                this.SetLanguage();
            }

        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Returning here leaves DialogResult unset, and BtnOk has DialogResult None, so
                // the dialog stays open for another try.
                if (txtFaceGroup.Text.Trim() == "")
                {
                    string show = "请选择或新建分组!";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        show = CysabexSetLanguage.GetShowString(571);
                    }
                    CysabexStudioClass.Dialog.ShowMsgBox(show, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                if (IsAccessGroupName(this.txtFaceGroup.Text.Trim()) == false)
                {
                    string show = "分组名称请使用字母或数字";
                    if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
                    {
                        show = CysabexSetLanguage.GetShowString(450);
                    }
                    show = show + "!";
                    CysabexStudioClass.Dialog.ShowMsgBox(show, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                this.FaceGroupSelectName = this.txtFaceGroup.Text.Trim();

                // The group name becomes a folder name under the custom face folder, for example
                // "Fun".
                string FaceGroupPath = Path.Combine(ClientStaticDataClass.GetUserCustomFaceFolder, txtFaceGroup.Text.Trim());
                string NewFilePath = Path.Combine(FaceGroupPath, Path.GetFileName(ImageFilePath));
                Directory.CreateDirectory(FaceGroupPath);

                DataTable setData = new DataTable("FaceInfo");
                setData.Columns.Add("Title");
                setData.Columns.Add("Detail");
                DataRow dr = setData.NewRow();

                dr["Detail"] = this.textBox1.Text.Trim();
                setData.Rows.Add(dr);

                // The paths are compared ignoring case, so an image that is already in the chosen
                // group is not moved and only its note is rewritten.
                if (NewFilePath.ToLower() != ImageFilePath.ToLower())
                {
                    File.Move(ImageFilePath, NewFilePath);
                }
                File.Delete(ImageFilePath + ".xml");
                // The schema is written with the data so the file carries its Title and Detail
                // columns; Title is always left empty here.
                setData.WriteXml(NewFilePath + ".xml", XmlWriteMode.WriteSchema);
                setData.Dispose();
                // Setting DialogResult closes the modal dialog and reports success to the caller.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ee)
            {
                ClientStaticDataClass.LogWrite("修改表情失败:" + ee.ToString());
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Returns false if the name contains any of the characters ? \ / : * &lt; &gt; | or a
        /// double quote, and true otherwise, including for an empty string. For example, "a/b" is
        /// rejected.
        /// </summary>
        private bool IsAccessGroupName(String name)
        {
            //不能用的符号
            if (name.IndexOf("?") != -1)
            {
                return false;
            }
            if (name.IndexOf("\\") != -1)
            {
                return false;
            }
            if (name.IndexOf("/") != -1)
            {
                return false;
            }
            if (name.IndexOf(":") != -1)
            {
                return false;
            }
            if (name.IndexOf("*") != -1)
            {
                return false;
            }
            if (name.IndexOf("<") != -1)
            {
                return false;
            }
            if (name.IndexOf(">") != -1)
            {
                return false;
            }
            if (name.IndexOf("|") != -1)
            {
                return false;
            }
            if (name.IndexOf("\"") != -1)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Replaces the text of the form and of each label and button with the localized string for
        /// the given number.
        /// </summary>
        public void SetLanguage()
        {
            CysabexSetLanguage.SetControlText(this, 574);
            CysabexSetLanguage.SetControlText(this.label1, 462);
            CysabexSetLanguage.SetControlText(this.label2, 560);
            CysabexSetLanguage.SetControlText(this.label3, 647);
            CysabexSetLanguage.SetControlText(this.BtnOk, 271);
            CysabexSetLanguage.SetControlText(this.BtnCancel, 272);

        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BtnOk has DialogResult None so that only its click handler decides the result, while
        /// BtnCancel closes the dialog with Cancel. AcceptButton and CancelButton tie the Enter and
        /// Esc keys to these two buttons.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FaceModifyForm));
            label3 = new System.Windows.Forms.Label();
            txtFaceGroup = new BririTo.CysabexComboBox();
            label2 = new System.Windows.Forms.Label();
            textBox1 = new System.Windows.Forms.TextBox();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            label1 = new System.Windows.Forms.Label();
            BtnCancel = new BririTo.CysabexXPStyleButton();
            BtnOk = new BririTo.CysabexXPStyleButton();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            SuspendLayout();
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(23, 76);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(31, 13);
            label3.TabIndex = 31;
            label3.Text = "预览";
            // 
            // txtFaceGroup
            // 
            txtFaceGroup.BackColor = System.Drawing.Color.White;
            txtFaceGroup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtFaceGroup.Location = new System.Drawing.Point(117, 43);
            txtFaceGroup.MyBorderColor = System.Drawing.Color.Black;
            txtFaceGroup.MyButtonImage = ((System.Drawing.Bitmap)(resources.GetObject("txtFaceGroup.MyButtonImage")));
            txtFaceGroup.Name = "txtFaceGroup";
            txtFaceGroup.CysabexSN = "CysabexLoveMoneyAndGirl";
            txtFaceGroup.Size = new System.Drawing.Size(204, 20);
            txtFaceGroup.TabIndex = 25;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(76, 46);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(35, 13);
            label2.TabIndex = 30;
            label2.Text = "分组:";
            // 
            // textBox1
            // 
            textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBox1.Location = new System.Drawing.Point(117, 11);
            textBox1.MaxLength = 100;
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(204, 21);
            textBox1.TabIndex = 24;
            // 
            // pictureBox1
            // 
            pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            pictureBox1.Location = new System.Drawing.Point(6, 7);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(64, 64);
            pictureBox1.TabIndex = 29;
            pictureBox1.TabStop = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(76, 13);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(35, 13);
            label1.TabIndex = 28;
            label1.Text = "备注:";
            // 
            // BtnCancel
            // 
            BtnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            BtnCancel.DefaultScheme = true;
            BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            BtnCancel.Hint = "";
            BtnCancel.Location = new System.Drawing.Point(243, 72);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.LightGray;
            BtnCancel.Size = new System.Drawing.Size(78, 24);
            BtnCancel.TabIndex = 27;
            BtnCancel.Text = "取消";
            // 
            // BtnOk
            // 
            BtnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            BtnOk.DefaultScheme = true;
            BtnOk.DialogResult = System.Windows.Forms.DialogResult.None;
            BtnOk.Hint = "";
            BtnOk.Location = new System.Drawing.Point(159, 72);
            BtnOk.Name = "BtnOk";
            BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.LightGray;
            BtnOk.Size = new System.Drawing.Size(78, 24);
            BtnOk.TabIndex = 26;
            BtnOk.Text = "确定";
            BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // FaceModifyForm
            // 
            AcceptButton = this.BtnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.WhiteSmoke;
            CancelButton = this.BtnCancel;
            ClientSize = new System.Drawing.Size(327, 101);
            Controls.Add(label3);
            Controls.Add(txtFaceGroup);
            Controls.Add(label2);
            Controls.Add(textBox1);
            Controls.Add(pictureBox1);
            Controls.Add(label1);
            Controls.Add(BtnCancel);
            Controls.Add(BtnOk);
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FaceModifyForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "备注/移动表情";
            TopMost = true;
            Load += new System.EventHandler(this.FaceModifyForm_Load);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
