using System.Drawing;
using System.Windows.Forms;

namespace BririTo
{
    /// <summary>
    /// Double-buffered FlowLayoutPanel that tiles CysabexBackImage horizontally at full panel
    /// height behind its child controls, as CysabexImagePanels does.
    /// </summary>
    public class CysabexImageFlowLayoutPanel : FlowLayoutPanel
    {
        private Image backimage = null;

        public CysabexImageFlowLayoutPanel()
        {
            try
            {
                this.DoubleBuffered = true;
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.Paint += new PaintEventHandler(CysabexImageFlowLayoutPanel_Paint);
            }
            catch { }
        }

        public Image CysabexBackImage
        {
            get { return backimage; }
            set
            {
                backimage = value;
                this.Invalidate();
            }
        }

        private void CysabexImageFlowLayoutPanel_Paint(object sender, PaintEventArgs e)
        {
            if (backimage == null || backimage.Width <= 0)
            {
                return;
            }
            try
            {
                int k = 0;
                while (k < this.Width)
                {
                    e.Graphics.DrawImage(backimage, k, 0, backimage.Width, this.Height);
                    k += backimage.Width;
                }
            }
            catch { }
        }
    }
}
