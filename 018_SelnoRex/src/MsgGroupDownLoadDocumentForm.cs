/*
 * Asks whether a downloaded group file should be opened or saved, and returns the answer to the
 * caller through _DoType and DialogResult. Load puts the file name in the title and the file's
 * shell icon in the caption.
 */
using System;
using System.Windows.Forms;

namespace SelnoRex
{
    public partial class MsgGroupDownLoadDocumentForm : Form
    {
        public string _fileName;
        /// <summary>
        /// 1 means open and 2 means save as. Cancel closes with DialogResult.Cancel and leaves
        /// _DoType at its prior value, which is 0 unless set.
        /// </summary>
        public int _DoType;
        public MsgGroupDownLoadDocumentForm()
        {
            InitializeComponent();
        }

        private void MsgGroupDownLoadDocumentForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The title is set before the icon, so a failed icon lookup still leaves the file
                // name shown.
                this.Text = _fileName;
                this.Icon = CysabexStudioClass.Drawing.CysabexFileIcon.GetFileIcon(_fileName, CysabexStudioClass.Drawing.CysabexFileIcon.IconSize.Large, false);

            }
            catch { }
            if(CysabexSetLanguage._SelectDefaultLanguage!=0)
            SetLanguage();
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(btn_Open, 726);
                CysabexSetLanguage.SetControlText(btn_Save, 228);
                CysabexSetLanguage.SetControlText(btn_Cancel, 105);
            }
            catch { }
        }

        private void btn_Open_Click(object sender, EventArgs e)
        {
            _DoType = 1;
            // Setting DialogResult closes a modally shown dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            _DoType = 2;
            this.DialogResult = DialogResult.OK;
        }

    }
}
