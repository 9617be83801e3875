using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using CysabexStudioClass;

namespace SelnoRex
{
    public class ClientTcpP2PSendFileClass
    {
        private string _TempNetWorkId = null;
        private Socket _TcpServer;
        private Socket _TcpClient;
        public int _Port = 0;

        public ulong _FileCountLength = 0;
        public ulong _FileSendOrRecvLength = 0;
        public int _RecvFileCount = 0;

        public string[] _SendFiles;
        public string _SendFolder;
        public string _SavePath;

        private bool _IsServer = false;

        private string _RootPath;
        public bool _RecvIsFileOrFolder = true;
        private Queue<string> _SendFileClassList = new Queue<string>();

        public ClientTcpP2PSendFileClass()
        {
            this.OnFileSended += new OnFileSendedEventArgsHandler(ClientTCPSendFileClass_OnFileSended);
            this.OnFileSending += new OnFileSendingEventArgsHandler(ClientTCPSendFileClass_OnFileSending);
            this.OnConnected += new OnConnectedEventArgsHandler(ClientTcpP2PSendFileClass_OnConnected);
        }

        public bool OpenPort(int port)
        {
            try
            {
                _IsServer = true;
                _Port = port;
                IPEndPoint ipe = new IPEndPoint(IPAddress.Any, port);
                _TcpServer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _TcpServer.Bind(ipe);
                _TcpServer.Listen(10);
                WaitConnect();
                return true;
            }
            catch
            {
            }
            return false;
        }

        private void WaitConnect()
        {
            try
            {
                _TcpServer.BeginAccept(WaitConnect_Callback, null);
            }
            catch
            {
            }
        }

        private void WaitConnect_Callback(IAsyncResult iar)
        {
            try
            {
                _TcpClient = _TcpServer.EndAccept(iar);

                uint oneInt = 0;
                byte[] inValue = new byte[Marshal.SizeOf(oneInt) * 3];
                BitConverter.GetBytes((uint)1).CopyTo(inValue, 0);
                BitConverter.GetBytes((uint)6000).CopyTo(inValue, Marshal.SizeOf(oneInt));
                BitConverter.GetBytes((uint)6000).CopyTo(inValue, Marshal.SizeOf(oneInt) * 2);

                _TcpClient.IOControl(IOControlCode.KeepAliveValues, inValue, null);

                _TempNetWorkId = _TcpClient.RemoteEndPoint.ToString();
                byte[] sendInfo = System.Text.Encoding.UTF8.GetBytes(_TempNetWorkId);
                SendData(sendInfo);
                Recv_New_Head();
            }
            catch
            {
            }
        }


