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
    /// 本地数据库版本与程序不一致：按新模板重建并导入原有记录
    /// </summary>
    public class UpdateUserDatabase : Form
    {
        private Label _Lab = new Label();

        public UpdateUserDatabase()
        {
            Text = "升级本地数据库";
            Size = new Size(320, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            _Lab.Dock = DockStyle.Fill;
            _Lab.TextAlign = ContentAlignment.MiddleCenter;
            _Lab.Text = "正在升级本地数据库，请稍候...";
            Controls.Add(_Lab);
            Shown += delegate
            {
                ThreadPool.QueueUserWorkItem(delegate
                {
                    ClientUserDataBaseClass.UserDataBaseRefresh();
                    Invoke(new MainHome.MyVoid(delegate { DialogResult = DialogResult.OK; Close(); }));
                });
            };
        }
    }
}
