using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using CysabexStudioClass;
using ValriLin;

namespace SelnoRex
{
	/// <summary>
	/// UserShare_Upload_Show 的摘要说明。
	/// </summary>
	public class UserShare_Upload_Show : System.Windows.Forms.Form
	{
		public string _CommandId;
		public string _ServerIP;
		public string _UserNo;
		public string _SharePath;
		public MainHome MT;
		public bool _Finish;

		private SelnoRex_NetRelay_TcpClient_Class TcpClient;
		private FileStream _tempFileStream;
		private Thread ShowSendPross_Thread;
		private double saac;
		private bool IsSending = true;
		private string _ShareRoot;

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern IntPtr GetActiveWindow();
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int SetWindowPos(IntPtr hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd,int Msg,int wParam,int lParam);
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool ReleaseCapture(); 
	
		private const int WM_NCLBUTTONDOWN = 0xA1; //指针在非客户区使用鼠标按左键	
		private const int  HTCAPTION = 2; //在程序窗体标题栏
		private bool IsMoveform = false;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lab_UserNo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label btn_Cancel;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private BririTo.CysabexColorProgressBar cysabexColorProgressBar1;
		private System.Windows.Forms.Timer timer1;

		public UserShare_Upload_Show()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			FormClosing += new FormClosingEventHandler(UserShare_Upload_Show_FormClosing);
		
		}

		private void UserShare_Upload_Show_Load(object sender, System.EventArgs e)
		{   
			
		}
		
