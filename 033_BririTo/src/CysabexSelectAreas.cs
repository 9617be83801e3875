/*
 * Lets the user drag a rectangle over a captured picture, resize or move it, draw on it and hand
 * the cropped result on through events. selectPanel holds the rectangle: SetBod draws its four
 * one-pixel edges and a size label, ShowPoint places the eight handles p1–p8 and the toolbar after
 * release, and HidePoint removes them during any drag. Mouse-move handlers store the newest event
 * in me and start a background thread that changes selectPanel by the travel since the anchor
 * CurrX/CurrY. On release a CysabexDrawingPanel covers the selection, and OKss or SaveAs pass on
 * its DestImage, or else the crop from GetImages.
 */
using System;

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Threading;
using System.Windows.Forms;


namespace BririTo
{
    public partial class CysabexSelectAreas : UserControl
    {
        #region 变量
        /// <summary>
        /// Source picture. GetImages crops from it and ShowBackImage shows a copy of it as the
        /// control's background. While it is null GetImages returns null, so SetDrawinPal creates
        /// no drawing panel and OKss raises nothing.
        /// </summary>
        public Image _TempImage;

        /// <summary>
        /// 图像质量,越大越好但是相对应的效率也越低
        /// </summary>
        public float _Scale = 1.0f;

        /// <summary>
        /// 是否显示截取工具栏
        /// </summary>
        public bool _IsShowTools = true;

        /// <summary>
        /// 是否显示涂鸦工具条
        /// </summary>
        public bool _IsShowDrawTools = true;

        /// <summary>
        /// Drawing surface made by SetDrawinPal after each finished drag and removed by the next
        /// left-button press. While it exists, OKss and SaveAs take its DestImage instead of
        /// cropping _TempImage.
        /// </summary>
        CysabexDrawingPanel _DrawinPal=null;

        //鼠标按下 是否拖放图像
        private Boolean isdraw = false;

        /// <summary>
        /// Anchor of the current drag. It is set on mouse down and advanced by the move and resize
        /// routines only when they apply a step, so each step works on the travel since the last
        /// applied position. For handle drags both it and me are in the handle's own coordinates,
        /// because the handle raises both the press and the move events.
        /// </summary>
        int CurrX, CurrY;//鼠标移动X,Y坐标
        /// <summary>
        /// Newest mouse-move event. It is written on the UI thread and read by the worker threads
        /// that the move handlers start.
        /// </summary>
        MouseEventArgs me;//鼠标当前移动坐标
        /// <summary>
        /// Holds only the most recently started worker; each move event overwrites it and earlier
        /// workers are not waited on.
        /// </summary>
        Thread t;//待创建的线程

        /// <summary>
        /// 判断是否选择取景范围
        /// </summary>
        public Boolean IsSelectImage
        {
            // True once a drag has ended and ShowPoint has shown the handles. HidePoint turns it
            // false again as soon as any drag or resize step runs.
            get { return p1.Visible; }
        }
        /// <summary>
        /// Raised by OKss with the finished picture. OKss first subscribes an empty handler, so the
        /// event is never null when it is raised.
        /// </summary>
        public delegate void OnOKEventArgsHandler(Image images);
        public event OnOKEventArgsHandler OnOK;
        /// <summary>
        /// Raised by the cross on the toolbar; the click handler subscribes an empty handler first
        /// for the same reason.
        /// </summary>
        public delegate void OnCancelEventArgsHandler();
        public event OnCancelEventArgsHandler OnCancel;
        /// <summary>
        /// Raised by SaveAs after the save dialog closes, with the picture that was offered for
        /// saving.
        /// </summary>
        public delegate void OnSaveAsEventArgsHandler(Image images);
        public event OnSaveAsEventArgsHandler OnSaveAs;
        /// <summary>
        /// Pen width in pixels for the pen, rectangle and ellipse tools. panel16_MouseClick sets it
        /// to 1, 3 or 5 from the Tag of the clicked size dot.
        /// </summary>
        private int LineType = 3;//线段类型

        /// <summary>
        /// Colour for strokes, shapes and text; panel7 opens a colour dialog that changes it.
        /// </summary>
        private Color _Color = Color.Red;

        /// <summary>
        /// 画图类型，1:笔 2:正方形 3:圆形
        /// </summary>
        private int ToolType = 0;

        /// <summary>
        /// Where the left button went down on selectPanel. The pen tool moves it forward after each
        /// segment so strokes join up, while the shape tools keep it fixed as one corner of their
        /// box.
        /// </summary>
        private Point _OldPoint;
        /// <summary>
        /// Transparent overlay holding the rectangle or ellipse preview while it is dragged.
        /// selectPanel_MouseUp flattens it into selectPanel's background and disposes it.
        /// </summary>
        private CysabexPanels PotgonPanel;
        
        #endregion

        #region 初始
       public CysabexSelectAreas()
        {
            InitializeComponent();
            try
            {
                // The four edge lines start far off to the left, so nothing shows before the first
                // selection; SetBod later moves them onto the rectangle.
                panel1.Left = -1000;
                panel2.Left = -1000;
                panel3.Left = -1000;
                panel4.Left = -1000;


                // Buffered painting avoids flicker while edges, handles and the label are moved
                // many times a second.
                this.DoubleBuffered = true;

                // UserPaint with AllPaintingInWmPaint paints the control in one pass on the
                // buffer, without a separate background erase.
                this.SetStyle(
                ControlStyles.AllPaintingInWmPaint
                // 不擦除背景
                | ControlStyles.OptimizedDoubleBuffer
                // 在缓冲区上绘图，不直接绘制到屏幕上
                | ControlStyles.UserPaint, true);
                
            }
            catch { }
        }
        #endregion

        #region 事件容器
        private void CysabexSelectAreas_Load(object sender, EventArgs e)
        {
            // The list is a DropDownList, so setting its text selects the listed item "10" as the
            // starting text size.
            listFontSize.Text = "10";
        }
        #endregion
        
