using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using CysabexStudioClass;

namespace SelnoRex
{
    /// <summary>
    /// 选择头像图片文件
    /// </summary>
    public class UserIconSelectForm : Form
    {
        public Image SelectImage;
        private PictureBox _Pic = new PictureBox();

        public UserIconSelectForm()
        {
            Text = "选择头像";
            Size = new Size(260, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            _Pic.Location = new Point(70, 10);
            _Pic.Size = new Size(100, 100);
            _Pic.SizeMode = PictureBoxSizeMode.Zoom;
            _Pic.BorderStyle = BorderStyle.FixedSingle;
            Button open = new Button();
            open.Text = "选择图片...";
            open.Location = new Point(20, 130);
            open.Width = 100;
            open.Click += delegate
            {
                OpenFileDialog op = new OpenFileDialog();
                op.Filter = "图片|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
                if (op.ShowDialog() == DialogResult.OK)
                {
                    using (Image img = Image.FromFile(op.FileName))
                    {
                        SelectImage = CysabexStudioClass.Drawing.ImageConvert.ReSetImageSize(img, 100, 100);
                    }
                    _Pic.Image = SelectImage;
                }
            };
            Button ok = new Button();
            ok.Text = "确定";
            ok.Location = new Point(140, 130);
            ok.DialogResult = DialogResult.OK;
            Controls.AddRange(new Control[] { _Pic, open, ok });
        }
    }
}
