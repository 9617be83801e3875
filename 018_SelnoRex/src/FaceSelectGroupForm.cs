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
    /// 选择或输入表情分组名称
    /// </summary>
    public class FaceSelectGroupForm : Form
    {
        public System.Collections.Generic.List<string> FaceGroupList = new System.Collections.Generic.List<string>();
        public string FaceGroupSelectName;
        private ComboBox _Group = new ComboBox();

        public FaceSelectGroupForm()
        {
            Text = "表情分组";
            Size = new Size(280, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            _Group.Location = new Point(10, 12);
            _Group.Width = 245;
            Button ok = new Button();
            ok.Text = "确定";
            ok.Location = new Point(180, 44);
            ok.Click += delegate
            {
                string name = _Group.Text.Trim();
                if (name == "" || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    return;
                }
                FaceGroupSelectName = name;
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(_Group);
            Controls.Add(ok);
            AcceptButton = ok;
            Load += delegate
            {
                _Group.Items.AddRange(FaceGroupList.ToArray());
                _Group.Text = FaceGroupSelectName ?? "";
            };
        }
    }
}
