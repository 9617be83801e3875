using System;
using System.Collections.Generic;
using System.IO;
using CysabexStudioClass;
using System.Windows.Forms;

namespace SelnoRex
{
    public class ClientTCPSendFileClass
    {
        private ValriLin.SelnoRex_NetRelay_TcpClient_Class TcpClient;
        public string _CommandId;
        public string _ServerIP;

        public long _FileCountLength = 0;
        public int _RecvFileCount = 0;

        public string[] SendFiles;
        public string SendFolder;
        public string _SavePath;

        public ClientTCPSendFileClass()
        {
            this.OnFileSended += new OnFileSendedEventArgsHandler(ClientTCPSendFileClass_OnFileSended);
            this.OnFileSending += new OnFileSendingEventArgsHandler(ClientTCPSendFileClass_OnFileSending);
        }

        public bool ConnectToServer()
        {
            TcpClient = new ValriLin.SelnoRex_NetRelay_TcpClient_Class();
            bool success = TcpClient.ConnectToServer(_ServerIP, 9670, _CommandId);

            if (success == false)
            {
                return false;
            }

            TcpClient.OnConnectClose += new ValriLin.SelnoRex_NetRelay_TcpClient_Class.OnConnectCloseEventArgsHandler(TcpClient_OnConnectClose);
            TcpClient.OnReceive += new ValriLin.SelnoRex_NetRelay_TcpClient_Class.OnReceiveEventArgsHandler(TcpClient_OnReceive);

            return success;
        }

        #region 事件段

        public delegate void OnFileSendingEventArgsHandler(object sender, int sendlength);
        public event OnFileSendingEventArgsHandler OnFileSending;

        public delegate void OnFileSendedEventArgsHandler(object sender, bool IsFinish);
        public event OnFileSendedEventArgsHandler OnFileSended;

        public void ClientTCPSendFileClass_OnFileSended(object sender, bool IsFinish)
        {
        }

        private void ClientTCPSendFileClass_OnFileSending(object sender, int sendlength)
        {
        }

        private void TcpClient_OnConnectClose(object sender, EventArgs e)
        {
        }

        #endregion

        private bool SendData(object[] senddata)
        {
            byte[] bytesendbyte = ObjectConvert.ObjectToBytes((object[])senddata);
            return SendData(bytesendbyte);
        }

        private bool SendData(byte[] sendByte)
        {
            return TcpClient.SendData(sendByte);
        }

        public bool _RecvIsFileOrFolder = true;
        public bool _IsSendOrRecv = true;
        private void TcpClient_OnReceive(object sender, byte[] recvByte)
        {
            try
            {
                object[] _memclass = ObjectConvert.BytesToObject(recvByte) as object[];
                if (_memclass == null)
                {
                    return;
                }

                switch (_memclass[0].ToString())
                {
                    case "2":
                        CreateFolder(_memclass);
                        break;
                    case "98":
                        sendfile_fun();
                        break;
                    case "3":
                        CreateFileInfo(_memclass);
                        break;
                    case "4":
                        WriteFile(_memclass);
                        break;
                    case "99":
                        Close();
                        break;
                }
            }
            catch
            {
            }
        }

        public void SendFile(string[] sendfiles, string foleder)
        {
            try
            {
                SendFiles = sendfiles;
                SendFolder = foleder;
                if (foleder != null)
                {
                    SendFiles = Directory.GetFiles(foleder, "*.*", SearchOption.AllDirectories);
                }
                object[] memclass = new object[2];
                memclass[0] = "2";
                if (SendFolder != null)
                {
                    string[] foldernames = Directory.GetDirectories(SendFolder, "*.*", SearchOption.AllDirectories);
                    SendFiles = Directory.GetFiles(SendFolder, "*.*", SearchOption.AllDirectories);
                    for (int a = 0; a < foldernames.Length; a++)
                    {
                        foldernames[a] = foldernames[a].Replace(SendFolder, "");
                    }
                    memclass[1] = foldernames;
                    _RootPath = SendFolder;
                }
                else
                {
                    _RootPath = Path.GetDirectoryName(SendFiles[0]);
                }

                foreach (string path in SendFiles)
                {
                    _FileList.Enqueue(path);
                }
                SendData(memclass);
            }
            catch
            {
            }

        }

