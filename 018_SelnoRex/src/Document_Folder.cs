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
    /// 文档的新建或重命名文件夹：输入名称（FolderPath 为所在目录）
    /// </summary>
    public class Document_Folder : Form
    {
        public string FolderPath;
        public string FolderName;
        private TextBox _Name = new TextBox();

        public Document_Folder()
        {
            Text = "文件夹";
            Size = new Size(280, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            _Name.Location = new Point(10, 10);
            _Name.Width = 245;
            Button ok = new Button();
            ok.Text = "确定";
            ok.Location = new Point(180, 40);
            ok.Click += delegate
            {
                string name = _Name.Text.Trim();
                if (name == "" || name.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                {
                    return;
                }
                FolderName = name;
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(_Name);
            Controls.Add(ok);
            AcceptButton = ok;
            Load += delegate { _Name.Text = FolderName ?? ""; };
        }
    }
}
