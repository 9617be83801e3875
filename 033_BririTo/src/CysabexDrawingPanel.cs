/*
 * Lets the user draw on a background image with a pencil, brush, rectangle or text tool, and keeps
 * an undo/redo history of whole-image snapshots. Each stroke renders Panel_Image into a bitmap
 * with DrawToBitmap, draws on that bitmap and sets the result back as the panel's BackgroundImage.
 * Clicking a tool panel or line panel parses its Tag into ToolType or LineType, and the showColor
 * swatch's BackColor is the drawing color. ImgeLists holds the snapshots and NoImgeNum indexes the
 * one shown: mouse-up and text commits append, undo and redo move the index, and setting
 * SourceImage resets both. Text is typed into temporary TextBoxes on Panel_Drawing and drawn into
 * the image when they lose focus or when DestImage is read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Threading;
using System.Windows.Forms;

namespace BririTo {
    /// <summary>
    /// 画板控件
    /// </summary>
    public partial class CysabexDrawingPanel : UserControl {
        /// <summary>
        /// 画板控件
        /// </summary>
        public CysabexDrawingPanel() {
            InitializeComponent();
        }
        #region 属性
        /// <summary>
        /// 源图像
        /// </summary>
        private Image _SourceImage = null;
        /// <summary>
        /// 源图像
        /// </summary>
        public Image SourceImage {
            get { return _SourceImage; }
            // Replacing the image clears the undo history. The new image enters ImgeLists only
            // when the first MouseMove finds the list empty.
            set {
                _SourceImage = value;
                ImgeLists.Clear();
                NoImgeNum = 0;
                try {
                    Panel_Image.BackgroundImage = value;
                    if (value == null) {
                        return;
                    }
                    // The image is centered at its own size only if it is smaller than the panel
                    // in both dimensions. For example, 300x200 in a 397x325 panel is centered,
                    // while 500x200 is zoomed. The choice is made once, here, and is not redone on
                    // resize.
                    if (value.Width < Panel_Image.Width && value.Height < Panel_Image.Height) {
                        Panel_Image.BackgroundImageLayout = ImageLayout.Center;
                    } else {
                        Panel_Image.BackgroundImageLayout = ImageLayout.Zoom;
                    }
                } catch { }
            }
        }
        /// <summary>
        /// 结果图像
        /// </summary>
        public Image DestImage {
            // Returns null when there is no image. Otherwise it commits every open text box and
            // returns a new bitmap of the panel's client area, which has the panel's size rather
            // than the source image's size.
            get {
                if (Panel_Image.BackgroundImage == null) {
                    return null;
                }
                // The boxes are queued first because txt_Leave removes each one from
                // Panel_Drawing.Controls, which must not change while it is being enumerated.
                Queue<Control> q = new Queue<Control>();
                foreach (Control con in Panel_Drawing.Controls) {
                    if (con is TextBox) {
                        q.Enqueue(con);
                    }
                }
                while (q.Count > 0) {
                    txt_Leave(q.Dequeue(), new EventArgs());
                }
                Bitmap bitmap = new Bitmap(Panel_Image.Width, Panel_Image.Height);
                Panel_Image.DrawToBitmap(bitmap, Panel_Image.ClientRectangle);
                return bitmap;
            }
        }
        /// <summary>
        /// This is read only in the Load handler, so setting it after the control has loaded has no
        /// effect unless SetPanelLayout is called directly.
        /// </summary>
        public bool _IsShortPanel = false;
        #endregion   

        #region 事件
        private void CysabexDrawingPanel_Load(object sender, EventArgs e) {
            // PotgonPanel starts as a 1x1 transparent child of Panel_Image. PogDrawing resizes it
            // into the rectangle preview, and MouseUp flattens it into the image.
            PotgonPanel.Width = 1;
            PotgonPanel.Height = 1;
            PotgonPanel.Left = 0;
            PotgonPanel.Top = 0;
            PotgonPanel.BackColor = Color.Transparent;
            Panel_Image.Controls.Add(PotgonPanel);

            // LoadFonts marshals itself back to the UI thread through Invoke, so only the thread
            // start is asynchronous and the list filling runs on the UI thread.
            Thread thr = new Thread(new ThreadStart(LoadFonts));
            thr.IsBackground = true;
            thr.Start();
            if (_IsShortPanel) {
                SetPanelLayout();
            }
        }

        /// <summary>
        /// Calling this off the UI thread re-invokes it on the UI thread and returns. Only families
        /// that offer the Regular style are listed. If the preset family name is not present,
        /// SelectedIndex stays -1 and the first family is chosen.
        /// </summary>
        private void LoadFonts() {
            try {
                if (InvokeRequired) {
                    Invoke(new MethodInvoker(LoadFonts));
                    return;
                }
                // "12" is one of the designer's size items, 8 to 22.
                listFontSize.SelectedItem = "12";
                InstalledFontCollection fonts = new InstalledFontCollection();

                foreach (FontFamily item in fonts.Families) {
                    if (item.IsStyleAvailable(FontStyle.Regular)) {
                        listFontName.Items.Add(item.Name);
                    }
                }
                listFontName.SelectedItem = "宋体";
                if (listFontName.SelectedIndex == -1) {
                    listFontName.SelectedIndex = 0;
                }
            } catch { }
        }
        private void panel2_Click(object sender, EventArgs e) {
            // textBox1 is a read-only box placed off view at x -39. Moving focus to it makes any
            // open text box raise Leave, which commits its text.
            textBox1.Focus();
        }
        /// <summary>
        /// 设置当前画板显示的工具
        /// </summary>
        /// <param name="tools"></param>
        public void SetTools(int tools) {
            foreach (Control item in panel_Tools.Controls) {
                if (item.Tag.ToString() == tools.ToString()) {
                    panl_Pen_MouseClick(item, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    return;
                }
            }
        }
        /// <summary>
        /// This is the shared click handler for the four tool panels. The chosen panel is
        /// highlighted Silver and the others are cleared, then any open text boxes are committed so
        /// that they are not left behind by a tool switch.
        /// </summary>
        public void panl_Pen_MouseClick(object sender, MouseEventArgs e) {
            try {
                textBox1.Focus();
                Panel panel = sender as Panel;
                if (panel == null) {
                    return;
                }
                foreach (Control item in panel_Tools.Controls) {
                    item.BackColor = Color.Transparent;
                }
                panel.BackColor = Color.Silver;
                ToolType = int.Parse(panel.Tag.ToString());

                Queue<Control> q = new Queue<Control>();
                foreach (Control con in Panel_Drawing.Controls) {
                    if (con is TextBox) {
                        q.Enqueue(con);
                    }
                }
                while (q.Count > 0) {
                    txt_Leave(q.Dequeue(), new EventArgs());
                }
            } catch { }
        }
        /// <summary>
        /// Shared hover handler for the line, tool and bottom button panels; it shows a border
        /// while the pointer is over them.
        /// </summary>
        private void line1_MouseMove(object sender, MouseEventArgs e) {
            try {
                Panel panel = sender as Panel;
                if (panel == null) {
                    return;
                }
                panel.BorderStyle = BorderStyle.FixedSingle;
            } catch { }
        }
        private void line1_MouseLeave(object sender, EventArgs e) {
            try {
                Panel panel = sender as Panel;
                if (panel == null) {
                    return;
                }
                panel.BorderStyle = BorderStyle.None;
            } catch { }
        }
        /// <summary>
        /// 设置当前画板的线条大小
        /// </summary>
        /// <param name="line"></param>
        public void SetLineHeight(int line) {
            foreach (Control item in linePanel.Controls) {
                if (item.Tag.ToString() == line.ToString()) {
                    line1_MouseClick(item, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    return;
                }
            }
        }
        private void line1_MouseClick(object sender, MouseEventArgs e) {
            try {
                Panel panel = sender as Panel;
                if (panel == null) {
                    return;
                }
                foreach (Control item in linePanel.Controls) {
                    item.BackColor = Color.Transparent;
                }
                panel.BackColor = Color.LightSteelBlue;
                // LineType is the pen width in pixels. Its default of 5 matches line3, which the
                // designer pre-highlights.
                LineType = int.Parse(panel.Tag.ToString());
            } catch { }
        }
        /// <summary>
        /// 选择颜色
        /// </summary>
        /// <param name="sender"></param>
        ///<param name="e"></param>
        private void showColor_MouseDown(object sender, MouseEventArgs e) {
            // Cancelling the dialog leaves the current color unchanged. The swatch's BackColor is
            // what every drawing method reads.
            ColorDialog dialog = new ColorDialog();
            dialog.Color = showColor.BackColor;
            if (dialog.ShowDialog(this) != DialogResult.OK) {
                dialog.Dispose();
                return;
            }
            showColor.BackColor = dialog.Color;
            dialog.Dispose();
        }
        /// <summary>
        /// 当前工具
        /// </summary>
        private int ToolType = 0;
        /// <summary>
        /// 最后的点
        /// </summary>
        private Point LastPoint = new Point(-100, -100);
        /// <summary>
        /// 线条类型
        /// </summary>
        private int LineType = 5;
        /// <summary>
        /// 鼠标按下坐标
        /// </summary>
        private Point _OldPoint;
        private void Panel_Image_MouseDown(object sender, MouseEventArgs e) {
            _OldPoint = e.Location;
            if (ToolType == 3) {
                StringDrawing(e.Location);
            }
        }
        /// <summary>
        /// Toggled by BrushDrawing so that the brush draws only on every second mouse move.
        /// </summary>
        private int tempBrushDrawing = 0;
        /// <summary>
        /// 图片保存过程中的图像集
        /// </summary>
        private List<Image> ImgeLists = new List<Image>();
        /// <summary>
        /// 当前的图像集编码
        /// </summary>
        private int NoImgeNum = 0;
        /// <summary>
        /// 多边形画板s
        /// </summary>
        private CysabexPanels PotgonPanel = new CysabexPanels();
        private void Panel_Image_MouseUp(object sender, MouseEventArgs e) {
            try {
                // Drops the redo branch before recording. For example, with 5 snapshots (0 to 4)
                // and NoImgeNum at 2 after undoing, entries 4 and 3 are removed and the new
                // snapshot lands at index 3. This runs on every mouse-up, including plain clicks.
                while (ImgeLists.Count - 1 > NoImgeNum) {
                    ImgeLists.RemoveAt(ImgeLists.Count - 1);
                }
                NoImgeNum++;

                Bitmap bitmap = new Bitmap(Panel_Image.Width, Panel_Image.Height);
                // On Windows, DrawToBitmap includes PotgonPanel as a child control, so a previewed
                // rectangle becomes part of the image at this point.
                Panel_Image.DrawToBitmap(bitmap, Panel_Image.ClientRectangle);
                // Mono's DrawToBitmap leaves child controls out, so there the shape overlay is drawn in by hand.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT && PotgonPanel.Visible && PotgonPanel.BackgroundImage != null) {
                    using (Graphics g = Graphics.FromImage(bitmap)) { g.DrawImage(PotgonPanel.BackgroundImage, PotgonPanel.Location); }
                }
                Panel_Image.BackgroundImage = bitmap;
                ImgeLists.Add(Panel_Image.BackgroundImage);
                // Hiding and clearing the overlay after flattening keeps the next rectangle from
                // being drawn into the image twice.
                PotgonPanel.Visible = false;
                PotgonPanel.BackgroundImage = null;
                Panel_Image.Refresh();
            } catch { }
        }
        /// <summary>
        /// 画图事件
        /// </summary>
        /// <param name="sender"></param>
        ///<param name="e"></param>
        private void Panel_Image_MouseMove(object sender, MouseEventArgs e) {
            try {
                // Seeds the history with the untouched image on the first move, so that undo can
                // return to it.
                if (ImgeLists.Count == 0) {
                    ImgeLists.Add(Panel_Image.BackgroundImage);
                }
                if (e.Button != MouseButtons.Left) {
                    // Resetting LastPoint to the (-100,-100) sentinel between strokes stops the
                    // next stroke from joining the end of the previous one.
                    LastPoint = new Point(-100, -100);
                    return;
                }
                if (LastPoint.X == -100 && LastPoint.Y == -100) {
                    // The first move of a stroke has no previous point, so it uses the current
                    // point and draws a zero-length segment.
                    LastPoint = e.Location;
                }
                switch (ToolType) {
                    case 0://铅笔
                        PenDrawing(e.Location, LastPoint);
                        break;
                    case 1://画棒
                        BrushDrawing(e.Location, LastPoint);
                        break;
                    case 2://多边形
                        PogDrawing(e.Location);
                        break;
                    case 3://文字
                        break;
                }
                LastPoint = e.Location;
            } catch { }
        }
        /// <summary>
        /// 铅笔画
        /// </summary>
        /// <param name="nowPoint">当前坐标</param>
        ///<param name="lastPoint">最后的坐标</param>
        private void PenDrawing(Point nowPoint, Point lastPoint) {
            // Each move captures the whole panel, draws a segment from lastPoint to nowPoint and
            // sets the result back as the image, so strokes build up pixel by pixel with no
            // separate layer.
            Graphics graphics = null;
            try {
                Bitmap bitmap = new Bitmap(Panel_Image.Width, Panel_Image.Height);
                Panel_Image.DrawToBitmap(bitmap, Panel_Image.ClientRectangle);

                graphics = Graphics.FromImage(bitmap);
                SolidBrush brush = new SolidBrush(showColor.BackColor);
                Pen pen = new Pen(brush, LineType);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                switch (LineType) {
                    default:
                        // DrawPolygon with two points draws the single segment between them.
                        graphics.DrawPolygon(pen, new Point[] { lastPoint, nowPoint });
                        break;
                }
                if (LineType > 1) {
                    // Widths above 1 get a filled dot that rounds the joins between segments. For
                    // LineType 5, integer division gives a 5x5 ellipse at (x-2, y-2).
                    graphics.FillEllipse(brush, nowPoint.X - LineType / 2, nowPoint.Y - LineType / 2, LineType, LineType);
                }
                pen.Dispose();
                brush.Dispose();

                // GetThumbnailImage at full size yields a separate image, so the working bitmap
                // can be disposed while the copy stays as the background.
                Panel_Image.BackgroundImage = bitmap.GetThumbnailImage(bitmap.Width, bitmap.Height, null, IntPtr.Zero);
                bitmap.Dispose();
                Panel_Image.Refresh();

            } catch { }
            try {
                if (graphics != null) {
                    graphics.Dispose();
                }
            } catch { }
        }
        /// <summary>
        /// 画刷画
        /// </summary>
        /// <param name="nowPoint">当前坐标</param>
        ///<param name="lastPoint">最后的坐标</param>
        private void BrushDrawing(Point nowPoint, Point lastPoint) {
            // Only every second call draws. MouseMove still updates LastPoint on every event, so
            // each drawn segment covers just the latest move, and the skipped moves leave gaps
            // along the stroke.
            if (tempBrushDrawing == 0) {
                tempBrushDrawing = 1;
                return;
            }
            tempBrushDrawing = 0;
            Graphics graphics = null;
            try {
                Bitmap bitmap = new Bitmap(Panel_Image.Width, Panel_Image.Height);
                Panel_Image.DrawToBitmap(bitmap, Panel_Image.ClientRectangle);

                graphics = Graphics.FromImage(bitmap);
                SolidBrush brush = new SolidBrush(showColor.BackColor);
                Pen pen = new Pen(brush, LineType);
                graphics.DrawPolygon(pen, new Point[] { lastPoint, nowPoint });
                pen.Dispose();
                brush.Dispose();
                graphics.Dispose();

                Panel_Image.BackgroundImage = bitmap.GetThumbnailImage(bitmap.Width, bitmap.Height, null, IntPtr.Zero);
                bitmap.Dispose();
                Panel_Image.Refresh();

            } catch { }
            try {
                if (graphics != null) {
                    graphics.Dispose();
                }
            } catch { }
        }
        /// <summary>
        /// 文字
        /// </summary>
        private void StringDrawing(Point nowPoint) {

            try {
                // If no size is selected, SelectedItem is null; the resulting exception is
                // swallowed and no box appears.
                Font font = new Font(listFontName.Text, float.Parse(listFontSize.SelectedItem.ToString()));
                if (checkBold.Checked) {
                    font = new Font(font, FontStyle.Bold);
                }
                TextBox textBox = new TextBox();
                textBox.Font = font;
                // The box spans Panel_Drawing's width, is one line high and has no border.
                // Panel_Image fills Panel_Drawing from (0,0), so the click point is in the same
                // coordinates in both panels.
                textBox.Width = Panel_Drawing.Width;
                textBox.Height = font.Height;
                textBox.BorderStyle = BorderStyle.None;
                textBox.Multiline = true; //允许多行

                textBox.Leave += new EventHandler(txt_Leave);
                textBox.KeyDown += new KeyEventHandler(txt_KeyDown);
                Panel_Drawing.Controls.Add(textBox);
                textBox.BringToFront();
                textBox.Location = nowPoint;
                textBox.Focus();
            } catch { }
        }
        /// <summary>
        /// 多边形绘图
        /// </summary>
        /// <param name="nowPoint">当前坐标</param>
        private void PogDrawing(Point nowPoint) {
            // Previews the rectangle on the PotgonPanel overlay, which is anchored at the press
            // point. Its size is the absolute distance to nowPoint, so a drag up or left still
            // extends right and down. For example, pressing at (50,40) and moving to (20,100)
            // gives a 30x60 overlay at (50,40).
            SolidBrush brush = new SolidBrush(showColor.BackColor);
            Pen pen = new Pen(brush, LineType);
            Graphics graphics = null;
            try {
                PotgonPanel.Visible = true;
                int _Left = _OldPoint.X;
                int _Top = _OldPoint.Y;
                PotgonPanel.Left = _Left;
                PotgonPanel.Top = _Top;
                PotgonPanel.Width = Math.Abs(_OldPoint.X - nowPoint.X);
                PotgonPanel.Height = Math.Abs(_OldPoint.Y - nowPoint.Y);
                if (PotgonPanel.Width <= 0 || PotgonPanel.Height <= 0) {
                    try {
                        if (graphics != null) {
                            graphics.Dispose();
                        }
                        pen.Dispose();
                        brush.Dispose();
                    } catch { }
                }

                // A zero width or height makes the Bitmap constructor throw; the catch absorbs it
                // and nothing is previewed.
                Bitmap bitmap = new Bitmap(PotgonPanel.Width, PotgonPanel.Height);
                graphics = Graphics.FromImage(bitmap);
                // The corners are inset by LineType on the right and bottom so that the pen width
                // stays inside the bitmap.
                graphics.DrawPolygon(pen, new Point[]{
                        new Point(1,1),
                        new Point(PotgonPanel.Width-LineType,1),
                        new Point(PotgonPanel.Width-LineType,PotgonPanel.Height-LineType),
                        new Point(1,PotgonPanel.Height-LineType),
                        new Point(1,1),
                        });
                PotgonPanel.BackgroundImage = bitmap.GetThumbnailImage(bitmap.Width, bitmap.Height, null, IntPtr.Zero);
                bitmap.Dispose();
            } catch { }
            try {
                if (graphics != null) {
                    graphics.Dispose();
                }
                pen.Dispose();
                brush.Dispose();
            } catch { }
        }
        /// <summary>
        /// 文字画
        /// </summary>
        private void StringDrawing_fun(string txt, Font font, Point nowPoint) {
            // Draws the text in the swatch color at the box's location, then records the result as
            // a new history entry.
            Graphics graphics = null;
            try {
                Bitmap bitmap = new Bitmap(Panel_Image.Width, Panel_Image.Height);
                Panel_Image.DrawToBitmap(bitmap, Panel_Image.ClientRectangle);

                graphics = Graphics.FromImage(bitmap);
                SolidBrush brush = new SolidBrush(showColor.BackColor);
                Pen pen = new Pen(brush, LineType);
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.DrawString(txt, font, brush, nowPoint);
                pen.Dispose();
                brush.Dispose();
                graphics.Dispose();

                Panel_Image.BackgroundImage = bitmap.GetThumbnailImage(bitmap.Width, bitmap.Height, null, IntPtr.Zero);
                bitmap.Dispose();
                Panel_Image.Refresh();
                NoImgeNum++;
                ImgeLists.Add(Panel_Image.BackgroundImage);
            } catch { }
            try {
                if (graphics != null) {
                    graphics.Dispose();
                }
            } catch { }
        }
        private void txt_KeyDown(object sender, KeyEventArgs e) {
            try {
                TextBox txt = sender as TextBox;
                if (e.KeyCode == Keys.Return) {
                    // The multiline box does not grow by itself, so each Enter adds one line of
                    // height.
                    txt.Height += txt.Font.Height;
                }
                if (e.KeyCode == Keys.Escape) {
                    // Escape empties the box before committing it, so txt_Leave only removes it.
                    txt.Text = "";
                    txt_Leave(sender, e);
                }
            } catch { }
        }
        private void txt_Leave(object sender, EventArgs e) {
            try {
                TextBox txt = sender as TextBox;

                Point point = txt.Location;
                // The box is removed whether or not it has text. Text that is empty after trimming
                // is discarded, and other text is drawn trimmed.
                Panel_Drawing.Controls.Remove(txt);
                if (txt.Text.Trim() == "") {
                    return;
                }
                StringDrawing_fun(txt.Text.Trim(), txt.Font, point);
            } catch { }
        }
        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="sender"></param>
        ///<param name="e"></param>
        private void btn_Undo_MouseClick(object sender, MouseEventArgs e) {
            try {
                // Steps back one snapshot, clamped at index 0. With an empty history, the indexing
                // throws and the catch leaves the image unchanged.
                NoImgeNum--;
                if (NoImgeNum < 0) {
                    NoImgeNum = 0;
                }
                Panel_Image.BackgroundImage = ImgeLists[NoImgeNum];
                Panel_Image.Refresh();
            } catch { }
        }
        /// <summary>
        /// 重做
        /// </summary>
        /// <param name="sender"></param>
        ///<param name="e"></param>
        private void btn_Redo_MouseClick(object sender, MouseEventArgs e) {
            try {
                // Steps forward one snapshot, clamped at the last index.
                NoImgeNum++;
                if (NoImgeNum > ImgeLists.Count - 1) {
                    NoImgeNum = ImgeLists.Count - 1;
                }
                Panel_Image.BackgroundImage = ImgeLists[NoImgeNum];
                Panel_Image.Refresh();
            } catch { }
        }
        /// <summary>
        /// 另存为
        /// </summary>
        /// <param name="sender"></param>
        ///<param name="e"></param>
        private void btn_SaveAs_MouseClick(object sender, MouseEventArgs e) {
            try {
                // Saves the current background as JPEG. Open text boxes are not committed first,
                // and any error, such as having no image, is shown in a message box.
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "*.jpg|*.jpg";
                if (dialog.ShowDialog() != DialogResult.OK) {
                    return;
                }
                Panel_Image.BackgroundImage.Save(dialog.FileName, ImageFormat.Jpeg);

            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 设置为短面板
        /// </summary>
        public void SetPanelLayout() {
            // Hides the side and bottom panels, selects line2 (width 3) and moves the tool, line
            // and color strips onto the drawing area as one bottom-left row.
            Padding = new Padding(0);
            panel1.Visible = false;
            splitter1.Visible = false;
            panel2.Visible = false;
            panel3.Visible = false;

            line1_MouseClick(line2, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

            panel_Tools.Dock = DockStyle.None;
            panel_Tools.Controls.Remove(panel_Tools);
            Panel_Drawing.Controls.Add(panel_Tools);
            panel_Tools.BackgroundImage = null;
            // Row positions: the tools sit at left 2, width 110, the line strip at 113, width 140,
            // and the color swatch at 2+110+1+140+1 = 254, width 40.
            panel_Tools.Top = Height - panel_Tools.Height - 2;
            panel_Tools.Width = 110;
            panel_Tools.BorderStyle = BorderStyle.FixedSingle;
            panel_Tools.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            panel_Tools.Left = 2;
            panel_Tools.BringToFront();

            linePanel.Parent.Controls.Remove(linePanel);
            Panel_Drawing.Controls.Add(linePanel);
            linePanel.Top = panel_Tools.Top;
            linePanel.Height = panel_Tools.Height;
            linePanel.BorderStyle = BorderStyle.FixedSingle;
            linePanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            linePanel.Left = panel_Tools.Left + panel_Tools.Width + 1;
            linePanel.BringToFront();
            linePanel.Width = 140;

            panel2.Controls.Remove(showColor);
            Panel_Drawing.Controls.Add(showColor);
            showColor.Top = panel_Tools.Top;
            showColor.Height = panel_Tools.Height;
            showColor.BorderStyle = BorderStyle.FixedSingle;
            showColor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            showColor.Left = panel_Tools.Left + panel_Tools.Width + 1 + linePanel.Width + 1;
            showColor.BringToFront();
            showColor.Width = 40;
        }
        public delegate void OnOKEventArgsHandler();
        /// <summary>
        /// Raised only by a double click on the image.
        /// </summary>
        private event OnOKEventArgsHandler oninok;
        public void SelectImageOK() {

        }
        public event OnOKEventArgsHandler OnOK {
            add {
                oninok += value;
            }
            remove {
                oninok -= value;
            }
        }

        private void Panel_Image_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (oninok != null) {
                oninok();
            }
        }
        #endregion

    }
}
