/*
 * Provides a base form that docks at the top of the primary screen and slides up out of view when
 * the pointer leaves it, plus two double-buffered panels. A 600 ms UI timer checks the pointer.
 * When the pointer is outside the bounds, the form starts a background thread that moves Top up in
 * 200-pixel steps until a 2-pixel strip is left showing. A mouse move over that strip starts
 * another thread that slides the form back to Top 0. Both slide loops take LockShowFormObj, and
 * Is_Hided records which slide finished last. ShowForm raises Is_WaitShow so a pending hide waits,
 * and the position is saved to FormLocation.ini on closing and read back by LoadFormLocation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using BririTo.CysabexForm;
using System.Threading;
using System.IO;
using System.Text;
using BelreRio;

namespace ObvoNo
{
   public class SelnoRex_CysabexWindows : CysabexWindows
   {
       //声明需要调层内存函数
       [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
       private static extern int SetProcessWorkingSetSize(
       IntPtr hProcess, IntPtr dwMinimumWorkingSetSize,
       IntPtr dwMaximumWorkingSetSize);
       [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess")]
       private static extern IntPtr GetCurrentProcess();

       /// <summary>
       /// Set true by the hide thread once the form is up out of view and false by the show thread
       /// once it is at Top 0. The mouse handlers do nothing while it is false.
       /// </summary>
       public bool Is_Hided;
       /// <summary>
       /// Fires every 600 ms. LocationChanged turns it on only when Top is 0, and the tick turns it
       /// off before starting a hide, so one hide never starts another.
       /// </summary>
       public System.Windows.Forms.Timer _Hide_Timer = new System.Windows.Forms.Timer();
       /// <summary>
       /// Optional control that is made invisible during each slide and visible again afterwards.
       /// Null skips this step.
       /// </summary>
       public Control HideObj;
       /// <summary>
       /// While true, the hide thread waits in 100 ms sleeps before moving. ShowForm sets it and
       /// ShowForm_Fun clears it.
       /// </summary>
       private bool Is_WaitShow = false;
       private System.ComponentModel.IContainer components = null;
       private object LockShowFormObj=new object();
       /// <summary>
       /// Used with Invoke so the background slide threads can run parameterless methods on the UI
       /// thread.
       /// </summary>
       public delegate void MyInvokeVoid();

       public SelnoRex_CysabexWindows()
       {
           try
           {
               InitializeComponent();
               this.DoubleBuffered = true;
               this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
               this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
               this.SetStyle(ControlStyles.UserPaint, true);
               this.SetStyle(ControlStyles.ResizeRedraw, true);
               _Hide_Timer.Interval = 600;
               _Hide_Timer.Tick += new EventHandler(_Hide_Timer_Tick);
               // The timer runs from construction, before any LocationChanged has been raised.
               _Hide_Timer.Enabled = true;
           }
           catch { }
       }
       private void SelnoRex_CysabexWindows_FormClosing(object sender, FormClosingEventArgs e)
       {
           this.SaveFormLocation();
       }
       private void SelnoRex_CysabexWindows_Load(object sender, EventArgs e)
       {
           this.LoadFormLocation();
       }

       private void SelnoRex_CysabexWindows_LocationChanged(object sender, EventArgs e)
       {
           try
           {
               // Re-arms the timer whenever the form lands exactly at Top 0, for example after the
               // show thread sets Top = 0. Anywhere else it is stopped, so a form dragged lower
               // down or already slid up is not hidden again.
               if (this.Top == 0)
               {
                   _Hide_Timer.Enabled = true;
               }
               else
               {
                   _Hide_Timer.Enabled = false;
               }
           }
           catch { }
       }
       private void _Hide_Timer_Tick(object sender, EventArgs e)
       {
           try
           {
               // Each early exit also disables the timer, which runs again only after
               // LocationChanged next sees Top 0.
               if (!this.Is_AutoHide)
               {
                   _Hide_Timer.Enabled = false;
                   return;
               }
               if (this.WindowState != FormWindowState.Normal)
               {
                   _Hide_Timer.Enabled = false;
                   return;
               }
               if (this.IsMoving)
               {
                   _Hide_Timer.Enabled = false;
                   return;
               }
               Point _Now_Mouse_Point = new Point(Control.MousePosition.X, Control.MousePosition.Y);
               // Control.MousePosition and Bounds are both in screen coordinates for a top-level
               // form, so this tests whether the pointer is over the window.
               if (!this.Bounds.Contains(_Now_Mouse_Point))
               {
                   _Hide_Timer.Enabled = false;
                   this._Form_Hide();
               }
           }
           catch { }
       }
       /// <summary>
       /// Runs the slide on a background thread so the 20 ms sleeps do not block the UI thread and
       /// the thread does not keep the process alive.
       /// </summary>
       public void _Form_Hide()
       {
           try
           {
               Thread ss = new Thread(_AutoHide_Fun);
               ss.IsBackground = true;
               ss.Start();
           }
           catch
           {
           }
       }
       private void _AutoHide_Fun()
       {
           try
           {
               // Lets a show started by ShowForm finish, plus its grace period, before this hide
               // begins.
               while (Is_WaitShow == true)
               {
                   Thread.Sleep(100);
               }
               if(HideObj!=null)
               {
                   this.Invoke(new MyInvokeVoid(delegate { HideObj.Visible=false; }));
               }
               lock (this.LockShowFormObj)
               {
                   // With Height 500 the loop runs while Top > -498: 0, -200, -400, then -600
                   // stops it. Top is then set to -498, leaving 2 pixels on screen to catch the
                   // mouse.
                   while (this.Top > -this.Height + 2)
                   {
                       this.Invoke(new MyInvokeVoid(delegate { this.Top -= 200; }));
                       Thread.Sleep(20);
                   }
                   this.Invoke(new MyInvokeVoid(delegate { this.Top = -this.Height + 2; }));
                   Is_Hided = true;
               }
               if (HideObj != null)
               {
                   this.Invoke(new MyInvokeVoid(delegate { HideObj.Visible = true; }));
               }
               // Menu hooks run through Invoke on the UI thread. Close_Menu is called 2 seconds
               // after the other two.
               this.Invoke(new MyInvokeVoid(this.Close_Menu_Pro));
               this.Invoke(new MyInvokeVoid(this.CysabexCloseMenu));
               Thread.Sleep(2000);
               this.Invoke(new MyInvokeVoid(this.Close_Menu));
           }
           catch
           {
           }
       }
       /// <summary>
       /// Empty virtual hooks that derived forms override. The hide thread calls them once the form
       /// is up out of view.
       /// </summary>
       public virtual void Close_Menu()
       { }
       public virtual void Close_Menu_Pro()
       {
       }
       /// <summary>
       /// Returns null here; derived forms can override it to supply an image.
       /// </summary>
       public virtual Image GetBottomImage()
       {
           return null;
       }
       private void _hidf_MouseMove(object sender, MouseEventArgs e)
       {
           try
           {
               // Only acts when the form is hidden. It makes the form visible and starts the slide
               // down.
               if (Is_Hided == false)
                   return;
               this.Visible = true;
               this._Form_Show_Fun();
           }
           catch { }
       }
       private void SelnoRex_CysabexWindows_MouseMove(object sender, MouseEventArgs e)
       {
           try
           {
               // Reacts only when the form is hidden, in Normal state, partly above the screen and
               // visible. It then raises the form above other windows and slides it down.
               if (Is_Hided == false)
                   return;
               if (this.WindowState != FormWindowState.Normal)
               {
                   return;
               }
               if (this.Top >= 0)
               {
                   return;
               }
               if (this.Visible == false)
               {
                   return;
               }
               this.SetWindowsTopMost();
               this._Form_Show_Fun();
           }
           catch { }
       }
       public void ShowForm()
       {
           try
           {
               // Set before the slide starts so that a hide starting or waiting meanwhile holds
               // off until ShowForm_Fun clears it.
               Is_WaitShow = true;
               this._Form_Show_Fun();
               Thread ss = new Thread(ShowForm_Fun);
               ss.IsBackground = true;
               ss.Start();
           }
           catch
           {
           }
       }
       private void ShowForm_Fun()
       {
           try
           {
               // Polls every 500 ms until the show thread clears Is_Hided, then keeps the hide
               // blocked for 1.5 seconds more.
               while (Is_Hided == true)
               {
                   Thread.Sleep(500);
               }
               Thread.Sleep(1500);
               Is_WaitShow = false;
           }
           catch
           {
           }
       }
       private void _Form_Show_Fun()
       {
           try
           {
               Thread ss = new Thread(_AutoShow_Fun);
               ss.IsBackground = true;
               ss.Start();
           }
           catch
           {
           }
       }
       private void _AutoShow_Fun()
       {
           try
           {
               if (HideObj != null)
               {
                   HideObj.Visible = false;
               }
               lock (this.LockShowFormObj)
               {
                   // From Top -498 the loop runs -298, then -98, and stops because -98 + 200 > 0.
                   // Top is then snapped to 0, which through LocationChanged re-arms the hide
                   // timer.
                   while (this.Top + 200 <= 0)
                   {
                       this.Top += 200;
                       Thread.Sleep(20);
                   }
                   this.Top = 0;
                   Is_Hided = false;
                   if (HideObj != null)
                   {
                       HideObj.Visible = true;
                   }
               }
           }
           catch
           {
           }
       }
       public static void ClearMemory()//清除内存
       {
           try
           {
               // Passing -1 for both sizes asks Windows to trim the process working set as far as
               // it can.
               SetProcessWorkingSetSize(GetCurrentProcess(), new IntPtr(-1), new IntPtr(-1));
           }
           catch
           {
           }
       }
       /// <summary>
       /// Reads the first two lines as X and Y. X outside -20 to (screen width - Width - 20)
       /// becomes screen width - Width - 5. Y outside 1 to 5 becomes 1. Example: screen 1920 and
       /// Width 250 give a limit of 1650, so a saved X of 1700 becomes 1665, and a saved Y of 0
       /// becomes 1.
       /// </summary>
       public void LoadFormLocation()//加载窗口设置
       {
           try
           {
               if (File.Exists(Path.Combine(BelreRio.SelnoRex_Standard_Class.GetSelnoRexFolder, "FormLocation.ini")) == true)
               {
                   Point _New_Location = new Point(Screen.PrimaryScreen.Bounds.Width - this.Width - 20, 4);
                   StreamReader _Reader = null;
                   try
                   {
                       _Reader = new StreamReader(Path.Combine(BelreRio.SelnoRex_Standard_Class.GetSelnoRexFolder, "FormLocation.ini"), System.Text.Encoding.UTF8);
                       _New_Location.X = Int32.Parse(_Reader.ReadLine().Trim());
                       _New_Location.Y = Int32.Parse(_Reader.ReadLine().Trim());
                       if (_New_Location.X > Screen.PrimaryScreen.Bounds.Width - this.Width - 20 || _New_Location.X < -20)
                       {
                           _New_Location.X = Screen.PrimaryScreen.Bounds.Width - this.Width - 5;
                       }
                       if (_New_Location.Y > 5 || _New_Location.Y <= 0)
                       {
                           _New_Location.Y = 1;
                       }
                   }
                   catch
                   {
                   }
                   if (_Reader != null)
                   { _Reader.Close(); }
                   this.Location = _New_Location;
               }
               else
               {
                   this.Top = 4;
                   this.Left = Screen.PrimaryScreen.Bounds.Width - this.Width - 20;
               }
           }
           catch
           {
           }
       }
       /// <summary>
       /// Overwrites the file with X, Y, Width and Height, one per line. LoadFormLocation reads
       /// only the first two.
       /// </summary>
       public void SaveFormLocation()
       {
           try
           {
               StreamWriter _Writer = new StreamWriter(Path.Combine(BelreRio.SelnoRex_Standard_Class.GetSelnoRexFolder, "FormLocation.ini"), false, System.Text.Encoding.UTF8);
               _Writer.WriteLine(this.Location.X.ToString());
               _Writer.WriteLine(this.Location.Y.ToString());
               _Writer.WriteLine(this.Width.ToString());
               _Writer.WriteLine(this.Height.ToString());
               _Writer.Close();
               _Writer.Dispose();
           }
           catch
           {
           }
       }
       public void SetWindowsTopMost()//置顶
       {
           try
           {
               if (this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Minimized)
               {
                   return;
               }
               // Turning TopMost off and then on brings the form to the front again even if it was
               // already topmost.
               this.TopMost = false;
               this.TopMost = true;
           }
           catch
           {
           }
       }
       public void SetWindowsTopMostBack()//取消置顶
       {
           try
           {
               if (this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Minimized)
               {
                   return;
               }
               this.TopMost = false;
           }
           catch
           {
           }
       }
       protected override void Dispose(bool disposing)
       {
           if (disposing && (components != null))
           {
               components.Dispose();
           }
           base.Dispose(disposing);
       }
       private void InitializeComponent()
       {
           this.SuspendLayout();
           this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           this.ClientSize = new System.Drawing.Size(241, 524);
           this.Location = new System.Drawing.Point(0, 0);
           this.Name = "SelnoRex_CysabexWindows";
           this.CysabexCaptionTextFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
           this.CysabexFormMinIsHide = true;
           this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
           this.Text = "布谷鸟2013";
           this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelnoRex_CysabexWindows_FormClosing);
           this.Load += new System.EventHandler(this.SelnoRex_CysabexWindows_Load);
           this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SelnoRex_CysabexWindows_MouseMove);
           this.LocationChanged += new System.EventHandler(this.SelnoRex_CysabexWindows_LocationChanged);
           this.ResumeLayout(false);
       }
   }


   /// <summary>
   /// A FlowLayoutPanel that paints through a back buffer, so redrawing its child layout flickers
   /// less.
   /// </summary>
   public class WindowsTempFlowLayoutPanel : FlowLayoutPanel
   {
       public WindowsTempFlowLayoutPanel()
       {
           try
           {
               this.DoubleBuffered = true;
               this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
               this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
               this.SetStyle(ControlStyles.UserPaint, true);
           }
           catch
           {
           }
       }
   }

   /// <summary>
   /// A Panel that draws CysabexBackImage at the top-left corner after the normal background,
   /// using a back buffer.
   /// </summary>
   public class WindowsTempPanl : Panel
   {
       Image backimage;
       public WindowsTempPanl()
       {
           try
           {
               this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
               this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
               this.SetStyle(ControlStyles.UserPaint, true);
               this.Paint += WindowsTempPanl_Paint;
           }
           catch
           {
           }
       }
       public Image CysabexBackImage
       {
           get { return backimage; }
           set { backimage = value; }
       }
       private void WindowsTempPanl_Paint(object sender, PaintEventArgs e)
       {
           try
           {
               if (backimage == null)
               {
                   return;
               }
               // Drawn at the image's own pixel size with no scaling, so any part beyond the panel
               // is cut off and any space it does not cover keeps the background.
               e.Graphics.DrawImage(backimage, 0, 0, backimage.Width, backimage.Height);
           }
           catch
           {
           }
       }
   }
}
