using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelreRio;
using CysabexStudioClass;

namespace SelnoRex
{
    /// <summary>
    /// 网络硬盘窗口：本人文档服务器上的个人文档（Document_Control）
    /// </summary>
    public class UserDocumentForm : Form
    {
        public MainHome MT;
        private Document_Control _Doc = new Document_Control();

        public UserDocumentForm()
        {
            Text = "网络硬盘";
            Size = new Size(640, 440);
            StartPosition = FormStartPosition.CenterScreen;
            _Doc.Dock = DockStyle.Fill;
            _Doc.OnClose += delegate { Close(); };
            Controls.Add(_Doc);
            Load += delegate
            {
                string address = ClientServerDataClass.ClientGetDocumentServerAddress(ClientStaticDataClass.UserNo, true);
                if (address == null || address.Trim() == "" || !_Doc.ConnectServer(address))
                {
                    Dialog.ShowMsgBox("无法连接文档服务器!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close();
                    return;
                }
                _Doc.GetFolder("");
            };
        }
    }
}