        public bool ConnectServer(string serverip, int port)
        {
            try
            {
                string addressv4 = serverip;
                try
                {
                    addressv4 = Array.Find(Dns.GetHostAddresses(serverip), a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
                }
                catch
                {
                }
                IPEndPoint ipe = null;
                try
                {
                    ipe = new IPEndPoint(IPAddress.Parse(addressv4), port);
                }
                catch
                {
                    return false;
                }
                _TcpClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                if (new CysabexStudioClass.Net.CysabexStudioNetConnectClass().BeginConnect(_TcpClient, ipe))
                {
                    uint oneInt = 0;
                    byte[] inValue = new byte[Marshal.SizeOf(oneInt) * 3];
                    BitConverter.GetBytes((uint)1).CopyTo(inValue, 0);
                    BitConverter.GetBytes((uint)6000).CopyTo(inValue, Marshal.SizeOf(oneInt));
                    BitConverter.GetBytes((uint)6000).CopyTo(inValue, Marshal.SizeOf(oneInt) * 2);

                    _TcpClient.IOControl(IOControlCode.KeepAliveValues, inValue, null);

                    Recv_New_Head();
                }
                int i = 100;
                while (_TempNetWorkId == null)
                {
                    System.Threading.Thread.Sleep(100);
                    i--;
                    if (i == 0)
                    {
                        break;
                    }
                }
            }
            catch
            {
            }

            if (_TempNetWorkId == null)
            {
                return false;
            }

            return true;
        }

        public void ToClose()
        {
            try
            {
                SendData(new object[] { "99" });
            }
            catch
            {
            }
            Close();
        }

        public void Close()
        {
            if (_TempFileDataClass != null)
            {
                _TempFileDataClass.Close();
            }
            if (_TcpClient != null)
            {
                _TcpClient.Close();
            }
            if (_TcpServer != null)
            {
                _TcpServer.Close();
            }
        }
        #region 事件段

        public delegate void OnFileSendingEventArgsHandler(object sender, int sendlength);
        public event OnFileSendingEventArgsHandler OnFileSending;

        public delegate void OnFileSendedEventArgsHandler(object sender, bool IsFinish);
        public event OnFileSendedEventArgsHandler OnFileSended;

        public delegate void OnConnectedEventArgsHandler(object sender, EventArgs e);
        public event OnConnectedEventArgsHandler OnConnected;

        public void ClientTCPSendFileClass_OnFileSended(object sender, bool IsFinish)
        {
        }

        private void ClientTCPSendFileClass_OnFileSending(object sender, int sendlength)
        {
        }

        private void ClientTcpP2PSendFileClass_OnConnected(object sender, EventArgs e)
        {

        }

        #endregion

        private bool IsFinish = false;

        private void DoSendFinish()
        {
            try
            {
                if (IsFinish == true)
                {
                    return;
                }
                IsFinish = true;
                OnFileSended.Invoke(this, _FileCountLength == _FileSendOrRecvLength);
                this.Close();
            }
            catch
            {
            }
        }

        private int errorcount = 0;
        #region 处理接收到的内容
        private void Recv_New_Head()
        {
            NetDataItemClass netitemclass = new NetDataItemClass();
            Recv_Head(netitemclass);
        }

        #region 接收头(4个字节，指明传输字节的长度)
        private void Recv_Head(NetDataItemClass netitemclass)
        {
            try
            {
                if (_TcpClient.Connected == false)
                {
                    DoSendFinish();
                    return;
                }
                this._TcpClient.BeginReceive(netitemclass.head_byte, netitemclass.head_RecvLength, netitemclass.head_byte.Length - netitemclass.head_RecvLength, SocketFlags.None, Recv_Head_CallBack, netitemclass);
            }
            catch
            {
                DoSendFinish();
            }
        }

        private void Recv_Head_CallBack(IAsyncResult ar)
        {
            try
            {
                NetDataItemClass netitemclass = (NetDataItemClass)ar.AsyncState;
                int recvlength = _TcpClient.EndReceive(ar);
                if (recvlength == 0)
                {
                    errorcount++;
                    if (errorcount > 5)
                    {
                        DoSendFinish();
                        return;
                    }
                    System.Threading.Thread.Sleep(100);
                    Recv_Head(netitemclass);
                    return;
                }
                errorcount = 0;
                netitemclass.head_RecvLength += recvlength;
                if (netitemclass.head_RecvLength < netitemclass.head_byte.Length)
                {
                    Recv_Head(netitemclass);
                    return;
                }
                int detaillength = BitConverter.ToInt32(netitemclass.head_byte, 0);
                netitemclass.detail_byte = new byte[detaillength];
                this.Recv_Detail(netitemclass);
            }
            catch
            {
                DoSendFinish();
            }
        }
        #endregion

        #region 接收具体数据
        private void Recv_Detail(NetDataItemClass netitemclass)
        {
            try
            {
                this._TcpClient.BeginReceive(netitemclass.detail_byte, netitemclass.detail_RecvLength, netitemclass.detail_byte.Length - netitemclass.detail_RecvLength, SocketFlags.None, Recv_Detail_Callback, netitemclass);
            }
            catch
            {
                DoSendFinish();
            }
        }

        private void Recv_Detail_Callback(IAsyncResult ar)
        {
            try
            {
                NetDataItemClass netitemclass = (NetDataItemClass)ar.AsyncState;
                int recvlength = _TcpClient.EndReceive(ar);
                if (recvlength == 0)
                {
                    errorcount++;
                    if (errorcount > 5)
                    {
                        DoSendFinish();
                        return;
                    }
                    System.Threading.Thread.Sleep(100);
                    Recv_Detail(netitemclass);
                    return;
                }
                errorcount = 0;
                netitemclass.detail_RecvLength += recvlength;
                if (netitemclass.detail_RecvLength < netitemclass.detail_byte.Length)
                {
                    Recv_Detail(netitemclass);
                    return;
                }
                this.OnClientReceive_fun(netitemclass.detail_byte);
            }
            catch
            {
                DoSendFinish();
            }
        }
        #endregion
        #endregion

        private void OnClientReceive_fun(byte[] allbytes)
        {
            try
            {
                if (allbytes == null)
                {
                    Recv_New_Head();
                    return;
                }

                if (_TempNetWorkId == null)
                {
                    _TempNetWorkId = System.Text.Encoding.UTF8.GetString(allbytes, 0, allbytes.Length);
                    Recv_New_Head();
                    return;
                }

                object[] _memclass = ObjectConvert.BytesToObject(allbytes) as object[];
                if (_memclass == null)
                {
                    return;
                }

                switch (_memclass[0].ToString())
                {
                    case "98":
                        DoSendFile();
                        this.Recv_New_Head();
                        break;
                    case "2":
                        CreateFolder(_memclass);
                        this.Recv_New_Head();
                        break;
                    case "3":
                        CreateFileInfo(_memclass);
                        break;
                    case "99":
                        DoSendFinish();
                        break;
                }
            }
            catch
            {
                DoSendFinish();
            }
        }

        public void SendFile(string[] sendfiles, string foleder)
        {
            try
            {
                _SendFiles = sendfiles;
                _SendFolder = foleder;
                string[] foldernames = null;
                if (_SendFolder != null)
                {
                    _SendFiles = Directory.GetFiles(_SendFolder, "*.*", SearchOption.AllDirectories);
                    _RootPath = _SendFolder;
                    foldernames = Directory.GetDirectories(_SendFolder, "*.*", SearchOption.AllDirectories);
                    for (int a = 0; a < foldernames.Length; a++)
                    {
                        foldernames[a] = foldernames[a].Replace(_RootPath, "");
                    }
                }
                else
                {
                    _RootPath = Path.GetDirectoryName(_SendFiles[0]);
                }

                foreach (string path in _SendFiles)
                {
                    _SendFileClassList.Enqueue(path);
                }

                SendData(new object[] { "2", foldernames });
            }
            catch
            {
                DoSendFinish();
            }
        }

        SendFileDataItemClass _TempFileDataClass;

        private void DoSendFile()
        {
            try
            {
                if (_SendFileClassList.Count == 0)
                {
                    this.ToClose();
                    return;
                }
                string filepath = _SendFileClassList.Dequeue();
                SendFileDataItemClass sfclass = new SendFileDataItemClass();
                sfclass.Open(filepath);
                sfclass._FileLengthCount = sfclass._FileStream.Length;
                if (_TempFileDataClass != null)
                {
                    _TempFileDataClass.Close();
                }
                _TempFileDataClass = sfclass;
                SendData(new object[] { "3", filepath.Substring(_RootPath.Length), sfclass._FileStream.Length });

                sendfile_fun(sfclass);
            }
            catch
            {
                DoSendFinish();
            }
        }

        private void sendfile_fun(SendFileDataItemClass fclass)
        {
            try
            {

                if (fclass._FileLengthCount == fclass._SendedLength)
                {
                    fclass.Close();
                    return;
                }
                fclass._SendByte = new byte[4096];
                int ReadSendLength = fclass._FileStream.Read(fclass._SendByte, 0, fclass._SendByte.Length);
                fclass._SendedLength += ReadSendLength;

                _FileSendOrRecvLength += (ulong)ReadSendLength;
                _TcpClient.BeginSend(fclass._SendByte, 0, ReadSendLength, SocketFlags.None, sendfile_fun_Callback, fclass);
                OnFileSending.Invoke(this, ReadSendLength);
            }
            catch (Exception)
            {
                DoSendFinish();
            }
        }

        private void sendfile_fun_Callback(IAsyncResult iar)
        {
            try
            {
                SendFileDataItemClass fclass = iar.AsyncState as SendFileDataItemClass;
                _TcpClient.EndSend(iar);
                sendfile_fun(fclass);

            }
            catch (Exception)
            {
                DoSendFinish();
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
                DoSendFinish();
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
                SendFileDataItemClass sfclass = new SendFileDataItemClass();
                sfclass.Create(savefilepath);
                sfclass._FileLengthCount = long.Parse(obj[2].ToString());
                if (_TempFileDataClass != null)
                {
                    _TempFileDataClass.Close();
                }
                _TempFileDataClass = sfclass;
                RecvFile(sfclass);
            }
            catch
            {
                DoSendFinish();
            }
        }

        private void RecvFile(SendFileDataItemClass sclass)
        {
            try
            {
                if (sclass._FileLengthCount == sclass._SendedLength)
                {
                    sclass.Close();
                    SendData(new object[] { "98" });
                    Recv_New_Head();
                    return;
                }

                sclass._SendByte = new byte[65535];
                _TcpClient.BeginReceive(sclass._SendByte, 0, sclass._SendByte.Length, SocketFlags.None, RecvFile_Callback, sclass);
            }
            catch (Exception)
            {
                DoSendFinish();
            }
        }

        private void RecvFile_Callback(IAsyncResult iar)
        {
            try
            {
                SendFileDataItemClass sclass = iar.AsyncState as SendFileDataItemClass;
                int recvlength = _TcpClient.EndReceive(iar);
                if (recvlength == 0)
                {
                    errorcount++;
                    if (errorcount > 5)
                    {
                        DoSendFinish();
                        return;
                    }
                    System.Threading.Thread.Sleep(100);
                    RecvFile(sclass);
                    return;
                }
                errorcount = 0;
                sclass._FileStream.Write(sclass._SendByte, 0, recvlength);
                sclass._FileStream.Flush();
                sclass._SendedLength += recvlength;

                _FileSendOrRecvLength += (ulong)recvlength;

                OnFileSending.Invoke(this, recvlength);

                RecvFile(sclass);

            }
            catch (Exception)
            {
                DoSendFinish();
            }
        }

        private bool SendData(object[] senddata)
        {
            byte[] allbytes = ObjectConvert.ObjectToBytes(senddata);
            return this.SendData(allbytes);
        }

        public bool SendData(byte[] send_byte)
        {
            try
            {
                lock (_TcpClient)
                {
                    byte[] lengthbyte = BitConverter.GetBytes(send_byte.Length);
                    byte[] sendbyte = new byte[lengthbyte.Length + send_byte.Length];
                    System.Array.Copy(lengthbyte, 0, sendbyte, 0, lengthbyte.Length);
                    System.Array.Copy(send_byte, 0, sendbyte, lengthbyte.Length, send_byte.Length);
                    this._TcpClient.BeginSend(sendbyte, 0, sendbyte.Length, SocketFlags.None, SendData_Callback, null);
                }
                return true;
            }
            catch
            {
                DoSendFinish();
            }
            return false;
        }

        private void SendData_Callback(IAsyncResult ar)
        {
            try
            {
                _TcpClient.EndSend(ar);
            }
            catch
            {
            }
        }
    }
}
