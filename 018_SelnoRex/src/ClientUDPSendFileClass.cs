/*
 * Transfers files between two peers over UDP, sending one message at a time and waiting for a
 * reply. CreateChannel sends the command id to the peer and stores the endpoint that answers. All
 * later traffic goes to that endpoint, so CreateChannel must run before SendFile or RecvFile. The
 * sending thread sends serialized object arrays tagged "2" (folder list), "3" (file name), "4"
 * (chunk and offset) and "99" (end). The receiving thread handles each of these and answers each
 * with a reply. Both sides report progress through OnFileSending and the result through
 * OnFileSended, whose built-in handler closes the socket and the file stream, so an instance
 * serves one transfer.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CysabexStudioClass;
using CysabexStudioClass.Net;

namespace SelnoRex
{
    /// <summary>
    /// 客户端文件发送接受类
    /// </summary>
    public class ClientUDPSendFileClass
    {
        /// <summary>
        /// 类
        /// </summary>
        public UdpClient _UdpClient;
        /// <summary>
        /// 通道ID
        /// </summary>
        public string _CommandId = "";
        /// <summary>
        /// 发送或收取的文件是数或文件夹
        /// </summary>
        public bool _RecvIsFileOrFolder = true;
        /// <summary>
        /// 收取的文件总长度
        /// </summary>
        public long FileCountLength;
        /// <summary>
        /// 收取的文件个数
        /// </summary>
        public int _RecvFileCount = 1;
        /// <summary>
        /// 通道
        /// </summary>
        private IPEndPoint _ipendport;
        /// <summary>
        /// 发送文件
        /// </summary>
        public string[] SendFiles;
        /// <summary>
        /// 发送文件夹
        /// </summary>
        public string SendFolder;
        /// <summary>
        /// 保存路径
        /// </summary>
        public string SavePath;
        /// <summary>
        /// 端口
        /// </summary>
        public int _Port;

        /// <summary>
        /// 内部线程
        /// </summary>
        private Thread WorkThread;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClientUDPSendFileClass()
        {
            try
            {
                int port = CysabexStudioNetTools.GetNetNullPort();
                _Port = port + 2;
                // The local port is the returned free port plus 2, the same scheme as the
                // connection class.
                _UdpClient = new UdpClient(_Port);
                // Adding the built-in handlers makes both events non-null, so the transfer code
                // raises them without null checks.
                OnFileSended += new OnFileSendedEventArgsHandler(ClientUDPSendFileClass_OnFileSended);
                OnFileSending += new OnFileSendingEventArgsHandler(ClientUDPSendFileClass_OnFileSending);
            }
            catch
            {
                if (OnFileSended != null)
                {
                    OnFileSended(this, false);
                }
            }
        }

        /// <summary>
        /// 创建通道
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="try_num"></param>
        /// <returns></returns>
        public bool CreateChannel(string ip, int port, int try_num)
        {
            try
            {
                // Resolves a host name to its first IPv4 address; on failure the text is kept and
                // must parse as an address below.
                ip = Array.Find(Dns.GetHostAddresses(ip), a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
            }
            catch { }
            IPAddress ia = null;
            try
            {
                ia = IPAddress.Parse(ip);
            }
            catch
            {
                return false;
            }
            // Each handshake attempt waits at most 200 ms for an answer.
            _UdpClient.Client.ReceiveTimeout = 200;
            IPEndPoint ipend = new IPEndPoint(ia, port);
            // The probe is the UTF-8 command id; success means the peer sends back exactly the
            // same text.
            byte[] sendd = Encoding.UTF8.GetBytes(_CommandId);
            bool issuccess = false;
            for (int i = 0; i < try_num; i++)
            {
                try
                {
                    _UdpClient.Send(sendd, sendd.Length, ipend);
                    // Receive overwrites ipend with the actual sender, so the stored endpoint is
                    // where the answer came from, not necessarily the given ip and port.
                    byte[] recvd = _UdpClient.Receive(ref ipend);
                    issuccess = Encoding.UTF8.GetString(recvd) == _CommandId;
                    // Stops after the first answer, even one that does not match, so a wrong
                    // answer ends with false.
                    break;
                }
                catch { }
                // A timeout or socket error lands here; the loop retries after 5 ms, up to try_num
                // attempts, and makes none if try_num is 0 or less.
                Thread.Sleep(5);
            }
            // Waits 200 ms and then drains any queued datagrams, such as answers to earlier
            // attempts, so they are not later read as replies to file messages.
            Thread.Sleep(200);
            try
            {
                if (issuccess)
                {
                    while (_UdpClient.Client.Available > 0)
                    {
                        _UdpClient.Receive(ref ipend);
                        Thread.Sleep(100);
                    }
                }
            }
            catch { }
            // The endpoint is stored even on failure.
            _ipendport = ipend;
            // A timeout of 0 makes later Receive calls block with no limit.
            _UdpClient.Client.ReceiveTimeout = 0;
            return issuccess;
        }

        /// <summary>
        /// 获取反向ip端口
        /// </summary>
        /// <returns></returns>
        public string GetRemotingIpPort(string serverIp,int port)
        {
            string returns = null;
            try
            {
                string serip = serverIp;
                try
                {
                    serip = Array.Find(Dns.GetHostAddresses(serverIp), a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
                }
                catch { }
                IPAddress ia = null;
                try
                {
                    ia = IPAddress.Parse(serip);
                }
                catch
                {
                    return null;
                }
                // The request waits at most one second for the server's reply.
                _UdpClient.Client.ReceiveTimeout = 1000;
                IPEndPoint ipend = new IPEndPoint(ia, port);
                // The request is a single zero byte.
                byte[] sendd = new byte[1];
                _UdpClient.Send(sendd, sendd.Length, ipend);
                IPEndPoint serverend = ipend;
                byte[] recvd = _UdpClient.Receive(ref ipend);

                // The reply counts only if it came from the exact address and port asked, compared
                // by their text form.
                if (ipend.ToString() == serverend.ToString())
                {
                    // The reply must be a serialized CysabexStudioUdpDataItemClass; its DataByte
                    // is decoded as UTF-8 and returned, and any failure leaves null.
                    CysabexStudioClass.Net.Udp.CysabexStudioUdpDataItemClass sus = (CysabexStudioClass.Net.Udp.CysabexStudioUdpDataItemClass)ObjectConvert.BytesToObject(recvd);
                    returns = Encoding.UTF8.GetString(sus.DataByte);
                }
            }
            catch { }
            // Restores blocking receives for the later transfer.
            _UdpClient.Client.ReceiveTimeout = 0;
            return returns;
        }

        /// <summary>
        /// 向上发信息处理委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="sendlength"></param>
        public delegate void OnFileSendingEventArgsHandler(object sender, int sendlength);

        /// <summary>
        /// 向上发信息处理委托
        /// </summary>
        public event OnFileSendingEventArgsHandler OnFileSending;

        //向上发信息处理
        private void ClientUDPSendFileClass_OnFileSending(object sender, int sendlength)
        {
        }

        /// <summary>
        /// 文件发送完成处理委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="IsFinish"></param>
        public delegate void OnFileSendedEventArgsHandler(object sender, bool IsFinish);

        /// <summary>
        /// 文件发送完成处理委托
        /// </summary>
        public event OnFileSendedEventArgsHandler OnFileSended;

        //文件发送完成处理
        private void ClientUDPSendFileClass_OnFileSended(object sender, bool IsFinish)
        {
            try
            {
                // Runs on every completion, success or failure, so the socket is closed after any
                // transfer.
                _UdpClient.Close();
                if (_tempFileStream != null)
                {
                    _tempFileStream.Dispose();
                }
            }
            catch { }
        }

        /// <summary>
        /// 发送文件
        /// </summary>
        /// <param name="sendfiles"></param>
        public void SendFile(string[] sendfiles, string foleder)
        {
            try
            {
                SendFiles = sendfiles;
                SendFolder = foleder;
                if (foleder != null)
                {
                    // With a folder, sendfiles is ignored and replaced by every file under the
                    // folder, searched recursively.
                    SendFiles = Directory.GetFiles(foleder, "*.*", SearchOption.AllDirectories);
                }
                WorkThread = new Thread(new ThreadStart(SendFile_Fun));
                WorkThread.IsBackground = true;
                WorkThread.Start();
            }
            catch
            {
                // Reached when, for example, the folder cannot be listed or the thread cannot
                // start.
                OnFileSended(this, false);
            }
        }

        //发送文件
        private void SendFile_Fun()
        {
            try
            {
                // Each reply wait in SendData gives up after 2 seconds.
                _UdpClient.Client.ReceiveTimeout = 2000;
                object[] sendobj = new object[2];
                // The "2" message is always sent first; when only files are sent, its folder list
                // stays null and the receiver treats that as success.
                sendobj[0] = "2";//标识
                //查找文件夹
                if (SendFolder != null)
                {
                    string[] folders = Directory.GetDirectories(SendFolder, "*.*", SearchOption.AllDirectories);
                    for (int i = 0; i < folders.Length; i++)
                    {
                        // Removing the base folder text leaves a path with a leading separator:
                        // with SendFolder "C:\a", "C:\a\b\c" becomes "\b\c".
                        folders[i] = folders[i].Replace(SendFolder, "");
                    }
                    sendobj[1] = folders;
                }
                //创建文件夹
                if (!SendData(sendobj))
                {
                    OnFileSended(this, false);
                    return;
                }
                foreach (string file in SendFiles)
                {
                    sendobj = new object[2];
                    sendobj[0] = "3";//标识
                    if (SendFolder != null)
                    {
                        sendobj[1] = file.Replace(SendFolder, "");
                    }
                    else
                    {
                        // Loose files are sent by name only, so files from different folders with
                        // the same name land on the same target.
                        sendobj[1] = Path.GetFileName(file);
                    }
                    //生成文件信息
                    if (!SendData(sendobj))
                    {
                        OnFileSended(this, false);
                        return;
                    }
                    FileStream fs = null;
                    try
                    {
                        fs = new FileStream(file, FileMode.Open, FileAccess.Read);
                        while (fs.Position < fs.Length)
                        {
                            long posi = fs.Position;
                            // Reads up to 4096 bytes per chunk and copies only the bytes read; a
                            // 10000-byte file goes out as chunks at offsets 0, 4096 and 8192 of
                            // 4096, 4096 and 1808 bytes.
                            byte[] btt = new byte[4096];
                            int ssl = fs.Read(btt, 0, btt.Length);
                            byte[] sbt = new byte[ssl];
                            Array.Copy(btt, 0, sbt, 0, sbt.Length);

                            sendobj = new object[3];
                            sendobj[0] = "4";//标识
                            sendobj[1] = sbt;
                            // The offset lets the receiver seek, so a chunk sent again overwrites
                            // the same range instead of appending.
                            sendobj[2] = posi;

                            if (!SendData(sendobj))
                            {
                                OnFileSended(this, false);
                                return;
                            }
                            try
                            {
                                // Errors from progress handlers are ignored so they cannot stop
                                // the transfer.
                                OnFileSending(this, ssl);
                            }
                            catch { }
                        }
                    }
                    catch 
                    {
                        OnFileSended(this, false);
                        return;
                    }
                    finally
                    {
                        if (fs != null)
                        {
                            fs.Dispose();
                        }
                    }
                }
                sendobj = new object[2];
                sendobj[0] = "99";//标识
                // The end message is sent once without waiting for a reply, and success is
                // reported whether or not it arrives.
                SendData_Pro(sendobj);
                OnFileSended(this, true);

            }
            catch 
            {
                OnFileSended(this, false);
            }
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="senddata"></param>
        /// <returns></returns>
        private  bool SendData(object[] senddata)
        {
            try
            {
                byte[] sendb = ObjectConvert.ObjectToBytes(senddata);
                return SendData(sendb);
            }
            catch { }
            return false;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="sendByte"></param>
        /// <returns></returns>
        private bool SendData(byte[] sendByte)
        {
            bool isok = false;
            try
            {
                if (sendByte == null) { return false; }
                IPEndPoint ipend = null;
                // Up to 30 attempts 100 ms apart; with the 2-second timeout, one message can take
                // about a minute before it fails.
                for (int i = 0; i < 30; i++)
                {
                    try
                    {
                        _UdpClient.Send(sendByte, sendByte.Length,_ipendport);
                        _UdpClient.Receive(ref ipend);
                        // The reply's content is ignored; only its sender is checked.
                        if (ipend.ToString() == _ipendport.ToString())
                        {
                            isok = true;
                        }
                        else
                        {
                            // A datagram from another endpoint causes one more read, and the send
                            // then ends with false instead of retrying.
                            _UdpClient.Receive(ref ipend);
                        }
                        break;
                    }
                    catch { }
                    Thread.Sleep(100);
                }
            }
            catch { }
            return isok;
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="senddata"></param>
        private void SendData_Pro(object[] senddata)
        {
            try
            {
                byte[] sendb = ObjectConvert.ObjectToBytes(senddata);
                // Sent once with no reply expected; errors are ignored.
                _UdpClient.Send(sendb, sendb.Length, _ipendport);
            }
            catch { }
        }

        /// <summary>
        /// 接受文件
        /// </summary>
        public void RecvFile(string savePath)
        {
            SavePath = savePath;
            WorkThread = new Thread(new ThreadStart(RecvFile_Fun));
            WorkThread.IsBackground = true;
            WorkThread.Start();
        }

        //接受文件
        private void RecvFile_Fun()
        {
            try
            {
                // Loops until Receive throws, for example when the socket is closed by Close or by
                // the completion handler, and the catch then reports the result.
                while (true)
                {
                    IPEndPoint ipend = null;
                    byte[] recvb = _UdpClient.Receive(ref ipend);
                    // Datagrams from any other endpoint are ignored and get no reply.
                    if (ipend.ToString() == _ipendport.ToString())
                    {
                        RecvInfo_Work(recvb);
                        // The reply text is the current time; the sender only checks where it came
                        // from. It is sent even after processing failed, and if the socket is
                        // already closed the send throws into the catch, where Recv_Finish returns
                        // early.
                        byte[] recvbmy = Encoding.Default.GetBytes(System.DateTime.Now.ToString("HHmmssffff"));
                        _UdpClient.Send(recvbmy, recvbmy.Length, ipend);
                    }
                }
            }
            catch 
            {
                Recv_Finish();
            }
        }

        //发送消息处理
        private void RecvInfo_Work(byte[] recvbyte)
        {
            try
            {
                object[] recviobj = ObjectConvert.BytesToObject(recvbyte) as object[];
                if (recviobj == null) { return; }
                bool isok = false;
                // An unknown tag leaves isok false and ends the transfer.
                switch (recviobj[0].ToString())
                {
                    case "2":
                        isok = RecvInfo_Work_CreateFolder(recviobj[1] as string[]);
                        break;
                    case "3":
                        isok = CreateFileInfo(recviobj[1].ToString());
                        break;
                    case "4":
                        // The offset arrives as a boxed long and is read back through its text
                        // form.
                        isok = WriteFile(recviobj[1] as byte[], long.Parse(recviobj[2].ToString()));
                        break;
                    case "99":
                        // Ends without a failure check; Recv_Finish decides success by comparing
                        // byte counts.
                        Recv_Finish();
                        return;
                }
                if (!isok)
                {
                    Recv_Finish();
                }
            }
            catch { Recv_Finish(); }
        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <returns></returns>
        private bool RecvInfo_Work_CreateFolder(string[] folder)
        {
            try
            {
                // A null list comes from a files-only send and means there is nothing to create.
                if (folder == null) { return true; }
                foreach (string ff in folder)
                {
                    // Any folder that resolves outside SavePath rejects the whole list, before
                    // later entries are created.
                    if (!IsUnderSavePath(SavePath + ff)) { return false; }
                    Directory.CreateDirectory(SavePath + ff);
                }
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// 临时的文件流
        /// </summary>
        private FileStream _tempFileStream;
        /// <summary>
        /// 已接收数据长度
        /// </summary>
        private long RecvLong = 0;

        //创建临时文件信息
        private bool CreateFileInfo(string filename)
        {
            try
            {
                // The previous file's stream is closed before the next one opens.
                if (_tempFileStream != null)
                {
                    _tempFileStream.Close();
                }
                string spath = null;
                // For a single file, SavePath is itself the target file path and the sent name is
                // ignored.
                if (_RecvFileCount == 1 && _RecvIsFileOrFolder)
                {
                    spath = SavePath;
                }
                else if(filename.Substring(0,1) =="\\")
                {
                    spath = SavePath + filename;
                }
                else
                {
                    spath = SavePath + "\\" + filename;
                }
                // SavePath itself skips the check because IsUnderSavePath accepts only paths
                // strictly below it.
                if (spath != SavePath && !IsUnderSavePath(spath))
                {
                    return false;
                }
                // FileMode.Create truncates an existing file of the same name.
                _tempFileStream = new FileStream(spath, FileMode.Create, FileAccess.Write);
                return true;
            }
            catch { }
            return false;
        }

        //判断路径是否位于保存路径之下
        private bool IsUnderSavePath(string path)
        {
            // An empty SavePath means the current directory; both paths are made absolute and
            // stripped of trailing separators before comparing.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(SavePath) ? "." : SavePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fullPath = Path.GetFullPath(path)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // Requiring the base plus a separator keeps "C:\save2\x" from passing as under
            // "C:\save", and rejects the base itself; case is ignored.
            return fullPath.StartsWith(basePath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        //保存文件
        private bool WriteFile(byte[] byt, long posi)
        {
            try
            {
                // Seeks to the sender's offset, so chunks sent again land on the same bytes.
                if (_tempFileStream.Position != posi)
                {
                    _tempFileStream.Position = posi;
                }
                long oldLength = _tempFileStream.Length;
                _tempFileStream.Write(byt, 0, byt.Length);
                // Counts only how much the file grew: a repeated 4096-byte chunk at offset 4096 of
                // an 8192-byte file adds 0. RecvLong is never reset, so it sums over all files.
                RecvLong += _tempFileStream.Length - oldLength;
                // Progress reports the full chunk size, repeats included.
                OnFileSending(this, byt.Length);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// 接收是否已完成
        /// </summary>
        private bool _RecvFinished = false;

        //接受文件完成
        private void Recv_Finish()
        {
            // The flag makes completion fire once, though several failure paths call this method.
            if (_RecvFinished) { return; }
            _RecvFinished = true;
            // Success requires the total bytes received to equal FileCountLength, which must be
            // set before receiving; it defaults to 0.
            if (RecvLong == FileCountLength)
            {
                OnFileSended(this, true);
            }
            else
            {
                OnFileSended(this, false);
            }
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Close()
        {
            try
            {
                try
                {
                    // Closing the socket makes a blocked Receive in the worker thread throw,
                    // ending its loop.
                    _UdpClient.Close();
                    if (_tempFileStream != null)
                    {
                        _tempFileStream.Dispose();
                    }
                }
                catch { }
                if (WorkThread != null)
                {
                    // The worker thread is then aborted; exceptions from either step are ignored.
                    WorkThread.Abort();
                }
            }
            catch { }
        }
    }
}
