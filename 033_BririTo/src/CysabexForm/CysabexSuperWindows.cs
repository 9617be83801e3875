/*
 * Borderless form that draws its own frame. A top panel acts as the title bar and holds the icon,
 * the caption label and three image buttons. Thin docked panels form the left, right and bottom
 * borders, and a small corner panel resizes the form. Dragging the title panel with the left
 * button hands the move to Windows as a caption press. The border and corner panels resize by
 * adding the pointer's offset from the point recorded at mouse down to Width or Height. CurrX and
 * CurrY are shared by the mouse-down handlers and read by the resize handlers, and the public
 * properties forward to the child controls so a designer can restyle the frame.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace BririTo.CysabexForm
{
	public class CysabexSuperWindows : System.Windows.Forms.Form
	{
		
		#region 方法
		/// <summary>
		/// Builds the child controls and wires their events. Images are loaded from the form's
		/// resource file by keys built from control names, so renaming a control also means
		/// renaming its resource keys.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CysabexSuperWindows));
			this.MyWTop = new System.Windows.Forms.Panel();
			this.titlerightima = new System.Windows.Forms.PictureBox();
			this.titleleftima = new System.Windows.Forms.PictureBox();
			this.MyWIcons = new System.Windows.Forms.PictureBox();
			this.MyText = new System.Windows.Forms.Label();
			this.border_Left = new System.Windows.Forms.Panel();
			this.border_Right = new System.Windows.Forms.Panel();
			this.border_Bottom = new System.Windows.Forms.Panel();
			this.palResize = new System.Windows.Forms.Panel();
			this.btnClose = new BririTo.CysabexImageFlatPanel();
			this.btnNormal = new BririTo.CysabexImageFlatPanel();
			this.btnMin = new BririTo.CysabexImageFlatPanel();
			this.MyWTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.titlerightima)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.titleleftima)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MyWIcons)).BeginInit();
			this.SuspendLayout();
			// 
			// MyWTop
			// 
			this.MyWTop.BackColor = System.Drawing.Color.LightSteelBlue;
			this.MyWTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MyWTop.BackgroundImage")));
			this.MyWTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.MyWTop.Controls.Add(this.btnClose);
			this.MyWTop.Controls.Add(this.btnNormal);
			this.MyWTop.Controls.Add(this.btnMin);
			this.MyWTop.Controls.Add(this.titlerightima);
			this.MyWTop.Controls.Add(this.titleleftima);
			this.MyWTop.Controls.Add(this.MyWIcons);
			this.MyWTop.Controls.Add(this.MyText);
			this.MyWTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.MyWTop.Location = new System.Drawing.Point(0, 0);
			this.MyWTop.Name = "MyWTop";
			this.MyWTop.Size = new System.Drawing.Size(750, 23);
			this.MyWTop.TabIndex = 2;
			this.MyWTop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MyWTop_MouseMove);
			this.MyWTop.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MyWTop_MouseDoubleClick);
			this.MyWTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MyWTop_MouseDown);
			// 
			// titlerightima
			// 
			this.titlerightima.BackColor = System.Drawing.Color.Transparent;
			this.titlerightima.Dock = System.Windows.Forms.DockStyle.Right;
			this.titlerightima.Image = ((System.Drawing.Image)(resources.GetObject("titlerightima.Image")));
			this.titlerightima.Location = new System.Drawing.Point(743, 0);
			this.titlerightima.Name = "titlerightima";
			this.titlerightima.Size = new System.Drawing.Size(7, 23);
			this.titlerightima.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.titlerightima.TabIndex = 6;
			this.titlerightima.TabStop = false;
			// 
			// titleleftima
			// 
			this.titleleftima.BackColor = System.Drawing.Color.Transparent;
			this.titleleftima.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.titleleftima.Dock = System.Windows.Forms.DockStyle.Left;
			this.titleleftima.Image = ((System.Drawing.Image)(resources.GetObject("titleleftima.Image")));
			this.titleleftima.Location = new System.Drawing.Point(0, 0);
			this.titleleftima.Name = "titleleftima";
			this.titleleftima.Size = new System.Drawing.Size(5, 23);
			this.titleleftima.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.titleleftima.TabIndex = 5;
			this.titleleftima.TabStop = false;
			// 
			// MyWIcons
			// 
			this.MyWIcons.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.MyWIcons.BackColor = System.Drawing.Color.Transparent;
			this.MyWIcons.Image = ((System.Drawing.Image)(resources.GetObject("MyWIcons.Image")));
			this.MyWIcons.Location = new System.Drawing.Point(6, 3);
			this.MyWIcons.Name = "MyWIcons";
			this.MyWIcons.Size = new System.Drawing.Size(16, 16);
			this.MyWIcons.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.MyWIcons.TabIndex = 0;
			this.MyWIcons.TabStop = false;
			this.MyWIcons.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MyWIcons_MouseDoubleClick);
			// 
			// MyText
			// 
			this.MyText.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.MyText.AutoSize = true;
			this.MyText.BackColor = System.Drawing.Color.Transparent;
			this.MyText.Enabled = false;
			this.MyText.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.MyText.ForeColor = System.Drawing.Color.White;
			this.MyText.Location = new System.Drawing.Point(26, 6);
			this.MyText.Name = "MyText";
			this.MyText.Size = new System.Drawing.Size(66, 19);
			this.MyText.TabIndex = 4;
			this.MyText.Text = "自定义窗体";
			this.MyText.UseCompatibleTextRendering = true;
			// 
			// border_Left
			// 
			this.border_Left.BackColor = System.Drawing.Color.CornflowerBlue;
			this.border_Left.Dock = System.Windows.Forms.DockStyle.Left;
			this.border_Left.Location = new System.Drawing.Point(0, 23);
			this.border_Left.Name = "border_Left";
			this.border_Left.Size = new System.Drawing.Size(2, 440);
			this.border_Left.TabIndex = 3;
			// 
			// border_Right
			// 
			this.border_Right.BackColor = System.Drawing.Color.CornflowerBlue;
			this.border_Right.Cursor = System.Windows.Forms.Cursors.SizeWE;
			this.border_Right.Dock = System.Windows.Forms.DockStyle.Right;
			this.border_Right.Location = new System.Drawing.Point(748, 23);
			this.border_Right.Name = "border_Right";
			this.border_Right.Size = new System.Drawing.Size(2, 440);
			this.border_Right.TabIndex = 4;
			this.border_Right.MouseMove += new System.Windows.Forms.MouseEventHandler(this.border_Right_MouseMove);
			this.border_Right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.palResize_MouseDown);
			// 
			// border_Bottom
			// 
			this.border_Bottom.BackColor = System.Drawing.Color.CornflowerBlue;
			this.border_Bottom.Cursor = System.Windows.Forms.Cursors.SizeNS;
			this.border_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.border_Bottom.Location = new System.Drawing.Point(0, 463);
			this.border_Bottom.Name = "border_Bottom";
			this.border_Bottom.Size = new System.Drawing.Size(750, 2);
			this.border_Bottom.TabIndex = 5;
			this.border_Bottom.MouseMove += new System.Windows.Forms.MouseEventHandler(this.border_Bottom_MouseMove);
			this.border_Bottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.palResize_MouseDown);
			// 
			// palResize
			// 
			this.palResize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.palResize.BackColor = System.Drawing.Color.CornflowerBlue;
			this.palResize.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
			this.palResize.Location = new System.Drawing.Point(747, 461);
			this.palResize.Name = "palResize";
			this.palResize.Size = new System.Drawing.Size(2, 2);
			this.palResize.TabIndex = 6;
			this.palResize.MouseMove += new System.Windows.Forms.MouseEventHandler(this.palResize_MouseMove);
			this.palResize.MouseDown += new System.Windows.Forms.MouseEventHandler(this.palResize_MouseDown);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.BackColor = System.Drawing.Color.Transparent;
			this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
			this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnClose.Location = new System.Drawing.Point(725, 3);
			this.btnClose.Name = "btnClose";
			this.btnClose.CysabexBorderColor = System.Drawing.Color.White;
			this.btnClose.Size = new System.Drawing.Size(16, 16);
			this.btnClose.TabIndex = 10;
			this.btnClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cysabexImageFlatPanel3_MouseClick);
			// 
			// btnNormal
			// 
			this.btnNormal.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnNormal.BackColor = System.Drawing.Color.Transparent;
			this.btnNormal.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNormal.BackgroundImage")));
			this.btnNormal.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnNormal.Location = new System.Drawing.Point(707, 3);
			this.btnNormal.Name = "btnNormal";
			this.btnNormal.CysabexBorderColor = System.Drawing.Color.White;
			this.btnNormal.Size = new System.Drawing.Size(16, 16);
			this.btnNormal.TabIndex = 9;
			this.btnNormal.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cysabexImageFlatPanel2_MouseClick);
			// 
			// btnMin
			// 
			this.btnMin.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnMin.BackColor = System.Drawing.Color.Transparent;
			this.btnMin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMin.BackgroundImage")));
			this.btnMin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnMin.Location = new System.Drawing.Point(689, 3);
			this.btnMin.Name = "btnMin";
			this.btnMin.CysabexBorderColor = System.Drawing.Color.White;
			this.btnMin.Size = new System.Drawing.Size(16, 16);
			this.btnMin.TabIndex = 8;
			this.btnMin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cysabexImageFlatPanel1_MouseClick);
			// 
			// CysabexSuperWindows
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(750, 465);
			this.Controls.Add(this.palResize);
			this.Controls.Add(this.border_Right);
			this.Controls.Add(this.border_Left);
			this.Controls.Add(this.MyWTop);
			this.Controls.Add(this.border_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "CysabexSuperWindows";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CysabexSuperWindows";
			this.Load += new System.EventHandler(this.CysabexSuperWindows_Load);
			this.Resize += new System.EventHandler(this.CysabexSuperWindows_Resize);
			this.TextChanged += new System.EventHandler(this.CysabexSuperWindows_TextChanged);
			this.MyWTop.ResumeLayout(false);
			this.MyWTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.titlerightima)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.titleleftima)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MyWIcons)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// SendMessage and ReleaseCapture serve the title-bar drag; GetWindowLong and SetWindowLong
		/// serve NoneBorder.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr   hWnd,int Msg,int wParam,int lParam);
		[DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
		public static extern bool ReleaseCapture();
		[DllImport("user32.dll", EntryPoint="GetWindowLong", CharSet=CharSet.Auto)] 
    	public static extern int GetWindowLong(HandleRef hWnd, int nIndex);
    
	    [DllImport("user32.dll", EntryPoint="SetWindowLong", CharSet=CharSet.Auto)] 
	    public static extern IntPtr SetWindowLong(HandleRef hWnd, int nIndex, int dwNewLong);
	    
	    /// <summary>
	    /// A non-client left-button press paired with the caption hit-test code, which starts the
	    /// system's own window move.
	    /// </summary>
	    private const int WM_NCLBUTTONDOWN = 0xA1;
		private const int HTCAPTION = 2;
		/// <summary>
		/// Decides in MyClose whether to close the form or only hide it; true by default.
		/// </summary>
		bool IsClose=true;

		private System.ComponentModel.IContainer components;
		CysabexImageFlatPanel btnMin;
		CysabexImageFlatPanel btnNormal;
		CysabexImageFlatPanel btnClose;
		
		
		public System.Windows.Forms.Panel border_Left;
		public System.Windows.Forms.Panel border_Right;
		public System.Windows.Forms.Panel border_Bottom;
		private System.Windows.Forms.Panel MyWTop;
		private System.Windows.Forms.Label MyText;
		private System.Windows.Forms.PictureBox MyWIcons;
		private System.Windows.Forms.Panel palResize;
		private System.Windows.Forms.PictureBox titleleftima;
		private System.Windows.Forms.PictureBox titlerightima;
		/// <summary>
		/// Pointer position inside the pressed panel, captured on left mouse down; the resize
		/// handlers subtract it from the current position to get the drag distance.
		/// </summary>
		int CurrX;
		int CurrY;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		
		
		public CysabexSuperWindows()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// Caps the form, including its maximized size, at the primary screen's working area;
			// the Resize handler sets this again.
			this.MaximumSize = new System.Drawing.Size(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width, System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height);
			this.MinimumSize=new Size(300,200);
			// SendToBack moves each panel to the end of the z-order, and docking is laid out from
			// the back. MyWTop, sent last, is therefore docked first across the full width, then
			// the bottom border, then the side borders between them.
			border_Left.SendToBack();
			border_Right.SendToBack();
			border_Bottom.SendToBack();
			MyWTop.SendToBack();
			NoneBorder();
		}
		/// <summary>
		/// Puts the corner grip on top at the bottom-right, then repeats the constructor's size
		/// limit, dock order and style steps.
		/// </summary>
		void CysabexSuperWindows_Load(object sender, System.EventArgs e)
		{
			palResize.BringToFront();
            palResize.Left = this.Width - palResize.Width;
            palResize.Top = this.Height - palResize.Height;
            
            this.MinimumSize=new Size(300,200);
            
            border_Left.SendToBack();
			border_Right.SendToBack();
			border_Bottom.SendToBack();
			MyWTop.SendToBack();
			NoneBorder();
		}
		
		/// <summary>
		/// Reading returns only border_Left's color; setting recolors the three border panels and
		/// the corner grip, but not the title bar.
		/// </summary>
		[Category("Fabrikam")]
		[Description("获取或设置边框颜色")]
		public Color CysabexBorderColor
		{
			get
			{
				return border_Left.BackColor;
			}
			set
			{
				border_Left.BackColor=value;
				border_Right.BackColor=value;
				border_Bottom.BackColor=value;
				palResize.BackColor=value;
			}
		}
		
		[Description("获取或设置点击关闭钮是否退出")]
		[Category("Fabrikam")]
		public bool CysabexISClose
		{
			get
			{
				return IsClose;
			}
			set
			{
				IsClose=value;
			}
		}
		
		[Category("Fabrikam")]
		[Description("获取或设置标题高度")]
		public int CysabexTitleHeight
		{
			get
			{
				return MyWTop.Height;
			}
			set
			{
				MyWTop.Height=value;
			}
		}
		
		public System.Drawing.Image CysabexFormIcon
		{
			get
			{
				return MyWIcons.Image;
			}
			set
			{
				MyWIcons.Image=value;
			}
		}
		
		
		[Category("Fabrikam")]
		[Description("获取或设置标题左角图片")]
		public System.Drawing.Image CysabexTitleLeftImage
		{
			get
			{
				return titleleftima.Image;
			}
			set
			{
				titleleftima.Image=value;
			}
		}
		
		[Category("Fabrikam")]
		[Description("获取或设置标题图片")]
		public System.Drawing.Image CysabexTitleImage
		{
			get
			{
				return MyWTop.BackgroundImage;
			}
			set
			{
				MyWTop.BackgroundImage=value;
			}
		}
		
		
		[Description("获取或设置标题右角图片")]
		[Category("Fabrikam")]
		public System.Drawing.Image CysabexTitleRigthImage
		{
			get
			{
				return titlerightima.Image;
			}
			set
			{
				titlerightima.Image=value;
			}
		}
		
		
		
		
		[Description("获取或设置最小化图标")]
		[Category("Fabrikam")]
		public System.Drawing.Image CysabexMinIcon
		{
			get
			{
				return btnMin.BackgroundImage;
			}
			set
			{
				btnMin.BackgroundImage=value;
			}
		}
		[Category("Fabrikam")]
		[Description("获取或设置还原图标")]
		public System.Drawing.Image CysabexNormalIcon
		{
			get
			{
				return btnNormal.BackgroundImage;
			}
			set
			{
				btnNormal.BackgroundImage=value;
			}
		}
		
		[Description("获取或设置关闭图标")]
		[Category("Fabrikam")]
		public System.Drawing.Image CysabexCloseIcon
		{
			get
			{
				return btnClose.BackgroundImage;
			}
			set
			{
				btnClose.BackgroundImage=value;
			}
		}
		
		
		
		/// <summary>
		/// Reading Handle creates the window if it does not exist yet, so this can run from the
		/// constructor as well as from Load.
		/// </summary>
		private void NoneBorder()
		{
			const int WS_SYSMENU = 0x00080000;
			const int WS_MINIMIZEBOX = 0x00020000;

			// -16 selects the window style (GWL_STYLE); existing bits are kept and two are added.
			// Without user32 (Mono on X11) the style stays as it is, as in the other form bases.
			try
			{
				int Style = GetWindowLong(new HandleRef(this,Handle),-16);
				SetWindowLong(new HandleRef(this,Handle),-16, Style | WS_SYSMENU | WS_MINIMIZEBOX);
			}
			catch { }
		}
		
		void CysabexSuperWindows_Resize(object sender, System.EventArgs e)
		{
			this.MaximumSize = new System.Drawing.Size(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width, System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height);
		}
		
		void cysabexImageFlatPanel1_MouseClick(object sender, MouseEventArgs e)
		{
			if(e.Button!=MouseButtons.Left)return;
			WindowState=FormWindowState.Minimized;
		}
		
		/// <summary>
		/// Toggles between maximized and normal on a left click; the maximized size is bounded by
		/// MaximumSize.
		/// </summary>
		void cysabexImageFlatPanel2_MouseClick(object sender, MouseEventArgs e)
		{
			if(e.Button!=MouseButtons.Left)return;
			if(WindowState==FormWindowState.Maximized)
			{
				WindowState=FormWindowState.Normal;
			}
			else
			{
				WindowState=FormWindowState.Maximized;
			}
		}
		
		void cysabexImageFlatPanel3_MouseClick(object sender, MouseEventArgs e)
		{
			if(e.Button!=MouseButtons.Left)return;
			MyClose();
			
		}
		
		
		/// <summary>
		/// Closes or hides the form like the close button, but reacts to a double-click with any
		/// mouse button.
		/// </summary>
		void MyWIcons_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			MyClose();
		}
		
		/// <summary>
		/// With IsClose false the form is only hidden, so it stays alive and can be shown again.
		/// </summary>
		void MyClose()
		{
			if(IsClose==true)
			{
				Close();
			}
			else
			{
				Visible=false;
			}
		}
		void MyWTop_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				CurrX = e.X;
				CurrY = e.Y;
			}
		}
		/// <summary>
		///  标题栏移动窗运
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void MyWTop_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			// Releasing the panel's mouse capture and then sending a caption press makes Windows
			// move the form with the pointer until the button is released.
			ReleaseCapture();
    		SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
		}
		
		void MyWTop_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if(e.Button!=MouseButtons.Left)return;
			if(WindowState==FormWindowState.Maximized)
			{
				WindowState=FormWindowState.Normal;
			}
			else
			{
				WindowState=FormWindowState.Maximized;
			}
		}
		
		/// <summary>
		/// Keeps the title label in step with the form's Text.
		/// </summary>
		void CysabexSuperWindows_TextChanged(object sender, EventArgs e)
		{
			MyText.Text=this.Text;
		}
		
		/// <summary>
		/// Shared by the corner grip and the right and bottom borders; e.X and e.Y are relative to
		/// whichever panel was pressed.
		/// </summary>
		void palResize_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				CurrX = e.X;
				CurrY = e.Y;
			}
		}
		/// <summary>
		/// 右下角调节窗界
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void palResize_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			// Dragging is ignored while the form is maximized or minimized.
			if (WindowState != FormWindowState.Normal)
				return;
			
			//调节高宽
			int h = this.Height + e.Y - CurrY;
			// Example: the grip is pressed at (1,1) and the pointer is now at (11,6) in grip
			// coordinates, so Width grows by 10 and Height by 5. The form then clamps these to
			// MinimumSize 300x200 and to MaximumSize.
			int w = this.Width + e.X - CurrX;
			
			this.Height = h;
			this.Width = w;
		}
		
		void border_Right_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			if (WindowState != FormWindowState.Normal)
				return;
			
			//调节宽
			
			int w = this.Width + e.X - CurrX;
			
			// The right border is docked, so it moves with the new edge, and the next move event
			// measures from there.
			this.Width = w;
		}
		
		/// <summary>
		/// Works like the right border, but changes only Height.
		/// </summary>
		void border_Bottom_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			if (WindowState != FormWindowState.Normal)
				return;
			
			//调节高
			int h = this.Height + e.Y - CurrY;
			
			this.Height = h;
		}
	
	}
}
