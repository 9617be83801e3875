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
    /// 选择视频设备（VedioTable: 名称、设备）
    /// </summary>
    public class CysabexVedioConfig : Form
    {
        public DataTable VedioTable;
        private ListBox _List = new ListBox();

        public CysabexVedioConfig()
        {
            Text = "视频设置";
            Size = new Size(300, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            _List.Dock = DockStyle.Fill;
            Button ok = new Button();
            ok.Text = "确定";
            ok.Dock = DockStyle.Bottom;
            ok.Click += delegate
            {
                if (_List.SelectedIndex < 0)
                {
                    return;
                }
                File.WriteAllText(ClientStaticDataClass.GetUserFolder + "\\VideoConfig.ini", VedioTable.Rows[_List.SelectedIndex][1].ToString(), Encoding.UTF8);
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(_List);
            Controls.Add(ok);
            Load += delegate
            {
                if (VedioTable == null)
                {
                    return;
                }
                foreach (DataRow dr in VedioTable.Rows)
                {
                    _List.Items.Add(dr[0].ToString());
                }
                if (_List.Items.Count > 0)
                {
                    _List.SelectedIndex = 0;
                }
            };
        }
    }
}
