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
    /// 在线发送文件的条目：开一个直连端口并向对方发出 UOSF（11）；对方直接连接后（13）直连发送，
    /// 经中转服务器连接后（17）经中转服务器（ClientTCPSendFileClass）发送；对方不在线时转为经服务器发送（OnOfflineSendFile）。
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
        private ClientTcpP2PSendFileClass _P2pServer;
        private long _SendFileLength;
        private bool _Ended;

        public UserOnlineSendFileContorl()
        {
            Height = 40;
            label2.Dock = DockStyle.Fill;
            Controls.Add(label2);
            Disposed += delegate
            {
                if (_P2pServer != null)
                {
                    _P2pServer.Close();
                }
            };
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
        /// 开始发送：对方在线时开直连端口并发出文件信息，否则经服务器发送
        /// </summary>
        public void BeginSendFileInfo()
        {
            label2.Text = _ShowText;
            string[] files = _IsSendFile ? (_SendFilesList ?? _SendFiles) : Directory.GetFiles(_SendFolderPath, "*", SearchOption.AllDirectories);
            if (_Stn._UserOnline != UserOnlineState.OffLine)
            {
                foreach (string file in files)
                {
                    _SendFileLength += new FileInfo(file).Length;
                }
                _P2pServer = new ClientTcpP2PSendFileClass();
                _P2pServer._FileCountLength = (ulong)_SendFileLength;
                _P2pServer.OnFileSended += delegate(object s, bool finish) { End(finish ? 0 : 2); };
                _P2pServer.OpenPort(CysabexStudioClass.Net.CysabexStudioNetTools.GetNetNullPort());
                SelnoRex_Msg_Sturct sns = new SelnoRex_Msg_Sturct();
                sns.Id = Name;
                sns.DataHead = "UOSF";
                sns.OtherData = 11;
                sns.UserNo = ClientStaticDataClass.UserNo;
                sns.ToUserNo = _Stn._UserNo;
                sns.Detail = Encoding.UTF8.GetBytes(_ShowText + "\t" + _IsSendFile.ToString() + "\t" + files.Length.ToString() + "\t"
                    + _SendFileLength.ToString() + "\t" + ClientStaticDataClass.LocalIpAddress + ":" + _P2pServer._Port.ToString());
                MT.SendDataToUser(sns, _Stn);
                return;
            }
            _Ended = true;
            files = _IsSendFile ? files : new string[] { _SendFolderPath };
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
        /// 对方已直接连接：经直连端口发送
        /// </summary>
        public void AcceptSend()
        {
            _P2pServer.SendFile(_IsSendFile ? (_SendFilesList ?? _SendFiles) : null, _IsSendFile ? null : _SendFolderPath);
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
            _TcpClient._FileCountLength = _SendFileLength;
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
