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
    /// 自定义自动回复内容（系统设置 ReTalkText）
    /// </summary>
    public class DefineReTalkForm : Form
    {
        private TextBox _Text = new TextBox();

        public DefineReTalkForm()
        {
            Text = "自定义回复";
            Size = new Size(320, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            _Text.Dock = DockStyle.Top;
            _Text.Multiline = true;
            _Text.Height = 80;
            _Text.MaxLength = 200;
            Button ok = new Button();
            ok.Text = "确定";
            ok.Dock = DockStyle.Bottom;
            ok.Click += delegate
            {
                SystemConfig.SaveConfig("ReTalkText", _Text.Text.Trim());
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(_Text);
            Controls.Add(ok);
            Load += delegate { _Text.Text = GetReTalkText(); };
        }

        public static string GetReTalkText()
        {
            return SystemConfig.GetConfig("ReTalkText");
        }

        public static void OpenConfig()
        {
            DefineReTalkForm f = new DefineReTalkForm();
            f.ShowDialog();
            f.Dispose();
        }
    }
}
