/*
 * A panel that fills its width with copies of an image laid side by side, each stretched to the
 * panel's height. With IsFull set, it instead hands the image to the base BackgroundImage,
 * stretched over the whole panel.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

namespace BririTo {
    public class CysabexImagePanels : Panel {
        public CysabexImagePanels () : base () {
            try {
                this.SetStyle ( ControlStyles.OptimizedDoubleBuffer, true );
                this.SetStyle ( ControlStyles.AllPaintingInWmPaint, true );
                this.SetStyle ( ControlStyles.UserPaint, true );
                this.Paint += new PaintEventHandler ( CysabexImagePanels_Paint );
            } catch {

            }
        }

        Image backimage = null;
        bool autosize = false;
        bool isFull = false;

        public Image CysabexBackImage {
            get {
                return backimage;
            }
            set {
                backimage = value;
                if ( backimage == null ) {
                    return;
                }
                // CysabexAutoSize only takes effect when an image is assigned. Turning it on
                // later does not resize the panel until the image is set again.
                if ( autosize ) {
                    // For example, with CysabexAutoSize on, assigning a 120x30 image makes the
                    // panel 120 by 30.
                    this.Width = backimage.Width;
                    this.Height = backimage.Height;
                }
            }
        }
        public bool IsFull {
            get { return isFull; }
            set { isFull = value; }
        }

        public bool CysabexAutoSize {
            get { return autosize; }
            set { autosize = value; }
        }


        void CysabexImagePanels_Paint ( object sender, PaintEventArgs e ) {
            if ( backimage == null ) {
                return;
            }
            try {
                if ( !isFull ) {
                    // Tiles are composed in an off-screen bitmap of the panel's size and then
                    // drawn in one call. A zero width or height makes the Bitmap constructor
                    // throw, and the catch swallows it, so nothing is drawn.
                    Bitmap bmp = new Bitmap ( this.Width, this.Height );
                    Graphics g = Graphics.FromImage ( bmp );
                    g.DrawImage ( backimage, 0, 0, backimage.Width, this.Height );
                    int k = backimage.Width;
                    // Each tile keeps the image's width. A 250-pixel panel with a 100-pixel image
                    // gets tiles at 0, 100 and 200, and the bitmap edge crops the last one to 50
                    // pixels.
                    while ( k < this.Width ) {
                        g.DrawImage ( backimage, k, 0, backimage.Width, this.Height );
                        k += backimage.Width;
                    }
                    g.Dispose ();
                    e.Graphics.DrawImage ( bmp, 0, 0, this.Width, this.Height );
                    bmp.Dispose ();
                } else {
                    // On this path the stretched picture is drawn by the base class's background
                    // painting, not by this handler.
                    this.BackgroundImage = backimage;
                    this.BackgroundImageLayout = ImageLayout.Stretch;
                }
            } catch { }
        }
    }
}
