/*
 * Hosts a web page in a dialog and lets that page's script control the window. The constructor
 * sets the form itself as the browser's scripting object, which is why the class carries the
 * ComVisible attribute; page script reaches the public Do methods through window.external. Load
 * either navigates to ServerIP or shows a fixed notice when it is empty. After a document finishes
 * loading, every link is given a new-window target.
 */
using System;
using System.Windows.Forms;

namespace DrabeTra
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class NewsForm : Form
    {
        /// <summary>
        /// Read once, in Load. It must therefore be set before the form is shown, and an empty
        /// string selects the built-in notice instead of a navigation.
        /// </summary>
        public string ServerIP = "";
        public NewsForm()
        {
            InitializeComponent();
            webBrowser2.ObjectForScripting = this;
        }

        private void NewsForm_Load(object sender, EventArgs e)
        {          
            try
            {
                if (ServerIP != "")
                {
                    webBrowser2.Navigate(ServerIP);
                }
                else
                {
                    webBrowser2.DocumentText = "<span style=\"font-size: 16px;color: #0000FF\">服务器端未指定主题页面!</span><br>" +
                                                                               "<p  style=\"color: #FF0000; font-size:12px; \">提示:<br>在服务器端IIS设置名为SelnoRex_News的网络节点。如:http://server/SelnoRex_News<br>本页面将会在用户登录时弹出。</p>";
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// A failure while rewriting links, such as a null Document, is ignored, and the links keep
        /// their own targets.
        /// </summary>
        private void webBrowser2_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                //当文档加载完成后会到本函数，为网页中的链接设置为新窗口打开",可以实现点击后新窗口打开该地址
                for (int i = 0; i < webBrowser2.Document.Links.Count; i++)
                {
                    webBrowser2.Document.Links[i].SetAttribute("target", "_blank");
                }
            }
            catch
            {
            }

        }


        #region 页面调用本窗体事件

        //关闭本窗体
        public void DoCloseWindow()
        {
            this.Close();
        }
        //设置本窗口宽度和高度
        public void DoSetWindowSize(string width, string height)
        {
            try
            {
                // Width is assigned before height is parsed, so a valid width with a bad height
                // still changes the width.
                this.Width = int.Parse(width);
                this.Height = int.Parse(height);
            }
            catch
            {
            }
        }
        //设置窗口标题
        public void DoSetWindowTitle(string title)
        {
            this.Text = title;
        }
        /// <summary>
        /// 设置位置
        /// </summary>
        public void DoSetWindowLocation(string left, string top)
        {
            try
            {
                // As with the size, a valid left with a bad top moves the form only horizontally.
                this.Left = int.Parse(left);
                this.Top = int.Parse(top);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 设置风格
        /// none 无边框;fixed 固定边框;其他为固定边框
        /// </summary>
        public void DoSetWindowStyle(string style)
        {
            // Matching ignores case, so "None" also removes the border, and every value other than
            // "none" gives the fixed dialog border.
            switch (style.ToLower())
            {
                case "none":
                    this.FormBorderStyle = FormBorderStyle.None;
                    break;
                case "fixed":
                    this.FormBorderStyle = FormBorderStyle.FixedDialog;
                    break;
                default:
                    this.FormBorderStyle = FormBorderStyle.FixedDialog;
                    break;
            }
        }
        #endregion
    }
}
