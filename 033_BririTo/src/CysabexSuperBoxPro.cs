/*
 * Shows an HTML transcript in a WebBrowser: the public set-document method writes a scripted page,
 * and DocumentCompleted then binds window.external to the host form, cancels later navigation,
 * builds a hidden drag-drop overlay and sets IsFinish. Insert and append methods marshal through
 * Invoke to AppendTextMethod, which rewrites the body, rebinds image and link handlers and resizes
 * images. Right-clicking an image stores its decoded src in the image-menu items' Tags for saving
 * or for the face and drawing events. Transfer and command spans call page script that forwards to
 * window.external. Most members swallow exceptions, so failures show as empty results or no
 * effect.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Web;
using System.Net;

namespace BririTo
{
    /// <summary>
    /// SuperBox浏览器用户控件。用于图、文、声、像的显示用。
    /// </summary>
    public class CysabexSuperBoxPro : System.Windows.Forms.WebBrowser
    {
        #region 类变量
        //是否完成加载
        private bool _IsFinish = false;
        //涂鸦按钮
        private OnDrawingImageHandler OnDrawingImageEvent;
        //保存表情按钮
        private OnSetFaceHandler OnSetFaceEvent;
        //选择一个图片
        private OnSelectImageHandler OnSelectImageEvent;
        //文件被拖动上传
        private OnFileLoadedHandler OnFileLoadedEvent;
        //文件拖动响应的面板
        private CysabexExPanel _DragDropPanel = null;
        //是否在拖动文本
        private bool _IsDragForText = false;
        //是否正在被拖动
        private bool _IsDraging = false;
    //WebBrowser没有只读属性,只能通过在控件加载完毕时把Document的contentEditable属性设置成false来达到效果.所添加变量.
        private bool _readonly = true;
        //是否开启输入法兼容.添加变量.
        private bool _isIME = true;
        //是否自适应窗体宽度.添加变量.
        private bool _IsAutoSizeImage = true;
        //默认字体样式变量.添加变量.
        private Font BodyFonts = new Font("宋体", 9);
        //默认颜色.添加变量.
        private Color BodyColors = Color.FromArgb(0, 0, 0);
        //图片菜单
        private System.Windows.Forms.ContextMenuStrip suMenu = new System.Windows.Forms.ContextMenuStrip();
        //保存图片
        private System.Windows.Forms.ToolStripMenuItem TM1 = new ToolStripMenuItem();
        //取消
        private System.Windows.Forms.ToolStripMenuItem TM2 = new ToolStripMenuItem();
        //添加为表情
        private System.Windows.Forms.ToolStripMenuItem TM3 = new ToolStripMenuItem();
        //涂鸦
        private System.Windows.Forms.ToolStripMenuItem TM4 = new ToolStripMenuItem();
        //系统菜单
        private System.Windows.Forms.ContextMenuStrip MainMenu = new System.Windows.Forms.ContextMenuStrip();
        //剪切
        private System.Windows.Forms.ToolStripMenuItem mItem1 = new System.Windows.Forms.ToolStripMenuItem();
        //复制
        private System.Windows.Forms.ToolStripMenuItem mItem2 = new System.Windows.Forms.ToolStripMenuItem();
        //粘贴
        private System.Windows.Forms.ToolStripMenuItem mItem3 = new System.Windows.Forms.ToolStripMenuItem();
        //取消
        private System.Windows.Forms.ToolStripMenuItem mItem4 = new System.Windows.Forms.ToolStripMenuItem();
        //可编辑属性名
        private string _contentEditable = "contentEditable";
        //接收文件提示文本
        public string RecFile_Text_1 = " 是否接收？";
        public string RecFile_Text_2 = "同意";
        public string RecFile_Text_3 = "拒绝";
        //发送文件提示文本
        public string SendFile_Text_1 = "您正在给";
        public string SendFile_Text_2 = "传送文件:";
        public string SendFile_Text_3 = "传送文件夹:";
        public string SendFile_Text_4 = "，等待对方接收.......";
        public string SendFile_Text_5 = "取消";
        #endregion
        /// <summary>
        /// 构造函数,初始化菜单
        /// </summary>
        public CysabexSuperBoxPro()
        {
            // All setup sits in one try, so an exception part way leaves later menu items unbuilt
            // without any error reaching the caller.
            try
            {
                // Hooks DocumentCompleted and switches off the browser's own context menu before
                // the custom menus are built.
                InitializeComponent();
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                // Cancelling NewWindow keeps links with target _blank from opening a browser
                // window; the link Click handler starts them as external processes.
                this.NewWindow += new System.ComponentModel.CancelEventHandler(CysabexSuperBoxPro_NewWindow);
                TM1.Text = "图片另存为";
                TM1.Click += new EventHandler(TM1_Click);
                TM2.Text = "取消";
                TM3.Text = "添加为表情";
                TM3.Click += new EventHandler(TM3_Click);
                TM4.Text = "涂鸦";
                TM4.Click += new EventHandler(TM4_Click);
                // Image menu order is save, add as face, drawing, separator, cancel.
                suMenu.Items.Add(TM1);
                suMenu.Items.Add(TM3);
                suMenu.Items.Add(TM4);
                suMenu.Items.Add(new ToolStripSeparator());
                suMenu.Items.Add(TM2);
                // Opened and Closed toggle suMenu.Tag, which MainMenu_Opening checks so the main
                // menu is cancelled while the image menu is open.
                suMenu.Opened += new EventHandler(suMenu_Opened);
                suMenu.Closed += new ToolStripDropDownClosedEventHandler(suMenu_Closed);
                mItem1.Text = "剪切(&T)";
                mItem1.Click += new EventHandler(mItem1_Click);
                mItem2.Text = "复制(&Y)";
                mItem2.Click += new EventHandler(mItem2_Click);
                mItem3.Text = "粘贴(&P)";
                mItem3.Click += new EventHandler(mItem3_Click);
                mItem4.Text = "取消";
                MainMenu.Items.Add(mItem1);
                MainMenu.Items.Add(mItem2);
                MainMenu.Items.Add(mItem3);
                MainMenu.Items.Add(new ToolStripSeparator());
                MainMenu.Items.Add(mItem4);
                // Making MainMenu the ContextMenuStrip lets WinForms show it on right-click;
                // MainMenu_Opening suppresses it when the image menu is already up.
                this.ContextMenuStrip = MainMenu;
                MainMenu.Opened += new EventHandler(MainMenu_Opened);
                MainMenu.Opening += new System.ComponentModel.CancelEventHandler(MainMenu_Opening);
                // Empty private handlers mean these two events always have a subscriber, so
                // raising them does not hit a null delegate.
                OnSetFaceEvent += new OnSetFaceHandler(CysabexSuperBox_OnSetFace);
                OnSelectImageEvent += new OnSelectImageHandler(CysabexSuperBox_OnSetFace);
            }
            catch { }
        }
        /// <summary>
        /// 设置菜单文本
        /// </summary>
        /// <param name="txt">文本</param>
        /// <param name="menuNo">菜单</param>
        public void SetMenuText(string txt, SelectMenu menuNo)
        {
            // Sets one menu caption; values outside SelectMenu fall through with no change.
            switch (menuNo)
            {
                case SelectMenu.Pic_Save:
                    TM1.Text = txt;
                    break;
                case SelectMenu.Pic_SaveFace:
                    TM3.Text = txt;
                    break;
                case SelectMenu.Drawing:
                    TM4.Text = txt;
                    break;
                // Pic_Cancel sets both menus' cancel items and the caption of send-notice cancel
                // spans in one call; spans already in the page keep their old text.
                case SelectMenu.Pic_Cancel:
                    TM2.Text = txt;
                    mItem4.Text = txt;
                    SendFile_Text_5 = txt;
                    break;
                case SelectMenu.Copy:
                    mItem2.Text = txt;
                    break;
                case SelectMenu.Pas:
                    mItem3.Text = txt;
                    break;
                case SelectMenu.Cut:
                    mItem1.Text = txt;
                    break;
            }
        }
        #region 变量属性
        /// <summary>
        /// 获取控件是否加载完毕
        /// </summary>
        [Category("CysabexStudio"), Description("获取控件是否加载完毕")]
        public bool IsFinish
        {
            get { return this._IsFinish; }
        }
        //当前是否自适应客户端窗体宽度,添加变量.
        public bool ImageAutoSize
        {
            // Affects only later appends or later calls to the parameterless resize; images
            // already sized keep their style.
            get { return this._IsAutoSizeImage; }
            set { this._IsAutoSizeImage = value; }
        }
        //剪切项的图标
        [Description("获取或设置剪切图标"), Category("CysabexStudio")]
        public Image CysabexImageCut
        {
            get { return this.mItem1.Image; }
            set { this.mItem1.Image = value; }
        }
        //复制项的图标
        [Description("获取或设置复制图标"), Category("CysabexStudio")]
        public Image CysabexImageCopy
        {
            get { return this.mItem2.Image; }
            set { this.mItem2.Image = value; }
        }
        //粘贴项的图标
        [Category("CysabexStudio"), Description("获取或设置粘贴图标")]
        public Image CysabexImagePlaster
        {
            get { return this.mItem3.Image; }
            set { this.mItem3.Image = value; }
        }
        //图片另存图标
        [Category("CysabexStudio"), Description("获取或设置图片另存图标")]
        public Image CysabexImage
        {
            // Icon for the save-image item only, not for the whole image menu.
            get { return this.TM1.Image; }
            set { this.TM1.Image = value; }
        }
        //当前控件是否只读.
        [Category("CysabexStudio"), Description("获取或设置控件是否只读"), DefaultValue(true)]
        public bool ReadOnly
        {
            // Changing this does not touch the current body's contentEditable; it is read when the
            // page is written, when the main menu opens and on each DocumentCompleted.
            get { return this._readonly; }
            set { this._readonly = value; }
        }
        //开发者名称
        [Category("CysabexStudio"), Description("获取开发者名称")]
        public string CompanyName
        {
            get { return "CysabexStudio(www.cysabex.example)"; }
        }
        //控件的文本
        [Category("CysabexStudio"), Description("获取控件文本")]
        public string BodyInnerText
        {
            // Reads the live document with no guard, so Document and Body must exist or the getter
            // throws.
            get { return this.Document.Body.InnerText; }
        }
        //控件的HTML脚本
        [Category("CysabexStudio"), Description("获取控件HTML脚本")]
        public string BodyInnerHtml
        {
            get { return this.Document.Body.InnerHtml; }
        }
        //控件的所有文本
        [Category("CysabexStudio"), Description("获取控件所有文本")]
        public string BodyOuterText
        {
            get { return this.Document.Body.InnerText; }
        }
        //控件的所有HTML脚本
        [Category("CysabexStudio"), Description("获取控件所有HTML脚本")]
        public string BodyOuterHtml
        {
            get { return this.Document.Body.OuterHtml; }
        }
        //获取或设置文本颜色
        [Category("CysabexStudio"), Description("获取或设置文本颜色")]
        public Color BodyColor
        {
            get { return this.BodyColors; }
            // Setting the color rewrites the body's inline style immediately through setfont.
            set
            {
                this.BodyColors = value;
                setfont();
            }
        }
        /// <summary>
        /// 设置字符样式函数。
        /// </summary>
        private void setfont()
        {
            // Overwrites the body's whole inline style with size, color and family; bold and
            // italic are not written here. Example: Height 14 and color (255,0,0) give
            // font-size:12px;color:RGB(255,0,0);font-Family:'name'.
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("RGB(");
                sb.Append(this.BodyColors.R.ToString() + ",");
                sb.Append(this.BodyColors.G.ToString() + ",");
                sb.Append(this.BodyColors.B.ToString() + ")");
                // Font.Height is the line spacing in pixels, and subtracting 2 gives the CSS size;
                // with no document loaded the exception is swallowed.
                Document.Body.Style = "font-size:" + (BodyFonts.Height - 2).ToString() + "px;color:" + sb.ToString() + ";font-Family:'" + BodyFonts.Name + "'";
            }
            catch { }
        }
        //弹出对话框设置颜色
        public void CysabexSetColor()
        {
            // The dialog starts from the current color, and Cancel leaves both the color and the
            // body style unchanged.
            ColorDialog br = new ColorDialog();
            br.Color = this.BodyColors;
            if (br.ShowDialog() == DialogResult.OK)
            {
                this.BodyColors = br.Color;
                setfont();
            }
            br.Dispose();
        }
        /// <summary>
        /// 设置字符样式函数。
        /// </summary>
        /// <param name="color">颜色</param>
        /// <param name="font">字体</param>
        public void CysabexSetBodyStyle(Color color, Font font)
        {
            // Sets both fields before a single setfont call, so the body is restyled once.
            this.BodyColors = color;
            this.BodyFonts = font;
            setfont();
        }
        //获取或设置字体
        [Category("CysabexStudio"), Description("获取或设置字体")]
        public Font BodyFont
        {
            get { return this.BodyFonts; }
            set
            {
                this.BodyFonts = value;
                setfont();
            }
        }
        //弹出对话框设置文本设置文本
        public void CysabexSetFont()
        {
            // The dialog starts from the current font; Cancel leaves the font and body style
            // unchanged.
            FontDialog br = new FontDialog();
            br.Font = this.BodyFonts;
            if (br.ShowDialog() == DialogResult.OK)
            {
                this.BodyFonts = br.Font;
                setfont();
            }
            br.Dispose();
        }
        /// <summary>
        /// 重绘控件文本。当控件使用时间过长时，开启此方法将控件初始化。
        /// </summary>
        public void CysabexReset()
        {
            try
            {
                // Restyles first, then clears all body HTML, which drops every image and link
                // together with the handlers bound to them.
                setfont();
                Document.Body.InnerHtml = "";
            }
            catch { }
        }
        //获取所有的图片
        public string[] CysabexGetImages()
        {
            // Starts empty so a missing document yields a zero-length array rather than null; a
            // failure mid-loop returns the array with the remaining entries null.
            string[] brs = new string[0];
            try
            {
                brs = new string[this.Document.Images.Count];
                for (int i = 0; i < this.Document.Images.Count; i++)
                {
                    // src is returned as the browser reports it, not URL-decoded as in the image
                    // menu and double-click paths.
                    brs[i] = this.Document.Images[i].GetAttribute("src");
                }
            }
            catch { }
            return brs;
        }
        //以字符方式返回文本样式和文本。形式如：<font style="color:#FF0000; font-family:宋体; font-size=-6px"></font>
        private string bodyHtml()
        {
            // Returns the body wrapped in a font element carrying the current style; on any
            // failure the result is an empty string.
            StringBuilder brs = new StringBuilder("");
            try
            {
                string body = this.Document.Body.InnerHtml;
                // Drops one leading empty paragraph; the literal is 13 characters (<P> 3, &nbsp;
                // 6, </P> 4), so Substring(13) starts right after it.
                if (body != null && body.StartsWith("<P>&nbsp;</P>", StringComparison.Ordinal) && body.Length >= 13)
                {
                    body = body.Substring(13);
                }
                StringBuilder sb = new StringBuilder();
                sb.Append("RGB(");
                sb.Append(this.BodyColors.R.ToString() + ",");
                sb.Append(this.BodyColors.G.ToString() + ",");
                sb.Append(this.BodyColors.B.ToString() + ")");
                string bold = "";
                if (this.BodyFonts.Bold)
                {
                    bold = "font-weight: bold;";
                }
                string strike = "";
                if (this.BodyFonts.Italic)
                {
                    strike = "font-style: italic;";
                }
                // Example: color (0,0,255), font name F, Height 14 and bold only give <font
                // style='color: RGB(0,0,255); font-family: F; font-size:12px;font-weight: bold;'>.
                brs.Append("<font style='color: " + sb.ToString() + "; font-family: " + this.BodyFonts.Name+"; font-size:"+(BodyFonts.Height-2).ToString()+"px;"+bold + strike + "'>");
                brs.Append(body);
                brs.Append("</font>");
            }
            catch { }
            return brs.ToString();
        }
        //获取文本的Html格式。形式如：<font style="color:#FF0000; font-family:宋体; font-size=-6px"></font>
        [Category("CysabexStudio"), Description("获取文本HTML")]
        public string BodyHtml
        {
            get { return bodyHtml(); }
        }
        //将焦点放到文本区域
        public void CysabexFocus()
        {
            try
            {
                // Focus errors, such as calling this before a document exists, are ignored.
                this.Document.Body.Focus();
            }
            catch { }
        }
        //返回是否有输入法.兼容性之用.添加属性.
        public bool CysabexIME
        {
            get { return this._isIME; }
            set { this._isIME = value; }
        }
        public string CysabexSN
        {
            get
            {
                string sn = "";
                return sn;
            }
            set { }
        }
        //剪切
        private void mItem1_Click(object sender, EventArgs e)
        {
            // Sends Ctrl+X as keystrokes to the focused window instead of calling an editing
            // command on the document.
            try { SendKeys.Send("^x"); }
            catch { }
        }
        //复制
        private void mItem2_Click(object sender, EventArgs e)
        {
            try { SendKeys.Send("^c"); }
            catch { }
        }
        //粘贴
        private void mItem3_Click(object sender, EventArgs e)
        {
            try { SendKeys.Send("^v"); }
            catch { }
        }
        //开启时
        private void MainMenu_Opened(object sender, EventArgs e)
        {
            // Copy stays enabled in both modes; cut and paste follow the read-only flag each time
            // the menu opens.
            if (this._readonly)
            {
                this.mItem1.Enabled = false;
                this.mItem3.Enabled = false;
            }
            else
            {
                this.mItem1.Enabled = true;
                this.mItem3.Enabled = true;
            }
        }
        //是否处理图片菜单开启
        private void MainMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // suMenu.Tag is non-null only between the image menu's Opened and Closed events, so a
            // right-click on an image cancels the main menu.
            if (suMenu.Tag != null)
            {
                e.Cancel = true;
            }
        }
        //图片菜单开启时,系统菜单不开启
        private void suMenu_Opened(object sender, EventArgs e)
        {
            // Any non-null value works; only the null check in MainMenu_Opening reads it.
            suMenu.Tag = 1;
        }
        //图片菜单关闭时,系统菜单开启否
        private void suMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            suMenu.Tag = null;
        }
        //获取或设置图片菜单
        public ContextMenuStrip ImageMenu
        {
            get { return this.suMenu; }
            set { this.suMenu = value; }
        }
        //保存到硬盘
        private void TM1_Click(object sender, EventArgs e)
        {
            // Tag stays null until an image has been right-clicked, so the item does nothing
            // before then.
            if (TM1.Tag == null) return;
            SaveFileDialog File = new SaveFileDialog();
            try
            {
                string url = TM1.Tag.ToString();
                string filename = url.Substring(url.LastIndexOf("/") + 1);
                string extendname = url.Substring(url.LastIndexOf("."));
                File.Filter = "*" + extendname + "|*" + extendname;
                File.FileName = filename;
                File.Title = "Copyright:CysabexStudio(http://www.cysabex.example)";
                if (File.ShowDialog() == DialogResult.OK)
                {
                    WebClient Obj = new WebClient();
                    // WebClient accepts file URIs as well as http ones, so local and remote images
                    // both download here; the whole file is read into memory.
                    byte[] data = Obj.DownloadData(url);
                    Obj.Dispose();
                    if (System.IO.File.Exists(File.FileName))
                    {
                        System.IO.File.Delete(File.FileName);
                    }
                    System.IO.File.WriteAllBytes(File.FileName, data);
                }
            }
            catch { }
            // Disposed outside the try so the dialog is released even when the download or write
            // fails.
            File.Dispose();
        }
       
        #endregion
        #region 方法事件
        //涂鸦图片时
        public event OnDrawingImageHandler OnDrawingImage
        {
            add { OnDrawingImageEvent += value; }
            remove { OnDrawingImageEvent -= value; }
        }
        //绘制图片
        private void TM4_Click(object sender, EventArgs e)
        {
            try
            {
                // Tag comes from the last right-click on an image; with no subscriber the
                // invocation throws and the catch absorbs it.
                if (TM4.Tag == null) return;
                string url = TM4.Tag.ToString();
                OnDrawingImageEvent(url);
            }
            catch { }
        }
        //保存为表情时
        public event OnSetFaceHandler OnSetFace
        {
            add { OnSetFaceEvent += value; }
            remove { OnSetFaceEvent -= value; }
        }
        //保存为表情
        private void TM3_Click(object sender, EventArgs e)
        {
            try
            {
                // The constructor's empty handler guarantees a target, so outside subscribers
                // receive the decoded URL.
                if (TM3.Tag == null) return;
                string url = TM3.Tag.ToString();
                OnSetFaceEvent(url);
            }
            catch { }
        }
        //图片被双击
        private void CysabexSuperBox_OnSetFace(string imagePath)
        { }
        //图片鼠标按下
        private void CysabexSuperBox_MouseDown(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            try
            {
                // Only the right button opens the image menu; left-clicks pass through to the
                // browser.
                if (e.MouseButtonsPressed == MouseButtons.Right)
                {
                    // Decodes the src, so escapes such as %20 become plain characters before the
                    // save, face and drawing handlers see it.
                    TM1.Tag = HttpUtility.UrlDecode(((HtmlElement)sender).GetAttribute("src"));
                    TM3.Tag = TM1.Tag;TM4.Tag = TM1.Tag;
                    // Showing the menu raises suMenu.Opened, which sets the Tag that makes
                    // MainMenu_Opening cancel the control's own menu.
                    suMenu.Show(this, e.MousePosition);
                }
            }
            catch { }
        }
        //图像被选中（双击）
        public event OnSelectImageHandler OnSelectImage
        {
            add { OnSelectImageEvent += value; }
            remove { OnSelectImageEvent -= value; }
        }
        //图片被双击
        private void CysabexSuperBoxPro_DoubleClick(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            try
            {
                // Same decoding as the right-click path; the decoded URL goes to OnSelectImage
                // subscribers.
                string url = HttpUtility.UrlDecode(((HtmlElement)sender).GetAttribute("src"));
                OnSelectImageEvent(url);
            }
            catch { }
        }
        //滚动文本滚动条到指定位置
        private void ScrollToCaretMethod(int EndRectangle)
        {
            try
            {
                if (this.Document == null)
                {
                    return;
                }
                // Negative offsets are ignored; the value is an absolute pixel offset from the top
                // of the page.
                if (EndRectangle >= 0)
                {
                    this.Document.Window.ScrollTo(0, EndRectangle);
                }
            }
            catch { }
        }
        //滚动文本滚动条到最后
        private void ScrollToEndMethod()
        {
            try
            {
                if (this.Document == null)
                {
                    return;
                }
                // Asking for 1000 pixels past the content height lands at the bottom, since the
                // window clamps scrolling to its maximum.
                this.Document.Window.ScrollTo(0, this.Document.Body.ScrollRectangle.Height + 1000);
            }
            catch { }
        }
        //滚动文本滚动条到指定位置
        public void CysabexScrollToCaret(int EndRectangle)
        {
            try
            {
                scrollto ns = new scrollto(ScrollToCaretMethod);
                // Invoke runs the scroll on the UI thread and blocks the caller until it finishes,
                // so this can be called from worker threads; before the handle exists Invoke
                // throws and the call is dropped.
                this.Invoke(ns, EndRectangle);
            }
            catch { }
        }
        //滚动文本滚动条到最后
        public void CysabexScrollToEnd()
        {
            try
            {
                scrolltoEnd ns = new scrolltoEnd(ScrollToEndMethod);
                this.Invoke(ns);
            }
            catch { }
        }
        //添加文本
        public void CysabexAppendHTML(string insText)
        {
            try
            {
                // Hides the drag overlay first so new content is visible; insText is inserted as
                // raw HTML.
                ReShowControl();
                AddText at = new AddText(AppendTextMethod);
                this.Invoke(at, insText);
            }
            catch { }
        }
        //添加文本方法
        private void AppendTextMethod(string insText)
        {
            try
            {
                // Works by rewriting the whole body: paragraphs are flattened to line breaks, the
                // new HTML is added at the end and the result is written back.
                string body = this.Document.Body.InnerHtml;
                if (body != null)
                {
                    // Example: <P>hi</P> becomes hi<BR>, so earlier lines keep their breaks after
                    // the rewrite.
                    body = body.Replace("<P>", "").Replace("<p>", "").Replace("</P>", "<BR>").Replace("</p>", "<BR>");
                }
                StringBuilder sb = new StringBuilder(body);
                sb.Append(insText);
                // Assigning InnerHtml rebuilds every element, so handlers attached before are gone
                // and must be attached again below.
                this.Document.Body.InnerHtml = sb.ToString();
                for (int i = 0; i < this.Document.Images.Count; i++)
                {
                    // Removing before adding keeps one subscription per element even when an
                    // element survives between calls.
                    this.Document.Images[i].MouseDown -= new HtmlElementEventHandler(CysabexSuperBox_MouseDown);
                    this.Document.Images[i].DoubleClick -= new HtmlElementEventHandler(CysabexSuperBoxPro_DoubleClick);
                    this.Document.Images[i].MouseDown += new HtmlElementEventHandler(CysabexSuperBox_MouseDown);
                    this.Document.Images[i].DoubleClick += new HtmlElementEventHandler(CysabexSuperBoxPro_DoubleClick);
                }
                for (int i = 0; i < this.Document.Links.Count; i++)
                {
                    // target _blank turns clicks into new-window requests, which NewWindow
                    // cancels; the Click handler starts http and https links externally.
                    this.Document.Links[i].SetAttribute("target", "_blank");

                    this.Document.Links[i].Click -= new HtmlElementEventHandler(CysabexSuperBoxPro_Click);
                    this.Document.Links[i].Click += new HtmlElementEventHandler(CysabexSuperBoxPro_Click);
                }
                // Runs after the rebuild so newly inserted images are sized too; returns at once
                // when auto-size is off.
                CysabexDoImageResize();
            }
            catch { }
        }
        //浏览器处理打开新窗口的行为
        private void CysabexSuperBoxPro_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
           // Every popup request is cancelled, whether it comes from a link or from script.
           e.Cancel = true;
        }
        //打开浏览器事件
        private void CysabexSuperBoxPro_Click(object sender, System.Windows.Forms.HtmlElementEventArgs e)
        {
            // sender is cast with as, so a non-element sender yields a null link and the click is
            // ignored.
            HtmlElement hl = sender as HtmlElement;
            string link = GetWebLink(hl);
            if (link == null)
            {
                return;
            }
            try
            {
                // Starting a URL opens the system's default handler; if that throws, the link is
                // retried with iexplore.exe and a second failure is dropped.
                System.Diagnostics.Process.Start(link);
            }
            catch
            {
                try
                { System.Diagnostics.Process.Start("iexplore.exe", link); }
                catch { }
            }
        }
        //取得超链接的网页地址
        private static string GetWebLink(HtmlElement hl)
        {
            Uri uri;
            // Only absolute URIs parse; relative hrefs and a null element give null.
            if (hl == null || !Uri.TryCreate(hl.GetAttribute("href"), UriKind.Absolute, out uri))
            {
                return null;
            }
            // Limiting to http and https keeps file, javascript and other schemes from being
            // started as processes.
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                return null;
            }
            // AbsoluteUri is the normalised, escaped form, so for example a space becomes %20.
            return uri.AbsoluteUri;
        }
        //设置图片大小
        public void CysabexDoImageResize()
        {
            try
            {
                if (!_IsAutoSizeImage)
                {
                    return;
                }
                // Leaves a 30-pixel margin; for a 500-pixel-wide control, images wider than 470
                // are shrunk.
                this.CysabexDoImageResize(this.Width - 30);
            }
            catch { }
        }
        //设置图片大小
        public void CysabexDoImageResize(int thisWidth)
        {
            try
            {
                // Sizes come from reading each image file from disk, so only local images are
                // measured.
                for (int i = 0; i < this.Document.Images.Count; i++)
                {
                    string path = HttpUtility.UrlDecode(this.Document.Images[i].GetAttribute("src")).Replace("file:///", "").Replace("FILE:///", "").Replace("File:///", "");
                    Size si = GetImageSize(path);
                    // Wider than the limit scales to 96% of the page width with height following;
                    // otherwise the natural size is pinned. The (1,1) fallback for unreadable
                    // files matches neither branch when the limit is at least 1.
                    if (si.Width > thisWidth)
                    {
                        this.Document.Images[i].Style = "width:96%;height:auto;";
                    }
                    else if (si.Width > 1)
                    {
                        // Example: a 300x200 image under a 470 limit gets
                        // width:300px;height:200px;.
                        this.Document.Images[i].Style = "width:" + si.Width.ToString() + "px;height:" + si.Height.ToString() + "px;";
                    }
                }
            }
            catch { }
        }
        //设置图片大小
        private Size GetImageSize(string src)
        {
            // (1,1) marks an unreadable file; the resize loop leaves such images alone.
            Size si = new Size(1, 1);
            Image img = null;
            try
            {
                // Loads the full image only to read its size; disposing afterwards releases the
                // lock that Image.FromFile keeps on the file.
                img = Image.FromFile(src);
                si = img.Size;
            }
            catch { }
            try
            {
                if (img != null)
                { img.Dispose(); }
            }
            catch { }
            return si;
        }
        //插入一个图片
        public void CysabexInsertImage()
        {
            OpenFileDialog File = new OpenFileDialog();
            try
            {
                File.Title = "Copyright:CysabexStudio(http://www.cysabex.example)";
                File.Filter = "All Image(*.JPG;*.GIF;*.PNG)|*.jpg;*.gif;*.png|*.JPG|*.jpg|*.GIF|*.gif|*.PNG|*.png|All Format(*.*)|*.*";
                if (File.ShowDialog() == DialogResult.OK)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("<img src='file:///" + File.FileName + "'>");
                    AddText at = new AddText(AppendTextMethod);
                    // Calls AppendTextMethod directly, so unlike the public append it does not
                    // hide the drag overlay first.
                    this.Invoke(at, sb.ToString());
                }
            }
            catch { }
            File.Dispose();
        }
        //插入一个图片（图片地址）
        public void CysabexInsertImage(string ImagePath)
        {
            try
            {
                AddText at = new AddText(AppendTextMethod);
                this.Invoke(at, "<img src='file:///" + ImagePath + "'>");
            }
            catch { }
        }
        //插入一个定义宽度图片（图片地址）
        public void CysabexInsertImage(string ImagePath, int _Width, int _Height)
        {
            // Zero or negative sizes add nothing at all.
            if ((_Width <= 0) || (_Height <= 0)) { return; }
            try
            {
                AddText at = new AddText(AppendTextMethod);
                // When auto-size is on and the file is readable, the resize pass writes an inline
                // style that takes precedence over these width and height attributes.
                this.Invoke(at, "<img src='file:///" + ImagePath + "' width='" + _Width + "' height='" + _Height + "'>");
            }
            catch { }
        }
        //获取所有flash文件. 添加属性.
        public string[] CysabexGetFlashs()
        {
            try
            {
                // Parses the body text rather than the DOM, matching only uppercase <EMBED and
                // </EMBED> tags; returns null when there are none or on any error.
                if (this.Document.Body.InnerHtml == null)
                {
                    return null;
                }
                int index = this.Document.Body.InnerHtml.LastIndexOf("</EMBED>");
                if (index == -1)
                {
                    return null;
                }
                int index2 = this.Document.Body.InnerHtml.IndexOf("<EMBED");
                // Takes the text from the first <EMBED up to the last </EMBED>, excluding that
                // last closing tag, and turns each inner </EMBED> into a NUL separator so Split
                // yields one piece per embed.
                string flash = this.Document.Body.InnerHtml.Substring(index2, index - index2).Replace("</EMBED>", "\0");
                string[] dsd = flash.Split('\0');
                for (int i = 0; i < dsd.Length; i++)
                {
                    string s = dsd[i].Substring(dsd[i].IndexOf("<EMBED") + 6);
                    s = s.Replace("\"", "").Replace("'", "").Trim().ToLower();
                    s = s.Substring(s.IndexOf("file:///") + 8).Replace("\"", "").Replace("'", "").Trim();
                    // A piece without width makes IndexOf return -1, Substring throws, and the
                    // whole call returns null.
                    s = s.Substring(0, s.IndexOf("width")).Trim();
                    dsd[i] = s;
                }
                return dsd;
            }
            catch
            {
                return null;
            }
        }
        //获取所有flash数量.添加属性.
        public int CysabexGetFlashCount()
        {
            try
            {
                if (this.Document.Body.InnerHtml == null)
                {
                    return 0;
                }
                int index = this.Document.Body.InnerHtml.LastIndexOf("</EMBED>");
                if (index == -1)
                {
                    return 0;
                }
                // Counts closing tags: the text before the last </EMBED> is split on the others,
                // so n embeds give n pieces. Example: two embeds leave one inner </EMBED>, giving
                // 2.
                string flash = this.Document.Body.InnerHtml.Substring(0, index).Replace("</EMBED>", "↓");
                string[] dsd = flash.Split('↓');
                return dsd.Length;
            }
            catch
            {
                return 0;
            }
        }
        //插入一个flash 方法添加.
        public void CysabexInsertFlash()
        {
            OpenFileDialog File = new OpenFileDialog();
            try
            {
                File.Title = "Copyright:CysabexStudio(http://www.cysabex.example)";
                File.Filter = "*.swf|*.swf|All File|*.*";
                if (File.ShowDialog() == DialogResult.OK)
                {
                    StringBuilder sb = new StringBuilder();
                    // The path is lowercased, matching the lowercased values the flash list method
                    // extracts.
                    sb.Append("<embed src=\"file:///" + File.FileName.ToLower() + "\" width=\"100%\"></embed>");
                    AddText at = new AddText(AppendTextMethod);
                    this.Invoke(at, sb.ToString());
                }
            }
            catch { }
            File.Dispose();
        }
        //插入一个flash 方法添加.
        public void CysabexInsertFlash(string FlashPath)
        {
            try
            {
                AddText at = new AddText(AppendTextMethod);
                this.Invoke(at, "<embed src=\"file:///" + FlashPath.ToLower() + "\" width=\"100%\"></embed>");
            }
            catch { }
        }
        //添加接收文件方法.
        public string CysabexInsertRecvFile(string TsTxt, string FileName, string FileSize, string FileID)
        {
            try
            {
                // FileSize must parse as a decimal in the current culture; otherwise nothing is
                // appended and the method returns an empty string.
                decimal size = decimal.Parse(FileSize);
                decimal cint = 0;
                StringBuilder br = new StringBuilder();
                br.Append("  (");
                // Above one mebibyte shows megabytes, else kilobytes, both to two places. Example:
                // 1572864 gives (1.50M); exactly 1048576 is not greater, so it shows (1024.00KB).
                if (size > 1024 * 1024)
                {
                    cint = size / (1024 * 1024); br.Append(cint.ToString("0.00") + "M) ");
                }
                else
                {
                    cint = size / (1024); br.Append(cint.ToString("0.00") + "KB) ");
                }
                Guid gid = Guid.NewGuid();
                // A fresh 32-hex-digit GUID becomes the accept span's id and the return value, so
                // the caller can hide that span later through the public hide method.
                string ButtonCancel = gid.ToString("N");
                // The reject span uses FileID as its id; getElementById returns the first match,
                // so a repeated FileID refers to the earliest span.
                string FileIDS = FileID;
                StringBuilder result = new StringBuilder();
                // The icon path is built from the application folder, so tanhao.gif has to sit
                // beside the executable to display.
                result.Append("<img src='" + Application.StartupPath + "\\tanhao.gif'/>");
                // Only the file name is HTML-encoded; TsTxt and the caption fields go in as raw
                // HTML.
                result.Append(TsTxt + ":" + HttpUtility.HtmlEncode(FileName) + "&nbsp;" + br.ToString() + RecFile_Text_1);
                // Accept calls fileAccepts, which passes FileID and this span's id to
                // window.external.OnFileAccept.
                result.Append("<span id='" + ButtonCancel + "' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"fileAccepts(this,'" + FileID + "');\">" + RecFile_Text_2 + "</span>  ");
                // Reject calls fileCancels, which hides itself and the accept span, then passes
                // FileID to window.external.OnFileCancel.
                result.Append("<span id='" + FileIDS + "' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"fileCancels(this,'" + ButtonCancel + "','" + FileID + "');\">" + RecFile_Text_3 + "</span>");
                result.Append("<br>");
                AddText at = new AddText(AppendTextMethod);
                this.Invoke(at, result.ToString());
                return ButtonCancel;
            }
            catch { return ""; }
        }
        //添加发送文件方法.
        public string CysabexInsertSendFile(string ToUserName, string FileName, string CancelButtonID, bool IsFile, string FileSize)
        {
            try
            {
                decimal size = decimal.Parse(FileSize);
                decimal cint = 0;
                StringBuilder br = new StringBuilder();
                br.Append("  (");
                if (size > (1024 * 1024))
                {
                    cint = size / (1024 * 1024); br.Append(cint.ToString("0.00") + "M) ");
                }
                else
                {
                    cint = size / (1024); br.Append(cint.ToString("0.00") + "KB) ");
                }
                // The caller supplies the cancel id and gets it back unchanged on success;
                // sendCancel hides the span and passes that id to window.external.OnSendCancel.
                string ButtonCancel = CancelButtonID;
                StringBuilder result = new StringBuilder();
                result.Append("<img src='" + Application.StartupPath + "\\tanhao.gif'/>");
                // IsFile picks the file caption (Text_2) or the folder caption (Text_3); the rest
                // of the notice is identical.
                if (IsFile)
                {
                    result.Append(SendFile_Text_1 + ToUserName + SendFile_Text_2 + FileName + br.ToString() + SendFile_Text_4 + "<span id='" + ButtonCancel + "'  style='text-decoration:underline; cursor:hand;color: #0000FF ' " + "onclick=\"sendCancel(this,'" + ButtonCancel + "');\">"+SendFile_Text_5+"</span><br>");
                }
                else
                {
                    result.Append(SendFile_Text_1 + ToUserName + SendFile_Text_3 + FileName + br.ToString() + SendFile_Text_4 + "<span id='" + ButtonCancel + "'  style='text-decoration:underline; cursor:hand;color: #0000FF ' " + "onclick=\"sendCancel(this,'" + ButtonCancel + "');\">"+SendFile_Text_5+"</span><br>");
                }
                AddText at = new AddText(AppendTextMethod);
                this.Invoke(at, result.ToString());
                return ButtonCancel;
            }
            catch { return ""; }
        }
        //隐藏控件
        public void CysabexHideControl(string ControlName)
        {
            try
            {
                // Marshalled through Invoke because the browser's script calls have to run on the
                // UI thread.
                myHideControl mh = new myHideControl(hidecont);
                this.Invoke(mh, ControlName);
            }
            catch { }
        }
        //隐藏方法.
        private void hidecont(string ControlName)
        {
            try
            {
                // Runs the page's hidecontrol function, which hides the element with that id if
                // present; an unknown id does nothing.
                Document.InvokeScript("hidecontrol", new string[1] { ControlName });
            }
            catch { }
        }
        //文本窗口内的的打开文件
        public void CysabexInsertOpenFiles(string filePath, string showText)
        {
            try
            {
                StringBuilder sr = new StringBuilder();
                // filePath is placed inside a single-quoted script string; the click calls
                // _OpenFiles, which hands it to the open-files method on window.external.
                sr.Append("<span id='" + Guid.NewGuid().ToString("N") + "' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_OpenFiles('" + filePath + "');\">" + showText + "</span>");
                AddText at = new AddText(AppendTextMethod);
                this.Invoke(at, sr.ToString());
            }
            catch { }
        }
        //文本窗口的可执行操作
        public void CysabexInsertRunObject(string buttonid, string Command, string showText)
        {
            try
            {
                StringBuilder sr = new StringBuilder();
                // buttonid is both the span id and the first argument, so the host can later hide
                // the span it acted on by passing the same id to the public hide method.
                sr.Append("<span id='" + buttonid + "' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('" + buttonid + "','" + Command + "');\">" + showText + "</span>");
                AddText at = new AddText(AppendTextMethod);
                this.Invoke(at, sr.ToString());
            }
            catch { }
        }
        public void CysabexReadonly(bool readOnly)
        {
        }
        public void CysabexSetDocument()
        {
            // Writes the page only while no document exists; later calls do nothing and the
            // existing content stays.
            if (this.Document == null)
            {
                // Setting DocumentText loads asynchronously; appends must wait until
                // DocumentCompleted has set IsFinish.
                SetDocument();
            }
        }
        //获得焦点时按只读状态设置可编辑
        private void Document_Focusing(object sender, HtmlElementEventArgs e)
        {
            try
            {
                if (!this._readonly)
                {
                    // bool.ToString gives True here, and the attribute is written only when the
                    // control is editable.
                    this.Document.Body.SetAttribute(_contentEditable, (!this._readonly).ToString());
                }
            }
            catch { }
        }
        //初始化控件.
        private void CysabexSuperBox_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Page script reaches the host form through window.external only when this runs,
                // which is only in read-only mode; the form must be COM-visible or the assignment
                // throws and the rest of the setup is skipped.
                if (_readonly)
                {
                    ObjectForScripting = FindForm();
                }
                //初始化拖动文件事件
                Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);
                // These handlers are added on every DocumentCompleted; after the first load every
                // navigation is cancelled, so the page changes only by writing body HTML.
                this.Navigating += new WebBrowserNavigatingEventHandler(CysabexSuperBox_Navigating);
                OnFileLoadedEvent += new OnFileLoadedHandler(CysabexSuperBoxPro_OnFileLoaded);
                // The null check means the overlay and its body drag handlers are wired only once.
                if (this._DragDropPanel == null)
                {
                    this._DragDropPanel = new CysabexExPanel();
                    this._DragDropPanel.Name = "_DragDropPanel";
                    this._DragDropPanel.AllowDrop = true;
                    this._DragDropPanel.BackgroundImageLayout = ImageLayout.None;
                    this._DragDropPanel.Size = new Size(200, 200);
                    this._DragDropPanel.BackColor = System.Drawing.Color.White;
                    this._DragDropPanel.Visible = false;
                    this.Controls.Add(this._DragDropPanel);
                    // Docked to fill and brought to front so, when shown, it covers the page and
                    // receives the WinForms drag events.
                    this._DragDropPanel.Dock = DockStyle.Fill;
                    this._DragDropPanel.BringToFront();
                    this._DragDropPanel.Click += new EventHandler(_DragDropPanel_Click);
                    this._DragDropPanel.MouseMove += new MouseEventHandler(_DragDropPanel_MouseMove);
                    this._DragDropPanel.DragEnter += new DragEventHandler(_DragDropPanel_DragEnter);
                    this._DragDropPanel.DragLeave += new EventHandler(_DragDropPanel_DragLeave);
                    this._DragDropPanel.DragDrop += new DragEventHandler(_DragDropPanel_DragDrop);
                    // These body events feed the two drag flags that decide whether Body_DragOver
                    // may show the overlay.
                    this.Document.Body.Drag += new HtmlElementEventHandler(Body_Drag);
                    this.Document.Body.DragEnd += new HtmlElementEventHandler(Body_DragEnd);
                    this.Document.Body.DragOver += new HtmlElementEventHandler(Body_DragOver);
                }
            }
            catch
            {
            }
            // Set outside the try so IsFinish turns true even when setup failed.
            this._IsFinish = true;
        }
        //关闭错误
        private void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            try
            {
                // Marking the error handled stops the browser from showing its script error
                // dialog.
                e.Handled = true;
            }
            catch { }
        }
        //处理浏览器打开不明超链接的行为
        private void CysabexSuperBox_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                e.Cancel = true;
            }
            catch { }
        }
        #region 压缩代码
        /// <summary>
        /// Turns off the browser's own context menu so the control's menus appear, and suppresses
        /// script error dialogs.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // CysabexSuperBox
            //
            this.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(CysabexSuperBox_DocumentCompleted);
            this.ResumeLayout(false);
            this.IsWebBrowserContextMenuEnabled = false;
            this.ScriptErrorsSuppressed = true;
        }
        /// <summary>
        /// 设置浏览器文本样式。
        /// </summary>
        private void SetDocument()
        {
            // Builds the page as one string: a script block with helpers called through
            // InvokeScript or span onclick, then a styled head and an empty body whose
            // contentEditable reflects the read-only flag.
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<script language='JavaScript'>");
                // SetBodyStyle is available to InvokeScript callers; setfont writes the style
                // directly and does not use it.
                sb.AppendLine("function SetBodyStyle(colors,fonts,sizes,isBold,isItalic)");
                sb.AppendLine("{");
                sb.AppendLine("   document.body.style.fontSize=sizes;");
                sb.AppendLine("   document.body.style.color=colors;");
                sb.AppendLine("   document.body.style.fontFamily=fonts;");
                sb.AppendLine("   if(isBold)");
                sb.AppendLine("   {");
                sb.AppendLine("       document.body.style.fontWeight=\"Bold\";");
                sb.AppendLine("   }");
                sb.AppendLine("   else");
                sb.AppendLine("   {");
                sb.AppendLine("       document.body.style.fontWeight=\"normal\";");
                sb.AppendLine("   }");
                sb.AppendLine("   if(isItalic)");
                sb.AppendLine("   {");
                sb.AppendLine("       document.body.style.fontStyle=\"italic\";");
                sb.AppendLine("   }");
                sb.AppendLine("   else");
                sb.AppendLine("   {");
                sb.AppendLine("       document.body.style.fontStyle=\"normal\";");
                sb.AppendLine("   }");
                sb.AppendLine("}");
                sb.AppendLine("function onkeysdown()");
                sb.AppendLine("{");
                // Key code 116 is swallowed before the Shift test, so it is blocked with or
                // without Shift.
                sb.AppendLine("   if (event.keyCode==116)");
                sb.AppendLine("   {");
                sb.AppendLine("       event.keyCode=0;event.returnValue=false;");
                sb.AppendLine("   }");
                sb.AppendLine("   if (event.shiftKey)");
                sb.AppendLine("   {");
                sb.AppendLine("       return;");
                sb.AppendLine("   }");
                // Code 13 is blocked only without Shift, so Shift with that key passes through;
                // Ctrl with code 78 is blocked as well.
                sb.AppendLine("   if(event.keyCode==13)");
                sb.AppendLine("   {");
                sb.AppendLine("       event.keyCode=0;event.returnValue=false;");
                sb.AppendLine("   }");
                sb.AppendLine("   if (event.ctrlKey&&event.keyCode==78)");
                sb.AppendLine("   {");
                sb.AppendLine("         event.keyCode=0;event.returnValue=false;");
                sb.AppendLine("   }");
                sb.AppendLine("}");
                sb.AppendLine("function myfocus()");
                sb.AppendLine("{");
                sb.AppendLine("    window.focus();");
                sb.AppendLine("    window.focus();");
                sb.AppendLine("    window.focus();");
                sb.AppendLine("}");
                // These handlers hide the clicked span and forward ids to methods on
                // window.external, which is the form set as ObjectForScripting.
                sb.AppendLine("function sendCancel(btn1,localpoint)");
                sb.AppendLine("{");
                sb.AppendLine("    btn1.style.display='none';");
                sb.AppendLine("    window.external.OnSendCancel(localpoint);");
                sb.AppendLine("}");
                sb.AppendLine("function fileCancel(btn1,btn2,filenames,remopoint)");
                sb.AppendLine("{");
                sb.AppendLine("    btn1.style.display='none';");
                sb.AppendLine("    b2=document.getElementById(btn2);");
                sb.AppendLine("    if (b2!=null)");
                sb.AppendLine("    {");
                sb.AppendLine("        b2.style.display='none';");
                sb.AppendLine("    }");
                sb.AppendLine("    window.external.OnFileCancel(filenames,remopoint);");
                sb.AppendLine("}");
                // Used by the reject span from the receive notice; it hides both spans before
                // calling OnFileCancel with the file id.
                sb.AppendLine("function fileCancels(btn1,btn2,fileid)");
                sb.AppendLine("{");
                sb.AppendLine("    btn1.style.display='none';");
                sb.AppendLine("    b2=document.getElementById(btn2);");
                sb.AppendLine("    if (b2!=null)");
                sb.AppendLine("    {");
                sb.AppendLine("        b2.style.display='none';");
                sb.AppendLine("    }");
                sb.AppendLine("    window.external.OnFileCancel(fileid);");
                sb.AppendLine("}");
                sb.AppendLine("function fileAccept(btn1,btn2,filenames,filesizes,remopoint)");
                sb.AppendLine("{");
                sb.AppendLine("    window.external.OnFileAccept(btn1.id,btn2,filenames,filesizes,remopoint);");
                sb.AppendLine("}");
                sb.AppendLine("function _OpenFiles(filepaths)");
                sb.AppendLine("{");
                sb.AppendLine("    window.external.OnCysabexOpenFiles(filepaths);");
                sb.AppendLine("}");
                sb.AppendLine("function _RunObject(buttonid,Command)");
                sb.AppendLine("{");
                sb.AppendLine("    window.external.OnCysabexCommand(buttonid,Command);");
                sb.AppendLine("}");
                // Used by the accept span, which stays visible; hiding it is left to the host, for
                // example with the GUID the receive method returned.
                sb.AppendLine("function fileAccepts(btn1,fileid)");
                sb.AppendLine("{");
                sb.AppendLine("    window.external.OnFileAccept(fileid,btn1.id);");
                sb.AppendLine("}");
                // Backs hidecont; showcontrol reverses it by clearing display.
                sb.AppendLine("function hidecontrol(btn1)");
                sb.AppendLine("{");
                sb.AppendLine("    bt1=document.getElementById(btn1);");
                sb.AppendLine("    if (bt1!=null)");
                sb.AppendLine("    {");
                sb.AppendLine("        bt1.style.display='none';");
                sb.AppendLine("    }");
                sb.AppendLine("}");
                sb.AppendLine("function showcontrol(btn1)");
                sb.AppendLine("{");
                sb.AppendLine("    bt1=document.getElementById(btn1);");
                sb.AppendLine("    if (bt1!=null)");
                sb.AppendLine("    {");
                sb.AppendLine("        bt1.style.display='';");
                sb.AppendLine("    }");
                sb.AppendLine("}");
                sb.AppendLine("function changeimagesrc(imgids,srcadd)");
                sb.AppendLine("{");
                sb.AppendLine("    img=document.getElementById(imgids);");
                sb.AppendLine("    if(img!=null)");
                sb.AppendLine("    {");
                sb.AppendLine("        img.src=srcadd;");
                sb.AppendLine("    }");
                sb.AppendLine("}");
                // Installs the key filter for the whole document.
                sb.AppendLine("document.onkeydown = onkeysdown;");//onkeysdown()为自定义内部方法
                sb.AppendLine("</script>");
                sb.AppendLine("<html>");
                sb.AppendLine("<head>");
                sb.AppendLine("<title>www.cysabex.example</title>");
                sb.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">");
                sb.AppendLine("<style type=\"text/css\">");
                sb.AppendLine("<!--");
                sb.AppendLine("body {");
                sb.AppendLine("           font-size:12px;");
                sb.AppendLine("           word-break:break-all;");
                sb.AppendLine("           margin-top: 8px;");
                sb.AppendLine("           font-family:宋体;");
                sb.AppendLine("           line-height:1.5;");
                sb.AppendLine("           SCROLLBAR-FACE-COLOR: #DCEEFB;");
                sb.AppendLine("           SCROLLBAR-SHADOW-COLOR: #A3C3D5;");
                sb.AppendLine("           SCROLLBAR-3DLIGHT-COLOR: #A3C3D5;");
                sb.AppendLine("           SCROLLBAR-ARROW-COLOR: #4174A3;");
                sb.AppendLine("           SCROLLBAR-TRACK-COLOR: #EDF7FA;");
                sb.AppendLine("           background-color:#FFFFFF;");
                sb.AppendLine("   }");
                sb.AppendLine("td {");
                sb.AppendLine("           font-size:12px;");
                sb.AppendLine("           font-family:宋体;");
                sb.AppendLine("   }");
                sb.AppendLine("-->");
                sb.AppendLine("</style>");
                sb.AppendLine("</head>");
                // contentEditable receives True or False from bool.ToString; the default read-only
                // state writes False.
                sb.AppendLine("<body id='mybodys' scroll=\"auto\" contentEditable=\"" + (!this._readonly).ToString() + "\" >");
                sb.AppendLine("</body>");
                sb.AppendLine("</html>");
                // Assigning DocumentText starts the load that ends in DocumentCompleted.
                this.DocumentText = sb.ToString();
            }
            catch { }
        }
        #endregion
        //文件拖动上传
        public event OnFileLoadedHandler OnFileLoaded
        {
            add { OnFileLoadedEvent += value; }
            remove { OnFileLoadedEvent -= value; }
        }
        //隐藏文件拖动面板
        public void ReShowControl()
        {
            try
            {
                // Called before each public append so the overlay does not cover new content.
                if (_DragDropPanel != null)
                {
                    this._DragDropPanel.Visible = false;
                }
            }
            catch
            {
            }
        }
        //文件拖动到界面上响应的面板
        private void _DragDropPanel_Click(object sender, EventArgs e)
        {
            try
            {
                // Clicking or moving the mouse over the overlay hides it, which clears it when a
                // drag ended outside the control.
                this._DragDropPanel.Visible = false;
            }
            catch { }
        }
        //文件拖动到界面上响应的面板
        private void _DragDropPanel_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                this._DragDropPanel.Visible = false;
            }
            catch { }
        }
        //文件拖动到界面上响应的面板
        private void _DragDropPanel_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                // HTML data, a missing or empty file list and any other format are all refused the
                // same way: hide the overlay, set _IsDraging and start a 2-second timer thread, so
                // Body_DragOver does not bring the overlay back during that drag.
                if (e.Data.GetData("HTML Format") != null)
                {
                    this._DragDropPanel.Visible = false;
                    _IsDraging = true;
                    Thread mThread = new Thread(new ThreadStart(_DragDropWaiting));
                    mThread.IsBackground = true;
                    mThread.Start();
                    return;
                }
                else if (e.Data.GetData("FileDrop") is string[])
                {
                    string[] ds = e.Data.GetData("FileDrop") as string[];
                    if (ds == null)
                    {
                        this._DragDropPanel.Visible = false;
                        _IsDraging = true;
                        Thread mThread = new Thread(new ThreadStart(_DragDropWaiting));
                        mThread.IsBackground = true;
                        mThread.Start();
                        return;
                    }
                    if (ds.Length == 0)
                    {
                        this._DragDropPanel.Visible = false;
                        _IsDraging = true;
                        Thread mThread = new Thread(new ThreadStart(_DragDropWaiting));
                        mThread.IsBackground = true;
                        mThread.Start();
                        return;
                    }
                    // A non-empty file list gets Link, the only effect set here that allows
                    // DragDrop; dropping then raises OnFileLoaded.
                    e.Effect = DragDropEffects.Link;
                }
                else
                {
                    this._DragDropPanel.Visible = false;
                    _IsDraging = true;
                    Thread mThread = new Thread(new ThreadStart(_DragDropWaiting));
                    mThread.IsBackground = true;
                    mThread.Start();
                }
            }
            catch
            {
                this._DragDropPanel.Visible = false;
            }
        }
        //等候是否拖动完成
        private void _DragDropWaiting()
        {
            try
            {
                // Sleeps on a background thread so the UI is not blocked; IsBackground lets the
                // process exit while it waits.
                Thread.Sleep(2000);
                _IsDraging = false;
            }
            catch { }
        }
        //文件拖离界面上监控的面板
        private void _DragDropPanel_DragLeave(object sender, EventArgs e)
        {
            try
            {
                this._DragDropPanel.Visible = false;
            }
            catch { }
        }
        //添加文件来自于拖动
        private void _DragDropPanel_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                this._DragDropPanel.Visible = false;
                string[] files = e.Data.GetData("FileDrop") as string[];
                // Raised on the UI thread with the full paths; the internal empty handler gives
                // the event a target even with no outside subscriber.
                this.OnFileLoadedEvent(files);
            }
            catch { }
        }

        //拖动控件时置文本拖动标志
        private void Body_Drag(object sender, HtmlElementEventArgs e)
        {
            // Drag fires only for drags that start inside the page, such as selected text.
            _IsDragForText = true;
        }
        //拖动控件结束时清除文本拖动标志记
        private void Body_DragEnd(object sender, HtmlElementEventArgs e)
        {
            _IsDragForText = false;
        }
        //文件拖动事件响应时
        private void Body_DragOver(object sender, HtmlElementEventArgs e)
        {
            try
            {
                // Skips while text from the page is being dragged or during the cooldown after a
                // refused drag.
                if (_IsDragForText)
                {
                    return;
                }
                if (_IsDraging)
                {
                    return;
                }
                this._DragCopyControlBackImage();
                // Showing the overlay moves the rest of the drag onto the panel's WinForms
                // handlers.
                this._DragDropPanel.Visible = true;
            }
            catch { }
        }
        //复制控件背景
        private void _DragCopyControlBackImage()
        {
        }
        //接收文件
        private void CysabexSuperBoxPro_OnFileLoaded(string[] files) { }
        /// <summary>
        /// 去除HTML.
        /// </summary>
        /// <param name="html">要去除的HTML字符.</param>
        /// <returns>去除后的HTML字符.</returns>
        private string ClearHTML(string html)
        {
            return html;
        }
        /// <summary>
        /// 去除脚本
        /// </summary>
        /// <param name="Htmlstring">HTML字符串</param>
        /// <returns>去除脚本后的HTML字符串</returns>
        private string ClearScript(string Htmlstring)
        {
            try
            {
                // Repeatedly removes from the first <script to the end of the first /script>,
                // ignoring case, until no pair is left, then strips paragraph tags. Example:
                // a<script>x</script>b becomes ab.
                int s, e, temp;
                while (true)
                {//循环清除<script>和</script>里的内容
                    s = Htmlstring.IndexOf("<script", StringComparison.CurrentCultureIgnoreCase);
                    if (s == -1)
                    {
                        break;
                    }
                    temp = Htmlstring.IndexOf("/script>", StringComparison.CurrentCultureIgnoreCase);
                    if (temp == -1)
                    {
                        break;
                    }
                    // 8 is the length of /script>, so the removal ends just after the closing tag.
                    e = temp + 8;
                    Htmlstring = Htmlstring.Remove(s, e - s);
                }
                Htmlstring = Htmlstring.Replace("<P>", "").Replace("</P>", "");
                Htmlstring = Htmlstring.Replace("<p>", "").Replace("</p>", "");
                return Htmlstring;
            }
            catch { return Htmlstring; }
        }
        #region 回调方法
        //解决多线程调用时委托跨资源
        private delegate void AddText(string s);
        //隐藏控件
        private delegate void myHideControl(string controlName);
        //滚动条滚动到指定位置
        private delegate void scrollto(int endto);
        //滚动条滚动到底部
        private delegate void scrolltoEnd();
        //涂鸦
        public delegate void OnDrawingImageHandler(string imagePath);
        //保存为表情
        public delegate void OnSetFaceHandler(string imagePath);
        //选择一个图片
        public delegate void OnSelectImageHandler(string imagePath);
        //文件被拖动上传
        public delegate void OnFileLoadedHandler(string[] files);
        #endregion
        #endregion
        /// <summary>
        /// 菜单的枚举类型
        /// </summary>
        public enum SelectMenu
        {
            /// <summary>
            /// 保存图片菜单
            /// </summary>
            Pic_Save = 0,
            /// <summary>
            /// 保存为表情菜单
            /// </summary>
            Pic_SaveFace = 1,
            /// <summary>
            /// 图片菜单-取消菜单
            /// </summary>
            Pic_Cancel = 2,
            /// <summary>
            /// 剪切菜单
            /// </summary>
            Cut = 3,
            /// <summary>
            /// 复制菜单
            /// </summary>
            Copy = 4,
            /// <summary>
            /// 粘贴菜单
            /// </summary>
            Pas = 5,
            /// <summary>
            /// 涂鸦菜单
            /// </summary>
            Drawing = 6
        }
    }
}
