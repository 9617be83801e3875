/*
 * A panel that paints a rectangular outline in a chosen colour and pen width, optionally inset
 * from its edges by MyBorderOffset.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;

namespace BririTo {
    public class CysabexPanel : Panel {
        #region 设置边框颜色
        private Color BorderColor = Color.FromArgb(67, 99, 138);
        private int Border = 1;
        #endregion
        public CysabexPanel ()
            : base () {
            InitializeComponent ();
            this.Paint += new PaintEventHandler ( CysabexPanel_Paint );
        }
        #region 设置边框颜色
        public Color MyBorderColor {
            get { return BorderColor; }
            set { BorderColor = value; }
        }
        public int MyBorder {
            get { return Border; }
            set { Border = value; }
        }
        #endregion

        int offset = 0;
        public int MyBorderOffset {
            get { return offset; }
            set { offset = value; }
        }

        void CysabexPanel_Paint ( object sender, PaintEventArgs e ) {
            try {
                Graphics g = e.Graphics;
                Pen jq = new Pen ( BorderColor, Border );
                // DrawRectangle's width and height run from the first pixel to the last, hence the
                // minus 1. The offset is removed on both sides, so a 100x50 panel with offset 2
                // gets a rectangle from (2,2) to (97,47).
                g.DrawRectangle ( jq, offset, offset, this.Width - 1 - offset * 2, this.Height - 1 - offset * 2 );
                jq.Dispose ();
            } catch { }
        }

        #region 组件设计器生成的代码

        private System.ComponentModel.Container components;

        private void InitializeComponent () {
            this.components = new System.ComponentModel.Container ();
        }

        #endregion

        #region 使用完毕释放资源
        /// <summary>
        /// Disposes the components container created in InitializeComponent before disposing the
        /// base panel.
        /// </summary>
        protected override void Dispose ( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose ();
            }
            base.Dispose ( disposing );

        }
        #endregion
    }
}
