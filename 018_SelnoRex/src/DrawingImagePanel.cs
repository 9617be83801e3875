using System;
using System.Drawing;
using System.Windows.Forms;
using SelnoRex;

namespace SelnoRex
{
    public partial class DrawingImagePanel : Form
    {
        public Image SImage;
        public Image DImage;
        public string SavePath;
        public DrawingImagePanel()
        {
            InitializeComponent();
        }

        private void DrawingImagePanel_Load(object sender, EventArgs e)
        {
            this.cysabexDrawingPanel1.SourceImage = SImage;
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                SetLanguage();
            }
        }

        private void btn_Ok_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                DImage = this.cysabexDrawingPanel1.DestImage;
                if (DImage == null)
                {
                    // nothing drawn: the board closes as a cancel, without a message
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
                SavePath = ClientStaticDataClass.GetUserTempFileFolder + "\\" + Guid.NewGuid().ToString("N") + ".jpg";
                DImage.Save(SavePath, System.Drawing.Imaging.ImageFormat.Jpeg);
                DImage.Dispose();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.None;
            }
        }

        private void btn_Close_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void cysabexImageFlatPanel1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            this.DialogResult = DialogResult.Cancel;
        }

        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(this.label1, 706);//label1 Text Value 绘图板
                CysabexSetLanguage.SetControlText(this.btn_Ok, 271);//btn_Ok Text Value 确定
                CysabexSetLanguage.SetControlText(this.btn_Close, 272);//btn_Close Text Value 取消
            }
            catch
            { }
        }
    }
}
