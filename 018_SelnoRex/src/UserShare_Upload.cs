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
    /// 向对方共享目录上传（经中转服务器 9670）：收到 "0" 后发 "2"（文件夹、总长、共享内子目录），
    /// 每个文件发 "3"（相对上传根目录、以分隔符开头的路径，同下载方向）再以 6144 字节分块发 "4"，每包等对方 "98"，最后发 "99"
    /// </summary>
    public class UserShare_Upload : UserControl
    {
        public string _CommandId;
        public string _ShareId;
        public string _SharePath;
        public string[] _UploadFiles;
        public string _ServerIP;
        public string _UploadFolder;
        public bool _IsFileOrFolder = true;
        public bool _IsFinish;

        private ValriLin.SelnoRex_NetRelay_TcpClient_Class _Client;
        private AutoResetEvent _Ack = new AutoResetEvent(false);
        private ProgressBar _Bar = new ProgressBar();
        private Label _Lab = new Label();

        public UserShare_Upload()
        {
            Height = 40;
            _Lab.Dock = DockStyle.Top;
            _Lab.Height = 18;
            _Lab.Text = "正在上传...";
            _Bar.Dock = DockStyle.Fill;
            Controls.Add(_Bar);
            Controls.Add(_Lab);
        }

        public bool ConnectToServer()
        {
            _Client = new ValriLin.SelnoRex_NetRelay_TcpClient_Class();
            _Client.OnReceive += new ValriLin.SelnoRex_NetRelay_TcpClient_Class.OnReceiveEventArgsHandler(Client_OnReceive);
            _Client.OnConnectClose += new ValriLin.SelnoRex_NetRelay_TcpClient_Class.OnConnectCloseEventArgsHandler(Client_OnConnectClose);
            return _Client.ConnectToServer(_ServerIP, 9670, _CommandId);
        }

        private void Client_OnReceive(object sender, byte[] recvByte)
        {
            object[] obj = ObjectConvert.BytesToObject(recvByte) as object[];
            if (obj == null || obj.Length == 0)
            {
                return;
            }
            switch (obj[0].ToString())
            {
                case "0":
                    ThreadPool.QueueUserWorkItem(Upload);
                    break;
                case "98":
                    _Ack.Set();
                    break;
            }
        }

        private void Client_OnConnectClose(object sender, EventArgs e)
        {
            _Ack.Set();
            EndUpload();
        }

        private bool Send(object[] obj)
        {
            _Client.SendData(ObjectConvert.ObjectToBytes(obj));
            return _Ack.WaitOne(30000) && _Client.IsConnected;
        }

        private void Upload(object o)
        {
            try
            {
                string root;
                string[] files;
                string[] folders;
                string sub;
                if (_IsFileOrFolder)
                {
                    files = _UploadFiles;
                    root = Path.GetDirectoryName(files[0]);
                    folders = new string[0];
                    sub = _SharePath ?? "";
                }
                else
                {
                    root = Path.GetDirectoryName(_UploadFolder.TrimEnd(Path.DirectorySeparatorChar));
                    files = Directory.GetFiles(_UploadFolder, "*", SearchOption.AllDirectories);
                    string[] dirs = Directory.GetDirectories(_UploadFolder, "*", SearchOption.AllDirectories);
                    folders = new string[dirs.Length + 1];
                    folders[0] = _UploadFolder.TrimEnd(Path.DirectorySeparatorChar).Substring(root.Length);
                    for (int i = 0; i < dirs.Length; i++)
                    {
                        folders[i + 1] = dirs[i].Substring(root.Length);
                    }
                    sub = _SharePath ?? "";
                }
                long total = 0;
                foreach (string f in files)
                {
                    total += new FileInfo(f).Length;
                }
                Invoke(new MainHome.MyVoid(delegate { _Bar.Maximum = (int)Math.Min(int.MaxValue, Math.Max(1, total)); }));
                if (!Send(new object[] { "2", folders, total.ToString(), sub }))
                {
                    return;
                }
                long sent = 0;
                byte[] buf = new byte[6144];
                foreach (string f in files)
                {
                    if (!Send(new object[] { "3", f.Substring(root.Length) }))
                    {
                        return;
                    }
                    using (FileStream fs = new FileStream(f, FileMode.Open, FileAccess.Read))
                    {
                        int n;
                        while ((n = fs.Read(buf, 0, buf.Length)) > 0)
                        {
                            byte[] chunk = new byte[n];
                            Array.Copy(buf, chunk, n);
                            if (!Send(new object[] { "4", chunk }))
                            {
                                return;
                            }
                            sent += n;
                            long v = sent;
                            BeginInvoke(new MainHome.MyVoid(delegate { _Bar.Value = (int)Math.Min(_Bar.Maximum, v); }));
                        }
                    }
                }
                _IsFinish = true;
                _Client.SendData(ObjectConvert.ObjectToBytes(new object[] { "99" }));
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("上传到共享目录异常:" + ex.ToString());
            }
            finally
            {
                EndUpload();
            }
        }

        private void EndUpload()
        {
            try
            {
                BeginInvoke(new MainHome.MyVoid(delegate
                {
                    if (_Client != null)
                    {
                        _Client.Close();
                    }
                    Dispose();
                }));
            }
            catch
            {
            }
        }
    }
}
