using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BririTo
{
    /// <summary>
    /// Button drawn in the rounded, gradient-filled XP look in the colours of Scheme. With
    /// DefaultScheme false it keeps the stock Button look. Hint is shown as its tooltip.
    /// </summary>
    public class CysabexXPStyleButton : Button
    {
        public enum Schemes
        {
            Blue,
            LightGray,
            OliveGreen,
            Orange,
            Silver,
            WinXP_Office2003
        }

        private Schemes _Scheme = Schemes.Blue;
        private bool _DefaultScheme = true;
        private string _Hint = "";
        private Color _TextColor = Color.Black;
        private ToolTip _ToolTip;
        private bool _IsHot = false;
        private bool _IsPressed = false;

        public CysabexXPStyleButton()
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

        public Schemes Scheme
        {
            get { return _Scheme; }
            set { _Scheme = value; Invalidate(); }
        }

        /// <summary>
        /// True draws the XP look in the colours of Scheme; false leaves the stock Button look.
        /// </summary>
        public bool DefaultScheme
        {
            get { return _DefaultScheme; }
            set { _DefaultScheme = value; Invalidate(); }
        }

        /// <summary>
        /// Tooltip text; an empty string shows none.
        /// </summary>
        public string Hint
        {
            get { return _Hint; }
            set
            {
                _Hint = value ?? "";
                if (_ToolTip == null)
                {
                    if (_Hint.Length == 0) return;
                    _ToolTip = new ToolTip();
                }
                _ToolTip.SetToolTip(this, _Hint);
            }
        }

        /// <summary>
        /// Colour of the caption in the XP look.
        /// </summary>
        public Color TextColor
        {
            get { return _TextColor; }
            set { _TextColor = value; Invalidate(); }
        }

        // Border, light (top) and dark (bottom) colours of each scheme.
        private static Color[] SchemeColors(Schemes scheme)
        {
            switch (scheme)
            {
                case Schemes.LightGray:
                    return new Color[] { Color.FromArgb(128, 128, 128), Color.FromArgb(250, 250, 250), Color.FromArgb(212, 212, 212) };
                case Schemes.OliveGreen:
                    return new Color[] { Color.FromArgb(96, 119, 66), Color.FromArgb(246, 250, 232), Color.FromArgb(183, 198, 145) };
                case Schemes.Orange:
                    return new Color[] { Color.FromArgb(191, 110, 20), Color.FromArgb(255, 244, 220), Color.FromArgb(250, 190, 110) };
                case Schemes.Silver:
                    return new Color[] { Color.FromArgb(112, 111, 145), Color.FromArgb(252, 252, 254), Color.FromArgb(202, 202, 218) };
                case Schemes.WinXP_Office2003:
                    return new Color[] { Color.FromArgb(0, 45, 150), Color.FromArgb(221, 236, 254), Color.FromArgb(129, 169, 226) };
                default:
                    return new Color[] { Color.FromArgb(0, 60, 116), Color.FromArgb(255, 255, 255), Color.FromArgb(196, 212, 238) };
            }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            _IsHot = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            _IsHot = false;
            _IsPressed = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _IsPressed = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _IsPressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!_DefaultScheme)
            {
                base.OnPaint(e);
                return;
            }
            try
            {
                Color[] c = SchemeColors(_Scheme);
                Color top = c[1], bottom = c[2];
                if (_IsPressed)
                {
                    top = c[2];
                    bottom = c[1];
                }
                else if (_IsHot)
                {
                    top = ControlPaint.Light(c[1]);
                    bottom = ControlPaint.Light(c[2]);
                }
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                Rectangle rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                if (rect.Width < 2 || rect.Height < 2) return;
                using (GraphicsPath path = RoundRect(rect, 3))
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(rect, top, bottom, LinearGradientMode.Vertical))
                    {
                        g.FillPath(brush, path);
                    }
                    Color border = this.Enabled ? c[0] : SystemColors.GrayText;
                    using (Pen pen = new Pen(this.Focused || this.IsDefault ? ControlPaint.Dark(border) : border))
                    {
                        g.DrawPath(pen, path);
                    }
                }
                g.SmoothingMode = SmoothingMode.Default;
                Color text = this.Enabled ? _TextColor : SystemColors.GrayText;
                Rectangle textRect = rect;
                if (_IsPressed) textRect.Offset(1, 1);
                TextRenderer.DrawText(g, this.Text, this.Font, textRect, text,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
            catch { }
        }

        private static GraphicsPath RoundRect(Rectangle r, int radius)
        {
            int d = radius * 2;
            GraphicsPath path = new GraphicsPath();
            path.AddArc(r.X, r.Y, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
