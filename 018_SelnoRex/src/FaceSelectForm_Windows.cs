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
    /// 表情选择窗口：在工具条按钮处弹出 FaceSelectForm，选中表情后隐藏
    /// </summary>
    public class FaceSelectForm_Windows : Form
    {
        public delegate void OnSelectFaceEventArgsHandler(object sender, string SelectImagePath);

        public event OnSelectFaceEventArgsHandler OnSelectFace;

        private FaceSelectForm _Face = new FaceSelectForm();

        public FaceSelectForm_Windows()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            Size = new Size(420, 300);
            _Face.Dock = DockStyle.Fill;
            _Face.IsWindows = true;
            _Face.OnSelectFace += new FaceSelectForm.OnSelectFaceEventArgsHandler(Face_OnSelectFace);
            Controls.Add(_Face);
            Deactivate += delegate
            {
                if (!_Face.IsOpendOthrerWindow)
                {
                    Hide();
                }
            };
        }

        private void Face_OnSelectFace(object sender, string SelectImagePath)
        {
            Hide();
            if (OnSelectFace != null)
            {
                OnSelectFace(this, SelectImagePath);
            }
        }

        public void LoadDefaltFace_Thread()
        {
            _Face.LoadDefaltFace_Thread();
        }

        public void RefrashFace(string groupname)
        {
            _Face.RefrashFace(groupname);
        }

        /// <summary>
        /// 在控件上方显示（上方空间不够时显示在下方）
        /// </summary>
        public void ShowForm(Control ct)
        {
            Point p = ct.PointToScreen(Point.Empty);
            int top = p.Y - Height;
            if (top < 0)
            {
                top = p.Y + ct.Height;
            }
            Location = new Point(p.X, top);
            _Face.ShowFace();
            Show();
            Activate();
        }
    }
}
