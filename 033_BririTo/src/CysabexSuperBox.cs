/*
 * Hosts an HTML body inside a WebBrowser subclass and exposes it as a rich text and message view
 * with context menus, font and colour styling, and inserted images, Flash embeds and file-transfer
 * links. The constructor and SetDocument load a fixed page whose script defines helper functions.
 * Later edits run through AppendTextMethod, which rewrites the whole body HTML on the UI thread
 * and then re-hooks every image and link. Links the page generates call script functions that
 * forward to window.external, which DocumentCompleted sets to the host form only when the control
 * is read-only. Nearly every public method swallows exceptions and returns an empty or default
 * result instead.
 */
using System;
using System.Web;
using System.Net;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace BririTo
{
	public class CysabexSuperBox:System.Windows.Forms.WebBrowser
	{
		#region Members

		[DllImport("imm32.dll")] 
		public static extern IntPtr ImmGetContext(IntPtr hwnd); 
		[DllImport("imm32.dll")] 
		public static extern bool ImmGetOpenStatus(IntPtr himc); 
		[DllImport("imm32.dll")] 
		public static extern bool ImmSetOpenStatus(IntPtr himc,bool b); 
		[DllImport("imm32.dll")] 
		public static extern bool ImmGetConversionStatus(IntPtr himc, ref int lpdw,ref int lpdw2);
		[DllImport("imm32.dll")] 
		public static extern int ImmSimulateHotKey(IntPtr hwnd,int lngHotkey);
		private const int IME_CMODE_FULLSHAPE   = 0x0008;
		private const int IME_CHOTKEY_SHAPE_TOGGLE = (0x11);

		#endregion

		#region ZenroTor Commpany

		/// <summary>
		/// Read-only flag. It drives the cut and paste menu state and the contentEditable value
		/// written on each DocumentCompleted. Changing it later does not touch the current body
		/// attribute; CysabexReadonly does that.
		/// </summary>
		private bool _readonly=true;
		private bool _isIME=true;
		/// <summary>
		/// Becomes true in DocumentCompleted and is never reset, so after any load completes it
		/// stays true.
		/// </summary>
		private bool _IsFinish=false;
		/// <summary>
		/// Current body font and colour. setfont pushes both to the live page, and bodyHtml wraps
		/// exported HTML in a matching style.
		/// </summary>
		private Font BodyFonts=new Font("宋体",9);
		private Color BodyColors=Color.FromArgb(0,0,0);
		private ContextMenuStrip suMenu=new ContextMenuStrip();
		private ToolStripMenuItem TM1=new ToolStripMenuItem();
		private ToolStripMenuItem TM2=new ToolStripMenuItem();
		private ToolStripMenuItem TM3=new ToolStripMenuItem();
		/// <summary>
		/// Name of the body attribute written with "True" or "False" to switch in-place editing.
		/// </summary>
		private string brrr="contentEditable";
		public CysabexSuperBox()
		{
			try
			{
				// InitializeComponent attaches the DocumentCompleted handler before SetDocument
				// assigns DocumentText, so the first page load is caught.
				InitializeComponent();
				this.SetDocument();

				TM1.Text="图片另存为";
				TM1.Click+=new EventHandler(TM1_Click);
				TM2.Text="取消";
				TM3.Text="添加为表情";
				TM3.Click+=new EventHandler(TM3_Click);

				this.suMenu.Items.Add(TM1);
				suMenu.Items.Add(TM3); 
				suMenu.Items.Add(new ToolStripSeparator());
				suMenu.Items.Add(TM2);
				suMenu.Opened+=new EventHandler(suMenu_Opened);
				suMenu.Closed+=new ToolStripDropDownClosedEventHandler(suMenu_Closed);

				mItem1.Text="剪切(&T)";
				mItem1.Click+=new EventHandler(mItem1_Click);
				mItem2.Text="复制(&Y)";
				mItem2.Click+=new EventHandler(mItem2_Click);
				mItem3.Text="粘贴(&P)";
				mItem3.Click+=new EventHandler(mItem3_Click);
				mItem4.Text="取消";
				this.MainMenu.Items.Add(mItem1);
				this.MainMenu.Items.Add(mItem2);
				this.MainMenu.Items.Add(mItem3);
				this.MainMenu.Items.Add(new ToolStripSeparator());
				this.MainMenu.Items.Add(mItem4);
				this.ContextMenuStrip=this.MainMenu;
				this.MainMenu.Opened+=new EventHandler(MainMenu_Opened);
				this.MainMenu.Opening+=new System.ComponentModel.CancelEventHandler(MainMenu_Opening);
				// Subscribing a no-op handler keeps OnSetFace non-null, so TM3_Click can raise it
				// without a null check even when the host never subscribes.
				OnSetFace+=new OnSetFaceHandler(CysabexSuperBox_OnSetFace);
			}
			catch{}
		}

		/// <summary>
		/// Text context menu, assigned as the control's ContextMenuStrip. suMenu is the separate
		/// menu for right-clicks on images.
		/// </summary>
		private ContextMenuStrip MainMenu=new ContextMenuStrip();
		private ToolStripMenuItem mItem1=new ToolStripMenuItem();
		private ToolStripMenuItem mItem2=new ToolStripMenuItem();
		private ToolStripMenuItem mItem3=new ToolStripMenuItem();
		private ToolStripMenuItem mItem4=new ToolStripMenuItem();

		public enum SelectMenu : int
		{
			Pic_Save=0,
			Pic_SaveFace=1,
			Pic_Cancel=2,
			Cut=3,
			Copy=4,
			Pas=5,
		}

		/// <summary>
		/// Routes a caption to the matching menu item. Pic_Cancel updates both cancel items and
		/// SendFile_Text_5, so later send-file links use the same word. Values outside the enum are
		/// ignored.
		/// </summary>
		public void SetMenuText(string txt,SelectMenu menuNo)
		{
			SelectMenu sm=menuNo;
			switch(sm)
			{
				case SelectMenu.Cut:
					mItem1.Text=txt;
					break;
				case SelectMenu.Copy:
					mItem2.Text=txt;
					break;
				case SelectMenu.Pas:
					mItem3.Text=txt;
					break;
				case SelectMenu.Pic_Save:
					TM1.Text=txt;
					break;
				case SelectMenu.Pic_Cancel:
					TM2.Text=txt;
					mItem4.Text=txt;
					this.SendFile_Text_5=txt;
					break;
				case SelectMenu.Pic_SaveFace:
					TM3.Text=txt;
					break;
			}
		}
		/// <summary>
		/// 获取控件是否加载完毕
		/// </summary>
		[Description("获取控件是否加载完毕"),Category("示例工作室")]
		public bool IsFinish
		{
			// Stays false until the first DocumentCompleted; Document-based calls made before then
			// generally fail inside their try blocks and return defaults.
			get
			{
				return this._IsFinish;
			}
		}
		/// <summary>
		/// 获取或设置剪切图标
		/// </summary>
		[Description("获取或设置剪切图标"),Category("示例工作室")]
		public Image CysabexImageCut
		{
			get
			{
				return this.mItem1.Image;
			}
			set
			{
				this.mItem1.Image=value;
			}
		}
		/// <summary>
		/// 获取或设置复制图标
		/// </summary>
		[Description("获取或设置复制图标"),Category("示例工作室")]
		public Image CysabexImageCopy
		{
			get
			{
				return this.mItem2.Image;
			}
			set
			{
				this.mItem2.Image=value;
			}
		}
		/// <summary>
		/// 获取或设置粘贴图标
		/// </summary>
		[Description("获取或设置粘贴图标"),Category("示例工作室")]
		public Image CysabexImagePlaster
		{
			get
			{
				return this.mItem3.Image;
			}
			set
			{
				this.mItem3.Image=value;
			}
		}
		/// <summary>
		/// 获取或设置图片另存图标
		/// </summary>
		[Description("获取或设置图片另存图标"),Category("示例工作室")]
		public System.Drawing.Image CysabexImage
		{
			get
			{
				return this.TM1.Image;
			}
			set
			{
				this.TM1.Image=value;
			}
		}
		/// <summary>
		/// 获取或设置控件是否只读
		/// </summary>
		[Description("获取或设置控件是否只读"),Category("示例工作室"),DefaultValue(true)]
		public bool ReadOnly
		{
			get
			{
				return _readonly;
			}
			set
			{
				// Only stores the flag; see the field comment for when it takes effect.
				_readonly=value;
			}
		}
		/// <summary>
		/// 获取开发者名称
		/// </summary>
		[Description("获取开发者名称"),Category("示例工作室")]
		public string CompanyName
		{
			get
			{
				return "示例工作室(www.studio.example)";
			}
		}
		/// <summary>
		/// 获取控件文本
		/// </summary>
		[Description("获取控件文本"),Category("示例工作室")]
		public string BodyInnerText
		{
			get
			{
				// Reads the live DOM, so it throws if no document is loaded yet.
				return Document.Body.InnerText;
			}
		}
		/// <summary>
		/// 获取控件HTML脚本
		/// </summary>
		[Description("获取控件HTML脚本"),Category("示例工作室")]
		public string BodyInnerHtml
		{
			get
			{
				return Document.Body.InnerHtml;
			}
		}

		/// <summary>
		/// 获取控件所有文本
		/// </summary>
		[Description("获取控件所有文本"),Category("示例工作室")]
		public string BodyOuterText
		{
			get
			{
				return Document.Body.InnerText;
			}
		}
		/// <summary>
		/// 获取控件所有HTML脚本
		/// </summary>
		[Description("获取控件所有HTML脚本"),Category("示例工作室")]
		public string BodyOuterHtml
		{
			get
			{
				// Includes the body tag itself and its attributes, such as the contentEditable
				// value.
				return Document.Body.OuterHtml;
			}
		}
		/// <summary>
		/// 获取或设置文本颜色
		/// </summary>
		[Description("获取或设置文本颜色"),Category("示例工作室")]
		public Color BodyColor
		{
			get
			{
				return BodyColors;
			}
			set
			{
				this.BodyColors=value;
				setfont();
			}
		}
		/// <summary>
		/// Builds a CSS rgb string from BodyColors and calls the page's SetBodyStyle script. For
		/// example, a colour of 255,0,0 with a font Height of 14 passes "RGB(255,0,0)" and "12px".
		/// </summary>
		private void setfont()
		{
			try
			{
				StringBuilder colors=new StringBuilder();//rgb颜色
				colors.Append("RGB(");
				colors.Append(this.BodyColors.R.ToString()+",");
				colors.Append(this.BodyColors.G.ToString()+",");
				colors.Append(this.BodyColors.B.ToString()+")");

				// The family name is wrapped in double quotes because the script assigns it
				// directly to style.fontFamily, and names with spaces need quoting there. Errors,
				// such as a page not yet loaded, are swallowed.
				Document.InvokeScript("SetBodyStyle",new object[]{colors.ToString(),
					"\""+BodyFonts.Name+"\"",(BodyFonts.Height-2).ToString()+"px", 
					BodyFonts.Bold,BodyFonts.Italic });
			}
			catch{}
		}
		/// <summary>
		/// Opens a modal colour picker seeded with the current colour and applies the choice only
		/// on OK. The dialog is disposed either way.
		/// </summary>
		public void CysabexSetColor()
		{
			ColorDialog cd=new ColorDialog();
			cd.Color=BodyColors;
			if (cd.ShowDialog()==DialogResult.OK)
			{
				BodyColors=cd.Color;
				setfont();
			}
			cd.Dispose();
		}
		/// <summary>
		/// 获取或设置字体
		/// </summary>
		[Description("获取或设置字体"),Category("示例工作室")]
		public Font BodyFont
		{
			get
			{
				return BodyFonts;
			}
			set
			{
				this.BodyFonts=value;
				setfont();
			}
		}
		/// <summary>
		/// Same flow as CysabexSetColor, but for the body font.
		/// </summary>
		public void CysabexSetFont()
		{
			System.Windows.Forms.FontDialog fd=new FontDialog();
			fd.Font=this.BodyFonts ;
			if (fd.ShowDialog()==DialogResult.OK)
			{
				this.BodyFonts=fd.Font;
				setfont();
			}
			fd.Dispose();
		}
		/// <summary>
		/// Clears the body content but keeps the page script and styles loaded by SetDocument.
		/// </summary>
		public void CysabexReset()
		{
			try
			{
				Document.Body.InnerHtml="";
			}
			catch{}
		}
		public string[] CysabexGetImages()
		{
			string[] filePaths=new string[0];
			try
			{
				filePaths=new string[Document.Images.Count];
				int i=0;
				for (i=0;i<Document.Images.Count;i++)
				{
					filePaths[i]=HttpUtility.UrlDecode(Document.Images[i].GetAttribute("src")).Replace("file:///","");
				}
			}
			catch{}
			return filePaths; 
		}
		/// <summary>
		/// Produces exportable HTML: the body content, URL-decoded and with a leading empty
		/// paragraph removed, wrapped in a font tag carrying the current colour, family, pixel size
		/// and bold or italic style. Returns an empty string if anything fails.
		/// </summary>
		private string bodyHtml()
		{
			StringBuilder sb=new StringBuilder("");
			try
			{
				// UrlDecode turns "+" into a space, so pluses are parked as NUL characters first
				// and restored afterwards. For example, "a+b%20c" decodes to "a+b c" rather than
				// "a b c".
				string s=Document.Body.InnerHtml.Replace("+","\0");
				string t=HttpUtility.UrlDecode(s).Replace("\0","+");
				//去除开头空段

				int i;
				// 13 is the length of "<P>&nbsp;</P>". The paragraph is stripped only when it is
				// the very first text.
				if (t!=null && (i=t.IndexOf("<P>&nbsp;</P>"))==0 && t.Length>=13)
				{
					t=t.Substring(13);
				}
				StringBuilder color=new StringBuilder();//rgb颜色
				color.Append("RGB(");
				color.Append(this.BodyColors.R.ToString()+",");
				color.Append(this.BodyColors.G.ToString()+",");
				color.Append(this.BodyColors.B.ToString()+")");

				string isbold="";
				if (this.BodyFonts.Bold)
				{
					isbold="font-weight: bold;";
				}
				string isitalic="";
				if (this.BodyFonts.Italic)
				{
					isitalic="font-style: italic;";
				}
				// Uses the same Height-minus-2 pixel size as setfont, so exported text matches
				// what is shown on screen.
				sb.Append("<font style='color: "+color.ToString()+"; font-family: "+this.BodyFonts.Name+"; font-size:"+(this.BodyFonts.Height-2).ToString()+"px;"+isbold+isitalic+"'>");
				sb.Append(t);
				sb.Append("</font>");
			}
			catch{}
			return sb.ToString();
		}
		/// <summary>
		/// 获取文本HTML
		/// </summary>
		[Description("获取文本HTML"),Category("示例工作室")]
		public string BodyHtml
		{
			get
			{
				return this.bodyHtml();
			}
		}
		/// <summary>
		/// Focuses the body element, then calls SetIME.
		/// </summary>
		public void CysabexFocus()
		{
			try
			{
				Document.Body.Focus();
				SetIME();
			}
			catch{}
		}
		public bool CysabexIME
		{
			get
			{
				return this._isIME;
			}
			set
			{
				this._isIME=value;
			}
		}

		private void SetIME()
		{
			try
			{
			}
			catch{}
		}
		public string CysabexSN
		{
			get
			{
				return "";
			}
			set
			{
			}
		}
		/// <summary>
		/// Cut, copy and paste send the standard keyboard shortcuts to whatever window has focus,
		/// and let the browser's editing handle them.
		/// </summary>
		private void mItem1_Click(object sender, EventArgs e)
		{
			try
			{
				SendKeys.Send("^x");
			}
			catch{}
		}

		private void mItem2_Click(object sender, EventArgs e)
		{
			try
			{
				SendKeys.Send("^c");
			}
			catch{}
		}

		private void mItem3_Click(object sender, EventArgs e)
		{
			try
			{
				SendKeys.Send("^v");
			}
			catch{}
		}

		/// <summary>
		/// Re-evaluates the read-only flag each time the menu opens, so cut and paste are disabled
		/// while read-only and copy always stays enabled.
		/// </summary>
		private void MainMenu_Opened(object sender, System.EventArgs e)
		{
			if (_readonly)
			{
				this.mItem1.Enabled=false;
				this.mItem3.Enabled=false;
			}
			else
			{
				this.mItem1.Enabled=true;
				this.mItem3.Enabled=true;
			}
		}

		/// <summary>
		/// suMenu.Tag is non-null only while the image menu is open, between its Opened and Closed
		/// events. Cancelling here stops the text menu from popping up over it on the same
		/// right-click.
		/// </summary>
		private void MainMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.suMenu.Tag!=null)
			{
				e.Cancel=true;
			}
		}

		private void suMenu_Opened(object sender, System.EventArgs e)
		{
			suMenu.Tag=1;
		}

		private void suMenu_Closed(object sender, System.Windows.Forms.ToolStripDropDownClosedEventArgs e)
		{
			suMenu.Tag=null;
		}

		public ContextMenuStrip ImageMenu
		{
			get
			{
				return this.suMenu;
			}
			set
			{
				this.suMenu=value;
			}
		}

		/// <summary>
		/// Tag holds the decoded src captured on the image right-click; with nothing captured there
		/// is nothing to save.
		/// </summary>
		private void TM1_Click(object sender, EventArgs e)
		{
			if (TM1.Tag==null)
			{
				return;
			}
			SaveFileDialog sf=new SaveFileDialog();
			try             
			{
				string fileName=TM1.Tag.ToString();
				string name=fileName.Substring(fileName.LastIndexOf("/")+1);
				string ext=fileName.Substring(fileName.LastIndexOf("."));
				sf.Filter="*"+ext+"|*"+ext;
				sf.FileName=name;
				sf.Title="Copyright:ZenroTor(http://www.studio.example)";
				if (sf.ShowDialog()==DialogResult.OK)
				{
					// The image is first downloaded to a temp file and moved over the chosen
					// target only after the download succeeds, so a failed download leaves any
					// existing file untouched. On failure the temp file is deleted and the message
					// is shown.
					string tmp=Path.GetTempFileName();
					try
					{
						WebClient wc=new WebClient();
						wc.DownloadFile(fileName,tmp);
						wc.Dispose();
						if (File.Exists(sf.FileName))
						{
							File.Delete(sf.FileName);
						}
						File.Move(tmp,sf.FileName);
					}
					catch(Exception ex)
					{
						File.Delete(tmp);
						MessageBox.Show(ex.Message);
					}
				}
			}
			catch{}
			sf.Dispose();
		}

		#endregion

		#region Events

		public delegate void OnSetFaceHandler(string imagePath);
		public event OnSetFaceHandler OnSetFace;
		/// <summary>
		/// Raises OnSetFace with the image src captured on the last right-click; see the
		/// constructor comment on why the event is never null.
		/// </summary>
		private void TM3_Click(object sender, System.EventArgs e)
		{
			if (TM3.Tag==null)
			{
				return;
			}
			string imagePath=TM3.Tag.ToString();
			OnSetFace(imagePath);
		}

		private void CysabexSuperBox_OnSetFace(string imagePath)
		{

		}
		/// <summary>
		/// Attached to each image by AppendTextMethod. A right button press records the image's
		/// decoded src in both image menu items, then shows the image menu at the mouse position.
		/// </summary>
		private void CysabexSuperBox_MouseDown(object sender, HtmlElementEventArgs e)
		{
			try
			{
				if (e.MouseButtonsPressed==MouseButtons.Right)
				{
					TM1.Tag=HttpUtility.UrlDecode(((HtmlElement)sender).GetAttribute("src"));
					TM3.Tag=TM1.Tag;
					suMenu.Show(this,e.MousePosition);
				}
			}
			catch{}
		}
		/// <summary>
		/// Negative offsets are ignored; otherwise the window scrolls vertically to the given pixel
		/// position.
		/// </summary>
		private void ScrollToCaretMethod(int EndRectangle)
		{
			try
			{
				if (Document==null)
				{
					return;
				}
				if (EndRectangle>=0)
				{
					Document.Window.ScrollTo(0,EndRectangle);
				}
			}
			catch{}
		}
		private delegate void scrollto(int endto);
		private void ScrollToEndMethod()
		{
			try
			{
				if (Document==null)
				{
					return;
				}
				// Scrolls 1000 pixels past the current content height, aiming beyond the end so
				// the view lands at the bottom.
				Document.Window.ScrollTo(0,Document.Body.ScrollRectangle.Height+1000);
			}
			catch{}
		}
		private delegate void scrolltoEnd();
		/// <summary>
		/// The public scroll and insert methods go through Invoke, so callers on worker threads
		/// have the DOM work done on the control's UI thread. Invoke blocks until that work
		/// finishes.
		/// </summary>
		public void CysabexScrollToCaret(int EndRectangle)
		{
			try
			{
				scrollto sp=new scrollto(this.ScrollToCaretMethod);
				this.Invoke(sp,new object[]{EndRectangle});
			}
			catch{}
		}
		public void CysabexScrollToEnd()
		{
			try
			{
				scrolltoEnd sp=new scrolltoEnd(this.ScrollToEndMethod);
				this.Invoke(sp);
			}
			catch{}
		}

		private delegate void AddText(string s);
		public void CysabexAppendHTML(string insText)
		{
			try
			{
				AddText mys=new AddText(this.AppendTextMethod);
				this.Invoke(mys,new object[]{insText});
			}
			catch 
			{
			}
		}
		/// <summary>
		/// Every insertion funnels through here. It reads the current body HTML, drops a leading
		/// empty paragraph, appends the fragment and writes the whole body back. Because the body
		/// is rewritten, image handlers and link targets are then reapplied across the entire
		/// document, not just the new fragment.
		/// </summary>
		private void AppendTextMethod(string insText)
		{
			try
			{
				string s=Document.Body.InnerHtml;//去除开头空段

				int i;
				if (s!=null && (i=s.IndexOf("<P>&nbsp;</P>"))==0 && s.Length>=13)
				{
					s=s.Substring(13);
				}
				StringBuilder sb=new StringBuilder(s);
				sb.Append(insText);
				this.Document.Body.InnerHtml=sb.ToString();
				for (int im=0;im<this.Document.Images.Count;im++)
				{
					// Removing before adding leaves each image with a single MouseDown handler,
					// even for images that were already hooked.
					this.Document.Images[im].MouseDown-= new HtmlElementEventHandler(this.CysabexSuperBox_MouseDown);
					this.Document.Images[im].MouseDown+= new HtmlElementEventHandler(this.CysabexSuperBox_MouseDown);
				}
				for (int i2=0;i2<this.Document.Links.Count;i2++)
				{
					// Sets target _blank on every link; the Navigating handler then cancels any
					// navigation they start.
					this.Document.Links[i2].SetAttribute("target","_blank");
				}
			}
			catch{}
		}
		/// <summary>
		/// Prompts for an image file and appends an img tag pointing at it. Single quotes in the
		/// path are escaped to &amp;#39; because the src value is single-quoted.
		/// </summary>
		public void CysabexInsertImage()
		{
			OpenFileDialog fd=new OpenFileDialog();
			try
			{
				fd.Title="Copyright:ZenroTor(http://www.studio.example)";
		        fd.Filter="All Image(*.JPG;*.GIF;*.PNG)|*.jpg;*.gif;*.png|*.JPG|*.jpg|*.GIF|*.gif|*.PNG|*.png|All Format(*.*)|*.*";
				if (fd.ShowDialog()==DialogResult.OK)
				{
					StringBuilder sb=new StringBuilder();
					sb.Append("<img src='file:///"+fd.FileName.Replace("'","&#39;")+"'>");

					AddText mys=new AddText(this.AppendTextMethod);
					this.Invoke(mys,new object[]{sb.ToString()});
				}
			}
			catch{}
			fd.Dispose();
		}
		public void CysabexInsertImage(string ImagePath)
		{
			try
			{
				AddText mys=new AddText(this.AppendTextMethod);
				this.Invoke(mys,new object[]{"<img src='file:///"+ImagePath+"'>"});
			}
			catch{}
		}
		/// <summary>
		/// Zero or negative sizes are rejected before anything is appended.
		/// </summary>
		public void CysabexInsertImage(string ImagePath,int _Width,int _Height)
		{
			if (_Width<=0 || _Height<=0)
			{
				return;
			}
			try
			{
				AddText mys=new AddText(this.AppendTextMethod);
				this.Invoke(mys,new object[]{"<img src='file:///"+ImagePath+"' width='"+_Width.ToString()+"' height='"+_Height.ToString()+"'>"});
			}
			catch{}
		}

		/// <summary>
		/// Recovers the paths of embeds written by CysabexInsertFlash. It searches for the
		/// upper-case tag text, takes the span from the first "&lt;EMBED" up to the last
		/// "&lt;/EMBED&gt;", and splits it on the closing tag. Returns null when there is no embed
		/// or on any parse error.
		/// </summary>
		public string[] CysabexGetFlashs()
		{
			string[] flashs;
			try
			{
				if (Document.Body.InnerHtml==null)
				{
					return null;
				}
				int i=Document.Body.InnerHtml.LastIndexOf("</EMBED>");
				if (i==-1)
				{
					return null;
				}
				else
				{
					int j=Document.Body.InnerHtml.IndexOf("<EMBED");
					string s=Document.Body.InnerHtml.Substring(j,i-j).Replace("</EMBED>","\0");
					flashs=s.Split('\0');
					for (int k=0;k<flashs.Length;k++)
					{						
						string s1=flashs[k].Substring(flashs[k].IndexOf("<EMBED")+6).Replace("\"","").Replace("'","").Trim().ToLower();
						s1=s1.Substring(s1.IndexOf("file:///")+8).Replace("\"","").Replace("'","").Trim();
						s1=s1.Substring(0,s1.IndexOf("width")).Trim();
						flashs[k]=s1;
					}
					return flashs;
				}
			}
			catch{return null;}
		}
		/// <summary>
		/// Counts closing EMBED tags. The text before the last closing tag holds n-1 of them, and
		/// splitting it gives n pieces; two embeds give 2. Returns 0 when there are none or on
		/// error.
		/// </summary>
		public int CysabexGetFlashCount()
		{
			try
			{
				if (Document.Body.InnerHtml==null)
				{
					return 0;
				}
				int i=Document.Body.InnerHtml.LastIndexOf("</EMBED>");
				if (i==-1)
				{
					return 0;
				}
				else
				{
					string s=Document.Body.InnerHtml.Substring(0,i).Replace("</EMBED>","↓");
					string[] sl=s.Split('↓');
					return sl.Length;
				}
			}
			catch{return 0;}
		}
		public void CysabexInsertFlash()
		{
			OpenFileDialog fd=new OpenFileDialog();
			try
			{
				fd.Title="Copyright:ZenroTor(http://www.studio.example)";
		        fd.Filter="*.swf|*.swf|All File|*.*";
				if (fd.ShowDialog()==DialogResult.OK)
				{
					StringBuilder sb=new StringBuilder();
					// The path is lowercased and written with src before width, which is the order
					// and case CysabexGetFlashs expects.
					sb.Append("<embed src=\"file:///"+fd.FileName.ToLower()+"\" width=\"100%\"></embed>");
					AddText mys=new AddText(this.AppendTextMethod);
					this.Invoke(mys,new object[]{sb.ToString()});
				}
			}
			catch{}
			fd.Dispose();
		}
		public void CysabexInsertFlash(string FlashPath)
		{
			try
			{
				AddText mys=new AddText(this.AppendTextMethod);
				this.Invoke(mys,new object[]{"<embed src=\"file:///"+FlashPath.ToLower()+"\" width=\"100%\"></embed>"});
			}
			catch{}
		}


		public string RecFile_Text_1=" 是否接收？";
		public string RecFile_Text_2="同意";
		public string RecFile_Text_3="拒绝";
		public string SendFile_Text_1="您正在给";
		public string SendFile_Text_2="传送文件:";
		public string SendFile_Text_3="传送文件夹:";
		public string SendFile_Text_4="，等待对方接收.......";
		public string SendFile_Text_5="取消";
		/// <summary>
		/// Appends an incoming-file notice with accept and reject links, and returns the generated
		/// id of the accept span, or "" on failure. FileSize must parse as a decimal, or nothing is
		/// appended.
		/// </summary>
		public string CysabexInsertRecvFile(string TsTxt,string FileName,string FileSize,string FileID)
		{
			try
			{
				decimal fileSize=decimal.Parse(FileSize);
				decimal fileSize2=0;
				StringBuilder sb=new StringBuilder();
				sb.Append("  (");
				// Sizes above 1048576 (1024 × 1024) show as M, and the rest as KB. For example,
				// "2621440" gives "2.50M", "1536" gives "1.50KB", and exactly 1048576 gives
				// "1024.00KB".
				if (fileSize>1048576)
				{
					fileSize2=fileSize/1048576;
					sb.Append(fileSize2.ToString("0.00")+"M) ");
				}
				else
				{
					fileSize2=fileSize/1024;
					sb.Append(fileSize2.ToString("0.00")+"KB) ");
				}
				Guid gd=System.Guid.NewGuid();
				string guid=gd.ToString("N");
				string guid2=FileID;
				StringBuilder sb2=new StringBuilder();
				sb2.Append("<img src='"+Application.StartupPath+"\\tanhao.gif'/>");
				sb2.Append(TsTxt+":"+HttpUtility.HtmlEncode(FileName)+"&nbsp;"+sb.ToString()+this.RecFile_Text_1);
				sb2.Append("<span id='"+guid);
				// Clicking the accept link calls the page's fileAccepts, which passes FileID and
				// this span's id to the host's OnFileAccept.
				sb2.Append("' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"fileAccepts(this,'"+ScriptArg(FileID)+"');\">");
				sb2.Append(this.RecFile_Text_2+"</span>  ");
				// The reject span's id is the FileID itself. Its fileCancels handler hides both
				// spans, looking up the accept span by its generated id, and reports FileID to the
				// host's OnFileCancel.
				sb2.Append("<span id='"+HttpUtility.HtmlEncode(guid2)+"' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"fileCancels(this,'"+guid+"','"+ScriptArg(FileID)+"');\">");
				sb2.Append(this.RecFile_Text_3+"</span>");
				sb2.Append("<br>");

				AddText mys=new AddText(this.AppendTextMethod);
				this.Invoke(mys,new object[]{sb2.ToString()});

				return guid;
			}
			catch{}
			return "";
		}
		/// <summary>
		/// Appends an outgoing-transfer notice with a cancel link whose element id is
		/// CancelButtonID, and returns that id, or "" on failure. IsFile selects the file or the
		/// folder wording.
		/// </summary>
		public string CysabexInsertSendFile(string ToUserName,string FileName,string CancelButtonID,bool IsFile,string FileSize)
		{
			try
			{
				decimal fileSize=decimal.Parse(FileSize);
				decimal fileSize2=0;
				StringBuilder sb=new StringBuilder();
				sb.Append("  (");
				if (fileSize>1048576)
				{
					fileSize2=fileSize/1048576;
					sb.Append(fileSize2.ToString("0.00")+"M) ");
				}
				else
				{
					fileSize2=fileSize/1024;
					sb.Append(fileSize2.ToString("0.00")+"KB) ");
				}
				string guid2=CancelButtonID;
				StringBuilder sb2=new StringBuilder();
				sb2.Append("<img src='"+Application.StartupPath+"\\tanhao.gif'/>");
				if (IsFile)
				{
					sb2.Append(this.SendFile_Text_1+HttpUtility.HtmlEncode(ToUserName)+SendFile_Text_2);
				}
				else
				{
					sb2.Append(this.SendFile_Text_1+HttpUtility.HtmlEncode(ToUserName)+SendFile_Text_3);
				}
				sb2.Append(HttpUtility.HtmlEncode(FileName)+sb.ToString()+this.SendFile_Text_4+
					"<span id='"+HttpUtility.HtmlEncode(guid2)+"'  style='text-decoration:underline; cursor:hand;color: #0000FF ' ");
				// The cancel link calls sendCancel, which hides the link and reports the id to the
				// host's OnSendCancel. Its caption is SendFile_Text_5, which SetMenuText can
				// change.
				sb2.Append("onclick=\"sendCancel(this,'"+ScriptArg(guid2)+
					"');\">"+this.SendFile_Text_5+"</span><br>");

				AddText mys=new AddText(this.AppendTextMethod);
				this.Invoke(mys,new object[]{sb2.ToString()});

				return guid2;
			}
			catch{}
			return "";
		}

		private delegate void myHideControl(string controlName);
		/// <summary>
		/// Hides a page element by id through the page's hidecontrol script, for example a link
		/// added by the insert methods.
		/// </summary>
		public void CysabexHideControl(string ControlName)
		{
			try
			{
				myHideControl mp=new myHideControl(this.hidecont);
				this.Invoke(mp,new object[]{ControlName});
			}
			catch{}
		}
		private void hidecont(string ControlName)
		{
			try
			{
				this.Document.InvokeScript("hidecontrol",new object[]{ControlName});
			}
			catch{}
		}
		/// <summary>
		/// Appends a clickable span that passes filePath to the host's OnCysabexOpenFiles through
		/// the page's _OpenFiles. showText is inserted as raw HTML.
		/// </summary>
		public void CysabexInsertOpenFiles(string filePath,string showText)
		{
			try
			{
				StringBuilder sb2=new StringBuilder();
				sb2.Append("<span id='"+Guid.NewGuid().ToString("N"));
				sb2.Append("' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_OpenFiles('"+ScriptArg(filePath)+"');\">");
				sb2.Append(showText);
				sb2.Append("</span>");
				
				AddText mys=new AddText(this.AppendTextMethod);
				this.Invoke(mys,new object[]{sb2.ToString()});
			}
			catch{}
		}

		/// <summary>
		/// Appends a clickable span with the given id that passes the id and Command to the host's
		/// OnCysabexCommand. showText is inserted as raw HTML.
		/// </summary>
		public void CysabexInsertRunObject(string buttonid,string Command,string showText)
		{
			try
			{
				StringBuilder sb2=new StringBuilder();
				sb2.Append("<span id='"+HttpUtility.HtmlEncode(buttonid));
				sb2.Append("' style='text-decoration:underline; cursor:hand;color: #0000FF ' onclick=\"_RunObject('"+ScriptArg(buttonid)+"','"+ScriptArg(Command)+"');\">");
				sb2.Append(showText);
				sb2.Append("</span>");
				
				AddText mys=new AddText(this.AppendTextMethod);
				this.Invoke(mys,new object[]{sb2.ToString()});
			}
			catch{}
		}

		/// <summary>
		/// Values sit inside a single-quoted JavaScript string that is itself inside an HTML
		/// attribute. The browser HTML-decodes the attribute before the script parses it, so the
		/// JavaScript escaping is applied first and the HTML encoding second.
		/// </summary>
		private static string ScriptArg(string value)
		{
			return HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(value));
		}

		/// <summary>
		/// Writes contentEditable directly on the live body ("True" when editable) without changing
		/// the ReadOnly flag.
		/// </summary>
		public void CysabexReadonly(bool readOnly)
		{
			try
			{
				if (Document==null)
				{
					return;
				}
				this.Document.Body.SetAttribute(brrr,(!readOnly).ToString());
			}
			catch{}
		}

		/// <summary>
		/// Loads the page skeleton only when no document exists yet. An existing document and its
		/// content are left alone.
		/// </summary>
		public void CysabexSetDocument()
		{
			if (Document==null)
			{
				SetDocument();
			}
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Runs after each completed load. It marks the control finished, applies the read-only
		/// state to the body, and wires the body, error and navigation handlers.
		/// </summary>
		private void CysabexSuperBox_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
		{
			try
			{
				this._IsFinish=true;
				this.Document.Body.SetAttribute(this.brrr,(!_readonly).ToString());
				if (_readonly)
				{
					// window.external calls from the page script reach the host form only in
					// read-only mode. In editable mode ObjectForScripting is not set here.
					this.ObjectForScripting=(object)this.FindForm();
				}
				Document.Body.MouseDown +=new HtmlElementEventHandler(this.Body_MouseDown);
				//阻止js脚本错误弹出输入框
				this.Document.Window.Error += new HtmlElementErrorEventHandler(this.Window_Error);
				//控制超链接
				this.Navigating+=new WebBrowserNavigatingEventHandler(this.CysabexSuperBox_Navigating);
				OnFileLoading+=new OnFileLoadingHandler(CysabexSuperBox_OnFileLoading);
			}
			catch{}
		}
		/// <summary>
		/// Marking the error handled stops the browser from showing its script error dialog.
		/// </summary>
		private void Window_Error(object sender, HtmlElementErrorEventArgs e)
		{
			try
			{
				e.Handled=true;
			}
			catch{}
		}
		public delegate void OnFileLoadingHandler(WebBrowserNavigatingEventArgs e);
		public event OnFileLoadingHandler OnFileLoading;
		/// <summary>
		/// Cancels every navigation, so the page content is never replaced. Only when the target is
		/// an existing local file or folder is the request passed to OnFileLoading, whose no-op
		/// subscription keeps it from being null.
		/// </summary>
		private void CysabexSuperBox_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			try
			{
				e.Cancel=true;
				if (File.Exists(e.Url.LocalPath)||Directory.Exists(e.Url.LocalPath))
				{
					OnFileLoading(e);
				}
			}
			catch{}
		}
		private void CysabexSuperBox_OnFileLoading(WebBrowserNavigatingEventArgs e)
		{
			
		}
		private void Body_MouseDown(object sender, HtmlElementEventArgs e)
		{
			SetIME();
		}
		/// <summary>
		/// Disables the browser's own context menu so the ContextMenuStrip menus are used, and
		/// silences script errors.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.IsWebBrowserContextMenuEnabled = false;
			this.DocumentCompleted +=new WebBrowserDocumentCompletedEventHandler(CysabexSuperBox_DocumentCompleted);
			this.ScriptErrorsSuppressed = true;
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Builds and loads the page skeleton. It holds a script block of helpers, a style sheet
		/// for the body, and an empty body with the id mybodys. C# calls SetBodyStyle and
		/// hidecontrol through InvokeScript, and links made by the insert methods call the others.
		/// </summary>
		private void SetDocument()
		{
			StringBuilder sb=new StringBuilder();
			sb.AppendLine("<script language='JavaScript'>");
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
			// Cancels the listed key codes by zeroing keyCode and clearing returnValue. With Shift
			// held, the function returns after the first check, so the later keys pass through.
			sb.AppendLine("function onkeysdown()");
			sb.AppendLine("{");
			sb.AppendLine("   if (event.keyCode==116)");
			sb.AppendLine("   {");
			sb.AppendLine("       event.keyCode=0;event.returnValue=false;");
			sb.AppendLine("   }");
			sb.AppendLine("   if (event.shiftKey)");
			sb.AppendLine("   {");
			sb.AppendLine("       return;");
			sb.AppendLine("   }");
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
			// Hides the clicked element and the element whose id is btn2, then reports fileid to
			// the host.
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
			sb.AppendLine("function fileAccepts(btn1,fileid)");
			sb.AppendLine("{");
			sb.AppendLine("    window.external.OnFileAccept(fileid,btn1.id);");
			sb.AppendLine("}");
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
			// Registers the key filter for the whole document once the script runs.
			sb.AppendLine("document.onkeydown = onkeysdown;");
			sb.AppendLine("</script>");
			sb.AppendLine("<html>");
			sb.AppendLine("<head>");
			sb.AppendLine("<title>www.studio.example</title>");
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
			sb.AppendLine("           SCROLLBAR-HIGHLIGHT-COLOR: #A3C3D5;");
			sb.AppendLine("           SCROLLBAR-SHADOW-COLOR: #A3C3D5;");
			sb.AppendLine("           SCROLLBAR-3DLIGHT-COLOR: #A3C3D5;");
			sb.AppendLine("           SCROLLBAR-ARROW-COLOR: #4174A3;");
			sb.AppendLine("           SCROLLBAR-TRACK-COLOR: #EDF7FA;");
			sb.AppendLine("           SCROLLBAR-DARKSHADOW-COLOR: #DBEDF2;");
			sb.AppendLine("   }");
			sb.AppendLine("td {");
			sb.AppendLine("           font-size:12px;");
			sb.AppendLine("           font-family:宋体");
			sb.AppendLine("   }");
			sb.AppendLine("-->");
			sb.AppendLine("</style>");
			sb.AppendLine("</head>");
			sb.AppendLine("<body id='mybodys' scroll=\"auto\">");
			sb.AppendLine("</body>");
			sb.AppendLine("</html>");
			// Assigning DocumentText starts an asynchronous load, so the body is usable only after
			// DocumentCompleted fires and IsFinish becomes true.
			this.DocumentText = sb.ToString();
		}
		private void CreateDLLFile()
		{
			StringBuilder sb=new StringBuilder();
			sb.AppendLine("<script language='JavaScript'>");
			sb.AppendLine("function SetBodyStyle(colors,fonts,sizes,isBold,isItalic)");
			sb.AppendLine("{");
			sb.AppendLine("document.body.style.fontSize=sizes;");
			sb.AppendLine("document.body.style.color=colors;");
			sb.AppendLine("document.body.style.fontFamily=fonts;");
			sb.AppendLine("if(isBold)");
			sb.AppendLine("{");
			sb.AppendLine("document.body.style.fontWeight=\"Bold\";");
			sb.AppendLine("}");
			sb.AppendLine("else");
			sb.AppendLine("{");
			sb.AppendLine("document.body.style.fontWeight=\"normal\";");
			sb.AppendLine("}");
			sb.AppendLine("if(isItalic)");
			sb.AppendLine("{");
			sb.AppendLine("document.body.style.fontStyle=\"italic\";");
			sb.AppendLine("}");
			sb.AppendLine("else");
			sb.AppendLine("{");
			sb.AppendLine("document.body.style.fontStyle=\"normal\";");
			sb.AppendLine("}");
			sb.AppendLine("}");
			sb.AppendLine("function onkeysdown()");
			sb.AppendLine("{");
			sb.AppendLine("\tif (event.keyCode==116)");
			sb.AppendLine("   {");
			sb.AppendLine("\t\t event.keyCode=0;event.returnValue=false;");
			sb.AppendLine("\t}");
			sb.AppendLine("\tif (event.shiftKey)");
			sb.AppendLine("\t{");
			sb.AppendLine("\t\treturn;");
			sb.AppendLine("\t}");
			sb.AppendLine("\tif(event.keyCode==13)");
			sb.AppendLine("\t{");
			sb.AppendLine("\t\t event.keyCode=0;event.returnValue=false;");
			sb.AppendLine("\t}");
			sb.AppendLine("   if (event.ctrlKey&&event.keyCode==78)");
			sb.AppendLine("   {");
			sb.AppendLine("\t\t event.keyCode=0;event.returnValue=false;");
			sb.AppendLine("   }");
			sb.AppendLine("}");
			sb.AppendLine("function myfocus()");
			sb.AppendLine("{window.focus();window.focus();window.focus();}");
			sb.AppendLine("function sendCancel(btn1,localpoint)");
			sb.AppendLine("{btn1.style.display='none';window.external.OnSendCancel(localpoint);}");
			sb.AppendLine("function fileCancel(btn1,btn2,filenames,remopoint)");
			sb.AppendLine("{btn1.style.display='none';b2=document.getElementById(btn2);if (b2!=null){b2.style.display='none';};window.external.OnFileCancel(filenames,remopoint);}");
			sb.Append("function fileCancels(btn1,btn2,fileid)");
			sb.Append("{btn1.style.display='none';b2=document.getElementById(btn2);if (b2!=null){b2.style.display='none';};window.external.OnFileCancel(fileid);}");
			sb.Append("function fileAccept(btn1,btn2,filenames,filesizes,remopoint)");
			sb.Append("{window.external.OnFileAccept(btn1.id,btn2,filenames,filesizes,remopoint);}");
			sb.Append("function _OpenFiles(filepaths)");
			sb.Append("{window.external.OnCysabexOpenFiles(filepaths);}");
			sb.Append("function _RunObject(buttonid,Command)");
			sb.Append("{window.external.OnCysabexCommand(buttonid,Command);}");
			sb.Append("function fileAccepts(btn1,fileid)");
			sb.Append("{window.external.OnFileAccept(fileid,btn1.id);}");
			sb.Append("function hidecontrol(btn1)");
			sb.Append("{bt1=document.getElementById(btn1);if (bt1!=null){bt1.style.display='none';}}");
			sb.Append("function showcontrol(btn1)");
			sb.Append("{bt1=document.getElementById(btn1);if (bt1!=null){bt1.style.display='';}}");
			sb.Append("function changeimagesrc(imgids,srcadd)");
			sb.Append("{img=document.getElementById(imgids);if(img!=null){img.src=srcadd;}}");
			sb.Append("document.onkeydown = onkeysdown;");
			sb.Append("</script>");
			sb.Append("<html>");
			sb.Append("<head>");
			sb.Append("<title>www.studio.example</title>");
			sb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">");
			sb.Append("<style type=\"text/css\">");
			sb.Append("<!--\n");
			sb.Append("\u3000body {font-size:12px;word-break:break-all;margin-top: 8px;font-family:宋体;line-height:1.5;");
			sb.Append("SCROLLBAR-FACE-COLOR: #DCEEFB;");
			sb.Append("SCROLLBAR-HIGHLIGHT-COLOR: #A3C3D5;");
			sb.Append("SCROLLBAR-SHADOW-COLOR: #A3C3D5;");
			sb.Append("SCROLLBAR-3DLIGHT-COLOR: #A3C3D5;");
			sb.Append("SCROLLBAR-ARROW-COLOR: #4174A3;");
			sb.Append("SCROLLBAR-TRACK-COLOR: #EDF7FA;");
			sb.Append("SCROLLBAR-DARKSHADOW-COLOR: #DBEDF2;}\n");
			sb.Append("\u3000td {font-size:12px;font-family:宋体}\n");
			sb.Append("-->");
			sb.Append("</style>");
			sb.Append("</head>");
			sb.Append("<body id='mybodys' scroll=\"auto\">");
			sb.Append("</body>");
			sb.Append("</html>");
			this.DocumentText = sb.ToString();
		}
		#endregion
	}
}
