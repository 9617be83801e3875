/*
 * A Label with double buffering and user painting turned on in its constructor to reduce flicker
 * on redraw.
 */
using System.Windows.Forms;

namespace BririTo
{
    /// <summary>
    /// 全局双缓冲Label
    /// </summary>
    public class CysabexLable : Label
    {
        public CysabexLable()
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }
    }
}
