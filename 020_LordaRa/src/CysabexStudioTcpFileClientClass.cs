using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.IO;
using CysabexStudioClass.Net;

namespace LordaRa
{

    public class CysabexStudioTcpFileClientClass
    {
        public event OnFileSendingEventArgsHandler OnFileSending;
        public event OnFileSendedEventArgsHandler OnFileSended;
        public event OnConnectedEventArgsHandler OnConnected;
        public event OnConnectCloseEventArgsHandler OnConnectClose;
        public event OnGetDownFileCountLengthEventArgsHandler OnGetDownFileCountLength;
        public event OnNetErrorEventArgsHandler OnNetError;
        

        public delegate void OnFileSendingEventArgsHandler(object sender, int sendlength);
        public delegate void OnFileSendedEventArgsHandler(object sender,bool IsFinish );
        public delegate void OnConnectedEventArgsHandler(object sender,bool connected );
        public delegate void OnConnectCloseEventArgsHandler(object sender,EventArgs e );
        public delegate void OnGetDownFileCountLengthEventArgsHandler(object sender, ulong count);
        public delegate void OnNetErrorEventArgsHandler(object sender, Exception exinfo);

        public bool IsConnected
        {
            get
            {
                return _IsConnected;
            }
        }

        public Socket _Skt;
        private string _Id;
        private bool _IsUploadOrDownload = true;
        private bool _IsConnected;
        public bool _IsSendFinish;
        private bool IsClosed;
        private string SendFileLocalPath;
        private string SendFileToPath;
        private int DocumentType;
        private string FormUserNo;
        private string ToUserNo;
        private SendFileDataItemClass _SendFileDataItem;
        private bool IsFinished;
        private string _SavePath;

        private Queue<string> SendFileList = new Queue<string>();
        private List<string> TempCopyFiles = new List<string>();

        private bool IsGetFileCountLength;
        private ulong _DownFileCountLength;
        private ulong __DownedFileCountLength;

        public string _DownLoadFileSaveFileName;

        public CysabexStudioTcpFileClientClass()
        {
            _Skt = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _Skt.ReceiveBufferSize = 655350;
            this.OnConnectClose += new OnConnectCloseEventArgsHandler(CysabexStudioTcpFileClientClass_OnConnectClose);
            this.OnConnected += new OnConnectedEventArgsHandler(CysabexStudioTcpFileClientClass_OnConnected);
            this.OnFileSended += new OnFileSendedEventArgsHandler(CysabexStudioTcpFileClientClass_OnFileSended);
            this.OnFileSending += new OnFileSendingEventArgsHandler(CysabexStudioTcpFileClientClass_OnFileSending);
            this.OnNetError += new OnNetErrorEventArgsHandler(CysabexStudioTcpFileClientClass_OnNetError);
            this.OnGetDownFileCountLength += new OnGetDownFileCountLengthEventArgsHandler(CysabexStudioTcpFileClientClass_OnGetDownFileCountLength);

        }

        private void CysabexStudioTcpFileClientClass_OnFileSending(object sender, int sendlength)
        {
        }

        private void CysabexStudioTcpFileClientClass_OnFileSended(object sender,bool IsFinish)
        {
            Close();
        }

        #region 与服务器通讯
        

        #region 连接服务器

        private void CysabexStudioTcpFileClientClass_OnConnectClose(object sender,EventArgs e)
        {
            //掉线
            _Id = null;
            _IsConnected = false;
        }

        private void CysabexStudioTcpFileClientClass_OnConnected(object sender, bool connected)
        {
            _IsConnected = true;
        }

        private void CysabexStudioTcpFileClientClass_OnNetError(object sender,Exception exinfo)
        {
        }

        private void CysabexStudioTcpFileClientClass_OnGetDownFileCountLength(object sender,ulong count)
        {
        }

