/*
 * A panel that serves as one page of a CysabexTabControlPro, carrying a caption icon, text, colour
 * and index. It raises its own TextChanged, Closing, Closed and OnActived events. Each event keeps
 * its subscribers in a private delegate, which Activate, CaptionText and Close invoke directly.
 * Moving and closing are handed to the parent container through its MovePage and RemovePage, and
 * they act only while the page is a direct child of one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;


namespace BririTo {
    [System.SerializableAttribute()]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class CysabexTabControlPage : Panel {

        private OnTextChangedEventArgsHandler TextChangedEventHandler;
        private OnClosingEventArgesHandler ClosingEventHandler;
        private OnClosedEventArgsHandler ClosedEventHandler;
        private OnActivedEventArgsHandler ActivedEventhander;

        public CysabexTabControlPage () {
            base.DoubleBuffered = true;
            this.SetStyle ( ControlStyles.OptimizedDoubleBuffer, true );
            this.SetStyle ( ControlStyles.AllPaintingInWmPaint, true );
            this.SetStyle ( ControlStyles.UserPaint, true );
            this.SetStyle ( ControlStyles.ResizeRedraw, true );
            // Attaching an empty handler to each private delegate here means none of them is null
            // when Activate, CaptionText or Close invoke it without a check, even before outside
            // code subscribes.
            this.TextChangedEventHandler += new OnTextChangedEventArgsHandler ( CysabexTableControlPage_TextChanged );
            this.ClosingEventHandler += new OnClosingEventArgesHandler ( CysabexTableControlPage_Closing );
            this.ClosedEventHandler += new OnClosedEventArgsHandler ( CysabexTableControlPage_Closed );
            this.ActivedEventhander += new OnActivedEventArgsHandler ( CysabexTableControlPage_OnActived );
        }

        void CysabexTableControlPage_OnActived ( object sender, EventArgs e ) {
            
        }

        void CysabexTableControlPage_Closed ( object sender, EventArgs e ) {
           
        }

        void CysabexTableControlPage_Closing ( object sender, CancelEventArgs e ) {
           
        }

        void CysabexTableControlPage_Activated ( object sender, EventArgs e ) {
           
        }

        void CysabexTableControlPage_TextChanged ( object sender, EventArgs e ) {
           
        }

        /// <summary>
        /// This event hides Control.TextChanged. Subscribing through this type receives CaptionText
        /// changes, fed from the private delegate.
        /// </summary>
        public event OnTextChangedEventArgsHandler TextChanged {
            add { TextChangedEventHandler += value; }
            remove { TextChangedEventHandler -= value; }
        }
        public event OnClosingEventArgesHandler Closing {
            add { ClosingEventHandler += value; }
            remove { ClosingEventHandler -= value; }
        }
        public event OnClosedEventArgsHandler Closed {
            add { ClosedEventHandler += value; }
            remove { ClosedEventHandler -= value; }
        }
        public event OnActivedEventArgsHandler OnActived {
            add { ActivedEventhander += value; }
            remove { ActivedEventhander -= value; }
        }

        

        public void Activate () {
            // Activate only raises OnActived with this page as sender. It sets no field here,
            // IsActivate included.
            ActivedEventhander ( this, new EventArgs () );
        }

        private void setPageVisible ( CysabexTabControlPage page, bool vi ) {
            ( ( Control ) page ).Visible = vi;
        }

        private Image _CaptionIcon = null;
        public Image CaptionIcon {
            get { return this._CaptionIcon; }
            set {
                this._CaptionIcon = value;
            }
        }
        private string _Text;
        public string CaptionText {
            get { return this._Text; }
            set {
                // The old value is compared before it is overwritten, so the event fires only on a
                // real change and handlers already see the new text. Setting null over null raises
                // nothing.
                bool res = this._Text == value;
                this._Text = value;
                if ( !res ) {
                    TextChangedEventHandler ( this, new EventArgs () );
                }
            }
        }
        private Color _CaptionTextColor = Color.Black;
        public Color CaptionTextColor {
            get { return this._CaptionTextColor; }
            set {
                this._CaptionTextColor = value;
            }
        }
        private int _Index = 0;
        public int Index {
            get { return this._Index; }
            set {
                this._Index = value;
            }
        }

        /// <summary>
        /// 将本页移动到目标SisenTabControlPage页的位置
        /// </summary>
        /// <param name="dPage"></param>
        public void DoMovePage ( CysabexTabControlPage dPage ) {
            // DoMovePage does nothing unless the page sits directly inside a
            // CysabexTabControlPro.
            if ( ( this.Parent as CysabexTabControlPro ) == null ) {
                return;
            }
            ( ( CysabexTabControlPro ) this.Parent ).MovePage ( this, dPage );
        }

        /// <summary>
        /// Closing is raised first and can cancel the close. If it is cancelled, or the parent is
        /// not a CysabexTabControlPro, Closed is not raised and the page is not disposed.
        /// </summary>
        public void Close () {
            CancelEventArgs e = new CancelEventArgs ();
            // Any Closing handler can set Cancel, and the value left after the last handler
            // decides whether the close goes on.
            ClosingEventHandler ( this, e );
            if ( e.Cancel ) {
                return;
            }
            if ( ( this.Parent as CysabexTabControlPro ) == null ) {
                return;
            }
            CysabexTabControlPro namContainer = ( CysabexTabControlPro ) this.Parent;
            // RemovePage runs first, so the Pages lookup below reflects the container after
            // RemovePage.
            namContainer.RemovePage ( this );
            if ( namContainer.ActivePage == this ) {
                // The page before this one by Index is preferred. Closing the active page with
                // Index 3 picks Pages[2], and Index 0 picks Pages[0]. If the picked position is
                // past the end, as when Index 3 leaves only two pages, Pages[0] is activated
                // instead. An empty container gets ActivePage set to null.
                int idx = 0;
                if ( this.Index == 0 ) {
                    idx = 0;
                } else {
                    idx = this.Index - 1;
                }
                if ( namContainer.Pages.Count > 0 ) {
                    if ( idx < namContainer.Pages.Count ) {
                        namContainer.Pages[idx].Activate ();
                    } else {
                        namContainer.Pages[0].Activate ();
                    }
                } else {
                    namContainer.ActivePage = null;
                }
            }
            // Closed fires before Dispose, so its handlers can still read the page's properties.
            ClosedEventHandler ( this, new EventArgs () );
            this.Dispose ();
        }
        public delegate void OnTextChangedEventArgsHandler ( Object sender, EventArgs e );
        public delegate void OnClosingEventArgesHandler ( object sender, CancelEventArgs e );
        public delegate void OnClosedEventArgsHandler ( object sender, EventArgs e );
        public delegate void OnActivedEventArgsHandler ( object sender, EventArgs e );

        public bool IsActivate = false;
    }
}
