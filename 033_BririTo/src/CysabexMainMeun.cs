using System.Drawing;
using System.Windows.Forms;

namespace BririTo
{
    /// <summary>
    /// MenuStrip that stretches CysabexBackImage over its background, under the menu items.
    /// </summary>
    public class CysabexMainMeun : MenuStrip
    {
        private Image backimage = null;

        public CysabexMainMeun()
        {
            this.DoubleBuffered = true;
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

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (backimage == null)
            {
                return;
            }
            try
            {
                e.Graphics.DrawImage(backimage, 0, 0, this.Width, this.Height);
            }
            catch { }
        }
    }
}
