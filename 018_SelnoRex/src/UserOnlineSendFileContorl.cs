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
    /// 在线发送文件的条目。对方接受后经中转服务器（ClientTCPSendFileClass）发送；
    /// 开始时转为经服务器发送（OnOfflineSendFile），在线握手由文件传输部分完成。
    /// OnFileSended 的结果：0 成功，1、2、4 失败，3 已取消
    /// </summary>
    public class UserOnlineSendFileContorl : UserControl
    {
        public delegate void OnOfflineSendFileEventArgsHandler(object sender, string[] files);
        public delegate void OnFileSendedEventArgsHandler(object sender, int sendflag);
        public delegate void OnTransferConnectedEventArgsHandler(object sender, EventArgs e);

        public event OnOfflineSendFileEventArgsHandler OnOfflineSendFile;
        public event OnFileSendedEventArgsHandler OnFileSended;
        public event OnTransferConnectedEventArgsHandler OnTransferConnected;

        public MainHome MT;
        public CysabexUserTreeNode _Stn;
        public bool _IsSendFile = true;
        public string[] _SendFilesList;
        public string[] _SendFiles;
        public string _SendFolderPath;
        public Label label2 = new Label();

        private ClientTCPSendFileClass _TcpClient;
        private bool _Ended;

        public UserOnlineSendFileContorl()
        {
            Height = 40;
            label2.Dock = DockStyle.Fill;
            Controls.Add(label2);
        }

        public string _ShowText
        {
            get
            {
                if (!_IsSendFile && _SendFolderPath != null)
                {
                    return Path.GetFileName(_SendFolderPath.TrimEnd(Path.DirectorySeparatorChar));
                }
                string[] list = _SendFilesList ?? _SendFiles ?? new string[0];
                string[] names = new string[list.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = Path.GetFileName(list[i]);
                }
                return string.Join(";", names);
            }
        }

        /// <summary>
        /// 开始发送：改为经服务器发送这些文件
        /// </summary>
        public void BeginSendFileInfo()
        {
            label2.Text = _ShowText;
            _Ended = true;
            string[] files = _IsSendFile ? (_SendFilesList ?? _SendFiles) : new string[] { _SendFolderPath };
            if (Parent != null)
            {
                Parent.Controls.Remove(this);
            }
            if (OnOfflineSendFile != null)
            {
                OnOfflineSendFile(this, files);
            }
        }

        /// <summary>
        /// 对方已接受：经中转服务器发送
        /// </summary>
        public void AcceptSend()
        {
            TcpSend(ClientServerDataClass.ClientGetMappinPortServerAddress());
        }

        /// <summary>
        /// 经中转服务器（9670）发送
        /// </summary>
        public void TcpSend(string serverip)
        {
            if (serverip == null)
            {
                End(4);
                return;
            }
            _TcpClient = new ClientTCPSendFileClass();
            _TcpClient._CommandId = Name;
            _TcpClient._ServerIP = serverip;
            _TcpClient.OnFileSended += delegate(object s, bool finish) { End(finish ? 0 : 2); };
            if (!_TcpClient.ConnectToServer())
            {
                End(1);
                return;
            }
            if (OnTransferConnected != null)
            {
                OnTransferConnected(this, EventArgs.Empty);
            }
            _TcpClient.SendFile(_IsSendFile ? (_SendFilesList ?? _SendFiles) : null, _IsSendFile ? null : _SendFolderPath);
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