		private void UserShare_Upload_Show_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				IsSending = false;
				if(ShowSendPross_Thread != null)
				{
					ShowSendPross_Thread.Abort();
				}
			}
			catch{}
		}

		public void ShowForm()
		{
			try
			{ 
				string username = _UserNo;//显示用户名
				CysabexUserTreeNode node = MT.FindTreeNode(_UserNo,(int)ObjectTypeID.User);//显示用户名
				if(node != null)
				{
					username = node.Text;
				}
				string hash1 = "用户:";
				string hash2 = "正在向您的共享上传...";
				if(CysabexSetLanguage._SelectDefaultLanguage != 0)
				{
					hash1 = CysabexSetLanguage.GetShowString(150);
					hash2 = CysabexSetLanguage.GetShowString(186);
				}

				lab_UserNo.Text = hash1 + username + "  " + hash2;
				this.Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Width - this.Width - 2,Screen.PrimaryScreen.WorkingArea.Height - this.Height - 1);//设置窗口位置
				
				if(ConnectToServer(_ServerIP,_CommandId))
				{
					timer1.Enabled = true;
					
					Thread.Sleep(1000);
					string[] tempobj1 = {"0"};
					this.SendData(tempobj1);

					BririTo.CysabexForm.CysabexWindows.ShowWindow(this.Handle,8);
				}
				else
				{
					this.Close();
					return;
				}
			}
			catch{}
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                SetLanguage();
            }
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			timer1.Enabled = false;
			Thread thread = new Thread(new ThreadStart(autoshow_fun ));
			thread.IsBackground =true;
			thread.Start();
		}

		private void autoshow_fun()
		{
			try
			{
				while(this.Opacity < 0.65)
				{
					this.Opacity += 0.01;
					Thread.Sleep(10);
				}
				this.Opacity = 0.65;
			}
			catch{} 
		}

		
		/// <summary>
		/// 向MESS服务器发出连接请求
		/// </summary>
		public bool ConnectToServer(string serverip,string cmdid)
		{		
			TcpClient =  new SelnoRex_NetRelay_TcpClient_Class();
			bool conn1 = TcpClient.ConnectToServer(serverip,9670,cmdid);
			if(!conn1)
			{
				return false;
			}
			TcpClient.OnConnectClose +=new SelnoRex_NetRelay_TcpClient_Class.OnConnectCloseEventArgsHandler(TcpClient_OnConnectClose); 
			TcpClient.OnReceive += new SelnoRex_NetRelay_TcpClient_Class.OnReceiveEventArgsHandler(TcpClient_OnReceive);			
			return conn1;
		}

		private void TcpClient_OnConnectClose(object sender, System.EventArgs e)
		{
			try
			{
				_Finish = (cysabexColorProgressBar1.Value == cysabexColorProgressBar1.Maximum);
				this.Close();
			}
			catch{}
		}
		
		/// <summary>
		///  触发接收
		/// </summary>
		private void TcpClient_OnReceive(object sender, byte[] recvByte)
		{
			 try
			 {	
				 object[] recvobj = (CysabexStudioClass.ObjectConvert.BytesToObject(recvByte)) as object[];//转换
				 if(recvobj == null) return;			 
				 switch(recvobj[0].ToString())
				 {	
					 case "2"://创建文件夹包括文件长度
							CreateFolderAndFileLength(recvobj);
							break;
					 case "3"://创建一个文件夹中的文件
							CreateFileInfo(recvobj);
							break; 
					 case "4"://向当前文件夹里面写文件
							WriteFile(recvobj);
							break; 	
					 case "99"://退出
							MyClose();
							break;
				 }	
				}	
				catch
				{}
	
		}

		/// <summary>
		/// 创建文件信息
		/// </summary>
		private void CreateFileInfo(object[] obj)
		{
			try
			{	
				if(_tempFileStream != null)
				{
					_tempFileStream.Close();
				}
				string fileroute = GetSharePath(obj[1].ToString());			
				_tempFileStream = new FileStream(fileroute,FileMode.Create,FileAccess.Write);//创建新文件
				object[] obj2 = {"98"};//收到创建文件夹
				this.SendData(obj2);
			}
			catch
			{
				this.ToClose();
			}
		}

		/// <summary>
		/// 向指定目录中创建文件
		/// </summary>
		private void WriteFile(object[] obj)
		{
			try
			{	
				byte[] RecvBytes = obj[1] as byte[];
				_tempFileStream.Write(RecvBytes,0,RecvBytes.Length);
				_tempFileStream.Flush();

				cysabexColorProgressBar1.Value = cysabexColorProgressBar1.Value + (ulong)RecvBytes.Length;

				object[] obj2 = {"98"};//写文件过程中标记
				this.SendData(obj2);
			}
			catch
			{
				this.ToClose();
			}
		}

		/// <summary>
		/// 向共享发送数据
		/// </summary>
		public void SendData(object[] obj)
		{
			try
			{
				byte[] sendByte = CysabexStudioClass.ObjectConvert.ObjectToBytes(obj);//转换
				TcpClient.SendData(sendByte);
			}
			catch{}
		}		

		/// <summary>
		/// 通过目录创建文件夹,获取文件大小
		/// </summary>
		private void CreateFolderAndFileLength(object[] obj)
		{
			try
			{
				string[] Folderlist = obj[1] as string[];
				ulong FileLength = ulong.Parse(obj[2].ToString());
				cysabexColorProgressBar1.Maximum = FileLength;
				cysabexColorProgressBar1.Value = 0;
				if(_ShareRoot == null)
				{
					_ShareRoot = _SharePath ?? "";
				}
				_SharePath = GetSharePath(obj[3].ToString());

				if(Folderlist != null)
				{
					if(Folderlist.Length > 0)
					{
						foreach(string S in Folderlist)
						{
							Directory.CreateDirectory(GetSharePath(S));
						}
					}
					else
					{
						try
						{
							Directory.CreateDirectory(_SharePath);
						}
						catch{}
					}
				}

				//显示长传进度
				ShowSendPross_Thread = new Thread(new ThreadStart(ShowSendPross));
				ShowSendPross_Thread.IsBackground = true;
				ShowSendPross_Thread.Start();

				object[] obj2 = {"98"};//收到创建文件夹
				this.SendData(obj2);
			}
			catch
			{
				this.ToClose();
			}

		}
	
		/// <summary>
		/// 拼接共享目录下的路径,并确认其位于共享目录之内
		/// </summary>
		private string GetSharePath(string relative)
		{
			string root = string.IsNullOrEmpty(_ShareRoot) ? Directory.GetCurrentDirectory() : Path.GetFullPath(_ShareRoot);
			root = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string route = _SharePath + relative.Replace('\\', Path.DirectorySeparatorChar);
			string full = Path.GetFullPath(route);
			if(!string.Equals(full, root, StringComparison.OrdinalIgnoreCase) && !full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
			{
				throw new UnauthorizedAccessException();
			}
			return route;
		}

		//显示发送进度
		private void ShowSendPross()
		{
			try
			{
				int ti = 0;
				int shortti = 0;
				while(IsSending)
				{
					shortti = shortti + 200;
					Thread.Sleep(200);
					
					double Malllength1 = (double)cysabexColorProgressBar1.Maximum / 1024d / 1024d;
					double hasread1 = (double)cysabexColorProgressBar1.Value / 1024d / 1024d;
					
					if(saac == 0)//第一次
					{
						saac = hasread1;
					}
					if(shortti == 1000)
					{
						ti++;
						shortti = 0;
						saac = hasread1 / ti;//每秒接受量
					}
				
					string text;
					if(saac > 0.1)//大于0.1兆
					{
						text = hasread1.ToString("0.00") + "M" + "/" + Malllength1.ToString("0.00") + "M" + "  (" + saac.ToString("0.00") + "M/" + "s" + ")";
					}
					else
					{
						text = hasread1.ToString("0.00") + "M" + "/" + Malllength1.ToString("0.00") + "M" + "  (" + (saac * 1024d).ToString("0.00") + "K/" + "s" + ")";
					}
					label3.BeginInvoke((MethodInvoker)(() => label3.Text = text));
				}
			}
			catch{}

		}

		private void btn_Cancel_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				ToClose();
			}
		}

		private void MyClose()
		{
			try
			{
				IsSending = false;
				if(_tempFileStream != null)
				{
					_tempFileStream.Close();
				}
				if(TcpClient != null)
				{
					TcpClient.Close();
				}
				this.Close();
			}
			catch{}
		}

		private void ToClose()
		{
			try
			{
				object[] obj = {"99"};
				this.SendData(obj);
				MyClose();
			}
			catch{}
		}

		private void panel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			IsMoveform = true;			
		}

		private void panel1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{	
			try
			{
				if(!IsMoveform || e.Button != MouseButtons.Left)
				{
					return;
				}
				ReleaseCapture();
				SendMessage(this.Handle,WM_NCLBUTTONDOWN,HTCAPTION,0);					
			}
			catch{}
		}

		/// <summary>
		/// 设置界面语言信息
		/// </summary>
		public void SetLanguage()
		{
			try
			{
				//关闭
				CysabexSetLanguage.SetControlText(btn_Cancel,272);
                				
			}
			catch{}
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserShare_Upload_Show));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lab_UserNo = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btn_Cancel = new System.Windows.Forms.Label();
			this.cysabexColorProgressBar1 = new BririTo.CysabexColorProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.lab_UserNo);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.btn_Cancel);
			this.panel1.Controls.Add(this.cysabexColorProgressBar1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(230, 56);
			this.panel1.TabIndex = 2;
			this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			
			// 
			// lab_UserNo
			// 
			this.lab_UserNo.AutoSize = true;
			this.lab_UserNo.Location = new System.Drawing.Point(4, 6);
			this.lab_UserNo.Name = "lab_UserNo";
			this.lab_UserNo.Size = new System.Drawing.Size(0, 13);
			this.lab_UserNo.TabIndex = 22;
			this.lab_UserNo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
			this.lab_UserNo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25f);
			this.label3.Location = new System.Drawing.Point(4, 36);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(71, 13);
			this.label3.TabIndex = 21;
			this.label3.Text = "0.00M/0.00M";
			this.label3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
			this.label3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btn_Cancel.AutoSize = true;
			this.btn_Cancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn_Cancel.Font = new System.Drawing.Font("Tahoma", 8.25f);
			this.btn_Cancel.ForeColor = System.Drawing.Color.Blue;
			this.btn_Cancel.Location = new System.Drawing.Point(186, 36);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(31, 13);
			this.btn_Cancel.TabIndex = 20;
			this.btn_Cancel.Text = "取消";
			this.btn_Cancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Cancel_MouseClick);
			// 
			// cysabexColorProgressBar1
			// 
			this.cysabexColorProgressBar1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
            | System.Windows.Forms.AnchorStyles.Right;
			this.cysabexColorProgressBar1.BackColor = System.Drawing.Color.White;
			this.cysabexColorProgressBar1.BorderColor = System.Drawing.Color.LightSkyBlue;
			this.cysabexColorProgressBar1.Location = new System.Drawing.Point(7, 22);
			this.cysabexColorProgressBar1.Maximum = 100ul;
			this.cysabexColorProgressBar1.Minimum = 0ul;
			this.cysabexColorProgressBar1.Name = "cysabexColorProgressBar1";
			this.cysabexColorProgressBar1.Padding = new System.Windows.Forms.Padding(1);
			this.cysabexColorProgressBar1.CysabexProgressColor = System.Drawing.Color.White;
			this.cysabexColorProgressBar1.CysabexProgressImgae = (System.Drawing.Image)resources.GetObject("cysabexColorProgressBar1.CysabexProgressImgae");
			this.cysabexColorProgressBar1.Size = new System.Drawing.Size(210, 10);
			this.cysabexColorProgressBar1.Step = 1ul;
			this.cysabexColorProgressBar1.TabIndex = 19;
			this.cysabexColorProgressBar1.Value = 0ul;
			this.cysabexColorProgressBar1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
			this.cysabexColorProgressBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// UserShare_Upload_Show
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(230, 56);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25f);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserShare_Upload_Show";
			this.Opacity = 0;
		    this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "UserShare_Upload_Show";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.UserShare_Upload_Show_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
