/*
 * A panel that paints an image centred over its background and frames itself with four one-pixel
 * child panels docked to its edges, which it shows or hides instead of drawing a border. The
 * constructor builds the strips once. After that, SetBorderShow and SetBorderColor find them by
 * name, so the names given in SetBorder must match the ones they look up. Moving the mouse over
 * the panel shows the strips and switches to the hover back colour, and leaving reverses that.
 * Both mouse handlers stand aside while the panel is checked, so CysabexChecked and
 * CysabexIsShowBorder decide the strips' visibility directly.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;

namespace BririTo {
    /// <summary>
    /// This panel draws an image centred and shows one-pixel border strips on hover, when checked,
    /// or always when CysabexIsShowBorder is set.
    /// </summary>
    public class CysabexImageFlatPanel : Panel {
        /// <summary>
        /// The strips are created last, after the handlers are attached, and they start hidden.
        /// Nothing shows until a hover, CysabexChecked or CysabexIsShowBorder turns them on.
        /// </summary>
        public CysabexImageFlatPanel () : base () {
            try {
                base.DoubleBuffered = true;
                this.SetStyle ( ControlStyles.AllPaintingInWmPaint, true );
                this.SetStyle ( ControlStyles.OptimizedDoubleBuffer, true );
                this.SetStyle ( ControlStyles.UserPaint, true );
                this.MouseMove += new MouseEventHandler ( CysabexImageFlatPanel_MouseMove );
                this.MouseLeave += new EventHandler ( CysabexImageFlatPanel_MouseLeave );
                this.Paint += new PaintEventHandler ( CysabexImagePanels_Paint );
                SetBorder ();
            } catch { }
        }

        void CysabexImageFlatPanel_MouseMove ( object sender, MouseEventArgs e ) {
            // While checked, hovering changes neither the strips nor the colour, so the look set
            // through CysabexChecked stays as it is.
            if ( isChecked ) {
                return;
            }
            SetBorderShow ( true );
            // The colour is swapped only when the two colours differ. Both default to Black, so by
            // default hovering leaves BackColor alone and only the strips react.
            if ( _BackColor_MouseLever != _BackColor_MouseMove ) {
                this.BackColor = _BackColor_MouseMove;
            }
        }

        void CysabexImageFlatPanel_MouseLeave ( object sender, EventArgs e ) {
            // Leaving a checked panel also keeps its strips, for the same reason as in MouseMove.
            if ( isChecked ) {
                return;
            }
            // With CysabexIsShowBorder set, leaving keeps the border and also keeps the hover
            // back colour.
            if ( isShowBorder ) {
                return;
            }
            // Leaving hides the strips and restores the leave colour, undoing what MouseMove set.
            SetBorderShow ( false );
            if ( _BackColor_MouseLever != _BackColor_MouseMove ) {
                this.BackColor = _BackColor_MouseLever;
            }
        }

        void CysabexImagePanels_Paint ( object sender, PaintEventArgs e ) {
            if ( backimage == null ) {
                return;
            }
            try {
                // Halving the spare space with integer division centres the image at its own size.
                // A 100x40 panel with a 60x20 image draws it at (20,10). An image wider than the
                // panel gets a negative offset and is cropped on both sides, for example -5 for 60
                // pixels in a 50-pixel panel.
                e.Graphics.DrawImage ( backimage, ( this.Width - backimage.Width ) / 2, ( this.Height - backimage.Height ) / 2, backimage.Width, backimage.Height );
            } catch { }
        }

        #region 属性/字段
        Image backimage = null;
        bool isShowBorder = false;
        bool isChecked = false;
        /// <summary>
        /// Field initialisers run before the constructor body, so SetBorder colours the new strips
        /// with this White default.
        /// </summary>
        Color BorderColor = Color.White;
        Color _BackColor_MouseMove = Color.Black;
        Color _BackColor_MouseLever = Color.Black;

        #region 属性
        [Description ( ("获取或设置标始终使用边框") )]
        [Category ( ("晨光设计") )]
        [DefaultValue ( ( false ) )]
        public bool CysabexIsShowBorder {
            get { return isShowBorder; }
            set {
                // This applies at once regardless of CysabexChecked. Setting false hides the
                // strips even while checked.
                isShowBorder = value;
                SetBorderShow ( isShowBorder );
            }
        }

        [Category ( ("晨光设计") )]
        [Description ( ("获取或设置标签是否选中") )]
        [DefaultValue ( false )]
        public bool CysabexChecked {
            get {

                return isChecked;
            }
            set {
                isChecked = value;
                // Unchecking hides the strips unless CysabexIsShowBorder is true.
                SetBorderShow ( isChecked || isShowBorder );
            }
        }
        [Description ( ("获取或设置标边框颜色") )]
        [Category ( ("晨光设计") )]
        public Color CysabexBorderColor {
            get { return BorderColor; }
            set {
                BorderColor = value;
                // The new colour reaches the existing strips at once. SetBorder also reads this
                // field, so any strips it recreates pick up the colour too.
                SetBorderColor ();
            }
        }

        [Category ( ("晨光设计") )]
        [Description ( ("获取或设置背景图片") )]
        public Image CysabexBackImage {
            get {
                return backimage;
            }
            set {
                // Assigning the image does not invalidate the panel, so the image shows up on the
                // next paint.
                backimage = value;
            }
        }

        [Description ( "获取或设置背景控件鼠标移动上来的颜色" )]
        [Category ( ("晨光设计") )]
        public Color BackColor_MouseMove {
            get { return _BackColor_MouseMove; }
            set { _BackColor_MouseMove = value; }
        }

        [Description ( "获取或设置背景控件鼠标移走的颜色" )]
        [Category ( ("晨光设计") )]
        public Color BackColor_MouseLever {
            get { return _BackColor_MouseLever; }
            set { _BackColor_MouseLever = value; }
        }
        #endregion

        #region 方法
        #region 设置边框
        private void SetBorder () {
            try {
                // Removing any children with these names first means a second run replaces the
                // strips rather than adding duplicates.
                this.Controls.RemoveByKey ( "TopBorder" );
                this.Controls.RemoveByKey ( "BottomBorder" );
                this.Controls.RemoveByKey ( "LeftBorder" );
                this.Controls.RemoveByKey ( "RightBorder" );
                Panel TopBorder = new Panel ();
                TopBorder.Name = "TopBorder";
                TopBorder.Enabled = false;
                TopBorder.Dock = DockStyle.Top;
                // Top docking with Height 1 gives a one-pixel line across the full width. The left
                // and right strips use Width the same way.
                TopBorder.Height = 1;
                TopBorder.BackColor = this.BorderColor;
                TopBorder.Visible = false;
                this.Controls.Add ( TopBorder );
                // Sending each strip to the back of the z-order makes WinForms dock it before the
                // other children. The strips therefore take the outermost pixel on each edge, and
                // docked content sits inside them.
                TopBorder.SendToBack ();

                Panel BottomBorder = new Panel ();
                BottomBorder.Name = "BottomBorder";
                BottomBorder.Enabled = false;
                BottomBorder.Dock = DockStyle.Bottom;
                BottomBorder.Height = 1;
                BottomBorder.BackColor = this.BorderColor;
                BottomBorder.Visible = false;
                this.Controls.Add ( BottomBorder );
                BottomBorder.SendToBack ();

                Panel LeftBorder = new Panel ();
                LeftBorder.Name = "LeftBorder";
                LeftBorder.Dock = DockStyle.Left;
                LeftBorder.Width = 1;
                LeftBorder.Enabled = false;
                LeftBorder.BackColor = this.BorderColor;
                LeftBorder.Visible = false;
                this.Controls.Add ( LeftBorder );
                LeftBorder.SendToBack ();

                Panel RightBorder = new Panel ();
                RightBorder.Name = "RightBorder";
                RightBorder.Enabled = false;
                RightBorder.Dock = DockStyle.Right;
                RightBorder.Width = 1;
                RightBorder.BackColor = this.BorderColor;
                RightBorder.Visible = false;
                this.Controls.Add ( RightBorder );
                RightBorder.SendToBack ();
            } catch { }
        }

        private void SetBorderColor () {
            // The key indexer returns null when no child has that name, and the checks below turn
            // that into a skip.
            Panel TopBorder = this.Controls["TopBorder"] as Panel;
            Panel BottomBorder = this.Controls["BottomBorder"] as Panel;
            Panel LeftBorder = this.Controls["LeftBorder"] as Panel;
            Panel RightBorder = this.Controls["RightBorder"] as Panel;
            if ( TopBorder != null ) {
                TopBorder.BackColor = BorderColor;
            }
            if ( BottomBorder != null ) {
                BottomBorder.BackColor = BorderColor;
            }
            if ( LeftBorder != null ) {
                LeftBorder.BackColor = BorderColor;
            }
            if ( RightBorder != null ) {
                RightBorder.BackColor = BorderColor;
            }
        }

        private void SetBorderShow ( bool isshow ) {
            // All four strips always receive the same visibility, and any strip the lookup cannot
            // find is skipped silently.
            Panel TopBorder = this.Controls["TopBorder"] as Panel;
            Panel BottomBorder = this.Controls["BottomBorder"] as Panel;
            Panel LeftBorder = this.Controls["LeftBorder"] as Panel;
            Panel RightBorder = this.Controls["RightBorder"] as Panel;
            if ( TopBorder != null ) {
                TopBorder.Visible = isshow;
            }
            if ( BottomBorder != null ) {
                BottomBorder.Visible = isshow;
            }
            if ( LeftBorder != null ) {
                LeftBorder.Visible = isshow;
            }
            if ( RightBorder != null ) {
                RightBorder.Visible = isshow;
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
