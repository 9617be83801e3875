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
    /// 上传文件或文件夹到文档服务器（端口 9665），显示进度；成功时返回 OK
    /// </summary>
    public class Document_Upload : Form
    {
        public string _DocumentServerAddress;
        public string[] _SendFiles;
        public string _SendFolderPath;
        public int _DocumentType;
        public string _ToPath;
        public string _ToNo;

        private ProgressBar _Bar = new ProgressBar();
        private Label _Lab = new Label();
        private LordaRa.CysabexStudioTcpFileClientClass _Client;
        private long _Sent;

        public Document_Upload()
        {
            Text = "上传";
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
            Shown += delegate { ThreadPool.QueueUserWorkItem(Upload); };
        }

        private void Upload(object obj)
        {
            try
            {
                _Client = new LordaRa.CysabexStudioTcpFileClientClass();
                _Client.OnFileSending += delegate(object s, int len) { _Sent += len; SetProgress(); };
                _Client.OnFileSended += delegate(object s, bool finish) { Finish(finish); };
                if (_DocumentServerAddress == null || !_Client.ConnectToServer(_DocumentServerAddress, 9665))
                {
                    SetText("无法连接文档服务器!");
                    Thread.Sleep(1500);
                    Finish(false);
                    return;
                }
                ulong total;
                if (_SendFolderPath != null)
                {
                    total = _Client.UploadFolder(_SendFolderPath, _ToPath, ClientStaticDataClass.UserNo, _ToNo, _DocumentType);
                }
                else
                {
                    total = _Client.UploadFile(_SendFiles, Path.GetDirectoryName(_SendFiles[0]), _ToPath, "", ClientStaticDataClass.UserNo, _ToNo, _DocumentType);
                }
                Invoke(new MainHome.MyVoid(delegate { _Bar.Maximum = (int)Math.Min(int.MaxValue, Math.Max(1, (long)total)); }));
                SetText(_SendFolderPath ?? string.Join(";", _SendFiles));
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("上传文档异常:" + ex.ToString());
                Finish(false);
            }
        }

        private void SetText(string text)
        {
            try
            {
                Invoke(new MainHome.MyVoid(delegate { _Lab.Text = text; }));
            }
            catch
            {
            }
        }

        private void SetProgress()
        {
            try
            {
                BeginInvoke(new MainHome.MyVoid(delegate { _Bar.Value = (int)Math.Min(_Bar.Maximum, _Sent); }));
            }
            catch
            {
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