        private static string _RootPath;
        private FileStream _tempFileStream;
        private long _SendedFileLength = 0;
        private Queue<string> _FileList = new Queue<string>();
        private void sendfile_fun()
        {
            try
            {
                if (_tempFileStream == null)
                {
                    if (_FileList.Count == 0)
                    {
                        this.ToClose();
                        return;
                    }
                    string path = _FileList.Dequeue();
                    _tempFileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                    SendData(new object[] { "3", path.Substring(_RootPath.Length) });
                }
                else
                {
                    if (_tempFileStream.Position == _tempFileStream.Length)
                    {
                        _tempFileStream.Close();
                        _tempFileStream = null;
                        sendfile_fun();
                    }
                    else
                    {
                        byte[] filebyte = new byte[6144];
                        int readlength = _tempFileStream.Read(filebyte, 0, filebyte.Length);
                        if (readlength != filebyte.Length)
                        {
                            byte[] newbyte = new byte[readlength];
                            System.Array.Copy(filebyte, 0, newbyte, 0, newbyte.Length);
                            filebyte = newbyte;
                        }
                        _SendedFileLength += readlength;
                        SendData(new object[] { "4", filebyte });
                        OnFileSending.Invoke(this, readlength);
                    }
                }
            }
            catch
            {
                this.ToClose();
            }
        }

        private void CreateFolder(object[] obj)
        {
            try
            {
                if (obj[1] != null)
                {
                    foreach (string savefolder in obj[1] as string[])
                    {
                        Directory.CreateDirectory(CheckInsideFolder(_SavePath, _SavePath + savefolder));
                    }
                }
                SendData(new object[] { "98" });
            }
            catch
            {
                this.ToClose();
            }
        }

        private static string CheckInsideFolder(string basePath, string path)
        {
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? Path.DirectorySeparatorChar.ToString() : basePath).TrimEnd(separators) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path).TrimEnd(separators) + Path.DirectorySeparatorChar;
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Path is outside of the save folder: " + path);
            }
            return path;
        }

        private void CreateFileInfo(object[] obj)
        {
            try
            {
                if (_tempFileStream != null)
                {
                    _tempFileStream.Close();
                }
                string filepath = obj[1].ToString();
                string savefilepath = null;
                if (_RecvFileCount == 1 && _RecvIsFileOrFolder)
                {
                    savefilepath = _SavePath;
                }
                else
                {
                    if (filepath.Substring(0, 1) == Path.DirectorySeparatorChar.ToString())
                    {
                        savefilepath = _SavePath + filepath;
                    }
                    else
                    {
                        savefilepath = Path.Combine(_SavePath, filepath);
                    }
                    CheckInsideFolder(_SavePath, savefilepath);
                }
                _tempFileStream = new FileStream(savefilepath, FileMode.Create, FileAccess.Write);
                SendData(new object[] { "98" });
            }
            catch
            {
                this.ToClose();
            }
        }

        private void WriteFile(object[] obj)
        {
            try
            {
                byte[] filebyte = obj[1] as byte[];
                _tempFileStream.Write(filebyte, 0, filebyte.Length);
                _tempFileStream.Flush();
                _SendedFileLength += filebyte.Length;
                OnFileSending.Invoke(this, filebyte.Length);
                SendData(new object[] { "98" });
            }
            catch
            {
                this.ToClose();
            }
        }

        public void Close()
        {
            try
            {
                if (_tempFileStream != null)
                {
                    _tempFileStream.Dispose();
                }
                TcpClient.Close();
            }
            catch
            {
            }

            OnFileSended.Invoke(this, _SendedFileLength == _FileCountLength);
        }

        private void ToClose()
        {
            try
            {
                SendData(new object[] { "99" });
                System.Threading.Thread.Sleep(1000);
                Close();

            }
            catch
            {
            }
        }
    }
}
