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
    /// 新建共享子目录的名称
    /// </summary>
    public class UserShare_NewFolder : Form
    {
        public string _FolderName;
        private TextBox _Name = new TextBox();

        public UserShare_NewFolder()
        {
            Text = "新建文件夹";
            Size = new Size(280, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.Manual;
            _Name.Location = new Point(10, 10);
            _Name.Width = 245;
            Button ok = new Button();
            ok.Text = "确定";
            ok.Location = new Point(180, 40);
            ok.Click += delegate
            {
                string name = _Name.Text.Trim();
                if (name == "" || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    return;
                }
                _FolderName = name;
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(_Name);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
