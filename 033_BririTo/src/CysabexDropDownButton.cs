using System.Drawing;
using System.Windows.Forms;

namespace BririTo
{
    /// <summary>
    /// Image button with a caption and an optional drop-down part. The left CysabexButtonWidth
    /// pixels are the button; a click right of them opens CysabexContextMenuStrip below the
    /// control and sets CysabexIsShowMenu, so MouseClick handlers can tell the two parts apart.
    /// </summary>
    public class CysabexDropDownButton : Control
    {
        private Image _MouseMoveImage;
        private Image _MouseLeaveImage;
        private Image backimage;
        private int _ButtonWidth = 0;
        private int _TextOffset = 0;
        private string _Text = "";
        private bool _IsShowMenu = false;
        private ContextMenuStrip _Menu;

        public CysabexDropDownButton()
        {
            try
            {
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);
            }
            catch { }
        }

        /// <summary>
        /// Width of the button part; the rest of the control is the drop-down part.
        /// </summary>
        public int CysabexButtonWidth
        {
            get { return _ButtonWidth; }
            set { _ButtonWidth = value; Invalidate(); }
        }

        /// <summary>
        /// Menu opened by a click on the drop-down part; null leaves the whole control a button.
        /// </summary>
        public ContextMenuStrip CysabexContextMenuStrip
        {
            get { return _Menu; }
            set { _Menu = value; }
        }

        /// <summary>
        /// Caption drawn centred on the button part.
        /// </summary>
        public string CysabexText
        {
            get { return _Text; }
            set { _Text = value ?? ""; Invalidate(); }
        }

        /// <summary>
        /// Horizontal shift of the caption from the centre of the button part.
        /// </summary>
        public int CysabexTextOffset
        {
            get { return _TextOffset; }
            set { _TextOffset = value; Invalidate(); }
        }

        /// <summary>
        /// True when the last click fell on the drop-down part and opened the menu.
        /// </summary>
        public bool CysabexIsShowMenu
        {
            get { return _IsShowMenu; }
        }

        public Image MouseMoveImage
        {
            get { return _MouseMoveImage; }
            set { _MouseMoveImage = value; }
        }

        /// <summary>
        /// Picture shown while the pointer is away; it also becomes the current picture.
        /// </summary>
        public Image MouseLeaveImage
        {
            get { return _MouseLeaveImage; }
            set { _MouseLeaveImage = value; backimage = value; Invalidate(); }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (backimage != _MouseMoveImage && _MouseMoveImage != null)
            {
                backimage = _MouseMoveImage;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            backimage = _MouseLeaveImage;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            _IsShowMenu = false;
            if (e.Button == MouseButtons.Left && _Menu != null && e.X >= _ButtonWidth)
            {
                _IsShowMenu = true;
                _Menu.Show(this, 0, this.Height);
            }
            base.OnMouseClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (backimage != null)
                {
                    e.Graphics.DrawImage(backimage, 0, 0, this.Width, this.Height);
                }
                int w = _ButtonWidth > 0 && _ButtonWidth < this.Width ? _ButtonWidth : this.Width;
                Rectangle rect = new Rectangle(_TextOffset, 0, w, this.Height);
                Color color = this.Enabled ? this.ForeColor : SystemColors.GrayText;
                TextRenderer.DrawText(e.Graphics, _Text, this.Font, rect, color,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
            catch { }
            base.OnPaint(e);
        }
    }
}
