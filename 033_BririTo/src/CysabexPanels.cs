/*
 * A Panel with double buffering, and ResizeRedraw so that it repaints fully on each resize; it
 * serves as the progress bar's fill.
 */
using System.Windows.Forms;

namespace BririTo
{
    /// <summary>
    /// 全局双缓冲Panel
    /// </summary>
    public class CysabexPanels : Panel
    {
        public CysabexPanels()
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }
    }
}
