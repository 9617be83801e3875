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
    /// 从文档服务器（端口 9665）下载文件或文件夹到本地目录，显示进度；成功时返回 OK
    /// </summary>
    public class Document_Download : Form
    {
        public string _DocumentServerAddress;
        public bool _IsWebDownload;
        public string[] _SendFiles;
        public string _SendFolderPath;
        public string _ServerPath;
        public string _Savepath;
        public int _DocumentType;
        public string _DownLoadFileSaveName;
        public long _WebDownloadFileCountLenght;

        private ProgressBar _Bar = new ProgressBar();
        private Label _Lab = new Label();
        private LordaRa.CysabexStudioTcpFileClientClass _Client;
        private long _Recv;

        public Document_Download()
        {
            Text = "下载";
            Size = new Size(360, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            _Lab.Dock = DockStyle.Top;
            _Lab.Height = 30;
            _Bar.Dock = DockStyle.Top;
            Button cancel = new Button();
            cancel.Text = "取消";
            cancel.Dock = DockStyle.Bottom;
            cancel.Click += delegate { Finish(false); };
            Controls.Add(_Bar);
            Controls.Add(_Lab);
            Controls.Add(cancel);
            Shown += delegate { ThreadPool.QueueUserWorkItem(Download); };
        }

        private void Download(object obj)
        {
            try
            {
                _Client = new LordaRa.CysabexStudioTcpFileClientClass();
                _Client._DownLoadFileSaveFileName = _DownLoadFileSaveName;
                _Client.OnGetDownFileCountLength += delegate(object s, ulong count)
                {
                    Invoke(new MainHome.MyVoid(delegate { _Bar.Maximum = (int)Math.Min(int.MaxValue, Math.Max(1UL, count)); }));
                };
                _Client.OnFileSending += delegate(object s, int len)
                {
                    _Recv += len;
                    BeginInvoke(new MainHome.MyVoid(delegate { _Bar.Value = (int)Math.Min(_Bar.Maximum, _Recv); }));
                };
                _Client.OnFileSended += delegate(object s, bool finish) { Finish(finish); };
                if (_DocumentServerAddress == null || !_Client.ConnectToServer(_DocumentServerAddress, 9665))
                {
                    Finish(false);
                    return;
                }
                string[] files = _SendFiles;
                string path = _ServerPath;
                string save = _Savepath;
                if (_SendFolderPath != null)
                {
                    // 整个文件夹：服务器路径为其上级路径\文件夹，保存到 保存目录\文件夹
                    files = null;
                    path = (path == null || path == "") ? _SendFolderPath : path + "\\" + _SendFolderPath;
                    save = Path.Combine(_Savepath, _SendFolderPath);
                    Directory.CreateDirectory(save);
                }
                Invoke(new MainHome.MyVoid(delegate { _Lab.Text = save; }));
                // 本人文档按发送者(本人)存放，工作组/群/共享文档的路径已含其编号，接收者留空
                _Client.DownloadFile(files, path, save, "", ClientStaticDataClass.UserNo, _DocumentType);
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("下载文档异常:" + ex.ToString());
                Finish(false);
            }
        }

        private void Finish(bool ok)
        {
            try
            {
                Invoke(new MainHome.MyVoid(delegate
                {
                    if (_Client != null)
                    {
                        _Client.Close();
                    }
                    DialogResult = ok ? DialogResult.OK : DialogResult.Cancel;
                    Close();
                }));
            }
            catch
            {
            }
        }
    }
}