        public bool ConnectToServer(string serverip, int port)
        {
            IPAddress ip = null;
            string serverip_last = serverip;
            try
            {
                serverip_last = Array.Find(Dns.GetHostAddresses(serverip), a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
            }
            catch
            {}
            try
            {
                ip = IPAddress.Parse(serverip_last);
            }
            catch
            {
                return false;
            }
            return ConnectToServer(new IPEndPoint(ip, port));
        }

        public bool ConnectToServer(IPEndPoint ipend)
        {
            if (new CysabexStudioNetConnectClass().BeginConnect(_Skt,ipend))
            {
                StartReceive();
            }
            else
            {
                return false;
            }
            int count = 100;
            while (!_IsConnected)
            {
                System.Threading.Thread.Sleep(100);
                count--;
                if(count == 0)
                {
                    break;
                }
            }
            return _IsConnected;
        }

        /// <summary>
        /// 关闭客户端
        /// </summary>
        public void Close()
        {
            if (IsClosed)
            {
                return;
            }
            IsClosed = true;
            if (_SendFileDataItem != null)
            {
                _SendFileDataItem.Close();
            }
            System.Threading.Thread.Sleep(1000);
            try
            {
                _Skt.Close();
            }
            catch
            {
                
            }
            foreach (string tempfile in TempCopyFiles)
            {
                try
                {
                    System.IO.File.Delete(tempfile);
                }
                catch
                { }
            }
            TempCopyFiles.Clear();
        }

        #endregion

        #region 用于解析取得接收数据
        private bool StartReceive()
        {
            if (_Skt == null)
            {
                return false;
            }
            Recv_New_Head();
            return true;
        }

        private void Recv_New_Head()
        {
            NetDataItemClass temp_netclass = new NetDataItemClass();
            Recv_Head(temp_netclass);
        }

        private void Recv_Head(NetDataItemClass netitemclass)
        {
            try
            {
                if (!_Skt.Connected)
                {
                    //掉线
                    OnConnectClose((System.Object)this, new EventArgs());
                    return;
                }
                _Skt.BeginReceive(netitemclass.head_byte, netitemclass.head_RecvLength, netitemclass.head_byte.Length - netitemclass.head_RecvLength, SocketFlags.None, new AsyncCallback(Recv_Head_CallBack), netitemclass);
            }
            catch (Exception err)
            {
                err.HelpLink = "Recv_Head";
                OnNetError((System.Object)this, err);
                if (_IsUploadOrDownload)
                {
                    DoFileSended_Events();
                }
                else
                {
                    DownloadFile_Finish_Events();
                }
            }
        }

        private void Recv_Head_CallBack(IAsyncResult ar)
        {
            try
            {
                NetDataItemClass netitemclass = (NetDataItemClass)ar.AsyncState;
                int recvlen = _Skt.EndReceive(ar);
                if (recvlen == 0)
                {
                    //掉线
                    OnConnectClose((System.Object)this, new EventArgs());
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                netitemclass.head_RecvLength += recvlen;
                if (netitemclass.head_RecvLength < netitemclass.head_byte.Length)
                {
                    //没有接收完
                    Recv_Head(netitemclass);
                    return;
                }
                int len = System.BitConverter.ToInt32(netitemclass.head_byte, 0);
                netitemclass.detail_byte = new byte[len];
                Recv_Detail(netitemclass);
            }
            catch (Exception err)
            {
                err.HelpLink = "Recv_Head_CallBack";
                OnNetError((System.Object)this, err);
                if (_IsUploadOrDownload)
                {
                    DoFileSended_Events();
                }
                else
                {
                    DownloadFile_Finish_Events();
                }
            }
        }

        private void Recv_Detail(NetDataItemClass netitemclass)
        {
            try
            {
                _Skt.BeginReceive(netitemclass.detail_byte, netitemclass.detail_RecvLength, netitemclass.detail_byte.Length - netitemclass.detail_RecvLength, SocketFlags.None, new AsyncCallback(Recv_Detail_Callback), netitemclass);
            }
            catch (Exception err)
            {
                err.HelpLink = "Recv_Detail";
                OnNetError((System.Object)this, err);
                if (_IsUploadOrDownload)
                {
                    DoFileSended_Events();
                }
                else
                {
                    DownloadFile_Finish_Events();
                }
            }
        }

        private void Recv_Detail_Callback(IAsyncResult ar)
        {
            try
            {
                NetDataItemClass netitemclass = (NetDataItemClass)ar.AsyncState;
                int recvlen = _Skt.EndReceive(ar);
                if (recvlen == 0)
                {
                    //掉线
                    OnConnectClose((System.Object)this, new EventArgs());
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                netitemclass.detail_RecvLength += recvlen;
                if (netitemclass.detail_RecvLength < netitemclass.detail_byte.Length)
                {
                    //没有接收完
                    Recv_Detail(netitemclass);
                    return;
                }
                OnReceive_fun(netitemclass.detail_byte);
            }
            catch (Exception err)
            {
                err.HelpLink = "Recv_Detail_Callback";
                OnNetError((System.Object)this, err);
                if (_IsUploadOrDownload)
                {
                    DoFileSended_Events();
                }
                else
                {
                    DownloadFile_Finish_Events();
                }
            }
        }

        private void OnReceive_fun(byte[] allbytes)
        {
            try
            {
                if (allbytes == null)
                {
                    //继续接收
                    Recv_New_Head();
                    return;
                }


                //有连接上来了
                if (_Id == null)
                {
                    Recv_New_Head();
                    _Id = Encoding.UTF8.GetString(allbytes, 0, allbytes.Length);
                    OnConnected((System.Object)this, _Skt.Connected);
                    return;
                }
                if (allbytes[0] != 0x58)
                {
                    Recv_New_Head();
                    return;
                }
                switch (allbytes[1])
                {
                    case 0x00:
                        Recv_New_Head();
                        if (allbytes[2] == 0x01)
                        {
                            //文件发送完毕，准备发送文件
                            FileSendToFun();
                        }
                        else
                        {
                            //文件发送完成
                            DoFileSended_Events();
                        }
                        break;
                    case 0x01:
                        Recv_New_Head();
                        if (allbytes[2] == 0x01)
                        {
                            //文件发送完毕，准备发送文件
                            FileSendToFun();
                        }
                        else
                        {
                            //文件发送完成
                            DoFileSended_Events();
                        }
                        break;
                    case 0x02:
                        Recv_New_Head();
                        if (allbytes[2] == 0x01)
                        {
                            //文件下载,创建目录完毕
                            DownloadFile_CreateFolder(allbytes);
                        }
                        else
                        {
                            //文件下载完成
                            DownloadFile_Finish_Events();
                        }
                        break;
                    case 0x03:
                        if (allbytes[2] == 0x01)
                        {
                            //文件下载
                            DownloadFile_File_Fun(allbytes);
                        }
                        else
                        {

                            //文件下载完成
                            DownloadFile_Finish_Events();
                        }
                        break;
                }
            }
            catch (Exception err)
            {
                err.HelpLink = "OnReceive_fun";
                OnNetError((System.Object)this, err);
                if (_IsUploadOrDownload)
                {
                    DoFileSended_Events();
                }
                else
                {
                    DownloadFile_Finish_Events();
                }
            }
        }

        #endregion

        #region 上传文件

        #region 上传文件或文件夹

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="folder">文件夹</param>
        /// <param name="ToPath">保存文件夹地址</param>
        /// <returns>0表示上传文件失败,否则为所有文件的总大小</returns>
        public ulong UploadFolder(string folder, string ToPath, string _FormUserNo, string _ToUserNo,int DocumentType)
        {
            try
            {
                if (folder != null)
                {
                    folder = folder.Replace("\\", "/");
                }
                if (ToPath != null)
                {
                    ToPath = ToPath.Replace("\\", "/");
                }
                string[] _files = System.IO.Directory.GetFiles(folder, "*.*", System.IO.SearchOption.AllDirectories);
                string[] _Folderlist = System.IO.Directory.GetDirectories(folder, "*.*", System.IO.SearchOption.AllDirectories);
                string TrimPath = folder.Substring(0, folder.LastIndexOf("/"));
                StringBuilder stb = new StringBuilder();
                foreach (string str in _Folderlist)
                {
                    stb.Append(str.Replace(TrimPath, "") + ";");
                }
                return UploadFile(_files, folder.Substring(0, folder.LastIndexOf("/")), ToPath, stb.ToString(), _FormUserNo, _ToUserNo, DocumentType);
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="file">文件列表</param>
        /// <param name="_LocalPath">本地根目录</param>
        /// <param name="ToPath">保存文件夹地址</param>
        /// <returns>0表示上传文件失败,否则为所有文件的总大小</returns>
        public ulong UploadFile(string[] file, string _LocalPath, string ToPath ,string FolderList, string _FormUserNo, string _ToUserNo,int _DocumentType)
        {
            try
            {
                if (file.Length == 0)
                {
                    return 0;
                }
                if (_LocalPath != null)
                {
                    _LocalPath = _LocalPath.Replace("\\", "/");
                }
                if (ToPath != null)
                {
                    ToPath = ToPath.Replace("\\", "/");
                }
                for (int i = 0; i < file.Length; i++)
                {
                    file[i] = file[i].Replace("\\", "/");
                }
                SendFileList.Clear();
                ulong MaxSendFileCountLength = 0;
                foreach (string ff in file)
                {
                    if (ff.ToLower().IndexOf(_LocalPath.ToLower()) == -1)
                    {
                        return 0;
                    }
                    string _CurrFileName = ff;
                    FileStream fs = null;
                    bool IsLock = false;
                    try
                    {
                        fs = new FileStream(_CurrFileName, FileMode.Open, FileAccess.Read);
                        MaxSendFileCountLength += (ulong)fs.Length;
                        IsLock = true;
                    }
                    catch
                    {
                        try
                        {
                            _CurrFileName = System.IO.Path.GetDirectoryName(ff).Replace("\\", "/") + "/" + System.IO.Path.GetFileNameWithoutExtension(ff) + System.DateTime.Now.ToString("yyyyMMddHHmmssffff") + System.IO.Path.GetExtension(ff);
                            System.IO.File.Copy(ff, _CurrFileName, true);
                            TempCopyFiles.Add(_CurrFileName);
                            fs = new FileStream(_CurrFileName, FileMode.Open, FileAccess.Read);
                            MaxSendFileCountLength += (ulong)fs.Length;
                            IsLock = true;
                        }
                        catch
                        {
                            IsLock = false;
                        }
                        
                    }
                    try
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs.Dispose();
                        }
                    }
                    catch { }
                    if (!IsLock)
                    {
                        return 0;
                    }
                    SendFileList.Enqueue(_CurrFileName);
                }
                this.SendFileLocalPath = _LocalPath;
                this.SendFileToPath = ToPath;
                this.DocumentType = _DocumentType;
                this.FormUserNo = _FormUserNo;
                this.ToUserNo = _ToUserNo;
                _IsSendFinish = false;
                if (FolderList != null && FolderList != "")
                {

                    StringBuilder stb = new StringBuilder();
                    stb.Append("0\t");
                    stb.Append(DocumentType.ToString() + "\t");
                    stb.Append(ToPath + "\t");
                    stb.Append(this.FormUserNo + "\t");
                    stb.Append(ToUserNo + "\t");
                    stb.Append(FolderList);
                    FolderSendToFun(stb.ToString());
                    return MaxSendFileCountLength;
                }
                FileSendToFun();
                return MaxSendFileCountLength;
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// 发送所有文件夹列表
        /// </summary>
        /// <param name="cmd"></param>
        private void FolderSendToFun(string cmd)
        {
            try
            {
                byte[] send_byte = Encoding.UTF8.GetBytes(cmd);
                SendData(send_byte);
            }
            catch (Exception err)
            {
                err.HelpLink = "FolderSendToFun";
                OnNetError((System.Object)this, err);
                DoFileSended_Events();
            }
        }

        /// <summary>
        /// 发送文件
        /// </summary>
        private void FileSendToFun()
        {
            try
            {
                if (SendFileList.Count == 0)
                {
                    _IsSendFinish = true;
                    DoFileSended_Events();
                    return;
                }
                if (_SendFileDataItem != null)
                {
                    _SendFileDataItem.Close();
                }
                string fullname = SendFileList.Dequeue();
                SendFileDataItemClass tempsendclass = new SendFileDataItemClass();
                try
                {
                    if (!tempsendclass.Open(fullname))
                    {
                        throw new IOException(fullname);
                    }
                    tempsendclass._SendedLength = 0;
                    _SendFileDataItem = tempsendclass;
                }
                catch (Exception err)
                {
                    err.HelpLink = "文件被占用";
                    OnNetError((System.Object)this, err);
                    DoFileSended_Events();
                    return;
                }
                string fileinfo = fullname.Replace(SendFileLocalPath, "").Replace(";", "") + ";" + tempsendclass._FileStream.Length;

                StringBuilder stb = new StringBuilder();
                stb.Append("1\t");
                stb.Append(DocumentType.ToString() + "\t");
                stb.Append(SendFileToPath + "\t");
                stb.Append(this.FormUserNo + "\t");
                stb.Append(ToUserNo + "\t");
                stb.Append(fileinfo);
                byte[] cmdbyte = Encoding.UTF8.GetBytes(stb.ToString());

                byte[] sendbyte_len = BitConverter.GetBytes(cmdbyte.Length);
                byte[] sendpackages = new byte[sendbyte_len.Length + cmdbyte.Length];
                System.Array.Copy(sendbyte_len, 0, sendpackages, 0, sendbyte_len.Length);
                System.Array.Copy(cmdbyte, 0, sendpackages, sendbyte_len.Length, cmdbyte.Length);
                _Skt.BeginSend(sendpackages, 0, sendpackages.Length, SocketFlags.None, new AsyncCallback(SendFile_Fun_Callback), tempsendclass);
            }
            catch (Exception err)
            {
                err.HelpLink = "FileSendToFun";
                OnNetError((System.Object)this, err);
                DoFileSended_Events();
            }
        }

        private void SendFile_Fun(SendFileDataItemClass SFclass)
        {
            try
            {
                if (SFclass._SendedLength == SFclass._FileStream.Length)
                {
                    SFclass.Close();
                    return;
                }
                SFclass._SendByte = new byte[4096];
                int len = SFclass._FileStream.Read(SFclass._SendByte, 0, SFclass._SendByte.Length);
                SFclass._SendedLength += len;
                _Skt.BeginSend(SFclass._SendByte, 0, len, SocketFlags.None, new AsyncCallback(SendFile_Fun_Callback), SFclass);
                if (OnFileSending != null)
                {
                    OnFileSending((System.Object)this, len);
                }
            }
            catch (Exception err)
            {
                err.HelpLink = "SendFile_Fun" + SFclass._FileStream.Name;
                OnNetError((System.Object)this, err);
                DoFileSended_Events();

            }
        }

        private void SendFile_Fun_Callback(IAsyncResult iar)
        {
            try
            {
                SendFileDataItemClass SFclass = (SendFileDataItemClass)iar.AsyncState;
                this._Skt.EndSend(iar);
                SendFile_Fun(SFclass);
            }
            catch (Exception err)
            {
                err.HelpLink = "SendFile_Fun_Callback";
                OnNetError((System.Object)this, err);
                DoFileSended_Events();
            }
        }

        private void DoFileSended_Events()
        {
            if (IsFinished)
            {
                return;
            }
            IsFinished = true;
            OnFileSended((System.Object)this, _IsSendFinish);
      

        }
         #endregion
        #endregion

        #region 下载文件

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="filenames"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool DownloadFile(string[] filenames, string filePath ,string SavePath, string _UserNo, string _FromUserNo,int _DocumentType)
        {
            try
            {
                this._IsUploadOrDownload = false;
                this._SavePath = SavePath;
                this.DocumentType = _DocumentType;
                this.__DownedFileCountLength = 0;
                this._DownFileCountLength = 0;
                IsGetFileCountLength = false;
                StringBuilder stb = new StringBuilder();
                stb.Append("2\t");
                stb.Append(DocumentType.ToString() + "\t");
                stb.Append(filePath + "\t");
                stb.Append(_FromUserNo + "\t");
                stb.Append(_UserNo + "\t");
                if (filenames == null)
                {
                    filenames = new string[0];
                }
                if (filenames.Length != 0)
                {
                    foreach (string str in filenames)
                    {
                        stb.Append(str + ";");
                    }

                }
                else
                {
                    stb.Append("");
                }
                byte[] cmdbyte = Encoding.UTF8.GetBytes(stb.ToString());
                SendData_Download(cmdbyte);
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        /// <param name="dirinfo"></param>
        private void DownloadFile_CreateFolder(byte[] dirinfo)
        {
            try
            {
                string str = Encoding.UTF8.GetString(dirinfo, 3, dirinfo.Length - 3);
                string[] dirss = str.Split(';');
                foreach(string tempfold in dirss )
                {
                    System.IO.Directory.CreateDirectory(GetSavePath(tempfold));
                }
                StringBuilder stb = new StringBuilder();
                stb.Append("3\t");
                stb.Append(DocumentType.ToString() + "\t");
                stb.Append("\t");
                stb.Append("\t");
                stb.Append("\t");
                byte[] cmdbyte = Encoding.UTF8.GetBytes(stb.ToString());
                SendData_Download(cmdbyte);
            }
            catch (Exception err)
            {
                err.HelpLink = "DownloadFile_CreateFolder";
                OnNetError((System.Object)this, err);
                DownloadFile_Finish_Events();
            }
        }

        private string GetSavePath(string name)
        {
            string root = _SavePath.Replace("\\", "/") + "/";
            string target = root + name.Replace("\\", "/");
            string fullRoot = System.IO.Path.GetFullPath(root);
            string sep = System.IO.Path.DirectorySeparatorChar.ToString();
            if (!fullRoot.EndsWith(sep))
            {
                fullRoot += sep;
            }
            string fullTarget = System.IO.Path.GetFullPath(target);
            if (!(fullTarget + sep).StartsWith(fullRoot, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("文件路径超出保存目录:" + name);
            }
            return target;
        }

        private void DownloadFile_File_Fun(byte[] fileinfo)
        {
            try
            {
                string[] info = Encoding.UTF8.GetString(fileinfo, 3, fileinfo.Length - 3).Split(';');
                if (_SendFileDataItem != null)
                {
                    _SendFileDataItem.Close();
                }
                _SendFileDataItem = new SendFileDataItemClass();
                string filepath = null;
                if (_DownLoadFileSaveFileName != null)
                {
                    if (System.IO.Path.GetExtension(info[0]).ToLower() == System.IO.Path.GetExtension(_DownLoadFileSaveFileName).ToLower())
                    {
                        filepath = _DownLoadFileSaveFileName;
                        _DownLoadFileSaveFileName = null;
                    }
                    else
                    {
                        filepath = GetSavePath(info[0]);
                    }
                }
                else
                {
                    filepath = GetSavePath(info[0]);
                }
                _SendFileDataItem._FileStream = new FileStream(filepath, FileMode.Create, FileAccess.Write);
                _SendFileDataItem._SendedLength = long.Parse(info[1]);
                if (!IsGetFileCountLength)
                {
                    IsGetFileCountLength = true;
                    this._DownFileCountLength = ulong.Parse(info[2]);
                    OnGetDownFileCountLength((System.Object)this, _DownFileCountLength);
                }
                //开始断断续续的下载文件了
                DownloadFile_File_Recv_Fun();
            }
            catch (Exception err)
            {
                err.HelpLink = "DownloadFile_File_Fun";
                OnNetError((System.Object)this, err);
                DownloadFile_Finish_Events();
            }
        }

        private void DownloadFile_File_Recv_Fun()
        {
            try
            {
                if (_SendFileDataItem._SendedLength == 0)
                {
                    _SendFileDataItem.Close();
                    Recv_New_Head();
                    if (_DownFileCountLength == __DownedFileCountLength)
                    {
                        DownloadFile_Finish_Events();
                        return;
                    }
                    StringBuilder stb = new StringBuilder();
                    stb.Append("3\t");
                    stb.Append(DocumentType.ToString() + "\t");
                    stb.Append("\t");
                    stb.Append("\t");
                    stb.Append("\t");
                    byte[] cmdbyte = Encoding.UTF8.GetBytes(stb.ToString());
                    SendData_Download(cmdbyte);
                    return;
                }
                if (_SendFileDataItem._SendedLength > 65535)
                {
                    _SendFileDataItem._SendByte = new byte[65535];
                }
                else
                {
                    _SendFileDataItem._SendByte = new byte[_SendFileDataItem._SendedLength];
                }
                _Skt.BeginReceive(_SendFileDataItem._SendByte, 0, _SendFileDataItem._SendByte.Length, SocketFlags.None, new AsyncCallback(DownloadFile_File_Recv_Fun_Callback), null);
            }
            catch (Exception err)
            {
                err.HelpLink = "DownloadFile_File_Recv_Fun";
                OnNetError((System.Object)this, err);
                DownloadFile_Finish_Events();
            }
        }
         
        private bool is_wait = false;
        private void DownloadFile_File_Recv_Fun_Callback(IAsyncResult ar)
        {
            try
            {
                if (is_wait && _Skt.Available == 0)
                {
                    System.Threading.Thread.Sleep(1);
                }
                is_wait = !is_wait;
                int reclen = _Skt.EndReceive(ar);
                if (reclen == 0)
                {
                    throw new SocketException((int)SocketError.ConnectionReset);
                }
                _SendFileDataItem._SendedLength -= reclen;
                __DownedFileCountLength += (ulong)reclen;
                _SendFileDataItem._FileStream.Write(_SendFileDataItem._SendByte, 0, reclen);
                _SendFileDataItem._FileStream.Flush();
                if (OnFileSending != null)
                {
                    OnFileSending((System.Object)this, reclen);
                }
                DownloadFile_File_Recv_Fun();
            }
            catch (Exception err)
            {
                err.HelpLink = "DownloadFile_File_Recv_Fun_Callback";
                OnNetError((System.Object)this, err);
                DownloadFile_Finish_Events();
            }
        }

        private bool IsDownloadFile_Finished_Events;
        private void DownloadFile_Finish_Events()
        {
            if (IsDownloadFile_Finished_Events)
            {
                return;
            }
            IsDownloadFile_Finished_Events = true;
            
            try
            {
                if (IsGetFileCountLength)
                {
                    OnFileSended((System.Object)this,_DownFileCountLength== __DownedFileCountLength);
                    
                }
                else
                {
                    OnFileSended((System.Object)this,false);
                }
            }
            catch
            {}
        }
        #endregion

        #region 发送数据
        public bool SendData(byte[] send_byte)
        {
            try
            {
                byte[] sendbyte_len = BitConverter.GetBytes(send_byte.Length);
                byte[] sendpackages = new byte[sendbyte_len.Length + send_byte.Length];
                System.Array.Copy(sendbyte_len, 0, sendpackages, 0, sendbyte_len.Length);
                System.Array.Copy(send_byte, 0, sendpackages, sendbyte_len.Length, send_byte.Length);
                _Skt.BeginSend(sendpackages, 0, sendpackages.Length, SocketFlags.None, new AsyncCallback(SendData_Callback), null);
                return true;
            }
            catch (Exception err)
            {
                err.HelpLink = "SendData";
                OnNetError((System.Object)this, err);
                DoFileSended_Events();
	        }
            return false;
        }
        private void SendData_Callback(IAsyncResult ar)
        {
            try
            {
                _Skt.EndSend(ar);
            }
            catch (Exception err)
            {
                err.HelpLink = "SendData_Callback";
                OnNetError((System.Object)this, err);
                DoFileSended_Events();
            }
        }

        public bool SendData_Download(byte[] send_byte)
        {
            try
            {
                byte[] sendbyte_len = BitConverter.GetBytes(send_byte.Length);
                byte[] sendpackages = new byte[sendbyte_len.Length + send_byte.Length];
                System.Array.Copy(sendbyte_len, 0, sendpackages, 0, sendbyte_len.Length);
                System.Array.Copy(send_byte, 0, sendpackages, sendbyte_len.Length, send_byte.Length);
                _Skt.BeginSend(sendpackages, 0, sendpackages.Length, SocketFlags.None, new AsyncCallback(SendData_Download_Callback), null);
                return true;
            }
            catch (Exception err)
            {
                err.HelpLink = "SendData_Download";
                OnNetError((System.Object)this, err);
                DownloadFile_Finish_Events();
            }
            return false;
        }
        private void SendData_Download_Callback(IAsyncResult ar)
        {
            try
            {
                _Skt.EndSend(ar);
            }
            catch (Exception err)
            {
                err.HelpLink = "SendData_Download_Callback";
                OnNetError((System.Object)this, err);
                DownloadFile_Finish_Events();

            }
        }

        #endregion
        #endregion
    }


    public class NetDataItemClass
    {
        public byte[] head_byte = new byte[4];
        public int head_RecvLength;
        public byte[] detail_byte;
        public int detail_RecvLength;
    }

    public class SendFileDataItemClass
    {
        /// <summary>
        /// 打开一个文档
        /// </summary>
        /// <param name="filepath">文件路径</param>
        public bool Open(string filepath)
        {
            Close();
            try
            {
                _FileStream = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                return true;
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            try
            {
                if (_FileStream != null)
                {
                    _FileStream.Close();
                    _FileStream.Dispose();
                }
            }
            catch
            { }
        }

        public long _SendedLength;
        public System.IO.FileStream _FileStream;

        public byte[] _SendByte;

    }
}