        #region  鼠标按下  判断当前是否在区域范围内按下 

        //鼠标按下
        private void CysabexSelectAreas_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Only the left button starts a selection, move or resize.
                if (e.Button == MouseButtons.Left)
                {
                    // Records the anchor for a new selection, a move or a resize. The handles send
                    // their MouseDown here too, so for them the anchor is in handle coordinates.
                    CurrX = e.X;
                    CurrY = e.Y;

                    // A new press throws away the previous drawing panel and everything drawn on
                    // it.
                    if (_DrawinPal != null)
                    {
                        this.Controls.Remove(_DrawinPal);
                        _DrawinPal.Dispose();
                        _DrawinPal = null;
                    }
                }
            }
            catch { }
        }

        private void CysabexSelectAreas_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Hovering with no button inside the selection shows the move cursor and returns
                // early without touching me; that cursor later chooses a move over a new
                // selection.
                if (e.Button == MouseButtons.None)
                {
                    // The test is strict on both sides, so the border pixels themselves count as
                    // outside.
                    if (e.X > selectPanel.Left && e.X < selectPanel.Left + selectPanel.Width)
                    {
                        if (e.Y > selectPanel.Top && e.Y < selectPanel.Top + selectPanel.Height)
                        {
                            this.Cursor = Cursors.SizeAll;
                            return;
                        }
                    }
                }
                // Stored for the worker thread, which reads it after this handler has returned.
                me = e;
                // A left drag that began with the move cursor moves the selection; any other left
                // drag draws a new one from the anchor.
                if (e.Button == MouseButtons.Left && this.Cursor == Cursors.SizeAll)
                {
                    isdraw = true;

                    // Each move event starts a new background thread; MovePanel moves itself back
                    // onto the UI thread through Invoke.
                    t = new Thread(MovePanel);
                    t.Priority = ThreadPriority.AboveNormal;
                    t.IsBackground = true;
                    t.Start();
                }
                else
                {
                    // Setting Cross first means the following test depends only on whether the
                    // left button is held.
                    this.Cursor = Cursors.Cross;
                    if (e.Button == MouseButtons.Left && this.Cursor != Cursors.SizeAll)
                    {
                        isdraw = true;

                        // DrawBod sets selectPanel's bounds from this worker thread directly.
                        t = new Thread(DrawBod);
                        t.Priority = ThreadPriority.AboveNormal;
                        t.IsBackground = true;
                        t.Start();
                    }

                }
            }
            catch { }
        }
        
        #region 移动容器
        private void MovePanel()
        {
            try
            {
                // When called on the worker, it re-enters on the UI thread and returns, so the
                // body below always runs on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new ThreadStart(MovePanel));
                    return;
                }
                // No travel since the last applied step, so there is nothing to move.
                if (CurrX == me.X && CurrY == me.Y)
                {
                    return;
                }
                // Handles and toolbar are hidden while the selection moves and come back on mouse
                // up.
                if (p1.Visible)
                {
                    HidePoint();
                }
                // Shifts by the travel since the anchor: Left 100 with CurrX 50 and me.X 57 gives
                // Left 107. The anchor then moves to the pointer so the next step adds only fresh
                // travel.
                selectPanel.Location = new Point(selectPanel.Left + (me.X - CurrX), selectPanel.Top + (me.Y - CurrY));
                CurrX = me.X;
                CurrY = me.Y;
                SetBod();
            }
            catch { }
        }
        #endregion

        #endregion


        #region 显示圈出范围
        //画载体宽放大小方法
        private void DrawBod()
        {
            try
            {
                // Hides handles and toolbar while the rectangle is being drawn.
                if (p1.Visible)
                {
                    HidePoint();
                }
                // Normalises the drag so Left is the smaller X and Width is positive: anchor X 100
                // with pointer X 60 gives Left 60, Width 40.
                if (me.X >CurrX )//右
                {
                    selectPanel.Left = CurrX;
                    selectPanel.Width = me.X - CurrX;
                }
                else//左
                {
                    selectPanel.Left = me.X;
                    selectPanel.Width =CurrX-me.X;
                }
                // Same for the vertical axis, so a drag upwards gives Top at the pointer and a
                // positive Height.
                if (me.Y >CurrY)//下
                {
                    selectPanel.Top = CurrY;
                    selectPanel.Height = me.Y - CurrY;
                }
                else//上
                {
                    selectPanel.Top = me.Y;
                    selectPanel.Height = CurrY- me.Y;
                }
            }
            catch { }
            // SetBod runs after the try, so the edges are redrawn even when a size assignment
            // threw.
            SetBod();
        }
        #endregion


        #region 设置边框

        private void SetBod()
        {
            try
            {
                #region 清空
                // Clearing the children and the background drops any text boxes, shape overlays
                // and committed strokes, since they belong to the old rectangle.
                selectPanel.Controls.Clear();
                selectPanel.BackgroundImage = null;
                // selectPanel itself is hidden; a drawing-tool button shows it again.
                selectPanel.Visible = false;
                // Closes the pen-size and font option panels.
                panel13.Visible = false;
                panel18.Visible = false;
                #endregion

                #region 绘制截屏范围边
                // Left and right lines take the rectangle's height, top and bottom lines its
                // width.
                panel1.Height = selectPanel.Height;
                panel2.Width = selectPanel.Width;

                panel3.Height = selectPanel.Height;
                panel4.Width = selectPanel.Width;

                panel1.Location = new Point(selectPanel.Left, selectPanel.Top);
                // Refresh repaints at once instead of waiting for the message loop, so the line
                // follows the pointer.
                panel1.Refresh();


                panel2.Location = new Point(selectPanel.Left, selectPanel.Top);
                panel2.Refresh();

                // Right and bottom lines sit at Left+Width and Top+Height, one pixel past the
                // rectangle's last column and row.
                panel3.Location = new Point(selectPanel.Left + selectPanel.Width, selectPanel.Top);
                panel3.Refresh();

                panel4.Location = new Point(selectPanel.Left, selectPanel.Top + selectPanel.Height);
                panel4.Refresh();
                #endregion

                #region 显示文字
                label1.Visible = true;
                // Shows the current width and height, updated on every step.
                label1.Text = "长:" + selectPanel.Width + "  高:" + selectPanel.Height;
                label1.Top = selectPanel.Top + 1;
                // Centres the label: selection width 133 and label width 73 give an offset of 30
                // from the left edge.
                label1.Left = selectPanel.Left + (selectPanel.Width - label1.Width) / 2;
                label1.Refresh();
                #endregion
            }
            catch { }
        }

        #endregion

        #region 创建点 在8个点画上容器
        private void ShowPoint()
        {
            try
            {
                // Each 8-pixel handle starts 3 pixels before the point it marks, so it straddles
                // the edge; with selectPanel.Left 107 the left handles sit at 104.
                p1.Left = selectPanel.Left - 1 - 2;
                p1.Top = selectPanel.Top - 1 - 2;


                // Middle handles add half the width or height, using integer division.
                p2.Left = selectPanel.Left - 1 - 2 + selectPanel.Width / 2;
                p2.Top = selectPanel.Top - 1 - 2;

                p3.Left = selectPanel.Left + selectPanel.Width - 1 - 2;
                p3.Top = selectPanel.Top - 1 - 2;

                p4.Left = selectPanel.Left - 1 - 2;
                p4.Top = selectPanel.Top - 1 - 2 + selectPanel.Height / 2;

                p5.Left = selectPanel.Left + selectPanel.Width - 1 - 2;
                p5.Top = selectPanel.Top - 1 - 2 + selectPanel.Height / 2;


                p6.Left = selectPanel.Left - 1 - 2;
                p6.Top = selectPanel.Top - 1 - 2 + selectPanel.Height;

                p7.Left = selectPanel.Left - 1 - 2 + selectPanel.Width / 2;
                p7.Top = selectPanel.Top - 1 - 2 + selectPanel.Height;

                p8.Left = selectPanel.Left + selectPanel.Width - 1 - 2;
                p8.Top = selectPanel.Top + selectPanel.Height - 1 - 2;
                
                // The toolbar is only shown when _IsShowTools is set.
                toolPanel.Visible = _IsShowTools;
                // Centres the toolbar under the bottom edge: Left 107, width 133 and toolbar width
                // 211 give 107 + 66 - 105 = 68.
                toolPanel.Location = new Point(selectPanel.Left + selectPanel.Width / 2 - toolPanel.Width / 2, selectPanel.Top + selectPanel.Height);


                // Making p1 visible also makes IsSelectImage true and lets GetSelectAres report
                // the rectangle.
                p1.Visible = true;
                p2.Visible = true;
                p3.Visible = true;
                p4.Visible = true;
                p5.Visible = true;
                p6.Visible = true;
                p7.Visible = true;
                p8.Visible = true;
            }
            catch { }
        }
        #endregion

        #region 隐藏点

        private void HidePoint()
        {
            // The handles' visibility doubles as the flag for a finished selection, read by
            // IsSelectImage and GetSelectAres.
            p1.Visible = false;
            p2.Visible = false;
            p3.Visible = false;
            p4.Visible = false;
            p5.Visible = false;
            p6.Visible = false;
            p7.Visible = false;
            p8.Visible = false;
            // Toolbar goes together with the handles so it never floats away from a moving
            // rectangle.
            toolPanel.Visible = false;
        }

        #endregion

        #region 鼠标松开 

        private void CysabexSelectAreas_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // isdraw is only set once a drag has moved, so a click without movement leaves
                // handles and drawing panel unchanged.
                if (isdraw)
                {
                    ShowPoint();
                    isdraw = false;

                    // The size label is shown only while dragging.
                    label1.Visible = false;

                    // Called on the UI thread, Invoke runs SetDrawinPal directly before returning.
                    this.Invoke(new MySetDrawinPal(SetDrawinPal));
                }
            }
            catch { }
        }
        #region 刷新调用
        delegate void MySetDrawinPal();
        private void SetDrawinPal()
        {
            // With drawing tools turned off no panel is made, so OKss and SaveAs fall back to
            // GetImages.
            if (!_IsShowDrawTools)
            {
                return;
            }
            try
            {
                Image images = GetImages();
                // No source picture or an empty rectangle gives null, and _DrawinPal stays null.
                if (images == null)
                {
                    return;
                }
                _DrawinPal = new CysabexDrawingPanel();
                _DrawinPal.SetPanelLayout();
                _DrawinPal.Cursor = Cursors.Default;
                // Starts at 1×1 and hidden; it gets the selection's bounds only after it is added,
                // and then it is shown.
                _DrawinPal.Width = 1;
                _DrawinPal.Height = 1;
                _DrawinPal.SourceImage = images;
                this.Controls.Add(_DrawinPal);
                _DrawinPal.Visible = false;
                _DrawinPal.Left = selectPanel.Left;
                _DrawinPal.Top = selectPanel.Top;
                _DrawinPal.Width = selectPanel.Width;
                _DrawinPal.Height = selectPanel.Height;
                // Its confirmation leads to the same OKss as the toolbar tick and the double
                // click.
                _DrawinPal.OnOK += new CysabexDrawingPanel.OnOKEventArgsHandler(_DrawinPal_OnOK);
                _DrawinPal.Visible = true;
            }
            catch
            {

            }

        }

        private void _DrawinPal_OnOK()
        {
            OKss();
        }
        #endregion

        #endregion

        #region 八个点按下处理事件
        #region 左上角
        private void p1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // e is relative to the handle; a point equal to the anchor means no travel.
                    if (CurrX == e.X && CurrY == e.Y)
                    {
                        return;
                    }
                    // Marks a drag, so mouse up shows the handles again in their new places.
                    isdraw = true;
                    me = e;
                    // The resize runs on a worker thread, like the other handle drags.
                    t = new Thread(RePointAndWidthAndHeight);
                    t.Priority = ThreadPriority.AboveNormal;
                    t.IsBackground = true;
                    t.Start();

                }
            }
            catch { }
        }

        private void RePointAndWidthAndHeight()
        {
            try
            {
                if (p1.Visible)
                {
                    HidePoint();
                }

                    // Top-left handle: moving right shrinks Width by the same amount Left grows,
                    // so the right edge stays put. The result must stay above 16; width 20 with 5
                    // pixels of travel gives 15, the step is skipped and CurrX is not advanced, so
                    // that travel still counts on the next event.
                    if (selectPanel.Width - (me.X - CurrX) > 16)
                    {
                        selectPanel.Left += me.X - CurrX;
                        selectPanel.Width -= me.X - CurrX;
                        CurrX = me.X;
                    }
                    // The vertical axis is tested on its own, so one axis can stop at the limit
                    // while the other still follows.
                    if (selectPanel.Height - (me.Y - CurrY) > 16)
                    {
                        selectPanel.Top += me.Y - CurrY;
                        selectPanel.Height -= me.Y - CurrY;
                        CurrY = me.Y;
                    }
                    SetBod();
            }
            catch { }
        }
        #endregion

        #region 底部中

        private void p7_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Bottom-middle handle reacts only to vertical travel.
                    if (e.Y == CurrY)
                    {
                        return;
                    }
                    isdraw = true;
                    me = e;
                    t = new Thread(ReHeight);
                    t.Priority = ThreadPriority.AboveNormal;
                    t.IsBackground = true;
                    t.Start();

                }
            }
            catch { }
        }

        private void ReHeight()
        {
            try
            {
                if (p1.Visible)
                {
                    HidePoint();
                }
                // Bottom edge moves while Top stays: height 50 with -40 of travel would give 10,
                // which is rejected and leaves CurrY as it was.
                if (selectPanel.Height + (me.Y - CurrY) > 16)
                {

                    selectPanel.Height += me.Y - CurrY;
                    CurrY = me.Y;
                    SetBod();
                }
            }
            catch { }
        }
        #endregion

        #region 右中
        private void p5_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Right-middle handle reacts only to horizontal travel.
                    if (e.X == CurrX)
                    {
                        return;
                    }
                    isdraw = true;
                    me = e;
                    t = new Thread(ReWidth);
                    t.Priority = ThreadPriority.AboveNormal;
                    t.IsBackground = true;
                    t.Start();
                }
            }
            catch { }
        }

        private void ReWidth()
        {
            try
            {
                if (p1.Visible)
                {
                    HidePoint();
                }
                // Right edge only: Left is untouched and the width grows by the travel, as long as
                // it stays above 16. p3ss uses this for its horizontal part.
                if (selectPanel.Width + (me.X - CurrX) > 16)
                {
                    selectPanel.Width += me.X - CurrX;
                    CurrX = me.X;
                    SetBod();
                }
            }
            catch { }
        }

        #endregion

        #region 顶部中
        private void p2_MouseMove(object sender, MouseEventArgs e)
        {

            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Top-middle handle reacts only to vertical travel.
                    if (e.Y == CurrY)
                    {
                        return;
                    }
                    isdraw = true;
                    me = e;
                    t = new Thread(RePointAndHeight);
                    t.Priority = ThreadPriority.AboveNormal;
                    t.IsBackground = true;
                    t.Start();
                }
            }
            catch { }

        }

        private void RePointAndHeight()
        {
            try
            {
                if (p1.Visible)
                {
                    HidePoint();
                }


                // Top edge: Top moves by the travel and Height shrinks by the same, so the bottom
                // edge stays put.
                if (selectPanel.Height - (me.Y - CurrY) > 16)
                {
                    selectPanel.Top += me.Y - CurrY;
                    selectPanel.Height -= me.Y - CurrY;
                    CurrY = me.Y;
                    SetBod();
                }
            }
            catch { }
        }
        #endregion

        #region 左中
        private void p4_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Left-middle handle reacts only to horizontal travel.
                    if (e.X == CurrX)
                    {
                        return;
                    }
                    isdraw = true;
                    me = e;
                    t = new Thread(RePointAndWidth);
                    t.Priority = ThreadPriority.AboveNormal;
                    t.IsBackground = true;
                    t.Start();

                }
            }
            catch { }
        }

        private void RePointAndWidth()
        {
            try
            {
                if (p1.Visible)
                {
                    HidePoint();
                }
                // Left edge: Left moves by the travel and Width shrinks by the same, so the right
                // edge stays put.
                if (selectPanel.Width - (me.X - CurrX) > 16)
                {
                    selectPanel.Left += me.X - CurrX;
                    selectPanel.Width -= me.X - CurrX;
                    CurrX = me.X;
                    SetBod();
                }
                
            }
            catch { }
        }
        #endregion
        #region 右上
        private void p3_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // A change on either axis starts the thread. The horizontal part is applied
                    // by ReWidth.
                    if (e.Y == CurrY && e.X == CurrX)
                    {
                        return;
                    }
                    isdraw = true;
                    me = e;
                    t = new Thread(p3ss);
                    t.Priority = ThreadPriority.AboveNormal;
                    t.IsBackground = true;
                    t.Start();

                }
            }
            catch { }
        }
        private void p3ss()
        {
            // Top-right corner joins the right-edge and top-edge routines; each checks its own
            // 16-pixel limit and calls SetBod itself.
            ReWidth();
            RePointAndHeight();
        }

        #endregion

        #region 右下
        private void p8_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Bottom-right handle reacts to travel on either axis.
                    if (e.Y == CurrY && e.X == CurrX)
                    {
                        return;
                    }
                    isdraw = true;
                    me = e;
                    t = new Thread(p8ss);
                    t.Priority = ThreadPriority.AboveNormal;
                    t.IsBackground = true;
                    t.Start();

                }
            }
            catch { }
        }

        private void p8ss()
        {
            try
            {
                if (p1.Visible)
                {
                    HidePoint();
                }
                // Bottom-right: both sizes grow with the travel while Left and Top stay fixed, and
                // SetBod runs once after both axes.
                if (selectPanel.Height + (me.Y - CurrY) > 16)
                {

                    selectPanel.Height += me.Y - CurrY;
                    CurrY = me.Y;


                }
                if (selectPanel.Width + (me.X - CurrX) > 16)
                {
                    selectPanel.Width += me.X - CurrX;
                    CurrX = me.X;
                }
                SetBod();
            }
            catch { }
        }


        #endregion

        #region 左下
        private void p6_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Bottom-left handle reacts to travel on either axis.
                    if (e.X == CurrX && e.Y == CurrY)
                    {
                        return;
                    }
                    isdraw = true;
                    me = e;
                    t = new Thread(p6ss);
                    t.Priority = ThreadPriority.AboveNormal;
                    t.IsBackground = true;
                    t.Start();

                }
            }
            catch { }
        }

        private void p6ss()
        {
            try
            {
                if (p1.Visible)
                {
                    HidePoint();
                }

                // Bottom-left: the height follows the vertical travel, while the left edge moves
                // and the width shrinks by the horizontal travel.
                if (selectPanel.Height + (me.Y - CurrY) > 16)
                {
                    selectPanel.Height += me.Y - CurrY;
                    CurrY = me.Y;
                }
                if (selectPanel.Width - (me.X - CurrX) > 16)
                {
                    selectPanel.Left += me.X - CurrX;
                    selectPanel.Width -= me.X - CurrX;
                    CurrX = me.X;
                }
                SetBod();
            }
            catch { }
        }
        #endregion
        #endregion

        #region 公共方法
        /// <summary>
        /// 获取照片
        /// </summary>
        public Image GetImages()
        {
            try
            {
                // Without a source picture there is nothing to crop.
                if (_TempImage == null)
                {
                    return null;
                }
                // An empty rectangle would make a zero-sized bitmap, so null is returned instead.
                if (selectPanel.Width < 1 || selectPanel.Height < 1)
                {
                    return null;
                }

                if (selectPanel.BackgroundImage == null)
                {
                    // No committed drawing on selectPanel, so _TempImage is cropped. Size and
                    // source origin are both multiplied by _Scale: a 100×50 selection at (10,20)
                    // with _Scale 2 gives a 200×100 bitmap read from (20,40).
                    Bitmap images = new Bitmap((int)(selectPanel.Width * _Scale), (int)(selectPanel.Height * _Scale));
                    Graphics gp = Graphics.FromImage(images);
                    gp.DrawImage(_TempImage, new Rectangle(0, 0, images.Width, images.Height), new Rectangle((int)(selectPanel.Location.X * _Scale), (int)(selectPanel.Location.Y * _Scale), images.Width, images.Height), GraphicsUnit.Pixel);
                    gp.Dispose();
                    return images;
                }
                else
                {
                    // Once strokes or text have been committed to selectPanel's background, a
                    // full-size copy of that image is returned instead, at control resolution
                    // whatever _Scale is.
                    return selectPanel.BackgroundImage.GetThumbnailImage(selectPanel.BackgroundImage.Width, selectPanel.BackgroundImage.Height, null, new IntPtr());
                }
            }
            catch
            {
                // Any failure while cropping gives null, which callers treat as no picture.
                return null;
            }
        }
        /// <summary>
        /// 获取所选范围
        /// </summary>
        /// <returns></returns>
        public Rectangle GetSelectAres()
        {
            // Without a finished selection the whole control counts as selected.
            if (!p1.Visible)
            {
                return new Rectangle(0, 0, Width, Height);
            }
            return new Rectangle(selectPanel.Left, selectPanel.Top, selectPanel.Width, selectPanel.Height);
        }

        #endregion

        #region 工具条事件



        #region 保存
        private void panel9_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                panel9.Focus();
                SaveAs();

            }
        }
        public void SaveAs()
        {
            // The empty subscription keeps OnSaveAs non-null when raised below; each call adds one
            // more.
            this.OnSaveAs += new OnSaveAsEventArgsHandler(CysabexSelectArea_OnSaveAs);

            Image images = null;
            // The drawing panel's output is used when one exists, otherwise the crop.
            if (_DrawinPal == null)
            {
                images = GetImages();
            }
            else
            {
                images = _DrawinPal.DestImage;
            }

            if (images != null)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "*.JPG|*.jpg";
                // The default name comes from the current time; hh is the 12-hour clock and ffff
                // gives four digits of fractions of a second.
                saveFileDialog.FileName = DateTime.Now.ToString("yyyyMMddhhmmffff");
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Written as JPEG whatever extension was typed; a failed write is ignored.
                        images.Save(saveFileDialog.FileName, ImageFormat.Jpeg);
                    }
                    catch
                    {

                    }
                }
                saveFileDialog.Dispose();
                // Raised after the dialog closes, whether or not the user saved.
                OnSaveAs(images);

            }
        }
        void CysabexSelectArea_OnSaveAs(Image images)
        {
        }
        #endregion

        #region 确认
        private void panel11_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Focus moves to the tick panel before confirming.
                panel11.Focus();
                OKss();
            }
        }

        void CysabexSelectArea_OnOK(Image images)
        {

        }

        public void OKss()
        {
            try
            {
                // The empty subscription keeps OnOK non-null when raised below; every call adds
                // one more.
                OnOK += new OnOKEventArgsHandler(CysabexSelectArea_OnOK);
                Image imagess = null;
                if (_DrawinPal == null)
                {
                    imagess = GetImages();
                }
                else
                {
                    imagess = _DrawinPal.DestImage;
                }
                // With no picture no event is raised.
                if (imagess != null)
                {
                    OnOK(imagess);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 取消
        private void panel10_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Same pattern as OKss: subscribing first means OnCancel is not null when raised.
                OnCancel += new OnCancelEventArgsHandler(CysabexSelectArea_OnCancel);
                OnCancel();
            }
        }
        void CysabexSelectArea_OnCancel()
        {

        }
        #endregion

        #endregion

        #region 双击 确认
        private void CysabexSelectAreas_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Wired to both the control and selectPanel, so a left double click inside or outside
            // the selection confirms.
            if (e.Button == MouseButtons.Left)
            {


                OKss();

            }
        }
        #endregion

        #region 绘制屏幕取景范围
        private void CysabexSelectAreas_Paint(object sender, PaintEventArgs e)
        {
        }

        #endregion

        #region 在窗口中绘制背景图片
        public void ShowBackImage()
        {
            if (_TempImage == null)
            {
                return;
            }
            // Zoom scales the picture to the control while keeping its aspect ratio.
            this.BackgroundImageLayout = ImageLayout.Zoom;
            // A thumbnail at full size gives a separate Image, so _TempImage itself is not
            // assigned as the background.
            this.BackgroundImage = _TempImage.GetThumbnailImage(_TempImage.Width, _TempImage.Height, null, new IntPtr());
        }
        #endregion


        #region 涂鸦选项

        #region 加载字体、字号

        private void LoadFonts()
        {
            try
            {
                // Fills the lists only once; later calls find fonts already listed and return.
                if (listFontName.Items.Count > 0)
                {
                    return;
                }
                // Only on this first call is the size switched to 12.
                listFontSize.SelectedItem = "12";

                InstalledFontCollection insfont = new InstalledFontCollection();
                foreach (FontFamily fontfamily in insfont.Families)
                {
                    // Families without a regular style are left out, since the text font is later
                    // built with the default regular style.
                    if (fontfamily.IsStyleAvailable(FontStyle.Regular))
                    {
                        listFontName.Items.Add(fontfamily.Name);
                    }
                }

                // Prefers a preset family name and falls back to the first listed family; with no
                // families the index assignment throws and the catch leaves the list empty.
                listFontName.SelectedItem = "宋体";
                if (listFontName.SelectedIndex == -1)
                {
                    listFontName.SelectedIndex = 0;
                }
            }
            catch
            {

            }
        }

        #endregion

        #region 涂鸦事件
        #region 涂鸦 开始和结束


        /// <summary>
        /// 鼠标按下
        /// </summary>
        private void selectPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Start point for the pen stroke or the corner of a shape.
            _OldPoint = e.Location;
        }

        /// <summary>
        /// 鼠标松开
        /// </summary>
        private void selectPanel_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the shape tools create an overlay; pen strokes and text are already in the
            // background.
            if (PotgonPanel != null)
            {
                Bitmap pic = new Bitmap(selectPanel.Width, selectPanel.Height);
                // The snapshot holds the current background and the overlay child, so the shape
                // becomes part of selectPanel's background.
                selectPanel.DrawToBitmap(pic, selectPanel.ClientRectangle);
                // Mono's DrawToBitmap leaves child controls out, so there the overlay is drawn in by hand.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT && PotgonPanel.BackgroundImage != null)
                {
                    using (Graphics g = Graphics.FromImage(pic)) { g.DrawImage(PotgonPanel.BackgroundImage, PotgonPanel.Location); }
                }
                // The old background is disposed only after the new one is assigned, since the
                // panel paints with it until then.
                Image oldImage = selectPanel.BackgroundImage;
                selectPanel.BackgroundImage = pic.GetThumbnailImage(pic.Width, pic.Height, null, new IntPtr());
                pic.Dispose();
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
                // The next shape starts with a fresh overlay.
                PotgonPanel.Dispose();
                PotgonPanel = null;
            }
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        private void selectPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Only left-button drags draw.
            if (e.Button != MouseButtons.Left)
            {
                return;//1:笔 2:正方形 3:圆形                         
            }
            // The pen draws a segment from the last point and then moves that point on; the shapes
            // always measure from the press point and redraw the whole preview on each event. Tool
            // 4 draws text through the click handler.
            switch (ToolType)
            {
                case 1:
                    PenDrawing(e.Location, _OldPoint);
                    _OldPoint = e.Location;
                    break;
                case 2:
                    PogDrawing(e.Location);
                    break;
                case 3:
                    RaDrawing(e.Location);
                    break;
            }
        }
        #endregion

        #region 线段类型
        private void panel16_MouseClick(object sender, MouseEventArgs e)
        {
            Panel s = sender as Panel;
            // The Tag holds the width: panels 16, 14 and 15 carry 1, 3 and 5.
            LineType = int.Parse(s.Tag.ToString());
            // Picking a width also closes the size popup.
            panel13.Visible = false;
        }
        #endregion
        #region 工具 笔

        private void panel5_MouseClick(object sender, MouseEventArgs e)
        {
            // SetBod hid selectPanel; showing it here lets its mouse handlers receive the strokes.
            selectPanel.Visible = true;
            ToolType = 1;
        }
        #endregion

        #region 正方形
        private void panel6_MouseClick(object sender, MouseEventArgs e)
        {
            // Tool 2 drags a rectangle outline through PogDrawing.
            selectPanel.Visible = true;
            ToolType = 2;
        }
        #endregion

        #region 圆形
        private void panel8_MouseClick(object sender, MouseEventArgs e)
        {
            // Tool 3 drags an ellipse through RaDrawing.
            selectPanel.Visible = true;
            ToolType = 3;
        }
        #endregion

        #region 文字
        private void panel17_MouseClick(object sender, MouseEventArgs e)
        {
            selectPanel.Visible = true;
            ToolType = 4;
            // Font options drop down under the toolbar; repeated clicks toggle them.
            panel18.Top = toolPanel.Top + toolPanel.Height + 2;
            panel18.Left = toolPanel.Left;
            panel18.Visible = !panel18.Visible;
            LoadFonts();
        }
        /// <summary>
        /// 文字
        /// </summary>
        private void selectPanel_MouseClick(object sender, MouseEventArgs e)
        {
            #region 添加自定义textBox

            // Only the text tool places a box on a click; the other tools work through the move
            // handler.
            if (ToolType == 4)
            {
                //动态生成文本框
                TextBoxPro txt = new TextBoxPro();
                //把文本框装载到panel
                selectPanel.Controls.Add(txt);
                //设置文本框位置
                txt.Location = e.Location;
                // The size comes from the selected item set by Load or LoadFonts, the family from
                // the list's text.
                Font font = new Font(listFontName.Text, float.Parse(listFontSize.SelectedItem.ToString()));
                if (checkBold.Checked)
                {
                    font = new Font(font, FontStyle.Bold);
                }

                txt.ForeColor = _Color;
                txt.Font = font;
                // The box reaches to 2 pixels short of the right edge: selection width 200 with a
                // click at X 50 gives 148.
                txt.Width = selectPanel.Width - e.X - 2;
                txt.Height = font.Height;
                txt.BorderStyle = BorderStyle.None;
                txt.Multiline = true;
                txt.BringToFront();
                txt.Focus();
                // Leaving the box commits its text; the key handler grows it or cancels it.
                txt.Leave += new EventHandler(text_box_Leave);
                txt.KeyDown += new KeyEventHandler(text_box_KeyDown);

            }
            #endregion
        }

        #region 文本框加载回车增高
        private void text_box_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                TextBox txt = sender as TextBox;
                if (e.KeyCode == Keys.Return)
                {
                    // Enter grows the box by two line heights, so the new line stays visible.
                    txt.Height += txt.Font.Height * 2;
                }
                if (e.KeyCode == Keys.Escape)
                {
                    // Escape empties the box and commits it, and an empty box is discarded without
                    // drawing.
                    txt.Text = "";
                    text_box_Leave(sender, new EventArgs());
                }
            }
            catch { }
        }
        #endregion

        #region 文本框失去焦点提交绘制图片
        /// 文本框失去焦点提交绘制图片
        /// <summary>
        /// 鼠标不在 文本框失去焦点事件
        /// </summary>
        private void text_box_Leave(object sender, EventArgs e)
        {
            try
            {
                TextBox txt = sender as TextBox;
                // The box is hidden and removed before drawing, so the snapshot in
                // StringDrawing_fun does not contain it.
                txt.Visible = false;
                selectPanel.Controls.Remove(txt);
                selectPanel.Refresh();
                // Only an exactly empty text is discarded; otherwise the trimmed text is drawn at
                // the box's top-left corner.
                if (txt.Text == "")
                {
                    txt.Dispose();
                    return;
                }

                Point p = txt.Location;
                StringDrawing_fun(txt.Text.Trim(), txt.Font, p);
                txt.Dispose();
            }
            catch { }
        }
        #endregion

        #region 绘制文本
        /// 绘制文本
        private void StringDrawing_fun(string txt, Font font, Point nowPoint)
        {
            Graphics graphics = null;
            try
            {
                // Snapshot of selectPanel with its current background, so earlier drawing is kept.
                Bitmap pic = new Bitmap(selectPanel.Width, selectPanel.Height);
                selectPanel.DrawToBitmap(pic, selectPanel.ClientRectangle);
                // This intermediate copy becomes oldImage below and is disposed once the final
                // image replaces it.
                selectPanel.BackgroundImage = pic.GetThumbnailImage(pic.Width, pic.Height, null, new IntPtr());
                graphics = Graphics.FromImage(pic);

                SolidBrush brush = new SolidBrush(_Color);
                Pen pen = new Pen(brush, LineType);

                graphics.SmoothingMode = SmoothingMode.AntiAlias;

                // Text is drawn in _Color at the box position on the snapshot.
                graphics.DrawString(txt, font, brush, nowPoint);


                pen.Dispose();
                brush.Dispose();
                graphics.Dispose();

                Image oldImage = selectPanel.BackgroundImage;
                selectPanel.BackgroundImage = pic.GetThumbnailImage(pic.Width, pic.Height, null, new IntPtr());
                pic.Dispose();
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
            }
            catch { }
            try
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
            catch { }
        }
        #endregion

        #endregion

        #region 涂鸦选色
        private void panel7_MouseClick(object sender, MouseEventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = _Color;
            // The colour changes only when the dialog is confirmed.
            if (cd.ShowDialog(this) == DialogResult.OK)
            {
                _Color = cd.Color;
            }
        }
        #endregion

        #region 选择笔的大小
        private void panel12_MouseClick(object sender, MouseEventArgs e)
        {
            panel13.Top = toolPanel.Top + toolPanel.Height + 2;
            // Lines up the size popup's right edge with panel12's: toolbar Left 141, panel12 at
            // 117 and 21 wide, popup 66 wide gives 213.
            panel13.Left = toolPanel.Left + panel12.Left + panel12.Width - panel13.Width;
            panel13.Visible = !panel13.Visible;
        }



        #endregion
        #endregion

        #region 绘画涂鸦方法
        #region 画笔画线
        /// <summary>
        /// 画笔画线
        /// </summary> 
        private void PenDrawing(Point nowPoint, Point lastPoint)
        {
            Graphics g = null;
            try
            {
                // Each segment renders the whole panel into a fresh bitmap, so strokes already in
                // the background carry over.
                Bitmap pic = new Bitmap(selectPanel.Width, selectPanel.Height);
                selectPanel.DrawToBitmap(pic, selectPanel.ClientRectangle);
                g = Graphics.FromImage(pic);

                SolidBrush brush = new SolidBrush(_Color);
                Pen pen = new Pen(brush, LineType);

                g.SmoothingMode = SmoothingMode.AntiAlias;

                // A two-point polygon draws the line out and back, giving one segment of width
                // LineType.
                g.DrawPolygon(pen, new Point[] { lastPoint, nowPoint });

                // Widths above 1 get a round dot at the new point to fill joints: width 5 at
                // (50,40) fills a 5×5 circle from (48,38).
                if (LineType > 1)
                {
                    g.FillEllipse(brush, nowPoint.X - LineType / 2, nowPoint.Y - LineType / 2, LineType, LineType);
                }

                pen.Dispose();
                brush.Dispose();
                Image oldImage = selectPanel.BackgroundImage;
                selectPanel.BackgroundImage = pic.GetThumbnailImage(pic.Width, pic.Height, null, new IntPtr());
                pic.Dispose();
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
                // Repaints at once so the stroke follows the pointer.
                selectPanel.Refresh();
            }
            catch { }

            try
            {
                if (g != null)
                {
                    g.Dispose();
                }
            }
            catch { }
        }

         #endregion
         #region 绘制正方形

        /// <summary>
        /// 绘制正方形
        /// </summary>
        private void PogDrawing(Point nowPoint)
        {

            SolidBrush brush = new SolidBrush(_Color);
            Pen pen = new Pen(brush, LineType);
            Graphics g = null;
            try
            {
                // The overlay is created once per shape and reused on each move until mouse up
                // disposes it.
                if (PotgonPanel == null)
                {
                    PotgonPanel = new CysabexPanels();
                    PotgonPanel.Enabled = false;
                    PotgonPanel.BackColor = Color.Transparent;
                }

                selectPanel.Controls.Add(PotgonPanel);

                // Kept in front of any text boxes on selectPanel.
                PotgonPanel.BringToFront();


                // The box runs from the press point to the pointer, normalised: press (30,40) and
                // pointer (10,60) give Left 10, Top 40, 20×20.
                int left = _OldPoint.X;
                int top = _OldPoint.Y;


                if (nowPoint.X < left)
                {
                    left = nowPoint.X;
                }
                if (nowPoint.Y < top)
                {
                    top = nowPoint.Y;
                }
                PotgonPanel.Left = left;
                PotgonPanel.Top = top;
                PotgonPanel.Width = Math.Abs(_OldPoint.X - nowPoint.X);
                PotgonPanel.Height = Math.Abs(_OldPoint.Y - nowPoint.Y);
                // With a zero side the pen and brush are released here and the bitmap below cannot
                // be made with a zero dimension; the catch absorbs that, so the previous preview
                // stays.
                if (PotgonPanel.Width <= 0 || PotgonPanel.Height <= 0)
                {
                    try
                    {
                        if (g != null)
                        {
                            g.Dispose();
                        }
                        pen.Dispose();
                        brush.Dispose();
                    }
                    catch { }
                }
                Bitmap pic = new Bitmap(PotgonPanel.Width, PotgonPanel.Height);
                g = Graphics.FromImage(pic);
                // The right and bottom sides sit LineType pixels inside the bitmap, keeping the
                // wide stroke from being cut off there.
                g.DrawPolygon(pen,
                    new Point[]
                        {
                        new Point(1,1),
                        new Point(PotgonPanel.Width-LineType, 1),
                        new Point(PotgonPanel.Width-LineType, PotgonPanel.Height-LineType),
                        new Point(1, PotgonPanel.Height-LineType),
                        new Point(1,1),

                        }
                        );


                // The new preview replaces the old one before the old one is disposed.
                Image oldImage = PotgonPanel.BackgroundImage;
                PotgonPanel.BackgroundImage = pic.GetThumbnailImage(pic.Width, pic.Height, null, new IntPtr());
                pic.Dispose();
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
                g.Dispose();
            }
            catch { }
            try
            {
                if (g != null)
                {
                    g.Dispose();
                }
                pen.Dispose();
                brush.Dispose();
            }
            catch { }
        }
        #endregion

        #region 绘制圆形

        /// <summary>
        /// 绘制圆形
        /// </summary>
        private void RaDrawing(Point nowPoint)
        {
            SolidBrush brush = new SolidBrush(_Color);
            Pen pen = new Pen(brush, LineType);
            Graphics g = null;
            try
            {
                if (PotgonPanel == null)
                {
                    PotgonPanel = new CysabexPanels();
                    PotgonPanel.Enabled = false;
                    PotgonPanel.BackColor = Color.Transparent;
                }

                selectPanel.Controls.Add(PotgonPanel);

                PotgonPanel.BringToFront();


                int left = _OldPoint.X;
                int top = _OldPoint.Y;


                if (nowPoint.X < left)
                {
                    left = nowPoint.X;
                }
                if (nowPoint.Y < top)
                {
                    top = nowPoint.Y;
                }
                PotgonPanel.Left = left;
                PotgonPanel.Top = top;
                PotgonPanel.Width = Math.Abs(_OldPoint.X - nowPoint.X);
                PotgonPanel.Height = Math.Abs(_OldPoint.Y - nowPoint.Y);
                if (PotgonPanel.Width <= 0 || PotgonPanel.Height <= 0)
                {
                    try
                    {
                        if (g != null)
                        {
                            g.Dispose();
                        }
                        pen.Dispose();
                        brush.Dispose();
                    }
                    catch { }
                }
                // The preview bitmap matches the overlay's size, which follows the drag box.
                Bitmap pic = new Bitmap(PotgonPanel.Width, PotgonPanel.Height);
                g = Graphics.FromImage(pic);

                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Ellipse inset by LineType on each side: a 60×40 box with width 3 draws a 54×34
                // ellipse from (3,3).
                g.DrawEllipse(pen, LineType, LineType, pic.Width - LineType * 2, pic.Height - LineType * 2);
                Image oldImage = PotgonPanel.BackgroundImage;
                PotgonPanel.BackgroundImage = pic.GetThumbnailImage(pic.Width, pic.Height, null, new IntPtr());
                pic.Dispose();
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
                g.Dispose();
            }
            catch { }
            try
            {
                if (g != null)
                {
                    g.Dispose();
                }
                pen.Dispose();
                brush.Dispose();
            }
            catch { }
        }
        #endregion
        #endregion
        #endregion
    }
}
