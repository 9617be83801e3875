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
    /// 经服务器发送文件（离线文件）：上传到文档服务器，登记发送记录，并通知对方（USFL）。
    /// OnFileSended 的结果：0 成功，1 无法连接服务器，2 发送失败，3 已取消
    /// </summary>
    public class UserSendFileItemControl : UserControl
    {
        public delegate void OnFileSendedEventArgsHandler(object sender, int flag);

        public event OnFileSendedEventArgsHandler OnFileSended;

        public MainHome MT;
        public CysabexUserTreeNode Stn;
        public string _SendId;
        public string[] SendFiles;
        public bool IsSendFile = true;
        public string SendFolderPath;
        public Label label2 = new Label();

        private ProgressBar _Bar = new ProgressBar();
        private LordaRa.CysabexStudioTcpFileClientClass _Client;
        private long _Sent;
        private bool _Ended;

        public UserSendFileItemControl()
        {
            Height = 56;
            label2.Dock = DockStyle.Top;
            label2.Height = 18;
            _Bar.Dock = DockStyle.Top;
            _Bar.Height = 12;
            LinkLabel cancel = new LinkLabel();
            cancel.Text = "取消";
            cancel.Dock = DockStyle.Bottom;
            cancel.LinkClicked += delegate { End(3); };
            Controls.Add(cancel);
            Controls.Add(_Bar);
            Controls.Add(label2);
        }

        /// <summary>
        /// 显示用的文件名（多个文件以分号分隔，文件夹为文件夹名）
        /// </summary>
        public string ShowText
        {
            get
            {
                if (!IsSendFile && SendFolderPath != null)
                {
                    return Path.GetFileName(SendFolderPath.TrimEnd(Path.DirectorySeparatorChar));
                }
                if (SendFiles == null)
                {
                    return "";
                }
                string[] names = new string[SendFiles.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = Path.GetFileName(SendFiles[i]);
                }
                return string.Join(";", names);
            }
        }

        public void SendTo()
        {
            label2.Text = ShowText;
            ThreadPool.QueueUserWorkItem(Send_Fun);
        }

        private void Send_Fun(object obj)
        {
            try
            {
                string address = ClientServerDataClass.ClientGetDocumentServerAddress(ClientStaticDataClass.UserNo, true);
                _Client = new LordaRa.CysabexStudioTcpFileClientClass();
                _Client.OnFileSending += delegate(object s, int len)
                {
                    _Sent += len;
                    BeginInvoke(new MainHome.MyVoid(delegate { _Bar.Value = (int)Math.Min(_Bar.Maximum, _Sent); }));
                };
                _Client.OnFileSended += new LordaRa.CysabexStudioTcpFileClientClass.OnFileSendedEventArgsHandler(Client_OnFileSended);
                if (address == null || address.Trim() == "" || !_Client.ConnectToServer(address, 9665))
                {
                    End(1);
                    return;
                }
                ulong total = IsSendFile
                    ? _Client.UploadFile(SendFiles, Path.GetDirectoryName(SendFiles[0]), _SendId, "", ClientStaticDataClass.UserNo, Stn._UserNo, 0)
                    : _Client.UploadFolder(SendFolderPath, _SendId, ClientStaticDataClass.UserNo, Stn._UserNo, 0);
                Invoke(new MainHome.MyVoid(delegate { _Bar.Maximum = (int)Math.Min(int.MaxValue, Math.Max(1UL, total)); }));
            }
            catch (Exception ex)
            {
                ClientStaticDataClass.LogWrite("发送离线文件异常:" + ex.ToString());
                End(2);
            }
        }

        private void Client_OnFileSended(object sender, bool isFinish)
        {
            if (!isFinish)
            {
                End(2);
                return;
            }
            int count = IsSendFile ? SendFiles.Length : Directory.GetFiles(SendFolderPath, "*", SearchOption.AllDirectories).Length;
            int isFile = IsSendFile ? (int)MainHome.CysabexSendFileType.Folder : 0;
            if (!ClientServerDataClass.ClientUserSendFileToUser(_SendId, ShowText, isFile, count, Stn._UserNo, ClientStaticDataClass.UserNo))
            {
                End(2);
                return;
            }
            SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
            sns.Id = _SendId;
            sns.DataHead = "USFL";
            sns.UserNo = ClientStaticDataClass.UserNo;
            sns.ToUserNo = Stn._UserNo;
            sns.Detail = Encoding.UTF8.GetBytes(ShowText + "\t" + isFile.ToString() + "\t" + count.ToString());
            MT.SendDataToServer(sns);
            End(0);
        }

        private void End(int flag)
        {
            if (_Ended)
            {
                return;
            }
            _Ended = true;
            try
            {
                if (_Client != null)
                {
                    _Client.Close();
                }
                BeginInvoke(new MainHome.MyVoid(delegate
                {
                    if (OnFileSended != null)
                    {
                        OnFileSended(this, flag);
                    }
                }));
            }
            catch
            {
            }
        }
    }
}
