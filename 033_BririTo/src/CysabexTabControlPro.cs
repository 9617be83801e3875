/*
 * Shows a set of pages under a strip of curved tab labels that can be clicked, closed, scrolled
 * and dragged to reorder. AlignPage is the central pass: it walks _pages in order, gives each page
 * its Index, finds or creates the label whose _Page is that page, docks the page to fill the
 * control, places the labels left to right with a 20-pixel overlap, and rewires the page events.
 * Activation runs from a label click or SelectedIndex into the page's Activate and, through the
 * page's OnActived event, into Page_OnActived, which swaps the label states, lifts the page and
 * raises OnActivedPageChanged. _pages and _labelList are matched by page reference, not by
 * position. The scroll buttons shift every label by 160 pixels, and the hidden picture box only
 * holds the close image that labels copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace BririTo
{
    [Serializable()]
    public partial class CysabexTabControlPro : UserControl
    {
        /// <summary>
        /// Has the same parameter list as setPageVisible, so that method can be wrapped in it.
        /// </summary>
        public delegate void InvoeVoidVi(CysabexTabControlPage page, bool vi);
        public delegate void OnActivedPageChangedEventArgsHandler(object sender, EventArgs e);
        /// <summary>
        /// Default colours; AlignPage copies them onto every label, and _BackActivedColor also
        /// becomes every page's BackColor.
        /// </summary>
        private System.Drawing.Color _BorderColor = Color.Gray;
        private System.Drawing.Color _BackColor = Color.LightGray;
        private System.Drawing.Color _BackActivedColor = Color.White;
        /// <summary>
        /// Pages in display order; AlignPage turns each page's position here into its Index.
        /// </summary>
        private List<CysabexTabControlPage> _pages = new List<CysabexTabControlPage>();       
        /// <summary>
        /// One label per page, found by comparing _Page; new labels are appended as pages are first
        /// seen, and MovePage moves a rebuilt label to its page's index.
        /// </summary>
        private List<CysabexTabControlLabel> _labelList = new List<CysabexTabControlLabel>();
        /// <summary>
        /// -1 stands for no selection; the getter overwrites it from ActivePage whenever a page is
        /// active.
        /// </summary>
        private int _SelectedIndex = -1;
        /// <summary>
        /// Null until a page is first activated; while it is null, AlignPage calls Activate on each
        /// page it walks.
        /// </summary>
        private CysabexTabControlPage _ActivedPage;
        public CysabexTabControlPro()
        {
            // Double buffering with all painting in WM_PAINT keeps the tab strip from flickering
            // as labels are moved and repainted.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.AllowDrop = true;
            InitializeComponent();
            // These empty handlers keep both events non-null, which matters because ActivePage,
            // Page_OnActived and Page_Closing invoke them with no null check.
            OnActivedPageChanged += new OnActivedPageChangedEventArgsHandler(CysabexTableControlPro_OnActivedPageChanged);
            PageClosing += new OnPageClosingEventArgesHandler(CysabexTableControlPro_PageClosing);
        }
        void CysabexTableControlPro_OnActivedPageChanged(object sender, EventArgs e)
        {
        }
        void CysabexTableControlPro_PageClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        /// <summary>
        /// 关闭按钮的图标；
        /// </summary>
        [Category("页面属性")]
        [DescriptionAttribute("关闭按钮图标")]
        [BrowsableAttribute(true)]
        public Image CaptionCloseImage
        {
            get
            {
                // The image lives on the hidden pictureBox1; labels copy it only inside AlignPage,
                // so a new image reaches existing labels on the next AlignPage.
                return pictureBox1.Image;
            }
            set
            {
                pictureBox1.Image = value;
            }
        }
        /// <summary>
        /// 标签页面的背景颜色
        /// </summary>
        [Description("标签页背景颜色"), Category("页面属性"), BrowsableAttribute(true)]
        public Color Tab_BackColor
        {
            get
            {
                return pan_Caption.BackColor;
            }
            set
            {
                // Colours the caption strip and the scroll-button panel; the labels take their own
                // colours from Tab_Color and Tab_Actived_Color instead.
                pan_Caption.BackColor = value;
                panel2.BackColor = value;
            }
        }
        /// <summary>
        /// 边框颜色
        /// </summary>
        [Category("页面属性"), BrowsableAttribute(true), DescriptionAttribute("边框颜色")]
        public Color Tab_Border_Color
        {
            get
            {
                return _BorderColor;
            }
            set
            {
                // Applies the colour to the five 1-pixel border panels (the line under the caption
                // strip and the four edges of the control), then AlignPage pushes it to every
                // label.
                _BorderColor = value;
                panel1.BackColor = _BorderColor;
                panel5.BackColor = _BorderColor;
                panel6.BackColor = _BorderColor;
                panel7.BackColor = _BorderColor;
                panel8.BackColor = _BorderColor;
                AlignPage();
            }
        }
        [Description("标签颜色"), BrowsableAttribute(true), Category("页面属性")]
        public Color Tab_Color
        {
            get
            {
                return _BackColor;
            }
            set
            {
                // Inactive label fill; AlignPage is needed to pass it on to the existing labels.
                _BackColor = value;
                AlignPage();
            }
        }
        [Description("标签激活颜色"), BrowsableAttribute(true), Category("页面属性")]
        public Color Tab_Actived_Color
        {
            get
            {
                return _BackActivedColor;
            }
            set
            {
                // Active label fill, which AlignPage also sets as the BackColor of every page so
                // the active tab blends into its page.
                _BackActivedColor = value;
                AlignPage();
            }
        }
        /// <summary>
        /// 激活页面
        /// </summary>
        [CategoryAttribute("页面属性"), Description("激活页面"), BrowsableAttribute(true)]
        public CysabexTabControlPage ActivePage
        {
            get
            {
                return _ActivedPage;
            }
            set
            {
                // Null is ignored, so this property cannot clear the active page.
                if (value == null)
                    return;
                // Activate runs before the field is assigned, so anything reached from it still
                // sees the previous page in _ActivedPage; the change event below is raised even
                // when the page was already active.
                value.Activate();
                _ActivedPage = value;
                OnActivedPageChanged(_ActivedPage, new EventArgs());
            }
        }
        public int Tab_Height
        {
            // Label heights follow this value only inside AlignPage, which sets each label to the
            // strip height minus 3.
            get { return pan_Caption.Height; }
            set { pan_Caption.Height = value; } 
        }
        private void CysabexTableControlPro_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 激活页面改变的事件；
        /// 点击标签和关闭页面时触发；
        /// </summary>
        public event CysabexTabControlPro.OnActivedPageChangedEventArgsHandler OnActivedPageChanged;
        public delegate void OnPageClosingEventArgesHandler(object sender,CancelEventArgs e);
        /// <summary>
        /// Raised with the closing page as sender; a handler can set Cancel on the shared
        /// CancelEventArgs.
        /// </summary>
        public event CysabexTabControlPro.OnPageClosingEventArgesHandler PageClosing;
        /// <summary>
        /// 页面集合；
        /// </summary>
        [Category("页面属性"), EditorAttribute(typeof(CollectionEditor), typeof(System.Drawing.Design.UITypeEditor)), BrowsableAttribute(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DescriptionAttribute("设置页面"), TypeConverterAttribute(typeof(System.ComponentModel.CollectionConverter))]
        public List<CysabexTabControlPage> Pages
        {
            get
            {
                return _pages;
            }
        }
        public void setPageVisible(CysabexTabControlPage page, bool vi)
        {
            // Only hides or shows the page; its label stays in the strip.
            page.Visible = vi;
        }
        public void AlignPage()
        {
            // i is the left edge of the next label, starting 2 pixels in from the strip's edge.
            int i = 2;
            int index = 0;
            // wi ends as the right edge of the last label placed and decides below whether the
            // scroll buttons are needed.
            int wi = 0;
            foreach (CysabexTabControlPage page in _pages)
            {
                // Index is rebuilt on every pass, so after any insert or removal the indexes run 0
                // to Count-1 in list order.
                page.Index = index;
                page.BackColor = _BackActivedColor;
                index++;
                CysabexTabControlLabel label = null;
                foreach (CysabexTabControlLabel lab in _labelList)
                    if (lab._Page == page)
                    {
                        label = lab;
                        break;
                    }
                // The first time a page is seen, its label is created and registered both in the
                // strip and in _labelList.
                if (label == null)
                {
                    label = new CysabexTabControlLabel();
                    label._Page = page;
                    pan_Caption.Controls.Add(label);
                    _labelList.Add(label);
                }
                // A page is added to the control only once; Fill docking makes it take the space
                // the caption strip and border panels leave.
                if (this.Controls.Contains(page) == false)
                {
                    page.Dock = DockStyle.Fill;
                    this.Controls.Add(page);
                }
                label.CaptionText = page.CaptionText;
                label.Border_Color = _BorderColor;
                label.Back_Color = _BackColor;
                label.Back_Actived_Color = _BackActivedColor;
                // The label sits 3 pixels below the strip's top and reaches its bottom.
                label.Top = 3;
                label.Height = pan_Caption.Height - 3;
                label.Left = i;
                label.CloseButtonImage = pictureBox1.Image;
                label.TextColor = page.CaptionTextColor;
                label._Panel_Icon.BackgroundImage = page.CaptionIcon;
                page.BringToFront();
                pan_Caption.Visible = true;
                // Each label advances i by its width minus 20 so neighbours overlap where their
                // curved sides meet; with widths 100 and 120, labels start at 2 and 82, and wi
                // becomes 102 and then 202, the right edge of the second label.
                i = i + label.Width - 20;
                // Removing before adding leaves exactly one subscription per page even though
                // AlignPage runs many times.
                page.Closing -= Page_Closing;
                page.TextChanged -= Page_TextChanged;
                page.OnActived -= Page_OnActived;
                page.Closing += Page_Closing;
                page.TextChanged += Page_TextChanged;
                page.OnActived += Page_OnActived;
                wi = i + 20;
                // Runs after the handlers are wired, so an OnActived raised from this call reaches
                // Page_OnActived.
                if (_ActivedPage == null)
                    page.Activate();
            }
            // Windows raises Layout for each BringToFront above and CysabexTabControlPro_Layout then
            // lifts the active page again; Mono does not, so the active page is lifted here.
            if (_ActivedPage != null)
                _ActivedPage.BringToFront();
            // The scroll buttons appear only when the labels run past the strip; with wi at 202
            // and a 600-pixel strip they stay hidden.
            if (wi > pan_Caption.Width)
            {
                panel2.Height = pan_Caption.Height - 1;
                panel2.Visible = true;
                panel2.BringToFront();
            }
            else
            {
                panel2.Visible = false;
            }
            // Keeps the scroll buttons pinned 1 pixel inside the right border, since the control
            // may have been resized.
            panel2.Left = this.Width - panel2.Width - 1;
            panel2.Top = 1;
            //二次设置；
            if (Pages.Count == 0)
            {
                // The loop shows the strip for every page, so an empty page list is the only case
                // that hides it here.
                pan_Caption.Visible = false;
            }
        }
        private void Page_OnActived(object sender, EventArgs e)
        {
            CysabexTabControlPage page = sender as CysabexTabControlPage;
            // The flag is set even for a page that is already active; only the label swap and the
            // event are skipped.
            page.IsActivate = true;
            if (_ActivedPage == page)
                return;
            foreach (CysabexTabControlLabel label in _labelList)
            {
                if (page == label._Page)
                {
                    // Bringing the new label to the front lets its curved sides draw over the
                    // overlapping neighbours.
                    label.IsActived = true;
                    label.BringToFront();
                    label.Invalidate();
                    break;
                }
            }
            if (_ActivedPage != null)
            {
                _ActivedPage.IsActivate = false;
                foreach (CysabexTabControlLabel label in _labelList)
                {
                    if (label._Page == _ActivedPage)
                    {
                        label.IsActived = false;
                        // The previous label goes behind the others so its overlapped edges are
                        // covered.
                        label.SendToBack();
                        label.Invalidate();
                        break;
                    }
                }
            }
            _ActivedPage = page;
            page.BringToFront();
            // The page is passed as sender, while ActivePage's setter raises the same event with
            // its value.
            OnActivedPageChanged(page, new EventArgs());
        }
        private void Page_Closing(object sender, CancelEventArgs e)
        {
            // The same CancelEventArgs object is passed on, so a Cancel set by a PageClosing
            // handler is seen by the page that raised Closing.
            PageClosing(sender, e);
        }
        public void AddPage(CysabexTabControlPage page)
        {
            // The page goes to the end; AlignPage creates its label and activates it if no page is
            // active yet.
            Pages.Add(page);
            AlignPage();
        }
        public void RemovePage(CysabexTabControlPage page)
        {
            Pages.Remove(page);
            // The page and its label are detached and the label disposed, and AlignPage then
            // renumbers the remaining pages to close the gap.
            this.Controls.Remove(page);
            foreach (CysabexTabControlLabel label in _labelList)
            {
                if (label._Page == page)
                {
                    _labelList.Remove(label);
                    pan_Caption.Controls.Remove(label);
                    label.Dispose();
                    break;
                }
            }
            AlignPage();

        }
        public void MovePage(CysabexTabControlPage page1, CysabexTabControlPage page2)
        {
            // page2 is taken out and put back at page1's index, which is still the value from
            // before the removal.
            Pages.Remove(page2);
            this.Controls.Remove(page2);
            foreach (CysabexTabControlLabel label in _labelList)
            {
                if (label._Page == page2)
                {
                    // The label is removed and disposed, and AlignPage builds a new label for
                    // page2. The break right after Remove keeps the foreach enumerator from
                    // running over a modified list.
                    _labelList.Remove(label);
                    pan_Caption.Controls.Remove(label);
                    label.Dispose();
                    break;
                }
            }
            // With A,B,C,D at 0 to 3, moving D onto B gives A,D,B,C, while moving A onto C removes
            // A first and inserts at 2, giving B,C,A,D, so an earlier tab lands after the target.
            Pages.Insert(page1.Index, page2);
            AlignPage();
            // AlignPage appended page2's new label at the end of _labelList; it is moved to
            // page2's index so that label's list position follows the page order.
            foreach (CysabexTabControlLabel lab in _labelList)
            {
                if (lab._Page == page2)
                {
                    _labelList.Remove(lab);
                    _labelList.Insert(page2.Index, lab);
                    break;
                }
            }
            // The moved page becomes the active one.
            page2.Activate();
        }
        private void Page_TextChanged(object sender, EventArgs e)
        {
            CysabexTabControlPage page = sender as CysabexTabControlPage;
            foreach (CysabexTabControlLabel label in _labelList)
            {
                if (label._Page == page)
                {
                    // AlignPage sets the caption again, but the call is needed because a new text
                    // changes the label's width and so every later label's position.
                    label.CaptionText = page.CaptionText;
                    break;
                }
            }
            AlignPage();
        }
        private void CysabexTableControlPro_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Re-pins the scroll buttons to the right edge after a resize, as AlignPage does.
                panel2.Left = this.Width - panel2.Width - 1;
                panel2.Top = 1;
                int ll = 0;
                int x = 0;
                foreach (CysabexTabControlLabel label in _labelList)
                {
                    // Repeats AlignPage's overlap sum without its 2-pixel start: widths 100 and
                    // 120 give x of 80 then 180 and ll of 200; with no labels ll stays 0 and the
                    // buttons hide.
                    x = x + label.Width - 20;
                    ll = x + 20;
                }
                if (ll > pan_Caption.Width)
                {
                    panel2.Visible = true;
                    panel2.BringToFront();
                }
                else
                {
                    panel2.Visible = false;
                }
            }
            catch { }
        }
        [Category("页面属性"), BrowsableAttribute(true), DescriptionAttribute("设置当前编辑页面")]
        public int SelectedIndex
        {
            get
            {
                // The getter follows ActivePage, so the stored value matters only while no page is
                // active.
                if (ActivePage != null)
                    _SelectedIndex = ActivePage.Index;
                return _SelectedIndex;
            }
            set
            {
                // The value is kept even when no page has that index, in which case nothing is
                // activated.
                _SelectedIndex = value;
                foreach (CysabexTabControlPage page in _pages)
                    if (page.Index == value)
                    {
                        // Unlike ActivePage's setter, this neither assigns _ActivedPage nor raises
                        // OnActivedPageChanged itself.
                        page.Activate();
                        return;
                    }
            }
        }
        /// <summary>
        /// Tab header for one page: a panel holding the caption text, an icon panel and a close
        /// panel, painted with curved sides and clipped to them, which can start a drag and take a
        /// drop to reorder pages.
        /// </summary>
        private class CysabexTabControlLabel : Panel
        {
            public CysabexTabControlPage _Page;
            /// <summary>
            /// Set on mouse down over the text and cleared on mouse up or when a drag starts.
            /// </summary>
            bool isdown = false;
            public CysabexTabControlLabel()
            {
                this.DoubleBuffered = true;
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                // Auto-sized text lets its width drive the label's width through
                // _Text_SizeChanged.
                _Text.AutoSize = true;
                _Text.Font = new Font("Tahoma", 8.25F);
                _Text.BackColor = Color.Transparent;
                _Text.Click += _Text_Click;
                _Text.AllowDrop = true;
                _Text.DragEnter += _Text_DragEnter;
                _Text.MouseDown += _Text_MouseDown;
                _Text.MouseUp += _Text_MouseUp;
                _Text.MouseMove += _Text_MouseMove;
                _Text.DragDrop += _Text_DragDrop;
                this.Controls.Add(_Text);
                _Panel_Icon.Width = 16;
                _Panel_Icon.Height = 16;
                _Panel_Icon.Enabled = false;
                _Panel_Icon.BackColor = Back_Color;
                _Panel_Icon.BackgroundImageLayout = ImageLayout.Zoom;
                this.Controls.Add(_Panel_Icon);
                _Panel_Close.Width = 12;
                _Panel_Close.Height = 12;
                _Panel_Close.BackColor = Back_Color;
                _Panel_Close.BackgroundImageLayout = ImageLayout.Center;
                _Panel_Close.Click += _Panel_Close_Click;
                _Panel_Close.MouseMove += _Panel_Close_MouseMove;
                _Panel_Close.MouseLeave += _Panel_Close_MouseLeave;
                this.Controls.Add(_Panel_Close);
                this.SizeChanged += CysabexTableControlLabel_SizeChanged;
                _Text.SizeChanged += _Text_SizeChanged;
                // Clicks on the label body activate it as well as clicks on the text.
                this.Click += _Text_Click;
            }
            void _Text_MouseDown(object sender, MouseEventArgs e)
            {
                isdown = true;
            }
            void _Text_MouseUp(object sender, MouseEventArgs e)
            {
                isdown = false;
            }
            void _Text_MouseMove(object sender, MouseEventArgs e)
            {
                if (isdown)
                {
                    // Cleared before DoDragDrop so the first move after a press starts one drag
                    // and further moves do not start another.
                    isdown = false;
                    // The label itself is the drag payload, which _Text_DragDrop reads back.
                    this.DoDragDrop(this, DragDropEffects.Move);
                }
            }
            void _Text_DragDrop(object sender, DragEventArgs e)
            {
                if (e.Data.GetData(e.Data.GetFormats()[0]) is CysabexTabControlLabel)
                {
                    CysabexTabControlLabel label = e.Data.GetData(e.Data.GetFormats()[0]) as CysabexTabControlLabel;
                    // A label dropped on itself leaves the order unchanged.
                    if (label == this)
                        return;
                    // Hands the dragged label's page to this label's page, which handles the move.
                    _Page.DoMovePage(label._Page);
                }

            }

            void _Text_DragEnter(object sender, DragEventArgs e)
            {
                e.Effect = DragDropEffects.Move;
                // Dragging over a tab activates it, so its page shows while the drag is in
                // progress.
                this.Activate();
            }

            void _Panel_Close_MouseLeave(object sender, EventArgs e)
            {
                Panel pan = sender as Panel;
                pan.BorderStyle = BorderStyle.None;
            }

            void _Panel_Close_MouseMove(object sender, MouseEventArgs e)
            {
                Panel pan = sender as Panel;               
                pan.BorderStyle = BorderStyle.FixedSingle;
            }

            void _Panel_Close_Click(object sender, EventArgs e)
            {
                // The close button only asks the page to close; this label does not remove it from
                // the control.
                _Page.Close();
            }

            void _Text_Click(object sender, EventArgs e)
            {
                Activate();
            }
            public void Activate()
            {
                IsActived = true;
                _Page.Activate();
            }
            void _Text_SizeChanged(object sender, EventArgs e)
            {
                // Width is the text width plus 40 for the left curve and icon plus 36 for the
                // close button and right curve; 60-pixel text gives 136, with the close button at
                // 104 to 116.
                this.Width = _Text.Width + 40 + 36;
            }
            /// <summary>
            /// Read by OnPaint to choose between the active and inactive fill.
            /// </summary>
            public bool IsActived = false;
            private Color _Border_Color = Color.Gray;
            private Color _Back_Color = Color.LightGray;
            private Color _BackActivedColor = Color.White;
            public Color Border_Color
            {
                get
                {
                    return _Border_Color;
                }
                set
                {
                    _Border_Color = value;
                }
            }
            public Color Back_Color
            {
                get
                {
                    return _Back_Color;
                }
                set
                {
                    _Back_Color = value;
                    this.Invalidate();
                }
            }
            public Color Back_Actived_Color
            {
                get { return _BackActivedColor; }
                set { _BackActivedColor = value; }
            }
            Label _Text = new Label();
            public Panel _Panel_Icon = new Panel();
            Panel _Panel_Close = new Panel();
            public Image CloseButtonImage
            {
                get
                {
                    return _Panel_Close.BackgroundImage;
                }
                set
                {
                    _Panel_Close.BackgroundImage = value;
                }
            }
            public String CaptionText
            {
                get
                {
                    return _Text.Text;
                }
                set
                {
                    _Text.Text = value;
                }
            }
            /// <summary>
            /// 设置标题文字的颜色；
            /// </summary>
            public Color TextColor
            {
                get { return _Text.ForeColor; }
                set { _Text.ForeColor = value; }
            }
            public void ShowText()
            {
                _Text.Left = 40;
                // Items are centred vertically with integer division; at height 25, 14-pixel text
                // sits at 5, the icon at 5 and the close button at 7.
                _Text.Top = (this.Height - _Text.Height) / 2;
                _Panel_Icon.Left = 24;
                _Panel_Icon.Top = (this.Height - _Panel_Icon.Height) / 2+1;
                _Panel_Close.Left = this.Width - 20 - 12;
                _Panel_Close.Top = (this.Height - _Panel_Close.Height) / 2+1;
            }
            void CysabexTableControlLabel_SizeChanged(object sender, EventArgs e)
            {
                ShowText();
            }
            /// <summary>
            /// Two Bezier outlines run from the bottom corners to points 24 and 25 pixels in at the
            /// top, with control points at thirds of the height (at height 25, Height/3 is 8,
            /// giving y of 17 and 9); the inner one becomes the clipping Region, the outer one is
            /// filled and stroked.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                //绘制路经；
                System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                System.Drawing.Drawing2D.GraphicsPath path1 = new System.Drawing.Drawing2D.GraphicsPath();
                //左边线；               
                path1.AddBezier(new PointF(0, this.Height), new PointF(12, this.Height - this.Height / 3), new PointF(10, this.Height - this.Height / 3 * 2), new PointF(24, 0));
                path.AddBezier(new PointF(0, this.Height), new PointF(13, this.Height - this.Height / 3), new PointF(11, this.Height - this.Height / 3 * 2), new PointF(25, 0));
                //右边线；
                path1.AddBezier(new PointF(this.Width - 24, 0), new PointF(this.Width - 10, this.Height - this.Height / 3 * 2), new PointF(this.Width - 12, this.Height - this.Height / 3), new PointF(this.Width, this.Height));
                path.AddBezier(new PointF(this.Width - 25, 0), new PointF(this.Width - 11, this.Height - this.Height / 3 * 2 + 1), new PointF(this.Width - 13, this.Height - this.Height / 3 + 1), new PointF(this.Width, this.Height));
                if (IsActived == true)
                {
                    using (SolidBrush brush = new SolidBrush(_BackActivedColor))
                        e.Graphics.FillPath(brush, path);
                    // The icon and close panels take the fill colour so they do not show as
                    // rectangles on the tab.
                    _Panel_Icon.BackColor = _BackActivedColor;
                    _Panel_Close.BackColor = _BackActivedColor;
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(this.Back_Color))
                        e.Graphics.FillPath(brush, path);
                    _Panel_Icon.BackColor = this.Back_Color;
                    _Panel_Close.BackColor = this.Back_Color;
                }
                Pen pen = new Pen(this.Border_Color, 1F);
                System.Drawing.Region rg = new Region(path1);
                // The Region is replaced on every paint and the old one disposed, so only the
                // current shape's region remains held.
                System.Drawing.Region oldRegion = this.Region;
                this.Region = rg;
                if (oldRegion != null)
                    oldRegion.Dispose();
                e.Graphics.DrawPath(pen, path);
                pen.Dispose();
                path.Dispose();
                path1.Dispose();
            }

        }
        private void panel3_Click(object sender, EventArgs e)
        {
            if (_pages.Count == 0)
                return;
            // Scrolls the labels right by 160 only while the first label's left edge is at or left
            // of zero, meaning the strip has been scrolled.
            CysabexTabControlLabel label = _labelList[0];
            if (label.Left > 0)
                return;
            foreach (CysabexTabControlLabel lb in _labelList)
            {
                lb.Left += 160;
            }
        }

        private void panel4_Click(object sender, EventArgs e)
        {
            if (_pages.Count == 0)
                return;
            CysabexTabControlLabel label = _labelList[_labelList.Count - 1];
            // Scrolls the labels left by 160 until the last label's right edge is left of the
            // scroll buttons.
            if (label.Left + label.Width < panel2.Left)
                return;
            foreach (CysabexTabControlLabel lb in _labelList)
            {
                lb.Left -= 160;
            }
        }

        private void panel3_MouseMove(object sender, MouseEventArgs e)
        {
            Panel pan = sender as Panel;
            // Shows a border while the pointer is over a scroll button; MouseLeave removes it.
            pan.BorderStyle = BorderStyle.FixedSingle;
        }

        private void panel3_MouseLeave(object sender, EventArgs e)
        {
            Panel pan = sender as Panel;
            pan.BorderStyle = BorderStyle.None;
        }

        private void CysabexTabControlPro_Layout(object sender, LayoutEventArgs e)
        {
            try
            {
                CysabexTabControlPage page = e.AffectedControl as CysabexTabControlPage;
                if (page != null)
                {
                    // The empty catch covers the case where no page is active yet and _ActivedPage
                    // is still null.
                    _ActivedPage.BringToFront();
                }
            }
            catch { }
        }
    }
}
