using System.Windows.Forms;

namespace BririTo
{
    /// <summary>
    /// Double-buffered Panel that CysabexSuperBoxPro lays over its browser as the drop target for
    /// dragged files.
    /// </summary>
    public class CysabexExPanel : Panel
    {
        public CysabexExPanel()
        {
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
