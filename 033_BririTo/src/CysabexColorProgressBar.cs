/*
 * A WinForms user control that shows progress as an inner panel whose width follows Value relative
 * to Maximum, inside a one-pixel border painted on each Paint. Setting Value, directly or through
 * Increment and PerformStep, calls GoProgress to resize that panel. Setting Style to Marquee
 * starts a background thread that, while the style stays Marquee, posts UI-thread updates sliding
 * a fixed-width panel across the control and wrapping it round. When the style changes away, the
 * thread re-docks the panel and restores the Value-based width. Disposing the control aborts the
 * thread.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Threading;

namespace BririTo
{
    /// <summary>
    /// 富色进度条程序类。
    /// </summary> 
    public class CysabexColorProgressBar : System.Windows.Forms.UserControl
    {
        #region 设计器生成的代码

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The filled part of the bar: in Blocks mode only its Width carries the progress, and in
        /// Marquee mode it is moved by position.
        /// </summary>
        private CysabexPanels panel_ProgressBar;

        // ================================================
        // 有参数
        // ================================================
        private ulong _minimum;
        private ulong _value;
        private ProgressBarStyle _style;
        // ================================================
        // 无参数
        // ================================================
        private ulong _maximum = 100;
        private ulong _step = 1;
        //边框颜色
        private Color _borderColor = Color.DodgerBlue;
        //跑马灯移动速度
        private int _MarqueeSpeed = 100;
        //跑马灯移动宽度
        private int _MarqueeWidth = 5;
        //跑马灯移动步数
        private int _MarqueeStep = 10;

        /// <summary>
        /// Holds the thread most recently started by the Style setter, so that the Disposed handler
        /// can abort it.
        /// </summary>
        private Thread GoProgressBarThread;
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CysabexColorProgressBar));
            this.panel_ProgressBar = new CysabexPanels();
            this.SuspendLayout();
            // 
            // panel_ProgressBar
            // 
            this.panel_ProgressBar.BackColor = System.Drawing.Color.Blue;
            this.panel_ProgressBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_ProgressBar.BackgroundImage")));
            this.panel_ProgressBar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel_ProgressBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel_ProgressBar.Location = new System.Drawing.Point(1, 1);
            this.panel_ProgressBar.Name = "panel_ProgressBar";
            this.panel_ProgressBar.Size = new System.Drawing.Size(0, 14);
            this.panel_ProgressBar.TabIndex = 1;
            // 
            // CysabexColorProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.panel_ProgressBar);
            this.Name = "CysabexColorProgressBar";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(169, 16);
            this.Load += new System.EventHandler(this.CysabexColorProgressBar_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CysabexColorProgressBar_Paint);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public CysabexColorProgressBar()
        {
            // 该调用是设计器所必需的。
            InitializeComponent();

            // Stops any marquee thread when the control is disposed.
            this.Disposed += new System.EventHandler(CysabexColorProgressBar_Disposed);
        }

        private void CysabexColorProgressBar_Load(object sender, EventArgs e)
        {
           
        }

        private void CysabexColorProgressBar_Disposed(object sender, EventArgs e)
        {
            try
            {
                if (GoProgressBarThread != null)
                {
                    // Any exception from stopping the thread is swallowed, so disposal carries on.
                    GoProgressBarThread.Abort();
                }
            }
            catch { }
        }

        /// <summary>
        /// 获取或设置进度条的最大值。
        /// </summary>
        public ulong Maximum
        {
            get { return _maximum; }
            set
            {
                // Zero becomes 1, so GoProgress never divides by zero.
                if (value <= 0) { value = 1; }
                // A minimum that is not below the new maximum, or a value above it, is reset to 0.
                // For example, with Value 80, setting Maximum to 50 makes Value 0. The bar is not
                // resized until Value is next set.
                if (value <= _minimum) { _minimum = 0; }
                if (_value > value) { _value = 0; }
                _maximum = value;
            }
        }

        /// <summary>
        /// 获取或设置进度条的最小值。
        /// </summary>
        public ulong Minimum
        {
            get { return _minimum; }
            set
            {
                if (value < 0) { value = 0; }
                // A minimum above Maximum becomes 0, and if the new minimum exceeds the current
                // value, that value is reset to 0.
                if (value > _maximum) { value = 0; }
                if (value > _value) { _value = 0; }
                _minimum = value;
            }
        }

        /// <summary>
        /// 获取或设置进度条的当前值。
        /// </summary>
        public ulong Value
        {
            get { return _value; }
            set
            {
                // Out-of-range values are replaced by 0 rather than clamped. With Maximum 100,
                // Value 95 and Step 10, PerformStep gives 105, so Value becomes 0 and the bar
                // empties.
                if (value > _maximum) { value = 0; }
                if (value < _minimum) { value = 0; }
                _value = value;
                GoProgress();
            }
        }

        /// <summary>
        /// 获取或设置进度条每次前进的步长。
        /// </summary>
        public ulong Step
        {
            get { return _step; }
            set
            {
                // Keeps Step between 1 and Maximum.
                if (value < 1) { value = 1; }
                if (value > _maximum) { value = _maximum; }
                _step = value;
            }
        }

        /// <summary>
        /// 进度条边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        /// <summary>
        /// 进度条前景色。
        /// </summary>
        public Color CysabexProgressColor
        {
            // The foreground colour is the panel's BackColor; the panel's stretched background
            // image is drawn over it.
            get { return panel_ProgressBar.BackColor; }
            set { panel_ProgressBar.BackColor = value; }
        }

        /// <summary>
        /// 进度条图片背景。
        /// </summary>
        public Image CysabexProgressImgae
        {
            get { return panel_ProgressBar.BackgroundImage; }
            set { panel_ProgressBar.BackgroundImage = value; }
        }

        /// <summary>
        /// 获取或设置进度条的样式。
        /// </summary>
        [DefaultValue(ProgressBarStyle.Blocks)]
        public ProgressBarStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                // Each time Marquee is assigned, a new thread is started. The thread's loop ends
                // once _style holds any other value.
                if (_style == ProgressBarStyle.Marquee)
                {
                    GoProgressBarThread = new Thread(goProgressBar_Fun);
                    // As a background thread, it does not keep the process alive on exit.
                    GoProgressBarThread.IsBackground = true;
                    GoProgressBarThread.Start();
                }
            }
        }

        /// <summary>
        /// 获取跑马灯样式进度条移动速度。
        /// </summary>
        [DefaultValue(100)]
        public int MarqueeSpeed
        {
            get
            {
                return _MarqueeSpeed;
            }
            set
            {
                _MarqueeSpeed = value;
            }
        }

        /// <summary>
        /// 获取跑马灯进度条移动的宽度，移动条 = 控件宽度/MarqueeWidth;
        /// </summary>
        [DefaultValue(5)]
        public int MarqueeWidth
        {
            get
            {
                return _MarqueeWidth;
            }
            set
            {
                if (value <= 0)
                {
                    value = 1;
                }
                _MarqueeWidth = value;
            }
        }

        /// <summary>
        /// 获取跑马灯进度条移动步数
        /// </summary>
        [DefaultValue(10)]
        public int MarqueeStep
        {
            get
            {
                return _MarqueeStep;
            }
            set
            {
                if (value <= 0)
                {
                    value = 1;
                }
                _MarqueeStep = value;
            }
        }

        /// <summary>
        /// 按照指定的量增加 ProgressBar 的 Value 属性的当前值，并且根据增加后的 Value 属性的值来刷新进度条。
        /// </summary>
        /// <param name="step"></param>
        public void Increment(ulong step)
        {
            // Goes through the Value setter, so a total above Maximum resets the bar to 0.
            Value = Value + step;
        }

        /// <summary>
        /// 按照 Step 属性的大小，增加 ProgressBar 的 Value 属性的当前值，并且刷新进度条。
        /// </summary>
        public void PerformStep()
        {
            Increment(Step);
        }

        //绘制边框
        private void CysabexColorProgressBar_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Pen borderPen = new Pen(_borderColor, 1);
                // Width-1 and Height-1 keep the right and bottom edges of the border inside the
                // client area.
                Rectangle borderRectangle = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                e.Graphics.DrawRectangle(borderPen, borderRectangle);
                borderPen.Dispose();
            }
            catch { } 
        }

        
        //进度条动态显示
        private void GoProgress() 
        {
            try
            {
                // Two pixels are taken off for the left and right border. For example, Width 169
                // gives 167; with Value 50 and Maximum 100 that is 83.5, truncated to 83.
                int panelMaxWidth = this.Width - 2;//进度栏Panel的宽度
                double panelPercent = (double)_value / (double)_maximum;//进度条占比。
                int panelWidth = (int)(panelMaxWidth * panelPercent);
                if (panelWidth < 0)
                {
                    panelWidth = 0;
                }
                if (panelWidth > panelMaxWidth)
                {
                    panelWidth = panelMaxWidth;
                }
                // Runs on the caller's thread; failures are swallowed.
                panel_ProgressBar.Width = panelWidth;
            }
            catch { }
        }


        //创建线程控制跑马灯显示
        private void goProgressBar_Fun()
        {
            try
            {
                while (_style == ProgressBarStyle.Marquee)
                {
                    // One tick every _MarqueeSpeed milliseconds, 100 by default.
                    Thread.Sleep(_MarqueeSpeed);
                    // The panel is changed on the UI thread; without a window there is nothing to move.
                    if (this.IsHandleCreated)
                    {
                        // Posts the move without waiting for the UI thread to run it.
                        this.BeginInvoke(new MethodInvoker(delegate
                        {
                            if (this.Visible)
                            {
                                // Undocking is needed so that Left and Width can be set freely.
                                panel_ProgressBar.Dock = DockStyle.None;
                                panel_ProgressBar.Height = this.Height - 2;
                                // With Width 169 and the default MarqueeWidth of 5, the block is
                                // 33 pixels wide.
                                panel_ProgressBar.Width = this.Width / _MarqueeWidth;
                                panel_ProgressBar.Top = 1;
                                // The block advances _MarqueeStep pixels per tick until its left
                                // edge reaches Width-1. It then jumps to minus its own width, so
                                // it slides back in from the left edge.
                                if (panel_ProgressBar.Left < this.Width - 1)
                                {
                                    panel_ProgressBar.Left = panel_ProgressBar.Left + _MarqueeStep;
                                }
                                else
                                {
                                    panel_ProgressBar.Left = -panel_ProgressBar.Width;
                                }
                            }
                        }));
                    }
                }
                // Re-docks the panel and recomputes the Value-based width, on the UI thread when a
                // window handle exists and directly otherwise.
                MethodInvoker restore = delegate
                {
                    panel_ProgressBar.Dock = DockStyle.Left;
                    GoProgress();
                };
                if (this.IsHandleCreated)
                    this.BeginInvoke(restore);
                else
                    restore();
            }
            catch { }
        }
    }
}
