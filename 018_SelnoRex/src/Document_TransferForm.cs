using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace SelnoRex
{
    /// <summary>
    /// 文档上传、下载窗口共用的部分：进度条、说明、取消按钮；窗口显示后在线程池上执行 Transfer，结束时关闭连接并返回 OK 或 Cancel
    /// </summary>
    public abstract class Document_TransferForm : Form
    {
        protected ProgressBar _Bar = new ProgressBar();
        protected Label _Lab = new Label();
        protected LordaRa.CysabexStudioTcpFileClientClass _Client;
        private long _Done;

        protected Document_TransferForm(string text)
        {
            Text = text;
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
            Shown += delegate { ThreadPool.QueueUserWorkItem(Transfer); };
        }

        protected abstract void Transfer(object obj);

        /// <summary>新建连接并挂上进度和结束事件</summary>
        protected void NewClient()
        {
            _Client = new LordaRa.CysabexStudioTcpFileClientClass();
            _Client.OnFileSending += delegate(object s, int len) { _Done += len; SetProgress(); };
            _Client.OnFileSended += delegate(object s, bool finish) { Finish(finish); };
        }

        protected void SetMaximum(ulong total)
        {
            Invoke(new MainHome.MyVoid(delegate { _Bar.Maximum = (int)Math.Min(int.MaxValue, Math.Max(1UL, total)); }));
        }

        protected void SetText(string text)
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
                BeginInvoke(new MainHome.MyVoid(delegate { _Bar.Value = (int)Math.Min(_Bar.Maximum, _Done); }));
            }
            catch
            {
            }
        }

        protected void Finish(bool ok)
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
